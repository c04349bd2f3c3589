namespace Shell {

    /// <summary>
    /// Rewarded video for one placement id. The native side reports through
    /// VideoAdBridgeListenerProxy, which raises the callback fields below.
    /// </summary>
    public class VideoAd {
        public VideoAdNormalCallback VideoAdPlayable;
        public VideoAdNormalCallback VideoAdStart;
        public VideoAdNormalCallback VideoCompleted;
        public VideoAdNormalCallback VideoAdClick;
        public VideoAdNormalCallback VideoAdClose;
        public VideoAdErrorCallback VideoAdError;

        // Set when a load succeeds; cleared on play and on error.
        internal bool isAdPlayable;

        private VideoAdBridge bridge;

        public VideoAd(int pid) {
            bridge = VideoAdBridge.createInstance();
            bridge.Create(pid, this);
        }

        public void LoadAd() {
            bridge.Load();
        }

        public bool IsAdPlayable() {
            return isAdPlayable;
        }

        public void PlayAdVideo() {
            bridge.PlayAd();
        }

        public void Dispose() {
            bridge.Destroy();
        }
    }
}
