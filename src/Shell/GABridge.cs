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
            // Android builds forward to the Java wrapper; other platforms and the editor get the
            // no-op base.
#if UNITY_ANDROID && !UNITY_EDITOR
            return new GABridgeAndroid();
#else
            return new GABridge();
#endif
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
