/*
 * Scene-independent hub for the ad SDK: one component holds inspector settings, builds one wrapper
 * per ad type in Awake from those settings, and exposes each wrapper through a static property
 * that reads a static instance. Its Update drives the timed reloads of the interstitial, video,
 * exit and banner wrappers, and its OnDestroy releases the DL video ad. The properties and Trace
 * dereference the instance, so they only work after this component's Awake has run, and a second
 * copy's Awake would replace it.
 */
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine;
using UnityEngine.Events;
using Sirenix.OdinInspector;
using Shell;

public class BaiduAds : MonoBehaviour
{
    [SerializeField]
    [LabelText("显示提示")]
    [BoxGroup("配置")]
    private bool showTip;
    /// <summary>
    /// When false, Trace returns before building any string, which silences the logging of every
    /// wrapper.
    /// </summary>
    [SerializeField]
    [LabelText("显示Log")]
    [BoxGroup("配置")]
    private bool showLog;


    [LabelText("ID 通知栏广告")]
    [BoxGroup("数据")]
    public int notificationADPID = 155458;

    [LabelText("ID 退出广告")]
    [BoxGroup("数据")]
    public int baiduExitAdPID = 155458;

    /// <summary>
    /// Passed unchanged to AppRater.SetFirstShowTime through BaiduRateUs.InitData.
    /// </summary>
    [LabelText("首次评分窗口出现时间")]
    [InfoBox("评分窗口出现的等待时间间隔，单位为小时，为1时，则表示是在开机1小时候可以拉起评分窗口", InfoMessageType.Info, "showTip")]
    [BoxGroup("数据")]
    public int baiduRateUsTime;

    [LabelText("是否使用预加载")]
    [BoxGroup("视频广告")]
    [InfoBox("选取上预加载之后，视频广告会根据当前的获取状态进行尝试预加载广告", InfoMessageType.Info, "showTip")]
    public bool videoADUsePreload = true;
    /// <summary>
    /// Seconds of frame time the video wrapper waits before reloading after an error or a completed
    /// play.
    /// </summary>
    [ShowIf("videoADUsePreload", true)]
    [LabelText("预加载时间")]
    [BoxGroup("视频广告")]
    public float videoADPreloadTime = 3f;
    /// <summary>
    /// Number of automatic reloads the video wrapper may make before it stops; the budget is
    /// refilled each time an ad becomes playable.
    /// </summary>
    [ShowIf("videoADUsePreload", true)]
    [LabelText("预加载限制次数")]
    [BoxGroup("视频广告")]
    public int videoADPreloadLimitTimes = 5;
    /// <summary>
    /// After a fully watched video, BaiduVideoAd.isShow stays true for this many real-time seconds,
    /// and the interstitial Show refuses to display while it is true.
    /// </summary>
    [LabelText("播放后插屏等待播放时间")]
    [BoxGroup("视频广告")]
    [InfoBox("视频广告播放后等待的时间，在这个时间段内，不允许再次弹出插屏广告", InfoMessageType.Info, "showTip")]
    public float videoADWaitTimes = 2f;
    [LabelText("ID 视频广告")]
    [BoxGroup("视频广告")]
    public int baiduVideoAdPID = 155458;

    [LabelText("是否使用预加载")]
    [BoxGroup("插屏广告")]
    [InfoBox("选取上预加载之后，插屏广告会根据当前的获取状态进行尝试预加载广告", InfoMessageType.Info, "showTip")]
    public bool interstitialADUsePreload = true;
    [ShowIf("interstitialADUsePreload", true)]
    [LabelText("预加载时间")]
    [BoxGroup("插屏广告")]
    public float interstitialADPreloadTime = 3f;
    [ShowIf("interstitialADUsePreload", true)]
    [LabelText("预加载限制次数")]
    [BoxGroup("插屏广告")]
    public int interstitialADPreloadLimitTimes = 5;
    /// <summary>
    /// Minimum real-time seconds between interstitial ShowAd calls; with 5, a show attempt 3
    /// seconds after the previous one is only logged.
    /// </summary>
    [LabelText("广告展示延迟时间")]
    [BoxGroup("插屏广告")]
    [InfoBox("两个插屏广告之间的最小延迟时间，小于这个时间，则不可展示插屏", InfoMessageType.Info, "showTip")]
    public float interstitialADShowTime = 5f;
    [LabelText("ID 插屏广告")]
    [BoxGroup("插屏广告")]
    public int interstitialADPID = 160665;

