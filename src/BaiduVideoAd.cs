/*
 * Wraps the SDK video ad. Show stores the caller's callbacks and plays a playable ad, and the
 * close callback reports whether the video was completed and whether it was clicked. isShow stays
 * true during playback and for a cooldown after a completed video, and BaiduInterstitialAd.Show
 * checks it to keep interstitials away. Errors and completed plays arm a reload countdown that
 * Update runs each frame against a retry budget, which is refilled whenever an ad becomes
 * playable.
 */
using Shell;
using UnityEngine;
using UnityEngine.Events;

public class BaiduVideoAd
{
    private int preLoadLimitTime;
    private int currentPreLoadLimitTime;
    private float preloadTime;
    private bool clickedVideo;
    private bool completedVideo;
    private bool usePreload;
    private bool startPreload;
    private float currentPreloadTime;
    private VideoAd videoAd;
    private UnityAction<bool> successCallback;
    private UnityAction notFillCallback;
    private UnityAction<bool> clickVideoCallback;
    private float lastPlayTime;
    private float videoWaitTime;
    private bool m_IsShow;
    /// <summary>
    /// True while a video plays and for videoWaitTime real-time seconds after a completed one; with
    /// a 2-second wait and completion at 50 s, it reads true at 51 s and false at 52 s.
    /// </summary>
    public bool isShow
    {
        private set
        {
            m_IsShow = value;
        }
        get
        {
            if (!m_IsShow)
            {
                if (lastPlayTime <= 0 || Time.realtimeSinceStartup - lastPlayTime >= videoWaitTime)
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Same contract as the interstitial Prepare: it does nothing when an ad is playable, otherwise
    /// it loads now, with reset choosing between the full retry budget and none.
    /// </summary>
    public void Prepare(bool reset = false)
    {
        if (videoAd == null || videoAd.IsAdPlayable())
        {
            return;
        }
        if (usePreload)
        {
            currentPreloadTime = 0f;
            currentPreLoadLimitTime = (reset ? preLoadLimitTime : 0);
            startPreload = false;
        }
        videoAd.LoadAd();
    }

    public bool IsReady
    {
        get
        {
            if (videoAd == null)
            {
                return false;
            }
            if (!videoAd.IsAdPlayable())
            {
                return false;
            }
            // A playable video is still reported as not ready while an interstitial is on screen.
            if (BaiduAds.interstitialAd.isShow)
            {
                return false;
            }
            BaiduAds.Trace("视频广告准备完毕>>>>>");
            return true;
        }
    }

    public void Show(UnityAction<bool> success, UnityAction notFill, UnityAction<bool> clickVideo = null)
    {
        if (videoAd == null)
        {
            // When there is no ad object or nothing playable, notFill runs at once instead of
            // waiting for a callback.
            notFill?.Invoke();
            return;
        }
        if (videoAd.IsAdPlayable())
        {
            BaiduAds.Trace("视频广告 准备播放");
            // The flags are reset for each play, so the close callback reports only this play's
            // completion and click.
            completedVideo = false;
            clickedVideo = false;
            clickVideoCallback = clickVideo;
            successCallback = success;
            notFillCallback = notFill;
            videoAd.PlayAdVideo();
            return;
        }
        BaiduAds.Trace("视频广告 没有填充");
        notFill?.Invoke();
        currentPreloadTime = 0f;
        startPreload = false;
        videoAd.LoadAd();
    }

    public void Dispose()
    {
        currentPreloadTime = 0f;
        currentPreLoadLimitTime = 0;
        if (videoAd == null)
        {
            return;
        }
        videoAd.Dispose();
    }

    public void InitData(int PID, bool usePreload, float preloadTime, int preLoadLimitTime, float videoWaitTime)
    {
        BaiduAds.Trace("视频广告 初始化");
        this.preloadTime = preloadTime;
        this.usePreload = usePreload;
        this.preLoadLimitTime = preLoadLimitTime;
        this.videoWaitTime = videoWaitTime;
        isShow = false;
        startPreload = false;
        // A lastPlayTime of 0 keeps isShow false until a video has been completed.
        lastPlayTime = 0f;
        if (usePreload)
        {
            currentPreloadTime = 0f;
            currentPreLoadLimitTime = preLoadLimitTime;
        }
        videoAd = new VideoAd(PID);
        videoAd.VideoCompleted = delegate {
            BaiduAds.Trace("视频广告 VideoCompleted");
            completedVideo = true;
        };
        videoAd.VideoAdClick = delegate {
            BaiduAds.Trace("视频广告 VideoAdClick");
            clickedVideo = true;
            MobileManager.BaiduAFClickVideoAd();
        };
        videoAd.VideoAdClose = delegate {
            isShow = false;
            BaiduAds.Trace("视频广告 VideoAdClose");
            // success receives whether the video was watched to the end, and the click callback
            // receives whether it was clicked; either may be null.
            successCallback?.Invoke(completedVideo);
            clickVideoCallback?.Invoke(clickedVideo);
            if (completedVideo)
            {
                lastPlayTime = Time.realtimeSinceStartup;
                if (usePreload)
                {
                    // Forces a budget of 1, so a completed play schedules at most one background
                    // reload even if the budget had run out.
                    currentPreLoadLimitTime = 1;
                    OnPreloadRetry();
                }
            }
        };
        videoAd.VideoAdError = delegate (int errorCode) {
            BaiduAds.Trace("视频广告 错误 : " + BaiduAdError.GetErrorCode(errorCode));
            // The notFill stored by the last Show that started playback runs on any error,
            // including errors from background reloads.
            notFillCallback?.Invoke();
            OnPreloadRetry();
        };
        videoAd.VideoAdPlayable = delegate {
            BaiduAds.Trace("视频广告已经准备好，可以调用PlayVideo()方法");
            if (usePreload)
            {
                currentPreLoadLimitTime = preLoadLimitTime;
            }
        };
        videoAd.VideoAdStart = delegate {
            BaiduAds.Trace("视频广告开始播放时回调");
            isShow = true;
        };

        videoAd.LoadAd();
    }

    private void OnPreloadRetry()
    {
        if (!usePreload || currentPreLoadLimitTime <= 0)
        {
            return;
        }
        currentPreloadTime = 0f;
        startPreload = true;
    }

    public void Update()
    {
        if (!startPreload)
        {
            return;
        }
        if (videoAd == null)
        {
            return;
        }
        if (videoAd.IsAdPlayable())
        {
            return;
        }
        if (!usePreload || currentPreLoadLimitTime <= 0)
        {
            return;
        }
        // Counts up in frame time; once preloadTime is reached it spends one unit of budget and
        // loads, and the next error or completion decides whether another countdown starts.
        currentPreloadTime += Time.deltaTime;
        if (currentPreloadTime >= preloadTime)
        {
            currentPreloadTime = 0f;
            currentPreLoadLimitTime--;
            startPreload = false;
            videoAd.LoadAd();
        }
    }
}
