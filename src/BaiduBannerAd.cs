/*
 * Wraps the SDK banner ad behind an on/off flag, so that when it is inactive every call is a
 * no-op. InitData loads immediately if active, and a load error arms a 3-second countdown that
 * Update runs each frame before loading again. The isShow flag records whether Show or SetPosition
 * last displayed the banner, so SetPosition knows whether it must show it first.
 */
using Shell;
using UnityEngine;

public class BaiduBannerAd
{
    private float preloadTime;
    private bool startPreload;
    private bool isActive;
    private bool isShow;

    private BannerAd bannerAd;
    public void InitData(bool isActiveBannerAD,int PID, AdPosition adPosition = AdPosition.Bottom)
    {
        isActive = isActiveBannerAD;
        preloadTime = 0;
        startPreload = false;
        isShow = false;
        bannerAd = new BannerAd(PID, adPosition);
        // Width and height are only logged here; callers read them live through the width and
        // height properties.
        bannerAd.BannerAdLoaded = delegate
        {
            BaiduAds.Trace("横幅广告 宽 : " + bannerAd.GetWidthInPixels() + ", 高 : " + bannerAd.GetHeightInPixels());
        };
        // Every error schedules another load after 3 seconds; unlike the interstitial and video
        // wrappers, there is no retry budget.
        bannerAd.BannerAdError = delegate (string errorMessage)
        {
            BaiduAds.Trace("横幅广告 加载错误 : " + errorMessage);
            startPreload = true;
            preloadTime = 3f;
        };
        bannerAd.BannerAdClicked = delegate
        {
            BaiduAds.Trace("横幅广告 点击");
        };
        if (isActive)
        {
            bannerAd.LoadAd();
        }
    }

    /// <summary>
    /// 挂载
    /// </summary>
    public void Show()
    {
        if (!isActive)
        {
            return;
        }
        if (bannerAd == null)
        {
            return;
        }
        isShow = true;
        bannerAd.Show();
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        if (!isActive)
        {
            return;
        }
        if (bannerAd == null)
        {
            return;
        }
        isShow = false;
        bannerAd.HideAd();
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void Dispose()
    {
        if (bannerAd == null)
        {
            return;
        }
        bannerAd.Dispose();
    }

    /// <summary>
    /// Positions the banner and shows it first if it is hidden, so a caller can move and reveal it
    /// in one call.
    /// </summary>
    public void SetPosition(int x, int y)
    {
        if (!isActive)
        {
            return;
        }
        if (bannerAd == null)
        {
            return;
        }
        if (isShow)
        {
            bannerAd.SetPosition(x, y);
        }
        else
        {
            isShow = true;
            bannerAd.Show();
            bannerAd.SetPosition(x, y);
        }
    }

    /// <summary>
    /// Returns 0 when the banner is inactive or not created, otherwise the SDK's current width in
    /// pixels.
    /// </summary>
    public int width
    {
        get
        {
            if (!isActive)
            {
                return 0;
            }
            if (bannerAd == null)
            {
                return 0;
            }
            return bannerAd.GetWidthInPixels();
        }
    }

    public int height
    {
        get
        {
            if (!isActive)
            {
                return 0;
            }
            if (bannerAd == null)
            {
                return 0;
            }
            return bannerAd.GetHeightInPixels();
        }
    }

    public void Update()
    {
        if (!isActive)
        {
            return;
        }
        if (bannerAd == null)
        {
            return;
        }
        // Counts down the delay set by the error callback; reaching zero clears the flag before
        // LoadAd, so each error leads to a single load.
        if (startPreload)
        {
            preloadTime -= Time.deltaTime;
            if (preloadTime <= 0)
            {
                startPreload = false;
                bannerAd.LoadAd();
            }
        }
    }
}
