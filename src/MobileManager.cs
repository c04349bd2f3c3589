/// <summary>
/// The game's entry to analytics and ads; hands each call on to AndroidManager.
/// </summary>
public static class MobileManager
{
    public static void EventLabel(string eventID, string label)
    {
        AndroidManager.GetInstance().EventLabel(eventID, label);
    }

    public static void ShowInterstitial(bool isNoAds)
    {
        AndroidManager.GetInstance().ShowInterstitial(isNoAds);
    }

    public static void BaiduAFClickInterstitialAd()
    {
        AndroidManager.GetInstance().BaiduAFClickInterstitialAd();
    }

    public static void BaiduAFClickVideoAd()
    {
        AndroidManager.GetInstance().BaiduAFClickVideoAd();
    }
}
