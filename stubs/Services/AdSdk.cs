// Stand-in for the ad SDK's Shell classes: each call is recorded in ServiceLog and answered through the game's Shell delegates.

namespace Shell
{
    public class InterstitialAd
    {
        public InterstitialAdBridgeCallback InterstitialAdReceive;
        public InterstitialAdBridgeCallback InterstitialAdPresent;
        public InterstitialAdBridgeCallback InterstitialAdClicked;
        public InterstitialAdBridgeCallback InterstitialAdDismissed;
        public InterstitialAdErrorCallback InterstitialAdError;
        private int pid;
        private bool ready;

        public InterstitialAd(int pid)
        {
            this.pid = pid;
            ServiceLog.Add("InterstitialAd.new", pid);
        }

        public void LoadAd()
        {
            ServiceLog.Add("InterstitialAd.LoadAd", pid);
            ready = ServiceLog.interstitialFill;
            if (ready) InterstitialAdReceive?.Invoke();
            else InterstitialAdError?.Invoke(ServiceLog.NoFillCode);
        }

        public bool IsReadyToShow()
        {
            return ready;
        }

        // A loaded ad is used up: it presents, and the player closes it.
        public void ShowAd()
        {
            ServiceLog.Add("InterstitialAd.ShowAd", pid);
            if (!ready) return;
            ready = false;
            InterstitialAdPresent?.Invoke();
            InterstitialAdDismissed?.Invoke();
        }

        public void Dispose()
        {
            ServiceLog.Add("InterstitialAd.Dispose", pid);
            ready = false;
        }
    }

    public class BannerAd
    {
        public BannerAdCallback BannerAdLoaded;
        public BannerAdCallback BannerAdClicked;
        public BannerAdErrorCallback BannerAdError;
        // Size of a filled banner, in pixels.
        private const int Width = 640, Height = 100;
        private int pid;
        private bool loaded;

        public BannerAd(int pid, AdPosition position)
        {
            this.pid = pid;
            ServiceLog.Add("BannerAd.new", pid, position);
        }

        public void LoadAd()
        {
            ServiceLog.Add("BannerAd.LoadAd", pid);
            loaded = ServiceLog.bannerFill;
            if (loaded) BannerAdLoaded?.Invoke();
            else BannerAdError?.Invoke(ServiceLog.NoFillMessage);
        }

        public void Show() { ServiceLog.Add("BannerAd.Show", pid); }
        public void HideAd() { ServiceLog.Add("BannerAd.HideAd", pid); }
        public void SetPosition(int x, int y) { ServiceLog.Add("BannerAd.SetPosition", x, y); }
        public int GetWidthInPixels() { return loaded ? Width : 0; }
        public int GetHeightInPixels() { return loaded ? Height : 0; }

        public void Dispose()
        {
            ServiceLog.Add("BannerAd.Dispose", pid);
            loaded = false;
        }
    }

    public class ExitAd
    {
        public ExitAdBridgeCallback ExitAdReceived;
        public ExitAdBridgeCallback ExitAdPresent;
        public ExitAdBridgeCallback ExitAdClicked;
        public ExitAdBridgeCallback ExitAdCanceled;
        public ExitAdBridgeCallback ExitAdDismissed;
        public ExitAdBridgeCallback ExitAdExit;
        public ExitAdErrorCallback ExitAdError;
        private int pid;
        private bool received;

        public ExitAd(int pid)
        {
            this.pid = pid;
            ServiceLog.Add("ExitAd.new", pid);
        }

        public void Load()
        {
            ServiceLog.Add("ExitAd.Load", pid);
            received = ServiceLog.exitFill;
            if (received) ExitAdReceived?.Invoke();
            else ExitAdError?.Invoke(ServiceLog.NoFillCode);
        }

        public void Fill()
        {
            ServiceLog.Add("ExitAd.Fill", pid);
        }

        // The exit dialog always asks; the ad is presented in it only when one was received.
        public void Show()
        {
            ServiceLog.Add("ExitAd.Show", pid);
            if (received)
            {
                received = false;
                ExitAdPresent?.Invoke();
            }
            if (ServiceLog.exitAnswer)
            {
                ExitAdExit?.Invoke();
                return;
            }
            ExitAdCanceled?.Invoke();
            ExitAdDismissed?.Invoke();
        }
    }

    public class DLVideoAd
    {
        public DLVideoAdCallback DLVideoAdLoaded;
        public DLVideoAdCallback DLVideoAdClicked;
        public DLVideoAdErrorCallback DLVideoAdError;
        private bool ready;

        public DLVideoAd(int width, int height)
        {
            ServiceLog.Add("DLVideoAd.new", width, height);
        }

        public void LoadAd()
        {
            ServiceLog.Add("DLVideoAd.LoadAd");
            ready = ServiceLog.dlVideoFill;
            if (ready) DLVideoAdLoaded?.Invoke();
            else DLVideoAdError?.Invoke(ServiceLog.NoFillMessage);
        }

        public bool IsReadyToShow()
        {
            return ready;
        }

        public void Show() { ServiceLog.Add("DLVideoAd.Show"); }
        public void SetPosition(int x, int y) { ServiceLog.Add("DLVideoAd.SetPosition", x, y); }

        // Hiding uses up the shown ad.
        public void HideAd()
        {
            ServiceLog.Add("DLVideoAd.HideAd");
            ready = false;
        }

        public void Dispose()
        {
            ServiceLog.Add("DLVideoAd.Dispose");
            ready = false;
        }
    }

    public static class NotificationAd
    {
        public static NotificationCallback OnRewarded;
        public static NotificationCallback OnAdClosed;

        public static void Load(int pid) { ServiceLog.Add("NotificationAd.Load", pid); }
    }

    public static class AppRater
    {
        public static void SetFirstShowTime(int hours) { ServiceLog.Add("AppRater.SetFirstShowTime", hours); }
        public static void ShowRatingDialog() { ServiceLog.Add("AppRater.ShowRatingDialog"); }
    }

    public static class AppsFlyerLog
    {
        public static void StartApp() { ServiceLog.Add("AppsFlyerLog.StartApp"); }
        public static void ClickInterstitialAd() { ServiceLog.Add("AppsFlyerLog.ClickInterstitialAd"); }
        public static void ClickRewardVideo() { ServiceLog.Add("AppsFlyerLog.ClickRewardVideo"); }
        public static void LevelAchieved(int level) { ServiceLog.Add("AppsFlyerLog.LevelAchieved", level); }
        public static void RebornByVirtualCurrency() { ServiceLog.Add("AppsFlyerLog.RebornByVirtualCurrency"); }
        public static void RebornByWatchVideo() { ServiceLog.Add("AppsFlyerLog.RebornByWatchVideo"); }
    }
}
