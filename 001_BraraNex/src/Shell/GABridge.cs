using UnityEngine;

namespace Shell {

    /// <summary>
    /// Base methods are no-ops, so a subclass overrides only the events it forwards.
    /// </summary>
    internal class GABridge : IGABridge {

        public static readonly IGABridge Instance;

        internal GABridge() {
        }

        static GABridge() {
            Instance = createInstance();
        }

        private static IGABridge createInstance() {
            // Always the Android implementation; no platform check is made.
            return new GABridgeAndroid();
        }

        virtual public void HighestLevel(int level) {
        }

        virtual public void LevelStart(int level) {
        }

        virtual public void Init() {
        }

        virtual public void HighestScore(float score) {
        }

        virtual public void LevelFail(int level, float score) {
        }

        virtual public void LevelComplete(int level, float score) {
        }

    }
}
