/*
 * Manages one DL video ad. InitData creates it with fixed size arguments and starts loading. Show
 * displays it at a rounded screen position only when the SDK reports it ready, and Hide removes it
 * and immediately loads a replacement. BaiduAds calls OnDestroy to dispose it.
 */
using Shell;
using UnityEngine;

/// <summary>
/// 带量广告
/// </summary>
public class BaiduDLVideoAd
{
    private DLVideoAd m_DLVideoAd;
    private bool m_HasShown;
    public void InitData()
    {
        BaiduAds.Trace("带量广告 初始化");
        m_DLVideoAd = new DLVideoAd(200, 200);
        m_DLVideoAd.DLVideoAdLoaded = delegate
        {
            BaiduAds.Trace("带量广告 DLVideoAdLoaded");
        };
        m_DLVideoAd.DLVideoAdError = delegate (string errorMessage)
        {
            BaiduAds.Trace("带量广告 DLVideoAdError " + errorMessage);
        };
        m_DLVideoAd.DLVideoAdClicked = delegate
        {
            BaiduAds.Trace("带量广告 DLVideoAdClicked");
        };
        m_DLVideoAd.LoadAd();
    }

    public void Show(Vector2 position)
    {
        if (m_DLVideoAd == null)
        {
            return;
        }
        if (!m_DLVideoAd.IsReadyToShow())
        {
            return;
        }
        BaiduAds.Trace("带量广告 Show");
        m_DLVideoAd.Show();
        // Position components are rounded to whole pixels, so (10.6, 20.4) becomes (11, 20).
        m_DLVideoAd.SetPosition(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.y));
        m_HasShown = true;
    }

    public void Hide()
    {
        if (m_DLVideoAd == null)
        {
            return;
        }
        // Hide before a successful Show does nothing, so it never triggers an extra load.
        if (!m_HasShown)
        {
            return;
        }
        m_HasShown = false;
        BaiduAds.Trace("带量广告 Hide");
        m_DLVideoAd.HideAd();
        m_DLVideoAd.LoadAd();
    }

    public void OnDestroy()
    {
        BaiduAds.Trace("带量广告 销毁");
        if (m_DLVideoAd != null)
        {
            m_DLVideoAd.Dispose();
        }
    }
}
