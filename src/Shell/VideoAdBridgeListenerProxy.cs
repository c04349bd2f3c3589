/*
 * Turns each call from the native video listener into the matching callback on one VideoAd,
 * skipping unset callbacks. onAdPlayable and onAdError update isAdPlayable before invoking, so
 * their handlers already see the new IsAdPlayable value.
 */
using UnityEngine;

namespace Shell {

    /// <summary>
    /// Listener handed to the native video; Java calls these methods by name.
    /// </summary>
    internal class VideoAdBridgeListenerProxy : AndroidJavaProxy {
        private VideoAd mVideoAd;

        /// <summary>
        /// The Java interface name must match the native listener for these methods to be bound.
        /// </summary>
        public VideoAdBridgeListenerProxy(VideoAd videoAd) : base("com.fisf.video.FiVideoListener") {
            mVideoAd = videoAd;
        }

        public void onAdPlayable() {
            mVideoAd.isAdPlayable = true;
            mVideoAd.VideoAdPlayable?.Invoke();
        }

        public void onAdStart() {
            mVideoAd.VideoAdStart?.Invoke();
        }

        public void onVideoCompleted() {
            mVideoAd.VideoCompleted?.Invoke();
        }

        public void onAdClick() {
            mVideoAd.VideoAdClick?.Invoke();
        }

        public void onAdClose() {
            mVideoAd.VideoAdClose?.Invoke();
        }

        public void onAdError(int errorCode) {
            mVideoAd.isAdPlayable = false;
            mVideoAd.VideoAdError?.Invoke(errorCode);
        }
    }
}