    /// <summary>
    /// When false, the banner wrapper never loads, all its calls return early, and width and height
    /// report 0.
    /// </summary>
    [LabelText("是否激活banner广告")]
    [BoxGroup("横幅广告")]
    public bool isActiveBannerAD = false;
    [ShowIf("isActiveBannerAD", true)]
    [LabelText("ID banner广告")]
    [BoxGroup("横幅广告")]
    public int baiduBannerAdPID = 155458;
    [LabelText("banner广告显示位置")]
    [ShowIf("isActiveBannerAD", true)]
    [BoxGroup("横幅广告")]
    public AdPosition bannnerAdPosition = AdPosition.Bottom;
    private BaiduInterstitialAd m_InterstitialAd;
    public static BaiduInterstitialAd interstitialAd
    {
        get
        {
            return instance.m_InterstitialAd;
        }
    }
    private BaiduNotificationAd m_NotificationAd;
    public static BaiduNotificationAd notificationAd
    {
        get
        {
            return instance.m_NotificationAd;
        }
    }
    private BaiduVideoAd m_VideoAd;
    public static BaiduVideoAd videoAd
    {
        get
        {
            return instance.m_VideoAd;
        }
    }
    private BaiduExitAd m_ExitAd;
    public static BaiduExitAd exitAd
    {
        get
        {
            return instance.m_ExitAd;
        }
    }
    private BaiduBannerAd m_BannerAd;
    public static BaiduBannerAd bannerAd
    {
        get
        {
            return instance.m_BannerAd;
        }
    }
    private BaiduRateUs m_RateUs;
    public static BaiduRateUs rateUs
    {
        get
        {
            return instance.m_RateUs;
        }
    }
    private BaiduDLVideoAd m_DLVideoAd;
    public static BaiduDLVideoAd dlVideoAd
    {
        get
        {
            return instance.m_DLVideoAd;
        }
    }
    private BaiduGA m_GA;
    public static BaiduGA gaStatistics
    {
        get
        {
            return instance.m_GA;
        }
    }


    /// <summary>
    /// Assigned in Awake and read by every static property and by Trace.
    /// </summary>
    private static BaiduAds instance;
    private void Awake()
    {
        instance = this;
        m_InterstitialAd = new BaiduInterstitialAd();
        m_InterstitialAd.InitData(interstitialADPID, interstitialADUsePreload, interstitialADPreloadTime, interstitialADPreloadLimitTimes, interstitialADShowTime);

        m_NotificationAd = new BaiduNotificationAd();
        m_NotificationAd.InitData(notificationADPID);

        m_VideoAd = new BaiduVideoAd();
        m_VideoAd.InitData(baiduVideoAdPID, videoADUsePreload, videoADPreloadTime, videoADPreloadLimitTimes, videoADWaitTimes);

        m_ExitAd = new BaiduExitAd();
        m_ExitAd.InitData(baiduExitAdPID);

        m_BannerAd = new BaiduBannerAd();
        m_BannerAd.InitData(isActiveBannerAD, baiduBannerAdPID, bannnerAdPosition);

        m_RateUs = new BaiduRateUs();
        m_RateUs.InitData(baiduRateUsTime);

        m_DLVideoAd = new BaiduDLVideoAd();
        m_DLVideoAd.InitData();

        m_GA = new BaiduGA();
        m_GA.InitData();

        // Keeps the component, and with it the wrappers it owns, alive across scene loads.
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Only these four wrappers run per-frame work: retry countdowns, and for the exit ad the
    /// Escape key check.
    /// </summary>
    private void Update()
    {
        if (m_InterstitialAd != null)
        {
            m_InterstitialAd.Update();
        }
        if (m_VideoAd != null)
        {
            m_VideoAd.Update();
        }
        if (m_ExitAd != null)
        {
            m_ExitAd.Update();
        }
        if (m_BannerAd != null)
        {
            m_BannerAd.Update();
        }
    }

    /// <summary>
    /// Joins the arguments with commas and logs them as one line, so Trace("a", true, 3) logs
    /// a,True,3; nothing is built when showLog is off.
    /// </summary>
    public static void Trace(params object[] objs)
    {
        if (!instance.showLog)
        {
            return;
        }
        string message = "";
        int i = 0;
        int count = objs.Length;
        while (i < count)
        {
            message += objs[i].ToString() + ((i < count - 1) ? "," : "");
            i++;
        }
        Debug.Log(message);
    }

    /// <summary>
    /// Only the DL video ad is disposed here; the other wrappers are left as they are.
    /// </summary>
    private void OnDestroy()
    {
        if (m_DLVideoAd != null)
        {
            m_DLVideoAd.OnDestroy();
        }
    }


}
