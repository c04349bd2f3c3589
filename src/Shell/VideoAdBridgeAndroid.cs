/*
 * Drives a Java video ad object from C#, with all Java calls on the Android UI thread. Create
 * reads the Unity activity and its application context, keeps the VideoAd, and posts the creation
 * of the Java object and a listener proxy around that VideoAd. Load, PlayAd and Destroy post their
 * call and skip it while the Java object is still null. Create must come first, since
 * currentActivity stays null until then and they would throw NullReferenceException.
 */
using UnityEngine;

namespace Shell {
    internal class VideoAdBridgeAndroid : VideoAdBridge {
        private AndroidJavaObject objVideoAdBridge = null;
        private AndroidJavaObject currentActivity;
        private AndroidJavaObject context;
        private VideoAd mVideoAd;

        public override void Create(int pid, VideoAd videoAd) {
            var clzUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            currentActivity = clzUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
            mVideoAd = videoAd;

            // Because this runs on the UI thread, objVideoAdBridge may still be null when Create
            // returns.
            currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
                AndroidJavaClass clzFiAdWrapper = new AndroidJavaClass("com.fisf.video.FiVideoManager");
                objVideoAdBridge = clzFiAdWrapper.CallStatic<AndroidJavaObject>("getVideo", context, pid);
                VideoAdBridgeListenerProxy proxy = new VideoAdBridgeListenerProxy(videoAd);
                objVideoAdBridge.Call("setListener", proxy);
            }));
        }

        public override void Load() {
            currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
                if (objVideoAdBridge != null) {
                    objVideoAdBridge.Call("load");
                }
            }));
        }

        public override void PlayAd() {
            currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
                if (objVideoAdBridge != null) {
                    // Cleared before play, so the ad no longer reads as playable once playback is
                    // requested.
                    mVideoAd.isAdPlayable = false;
                    objVideoAdBridge.Call("play", context);
                }
            }));
        }

        public override void Destroy() {
            currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
                if (objVideoAdBridge != null) {
                    objVideoAdBridge.Call("destroy");
                }
            }));
        }

        /// <summary>
        /// These overrides ignore the callbacks passed to them.
        /// </summary>
        public override void OnAdEnd(VideoAdEndCallback callback) { }

        public override void OnAdStart(VideoAdNormalCallback callback) { }

        public override void OnAdClose(VideoAdNormalCallback callback) { }

        public override void OnAdClick(VideoAdNormalCallback callback) { }

        public override void OnVideoCompleted(VideoAdNormalCallback callback) { }

        public override void OnAdError(VideoAdErrorCallback callback) { }

        public override void OnAdPlayable(VideoAdNormalCallback callback) { }
    }

}
