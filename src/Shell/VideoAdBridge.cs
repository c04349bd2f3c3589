namespace Shell {

    /// <summary>
    /// Base methods are no-ops; the platform bridge overrides them. One bridge per VideoAd.
    /// </summary>
    internal class VideoAdBridge {

        internal VideoAdBridge() {
        }

        internal static VideoAdBridge createInstance() {
            // Android builds use the Java bridge; other platforms and the editor get the no-op base.
#if UNITY_ANDROID && !UNITY_EDITOR
            return new VideoAdBridgeAndroid();
#else
            return new VideoAdBridge();
#endif
        }

        virtual public void Create(int pid, VideoAd videoAd) {
        }

        virtual public void Load() {
        }

        virtual public void PlayAd() {
        }

        virtual public void Destroy() {
        }

        virtual public void OnAdEnd(VideoAdEndCallback callback) {
        }

        virtual public void OnAdStart(VideoAdNormalCallback callback) {
        }

        virtual public void OnAdClose(VideoAdNormalCallback callback) {
        }

        virtual public void OnAdClick(VideoAdNormalCallback callback) {
        }

        virtual public void OnVideoCompleted(VideoAdNormalCallback callback) {
        }

        virtual public void OnAdError(VideoAdErrorCallback callback) {
        }

        virtual public void OnAdPlayable(VideoAdNormalCallback callback) {
        }

    }
}
