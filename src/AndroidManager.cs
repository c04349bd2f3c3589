/*
 * Provides one persistent MonoBehaviour through which game code reaches platform services: it
 * reads the current Android activity at startup and forwards analytics events, level progress, and
 * ad or rating requests to static SDK wrappers. The instance is either built bare by GetInstance
 * or cloned from a Resources prefab by Create. In both cases Awake runs before the factory
 * returns, records itself as the shared instance and survives scene loads.
 */
using UnityEngine;


public class AndroidManager : MonoBehaviour
{
    static AndroidManager m_Instance  = null;
    private AndroidJavaObject m_JavaObject;

    /// <summary>
    /// Lazily builds an empty GameObject carrying this component. Awake has already set m_Instance
    /// by the time AddComponent returns, so later calls get the same object.
    /// </summary>
    public static AndroidManager GetInstance () {
        if(m_Instance == null) {
            GameObject instance = new GameObject("AndroidManager");
            m_Instance = instance.AddComponent<AndroidManager>();
        }
        return m_Instance;
    }

    /// <summary>
    /// Uses the same lazy pattern as GetInstance, but clones the prefab at
    /// MobileManager/AndroidManager so its serialized settings apply. Renaming the clone removes
    /// the "(Clone)" suffix that Unity adds.
    /// </summary>
    public static AndroidManager Create () {
        if(m_Instance == null) {
            var manager = GameObject.Instantiate(Resources.Load<AndroidManager>("MobileManager/AndroidManager"));
            manager.name = "AndroidManager";
            m_Instance = manager.GetComponent<AndroidManager>();
        }
        return m_Instance;
    }
    /// <summary>
    /// DontDestroyOnLoad keeps both the manager and its Java activity handle alive across scene
    /// changes.
    /// </summary>
    void Awake () {
        m_Instance = this;
        DontDestroyOnLoad(this);
        InitData();
    }

    /// <summary>
    /// Reads UnityPlayer.currentActivity, the Activity hosting the Unity player, into m_JavaObject.
    /// This needs the Android player and is the only place the field is set.
    /// </summary>
    void InitData () {
        AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if(javaClass != null) {
            m_JavaObject = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    public void BaiduOpenRankActivity () {
    }

    public void BaiduRankReport(int score) {
    }

    /// <summary>
    /// These methods pass each gameplay event unchanged to Shell.AppsFlyerLog, and none of them use
    /// the Java activity.
    /// </summary>
    public void BaiduAFOpenGame () {
        Shell.AppsFlyerLog.StartApp();
    }

    public void BaiduAFClickInterstitialAd () {
        Shell.AppsFlyerLog.ClickInterstitialAd();
    }

    public void BaiduAFClickVideoAd () {
        Shell.AppsFlyerLog.ClickRewardVideo();
    }

    public void BaiduAFPassLevel (int level) {
        Shell.AppsFlyerLog.LevelAchieved(level);
    }

    public void BaiduAFRebornByGold () {
        Shell.AppsFlyerLog.RebornByVirtualCurrency();
    }

    public void BaiduAFRebornByWatchAd () {
        Shell.AppsFlyerLog.RebornByWatchVideo();
    }

    public void EventLabel (string eventID, string label) {
        UmengSDK.Instance.Event(eventID, label);
    }

    /// <summary>
    /// Passes the key, attribute and numeric value straight through to CountEvent.
    /// </summary>
    public void EventMap (string eventID, string key, string attribute, int value) {
        UmengSDK.Instance.CountEvent(eventID, key, attribute, value);
    }

    public void StartLevel (int label) {
        UmengSDK.Instance.StartLevel(label);
    }

    public void FailLevel (int label) {
        UmengSDK.Instance.FailLevel(label);
    }

    public void FinishLevel (int label) {
        UmengSDK.Instance.FinishLevel(label);
    }

    /// <summary>
    /// Ad, rating and highest-level or score calls are forwarded to the static BaiduAds members.
    /// </summary>
    public void ShowInterstitial (bool isNoAds) {
        BaiduAds.interstitialAd.Show(isNoAds);
    }

    public void ShowRateUs () {
        BaiduAds.rateUs.Show();
    }

    public void HighestLevel (int level) {
        BaiduAds.gaStatistics.HighestLevel(level);
    }

    public void HighestScore (int score) {
        BaiduAds.gaStatistics.HighestScore(score);
    }

    public void LevelStart (int level) {
        BaiduAds.gaStatistics.LevelStart(level);
    }

    public void LevelFail (int level, int score) {
        BaiduAds.gaStatistics.LevelFail(level, score);
    }

    public void LevelComplete (int level,int score) {
        BaiduAds.gaStatistics.LevelComplete(level, score);
    }
}
