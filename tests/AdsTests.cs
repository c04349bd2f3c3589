/*
 * Checks the game's ad flow: each test loads the game, drives it with Do commands (taps, waits,
 * key presses) or Player.Run, and asserts on the ad calls recorded in ServiceLog.calls and
 * AndroidDevice.calls, which Count joins and matches by prefix. Switches such as
 * AndroidDevice.videoErrorCode and videoUnfinished, ServiceLog.exitAnswer and dlVideoFill are set
 * before or between steps to steer how loads, plays and prompts turn out.
 */
using System.Linq;
using Shell;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class AdsTests : Game
    {
        /// <summary>
        /// These are prefixes of the device-log entries for loading and for playing a video; Count
        /// matches by prefix, so any arguments after them do not matter.
        /// </summary>
        const string Load = "com.fisf.video.FiVideo.load", Play = "com.fisf.video.FiVideo.play";

        static int Count(string call) => ServiceLog.calls.Concat(AndroidDevice.calls).Count(c => c.StartsWith(call));

        [Fact]
        public void FinishedVideo_Rewards_ThenTheNextLoadsThreeSecondsLater()
        {
            LoadGame();
            Do("tap HUD/ShopButton");
            Do("tap Panel_Shop/WatchAdGetCoins");
            Assert.Equal("+50", Get<Text>("Panel_DiamondReward/Amount").text);
            Assert.Equal(1, Count(Play));
            Do("wait 1.5");
            Assert.False(BaiduAds.videoAd.IsReady);
            Do("wait 1");
            Assert.Equal(2, Count(Load));
            Assert.True(BaiduAds.videoAd.IsReady);
        }

        [Fact]
        public void NoFillTap_LoadsAtOnce_UnfinishedVideo_FailsWithoutReload()
        {
            // Error 1001 is in force only while LoadGame runs, so the startup load fails; clearing
            // it afterwards lets the load started by the tap succeed.
            AndroidDevice.videoErrorCode = 1001;
            LoadGame();
            AndroidDevice.videoErrorCode = 0;
            Do("tap HUD/ShopButton");
            Do("tap Panel_Shop/WatchAdGetCoins");
            Assert.Equal("NO AVAILABLE VIDEOS!\n", Tips());
            Assert.True(BaiduAds.videoAd.IsReady);   // the tap started a load at once
            AndroidDevice.videoUnfinished = true;
            Do("wait 1");
            Do("tap Panel_Shop/WatchAdGetCoins");
            Assert.Equal("VIDEO PLAY FAILURE!\n", Tips());
            // Five seconds is past the time by which a finished video had reloaded in the first
            // test, so a count still at two shows no reload was made.
            Do("wait 5");
            Assert.Equal(2, Count(Load));   // an unfinished video schedules no reload
        }

        [Fact]
        public void VideoLoadErrors_RetryFiveTimes_ThreeSecondsApart()
        {
            AndroidDevice.videoErrorCode = 1001;
            LoadGame();
            Player.Run(1.8f);
            Assert.Equal(1, Count(Load));
            Player.Run(0.3f);
            Assert.Equal(2, Count(Load));
            Player.Run(30f);
            Assert.Equal(6, Count(Load));
        }

        [Fact]
        public void Interstitial_HonoursNoAds_Gap_AndVideoOnScreen()
        {
            LoadGame();
            MobileManager.ShowInterstitial(true);
            MobileManager.ShowInterstitial(false);
            Assert.Equal(1, Count("InterstitialAd.ShowAd"));
            Do("wait 4");   // reloaded after 3 s, but inside the 5 s gap
            MobileManager.ShowInterstitial(false);
            Assert.Equal(1, Count("InterstitialAd.ShowAd"));
            Do("wait 2");
            Do("tap HUD/ShopButton");
            Do("tap Panel_Shop/WatchAdGetCoins");   // a finished video holds interstitials off for 2 s
            MobileManager.ShowInterstitial(false);
            Assert.Equal(1, Count("InterstitialAd.ShowAd"));
            Do("wait 1.1");
            MobileManager.ShowInterstitial(false);
            Assert.Equal(2, Count("InterstitialAd.ShowAd"));
        }

        [Fact]
        public void Escape_ShowsExitAd_CancelReloads_QuitQuits()
        {
            LoadGame();
            // exitAnswer is the reply to the exit prompt: false keeps the game running and lets
            // the exit ad reload, while true makes the next Escape set Player.quit.
            ServiceLog.exitAnswer = false;
            Do("key Escape");
            Assert.Equal(1, Count("ExitAd.Show(155458)"));
            Assert.False(Player.quit);
            Do("wait 8.8");
            Assert.Equal(1, Count("ExitAd.Load"));
            Do("wait 0.3");   // a dismissed exit ad reloads 10 s later
            Assert.Equal(2, Count("ExitAd.Load"));
            ServiceLog.exitAnswer = true;
            Do("key Escape");
            Assert.True(Player.quit);
        }

        [Fact]
        public void InactiveBanner_ReadsZero_AndIgnoresShow()
        {
            LoadGame();
            BaiduAds.bannerAd.Show();
            BaiduAds.bannerAd.SetPosition(0, 100);
            Assert.Equal(0, BaiduAds.bannerAd.width + BaiduAds.bannerAd.height);
            Assert.Equal(0, Count("BannerAd.LoadAd") + Count("BannerAd.Show") + Count("BannerAd.SetPosition"));
        }

        [Fact]
        public void NotificationRateUsAndInGameVideo_ReachTheirStandIns()
        {
            LoadGame();
            Assert.Contains("NotificationAd.Load(155458)", ServiceLog.calls);
            Assert.Contains("AppRater.SetFirstShowTime(0)", ServiceLog.calls);
            var dl = BaiduAds.dlVideoAd;
            dl.Hide();   // nothing shown yet: ignored
            // 10.6 and 3.2 are rounded to the nearest whole numbers, which is why the log shows
            // SetPosition(11, 3).
            dl.Show(new Vector2(10.6f, 3.2f));
            ServiceLog.dlVideoFill = false;
            dl.Hide();   // hides and reloads, which finds nothing, so the next Show does nothing
            dl.Show(Vector2.zero);
            // The frame step lets the destroy of the BaiduAds object go through, and that teardown
            // is what logs DLVideoAd.Dispose.
            Object.Destroy(GameObject.Find("BaiduAds"));
            Player.Step();
            Assert.Equal(new[]
            {
                "DLVideoAd.new(200, 200)", "DLVideoAd.LoadAd()", "DLVideoAd.Show()", "DLVideoAd.SetPosition(11, 3)",
                "DLVideoAd.HideAd()", "DLVideoAd.LoadAd()", "DLVideoAd.Dispose()",
            }, ServiceLog.calls.Where(c => c.StartsWith("DLVideoAd")));
        }
    }
}
