/*
 * Forwards each analytics event to static methods of a Java wrapper class over Unity's Java
 * bridge, passing the same level and score arguments unchanged. Init hands the wrapper the current
 * Unity activity.
 */
using UnityEngine;

namespace Shell {
    internal class GABridgeAndroid : GABridge {
        /// <summary>
        /// The Java class handle is looked up once per instance, when the shared instance is built
        /// by the base static constructor.
        /// </summary>
        AndroidJavaClass clzGAWrapper = new AndroidJavaClass("com.logevent.ga.GameAnalyticsWrapper");

        override public void Init() {
            var clzUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var currentActivity = clzUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            clzGAWrapper.CallStatic("init", currentActivity);
        }

        override public void HighestScore(float score) {
            clzGAWrapper.CallStatic("highestScore", score);
        }

        override public void HighestLevel(int level) {
            clzGAWrapper.CallStatic("highestLevel", level);
        }

        override public void LevelStart(int level) {
            clzGAWrapper.CallStatic("levelStart", level);
        }

        override public void LevelFail(int level, float score) {
            clzGAWrapper.CallStatic("levelFail", level, score);
        }

        override public void LevelComplete(int level, float score) {
            clzGAWrapper.CallStatic("levelComplete", level, score);
        }
    }
}
