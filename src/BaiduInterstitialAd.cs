/*
 * Wraps the SDK interstitial ad with gating and automatic reloading. Show refuses to display while
 * a video or another interstitial is on screen, or before the minimum gap has passed, and it loads
 * instead when nothing is ready. Errors and dismissals arm a countdown through OnPreloadRetry,
 * which Update runs each frame. Each reload spends one unit of a retry budget, and receiving an ad
 * refills the budget.
 */
using Shell;
using UnityEngine;

public class BaiduInterstitialAd
{
    private int preLoadLimitTime;
    private int currentPreLoadLimitTime;
    private float preloadTime;
    private bool usePreload;
    private bool startPreload;
    private float currentPreloadTime;
    private InterstitialAd interstitialAd;
    private float showTime;
    private float lastShowTime;
    /// <summary>
    /// Set by the present callback and cleared on dismiss; BaiduVideoAd.IsReady reads it so a video
    /// is not played over an interstitial.
    /// </summary>
    public bool isShow;

    /// <summary>
    /// Loads now if nothing is ready and cancels any pending countdown. With reset true the full
    /// retry budget is restored, while the default leaves it at 0, so a failure of this load
    /// schedules no automatic retry.
    /// </summary>
    public void Prepare(bool reset = false)
    {
        if (interstitialAd == null || interstitialAd.IsReadyToShow())
        {
            return;
        }
        if (usePreload)
        {
            currentPreloadTime = 0f;
            currentPreLoadLimitTime = (reset ? preLoadLimitTime : 0);
            startPreload = false;
        }
        interstitialAd.LoadAd();
    }

    public void Show(bool isNoAds)
    {
        if (interstitialAd == null)
        {
            return;
        }
        if (isNoAds)
        {
            return;
        }
        if (interstitialAd.IsReadyToShow())
        {
            if (BaiduAds.videoAd.isShow || isShow)
            {
                BaiduAds.Trace("视频广告展示中", BaiduAds.videoAd.isShow, "已经有插屏展示中", isShow);
                return;
            }
            // lastShowTime starts at -1, so the first show passes this check; after that, with
            // showTime 5 and the last show at 100 s, a call at 103 s is refused and one at 105 s
            // proceeds.
            if (lastShowTime <= 0 || Time.realtimeSinceStartup - lastShowTime >= showTime)
            {
                lastShowTime = Time.realtimeSinceStartup;
                interstitialAd.ShowAd();
            }
            else
            {
                BaiduAds.Trace("两次插屏展示时间太短", Time.realtimeSinceStartup - lastShowTime);
            }
            return;
        }
        // With nothing ready, it loads immediately and drops any pending countdown, leaving the
        // retry budget unchanged.
        startPreload = false;
        currentPreloadTime = 0f;
        interstitialAd.LoadAd();
        BaiduAds.Trace("展示广告 没有填充，加载");
    }

    public void Dispose()
    {
        currentPreloadTime = 0f;
        currentPreLoadLimitTime = 0;
        if (interstitialAd == null)
        {
            return;
        }
        interstitialAd.Dispose();
    }

    public void InitData(int PID, bool usePreload, float preloadTime, int preLoadLimitTime, float showTime)
    {
        this.preloadTime = preloadTime;
        this.usePreload = usePreload;
        this.preLoadLimitTime = preLoadLimitTime;
        this.showTime = showTime;
        lastShowTime = -1f;
        startPreload = false;
        isShow = false;
        if (usePreload)
        {
            currentPreloadTime = 0f;
            currentPreLoadLimitTime = preLoadLimitTime;
        }
        interstitialAd = new InterstitialAd(PID);
        // A received ad refills the retry budget, so later failures again get the full number of
        // retries.
        interstitialAd.InterstitialAdReceive = delegate {
            BaiduAds.Trace("插屏广告 收到");
            if (usePreload)
            {
                currentPreLoadLimitTime = preLoadLimitTime;
            }
        };
        interstitialAd.InterstitialAdPresent = delegate {
            BaiduAds.Trace("插屏广告 显示");
            isShow = true;
        };
        interstitialAd.InterstitialAdClicked = delegate {
            BaiduAds.Trace("插屏广告 点击");
            MobileManager.BaiduAFClickInterstitialAd();
        };
        interstitialAd.InterstitialAdDismissed = delegate {
            BaiduAds.Trace(string.Format("插屏广告 关闭，是否预加载 : {0}，预加载次数 : {1}", usePreload, currentPreLoadLimitTime));
            isShow = false;
            OnPreloadRetry();
        };
        interstitialAd.InterstitialAdError = delegate (int errorCode) {
            BaiduAds.Trace("插屏广告 错误: " + BaiduAdError.GetErrorCode(errorCode), string.Format("是否预加载 : {0}，预加载次数 : {1}", usePreload, currentPreLoadLimitTime));
            OnPreloadRetry();
        };

        interstitialAd.LoadAd();
    }

    /// <summary>
    /// Arms the countdown only while preloading is on and budget remains; otherwise automatic
    /// reloading stops until Show or Prepare loads again.
    /// </summary>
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
        if (interstitialAd == null)
        {
            return;
        }
        if (interstitialAd.IsReadyToShow())
        {
            return;
        }
        if (!usePreload || currentPreLoadLimitTime <= 0)
        {
            return;
        }
        // Counts up in frame time; with preloadTime 3 and a budget of 5, five consecutive failures
        // lead to five reloads about 3 seconds apart, and then no more.
        currentPreloadTime += Time.deltaTime;
        if (currentPreloadTime >= preloadTime)
        {
            currentPreloadTime = 0f;
            currentPreLoadLimitTime--;
            startPreload = false;
            interstitialAd.LoadAd();
        }
    }
}
