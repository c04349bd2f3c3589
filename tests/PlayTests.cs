/*
 * Drives play through the pause, revive and result panels of the loaded game, reading GameManager
 * through Play. Each helper sets a ball distance first, so a later reset to 0 can be seen. Taps
 * and time steps then fix when panels close, when play resumes, when the distance is reset and
 * when an interstitial call appears in ServiceLog.calls. Several asserts are timed in two halves
 * to pin down when each step takes place.
 */
using Shell;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class PlayTests : Game
    {
        /// <summary>
        /// A shorthand for the running GameManager instance.
        /// </summary>
        static GameManager Play => GameManager.Instance;

        /// <summary>
        /// Loads the game with a distance of 30 and leaves the pause panel open with play paused.
        /// </summary>
        static void OpenPause()
        {
            LoadGame();
            Play.ballDistance = 30;
            Do("tap HUD/PauseButton");
            Assert.True(Shown("Panel_Pause"));
            Assert.True(Play.isPause);
        }

        [Fact]
        public void Pause_Continue_ClosesPanelAndResumesAfterHalfASecond()
        {
            OpenPause();
            // Player.Tap plus an explicit Run is used so each stage can be timed.
            Player.Tap(Find("Panel_Pause/Continue"));
            Player.Run(0.4f);
            Assert.False(Shown("Panel_Pause"));
            // At 0.4 s the panel has closed, but play is still paused.
            Assert.True(Play.isPause);
            Player.Run(0.2f);
            // Play resumes between 0.4 s and 0.6 s, and the distance of 30 is kept.
            Assert.False(Play.isPause);
            Assert.Equal(30, Play.ballDistance);
        }

        [Fact]
        public void Pause_Home_ClosesPanelsResetsPlayThenShowsInterstitial()
        {
            OpenPause();
            // The shop is opened on top, to check that Home closes it too.
            Do("tap HUD/ShopButton");
            Player.Tap(Find("Panel_Pause/Home"));
            Player.Run(0.55f);
            // By 0.55 s the distance is reset, but no interstitial has been requested yet.
            Assert.Equal(0, Play.ballDistance);
            Assert.DoesNotContain("InterstitialAd.ShowAd(160665)", ServiceLog.calls);
            Player.Run(0.5f);
            // The interstitial follows by 1.05 s.
            Assert.Contains("InterstitialAd.ShowAd(160665)", ServiceLog.calls);
            Assert.False(Shown("Panel_Shop") || Shown("Panel_Pause"));
        }

        [Fact]
        public void Pause_Home_ShowsNoInterstitialAfterAdsWereRemoved()
        {
            // The preference is saved before loading, so the game starts with ads removed.
            PlayerPrefs.SetInt("RemoveAds", 1);
            OpenPause();
            Do("tap Panel_Pause/Home");
            Assert.DoesNotContain("InterstitialAd.ShowAd(160665)", ServiceLog.calls);
        }

        [Fact]
        public void Pause_Replay_ResetsPlay()
        {
            OpenPause();
            Player.Tap(Find("Panel_Pause/Replay"));
            Player.Run(0.4f);
            // At 0.4 s nothing has been reset yet.
            Assert.Equal(30, Play.ballDistance);
            Player.Run(0.2f);
            Assert.False(Shown("Panel_Pause"));
            // By 0.6 s the panel is closed, the distance is 0 and play runs again.
            Assert.Equal(0, Play.ballDistance);
            Assert.False(Play.isPause);
        }

        /// <summary>
        /// Loads the game, sets a distance of 42 and a best of 99, pauses, and opens the revive
        /// panel.
        /// </summary>
        static UIEnergyBar OpenRevive()
        {
            LoadGame();
            Play.ballDistance = 42;
            GlobalValue.BestDistance = 99;
            Play.Gamepause();
            Do("open Panel_Revive");
            return Get<UIEnergyBar>("Panel_Revive/CountDown");
        }

        [Fact]
        public void Revive_CountsDownEightSecondsThenOpensFailedResult()
        {
            UIEnergyBar bar = OpenRevive();
            Assert.Equal("42", Get<Text>("Panel_Revive/Score").text);
            Assert.Equal("BEST 99", Get<Text>("Panel_Revive/Best").text);
            // The count starts when the 0.3 s opening ends: 0.7 of 8 s gone.
            Assert.InRange(bar.value, 0.9f, 0.92f);
            Do("wait 4");
            // After 4 more seconds, 4.7 s have gone: 1 − 4.7 / 8 = 0.4125.
            Assert.InRange(bar.value, 0.4f, 0.42f);
            Do("wait 5");
            // 9.7 s is past the 8 s count, so the revive panel gives way to the failed result.
            Assert.False(Shown("Panel_Revive"));
            Assert.Equal("LEVEL FAILED", Get<Text>("Panel_Complete/Result").text);
        }

        [Fact]
        public void Revive_ByVideo_ClosesPanelResumesAndRecordsEvent()
        {
            OpenRevive();
            Do("tap Panel_Revive/Revive");
            Assert.False(Shown("Panel_Revive"));
            Assert.False(Play.isPause);
            // A revive also records an analytics event.
            Assert.Contains("Analytics.Event(btn_reborn, btn_reborn)", ServiceLog.calls);
            Do("wait 9");
            // Nine seconds later no result appears, so the countdown was stopped by the revive.
            Assert.False(Shown("Panel_Complete"));
        }

        [Fact]
        public void Revive_UnfinishedOrMissingVideo_TipsAndStopsTheCountdown()
        {
            UIEnergyBar bar = OpenRevive();
            // The next video reports that it was not watched to the end.
            AndroidDevice.videoUnfinished = true;
            Do("tap Panel_Revive/Revive");
            Assert.Equal("VIDEO PLAY FAILURE!\n", Tips());
            float left = bar.value;
            Do("wait 9");
            // The countdown stays frozen at its value, and play stays paused with the panel open.
            Assert.Equal(left, bar.value);
            Assert.True(Shown("Panel_Revive"));
            Assert.True(Play.isPause);
            AndroidDevice.videoErrorCode = 1;
            Do("tap Panel_Revive/Revive");
            // Contains is used because the earlier failure tip may still be on screen.
            Assert.Contains("NO AVAILABLE VIDEOS!", Tips());
            Assert.True(Shown("Panel_Revive"));
        }

        [Fact]
        public void Revive_ReplayAppearsAfterThreeSecondsAndGoesToTheMenu()
        {
            OpenRevive();
            Assert.False(Shown("Panel_Revive/Replay"));
            // One second of opening plus 2.1 s is just past three seconds.
            Do("wait 2.1");
            Assert.True(Shown("Panel_Revive/Replay"));
            Do("tap Panel_Revive/Replay");
            Assert.False(Shown("Panel_Revive"));
            Assert.Equal(0, Play.ballDistance);
            Assert.Contains("InterstitialAd.ShowAd(160665)", ServiceLog.calls);
            Do("wait 8");
            // The countdown does not fire after leaving through Replay.
            Assert.False(Shown("Panel_Complete"));
        }

        [Fact]
        public void Result_ShowsPassedOrFailedAndMenuClosesIt()
        {
            LoadGame();
            // A success opens the result panel after its one-second wait.
            MenuManager.Instance.ISuccess();
            Player.Run(1f);
            Assert.Equal("LEVEL PASSED", Get<Text>("Panel_Complete/Result").text);
            Do("tap Panel_Complete/Menu");
            Assert.False(Shown("Panel_Complete"));
            // The same panel is reused to show a failure.
            MenuManager.Instance.ShowGameOverUI();
            Player.Run(1f);
            Assert.Equal("LEVEL FAILED", Get<Text>("Panel_Complete/Result").text);
        }
    }
}
