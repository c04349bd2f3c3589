/*
 * Checks that the game's analytics calls reach Umeng, GA, AppsFlyer and the device. Each test
 * loads the game, makes calls on UmengSDK or AndroidManager or raises lifecycle events, and then
 * compares the recorded log entries, in order, with an expected list. Most checks read
 * ServiceLog.calls, while the GA wrapper check reads AndroidDevice.calls. Two tests clear the log
 * after LoadGame so that only their own calls are compared.
 */
using System.Collections.Generic;
using System.Linq;
using Shell;
using Umeng;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AnalyticsTests : Game
    {
        /// <summary>
        /// Only entries starting with "Analytics." or "GA." are kept, in log order, so Assert.Equal
        /// checks their sequence as well as their content.
        /// </summary>
        static string[] Umeng() => ServiceLog.calls.Where(c => c.StartsWith("Analytics.") || c.StartsWith("GA.")).ToArray();

        [Fact]
        public void SceneStart_OpensUmengSession_AndSignsIn()
        {
            LoadGame();
            Assert.Equal(new[]
            {
                "Analytics.StartWithAppKeyAndChannelId(YOUR_UMENG_APP_KEY, baidu)",
                "Analytics.Event(phone_type, Stand-in Device)",
                "Analytics.SetLogEnabled(False)",
                "GA.ProfileSignIn(stand-in-device-0001, Stand-in Device)",
            }, Umeng());
        }

        [Fact]
        public void UmengSDK_Calls_ReachUmeng_AndDestroySignsOff()
        {
            LoadGame();
            // Clearing after LoadGame drops the startup session entries, leaving only the calls
            // made below.
            ServiceLog.calls.Clear();
            var sdk = UmengSDK.Instance;
            sdk.Event("a");
            sdk.Event("b", "label");
            sdk.Event("c", new Dictionary<string, string> { { "k", "v" } });
            sdk.CountEvent("d", "on", 2);   // a single attribute goes under "state"
            sdk.CountEvent("e", "k", "v", 3);
            // Level numbers are logged as "level" followed by the number, so StartLevel(3) becomes
            // GA.StartLevel(level3).
            sdk.StartLevel(3);
            sdk.FinishLevel(3);
            sdk.FailLevel(4);
            sdk.Pay(1.5, GA.PaySource.Alipay, 100);
            // The item form of Pay is logged with the source moved forward: Pay(2, "ball", 1,
            // AppStore, 2) gives GA.Pay(2, AppStore, ball, 1, 2).
            sdk.Pay(2, "ball", 1, GA.PaySource.AppStore, 2);
            sdk.Buy("ball", 2, 50);
            sdk.Use("ball", 1, 50);
            sdk.Bonus(10, GA.BonusSource.Reward);
            sdk.Bonus("ball", 1, 50, GA.BonusSource.PlayerGift);
            // Destroying UmengSDK's object and stepping one frame produces GA.ProfileSignOff, the
            // last expected entry.
            Object.Destroy(sdk.gameObject);
            Player.Step();
            Assert.Equal(new[]
            {
                "Analytics.Event(a)", "Analytics.Event(b, label)", "Analytics.Event(c, {k=v})",
                "Analytics.Event(d, {state=on}, 2)", "Analytics.Event(e, {k=v}, 3)",
                "GA.StartLevel(level3)", "GA.FinishLevel(level3)", "GA.FailLevel(level4)",
                "GA.Pay(1.5, Alipay, 100)", "GA.Pay(2, AppStore, ball, 1, 2)", "GA.Buy(ball, 2, 50)",
                "GA.Use(ball, 1, 50)", "GA.Bonus(10, Reward)", "GA.Bonus(ball, 1, 50, PlayerGift)",
                "GA.ProfileSignOff()",
            }, Umeng());
        }

        [Fact]
        public void LifeCycle_PauseResumeAndQuit_ReachUmeng()
        {
            LoadGame();
            Player.ApplicationPause(true);
            Player.ApplicationPause(false);
            Application.Quit();
            // Only entries starting with "Analytics.on" are compared, so any other logging done by
            // the pause, resume or quit does not affect the result.
            Assert.Equal(new[] { "Analytics.onPause()", "Analytics.onResume()", "Analytics.onKillProcess()" },
                Umeng().Where(c => c.StartsWith("Analytics.on")));
        }

        [Fact]
        public void AndroidManager_ForwardsToUmengAdsAndAppsFlyer()
        {
            LoadGame();
            ServiceLog.calls.Clear();
            var android = AndroidManager.GetInstance();
            android.EventLabel("ev", "lb");
            android.EventMap("ev", "k", "v", 5);
            android.StartLevel(2);
            android.FailLevel(2);
            android.FinishLevel(2);
            // This goes out as InterstitialAd.ShowAd with unit 160665; InterstitialAd.LoadAd
            // entries are left out of the comparison, so any loads around it do not matter.
            android.ShowInterstitial(false);
            android.ShowRateUs();
            android.BaiduAFOpenGame();
            android.BaiduAFClickInterstitialAd();
            android.BaiduAFClickVideoAd();
            // AppsFlyerLog gets the level as given, LevelAchieved(7), whereas the GA calls above
            // get the "level" prefix.
            android.BaiduAFPassLevel(7);
            android.BaiduAFRebornByGold();
            android.BaiduAFRebornByWatchAd();
            Assert.Equal(new[]
            {
                "Analytics.Event(ev, lb)", "Analytics.Event(ev, {k=v}, 5)",
                "GA.StartLevel(level2)", "GA.FailLevel(level2)", "GA.FinishLevel(level2)",
                "InterstitialAd.ShowAd(160665)", "AppRater.ShowRatingDialog()",
                "AppsFlyerLog.StartApp()", "AppsFlyerLog.ClickInterstitialAd()", "AppsFlyerLog.ClickRewardVideo()",
                "AppsFlyerLog.LevelAchieved(7)", "AppsFlyerLog.RebornByVirtualCurrency()", "AppsFlyerLog.RebornByWatchVideo()",
            }, ServiceLog.calls.Where(c => !c.StartsWith("InterstitialAd.LoadAd")));
        }

        [Fact]
        public void GaLevelCalls_ReachTheDevice()
        {
            LoadGame();
            var android = AndroidManager.GetInstance();
            android.LevelStart(3);
            android.LevelFail(3, 12);
            android.LevelComplete(4, 40);
            android.HighestLevel(4);
            android.HighestScore(99);
            const string ga = "com.logevent.ga.GameAnalyticsWrapper.";
            Assert.Equal(new[]
            {
                ga + "init(com.unity3d.player.UnityPlayerActivity)", ga + "levelStart(3)", ga + "levelFail(3, 12)",
                ga + "levelComplete(4, 40)", ga + "highestLevel(4)", ga + "highestScore(99)",
            }, AndroidDevice.calls.Where(c => c.StartsWith(ga)));
        }
    }
}
