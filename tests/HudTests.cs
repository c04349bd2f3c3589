/*
 * Checks the HUD and the settings panel in the loaded game. Taps on the sound, music and vibrate
 * switches must change both the saved value and the switch look: a green or grey colour, and the
 * knob at +40 or −40. Further tests cover the watch-ad reward button for a returning player, the
 * mode buttons, the level progress bar and the pooled tip pop-up, which is read back through Tips.
 */
using Shell;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class HudTests : Game
    {
        /// <summary>
        /// The colour of a switch or mode button that is on.
        /// </summary>
        static readonly Color Green = new Color(0.2f, 0.8f, 0.3f);
        /// <summary>
        /// The colour of a switch or mode button that is off.
        /// </summary>
        static readonly Color Grey = new Color(0.5f, 0.5f, 0.5f);

        /// <summary>
        /// Checks the background colour and the knob position of one named switch on Panel_Setting
        /// together.
        /// </summary>
        static void AssertSwitch(string name, bool on)
        {
            Assert.Equal(on ? Green : Grey, Get<Image>("Panel_Setting/" + name).color);
            Assert.Equal(on ? 40 : -40, Get<RectTransform>("Panel_Setting/" + name + "/Switch").anchoredPosition.x);
        }

        [Fact]
        public void Settings_EachSwitchTogglesItsSavedValueAndLook()
        {
            LoadGame();
            Do("tap HUD/SettingButton");
            // The first tap turns sound off, both in the saved value and in the live AudioSource.
            Do("tap Panel_Setting/sound");
            Assert.Equal(0f, SoundManager.SoundVolume);
            Assert.Equal(0f, SoundManager.Instance.soundSource.volume);
            AssertSwitch("sound", false);
            Do("tap Panel_Setting/sound");
            // Turning sound back on gives full volume, 1.
            Assert.Equal(1f, SoundManager.Instance.soundSource.volume);
            AssertSwitch("sound", true);
            Do("tap Panel_Setting/music");
            Assert.Equal(0f, SoundManager.MusicVolume);
            Assert.Equal(0f, SoundManager.Instance.musicSource.volume);
            AssertSwitch("music", false);
            Do("tap Panel_Setting/music");
            // Music comes back at 0.5, not 1, so 0.5 is the music "on" value.
            Assert.Equal(0.5f, SoundManager.Instance.musicSource.volume);
            AssertSwitch("music", true);
            Do("tap Panel_Setting/vibrate");
            Assert.False(GlobalValue.vibrate);
            AssertSwitch("vibrate", false);
            Do("tap Panel_Setting/vibrate");
            Assert.True(GlobalValue.vibrate);
        }

        [Fact]
        public void Settings_ShowSavedValuesAndOddMusicVolumeReadsAsOff()
        {
            // The saved preference is set before loading, so the game reads it at start.
            PlayerPrefs.SetFloat("MusicVolume", 0.3f);
            LoadGame();
            // The live source plays the saved 0.3 unchanged.
            Assert.Equal(0.3f, SoundManager.Instance.musicSource.volume);
            Do("tap HUD/SettingButton");
            // A volume of 0.3 is neither 0 nor the 0.5 "on" value, yet the switch shows off.
            AssertSwitch("music", false);
            Do("tap Panel_Setting/music");
            // One tap from this "off" look sets the music volume to the on value of 0.5.
            Assert.Equal(0.5f, SoundManager.MusicVolume);
            Do("tap Panel_Setting/Close");
            // The value changes while the panel is closed, so reopening must read it again.
            SoundManager.SoundVolume = 0;
            Do("tap HUD/SettingButton");
            AssertSwitch("sound", false);
        }

        [Fact]
        public void WatchAdGetGold_ShowsForReturningPlayerAndOpensTheReward()
        {
            LoadGame();
            Assert.False(Shown("HUD/WatchADGetGold"));
            // Player.Reset clears the first load, and SetIsFirstGame is called before the second
            // load.
            Player.Reset();
            GlobalValue.SetIsFirstGame();
            LoadGame();
            Assert.Equal("+50", Get<Text>("HUD/WatchADGetGold/Text").text);
            Do("tap HUD/WatchADGetGold");
            Assert.Equal("+50", Get<Text>("Panel_DiamondReward/Amount").text);
            // Opening the reward also records an analytics event and sets m_IsClickCompeteCircle
            // to 1.
            Assert.Contains("Analytics.Event(hp_coin, hp_coin)", ServiceLog.calls);
            Assert.Equal(1, GlobalValue.m_IsClickCompeteCircle);
        }

        [Fact]
        public void ModeSwitch_EndlessIsComingSoonAndNormalSwitchesBack()
        {
            LoadGame();
            Do("tap HUD/EndlessMode");
            // Endless mode is not entered: only a tip shows, and the button stays grey.
            Assert.Equal("COMING SOON!\n", Tips());
            Assert.False(GlobalValue.isEndlessMode);
            Assert.Equal(Grey, Get<Image>("HUD/EndlessMode").color);
            GlobalValue.isEndlessMode = true;
            // One frame is enough for the buttons to follow the flag once it is set directly.
            Player.Step();
            Assert.Equal(Green, Get<Image>("HUD/EndlessMode").color);
            Assert.Equal(Grey, Get<Image>("HUD/NormalMode").color);
            // The Normal button turns endless mode off and turns itself green.
            Do("tap HUD/NormalMode");
            Assert.False(GlobalValue.isEndlessMode);
            Assert.Equal(Green, Get<Image>("HUD/NormalMode").color);
        }

        [Fact]
        public void ModeSwitch_AfterHudShownAgainOneTapGivesOneTip()
        {
            LoadGame();
            GameObject hud = Find("HUD");
            // The HUD is hidden for a frame and shown again before the tap.
            hud.SetActive(false);
            Player.Step();
            hud.SetActive(true);
            Do("tap HUD/EndlessMode");
            // Exactly one line means the re-shown HUD answered the tap only once.
            Assert.Equal("COMING SOON!\n", Tips());
        }

        [Fact]
        public void LevelProgressBar_FillsWithIndexAndRateUpToTheEnd()
        {
            LoadGame();
            var bar = Get<UI_LevelProgressBar>("HUD/LevelProgress");
            // With index 2, the labels read Lv3 and Lv4, and the bar starts empty with the point
            // at −150.
            bar.OnInitData(5, 2);
            Assert.Equal("Lv3", bar.currentLevel.text);
            Assert.Equal("Lv4", bar.nextLevel.text);
            Assert.Equal(0f, bar.bar.sizeDelta.x);
            Assert.Equal(-150f, bar.point.anchoredPosition.x);
            // A rate of 0.5 fills half of a 300 wide bar, and the point sits at width − 150 = 0.
            bar.Tick(2, 0.5f);
            Assert.Equal(150f, bar.bar.sizeDelta.x, 3);
            Assert.Equal(0f, bar.point.anchoredPosition.x, 3);
            // Index 6 goes past the end, so the width stops at the full 300 and the point at 150.
            bar.Tick(6, 0.5f);
            Assert.Equal(300f, bar.bar.sizeDelta.x, 3);
            Assert.Equal(150f, bar.point.anchoredPosition.x, 3);
        }

        [Fact]
        public void Tip_ShowsTheTextThenGoesBackToItsPool()
        {
            LoadGame();
            UI_TIP.Show("HELLO");
            // After 0.6 s the tip shows at full alpha.
            Player.Run(0.6f);
            Assert.Equal("HELLO\n", Tips());
            var tip = GameObject.Find("uiLayer").GetComponentInChildren<UI_TIP>();
            Assert.Equal(1f, tip.GetComponent<CanvasGroup>().alpha);
            // By 2.2 s in total the tip is gone from the layer.
            Player.Run(1.6f);
            Assert.Equal("", Tips());
            UI_TIP.Show("AGAIN");
            // The next Show reuses the same instance from the pool.
            Assert.Same(tip, GameObject.Find("uiLayer").GetComponentInChildren<UI_TIP>());
        }
    }
}
