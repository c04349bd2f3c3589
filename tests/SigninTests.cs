/*
 * Drives the sign-in calendar and the daily reward panel through the test base's command helpers,
 * then checks coins, saved PlayerPrefs counters and which parts of each panel are shown. A test
 * can seed PlayerPrefs keys such as "Signin CurrentDay", "getReward" or "date" before LoadGame, so
 * the scene loads partway through its progress. A paying claim opens Panel_DiamondReward with the
 * amount, and the store total is read after Collect. The calendar and the daily reward keep
 * separate counters, and each test checks that a tap during a cooldown changes neither.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class SigninTests : Game
    {
        /// <summary>
        /// Taps the reward panel's collect button, then waits one second before the caller reads
        /// GlobalValue.StoreDiamond.
        /// </summary>
        static void Collect()
        {
            Do("tap Panel_DiamondReward/Collect");
            Do("wait 1");
        }

        /// <summary>
        /// Reads the sprite name of a daily reward slot's Image, which the tests compare with Got,
        /// Current or Locked to learn the slot's state.
        /// </summary>
        static string Sprite(string item) => Get<Image>("Panel_Sign/" + item + "/Image").sprite.name;

        [Fact]
        public void Calendar_OpensByItselfForAReturningPlayerOnly()
        {
            LoadGame();
            // The first load must leave the calendar closed; after Player.Reset and
            // SetIsFirstGame, a second load is expected to open it on Day1 with the claim tip
            // showing.
            Assert.False(Shown("Panel_SignIn"));

            Player.Reset();
            GlobalValue.SetIsFirstGame();
            LoadGame();
            Assert.True(Shown("Panel_SignIn"));
            Assert.True(Shown("Panel_SignIn/GetTip"));
            Assert.True(Shown("Panel_SignIn/Day1/Current"));
        }

        [Fact]
        public void ClaimingTheDay_GivesItsCoinsThenCountsDownToTomorrow()
        {
            LoadGame();
            Do("open Panel_SignIn");
            Do("tap Panel_SignIn/Day1/Get");
            Assert.Equal("+10", Get<Text>("Panel_DiamondReward/Amount").text);
            Collect();
            Assert.Equal(10, GlobalValue.StoreDiamond);
            Assert.Equal(1, PlayerPrefs.GetInt("Signin CurrentDay"));
            Assert.True(Shown("Panel_SignIn/Day1/Got"));
            Assert.True(Shown("Panel_SignIn/ConfirmTip"));
            Assert.False(Shown("Panel_SignIn/GetTip"));
            // The countdown must parse as a TimeSpan.
            var left = TimeSpan.Parse(Get<Text>("Panel_SignIn/CountDown").text);
            // The countdown must match the time left until midnight to within three seconds; for
            // example, a claim at 18:00 should show about 06:00:00.
            Assert.InRange((DateTime.Today.AddDays(1) - DateTime.Now - left).TotalSeconds, -3, 3);

            // During the cooldown the next day cannot be claimed and the video button just closes.
            Do("tap Panel_SignIn/Day2/Get");
            // Day2 is blocked during the wait: no reward panel opens and the day counter stays at
            // 1.
            Assert.False(Shown("Panel_DiamondReward"));
            Assert.Equal(1, PlayerPrefs.GetInt("Signin CurrentDay"));
            Do("tap Panel_SignIn/DoubleGet");
            Assert.False(Shown("Panel_SignIn"));
            // The store still holds 10, so closing through DoubleGet pays nothing.
            Assert.Equal(10, GlobalValue.StoreDiamond);
        }

        [Fact]
        public void DoubleClaim_GivesTwiceTheCoinsOnlyAfterAFinishedVideo()
        {
            LoadGame();
            Do("open Panel_SignIn");
            AndroidDevice.videoUnfinished = true;
            Do("tap Panel_SignIn/DoubleGet");
            Assert.Contains("VIDEO PLAY FAILURE!", Tips());
            Assert.False(Shown("Panel_DiamondReward"));

            AndroidDevice.videoUnfinished = false;
            Do("tap Panel_SignIn/DoubleGet"); // an unfinished video leaves none loaded: this one loads it
            Do("tap Panel_SignIn/DoubleGet");
            Assert.Equal("+20", Get<Text>("Panel_DiamondReward/Amount").text);
            Collect();
            Assert.Equal(20, GlobalValue.StoreDiamond);
            Assert.Equal(1, PlayerPrefs.GetInt("Signin CurrentDay"));
        }

        [Fact]
        public void DaySeven_AlsoUnlocksItsOwnBall()
        {
            // A counter seeded at 6 makes the seventh gift the next claim; it pays 70, unlocks
            // ball 9 and sets the counter back to 0.
            PlayerPrefs.SetInt("Signin CurrentDay", 6);
            LoadGame();
            Do("open Panel_SignIn");
            Do("tap Panel_SignIn/Day7Gift");
            Assert.Equal("+70", Get<Text>("Panel_DiamondReward/Amount").text);
            Assert.True(GlobalValue.isBallUnlocked(9));
            Assert.Equal(0, PlayerPrefs.GetInt("Signin CurrentDay"));
        }

        [Fact]
        public void DailyReward_GrantsCoinsThenMovesOn()
        {
            LoadGame();
            Do("tap HUD/SignButton");
            Assert.False(Shown("Panel_Sign/CountTime"));
            // Before any claim, no countdown shows, the first slot is Current and the second is
            // Locked.
            Assert.Equal(new[] { "Current", "Locked" }, new[] { Sprite("Reward1"), Sprite("Reward2") });

            Do("tap Panel_Sign/GetReward");
            Assert.Equal("+50", Get<Text>("Panel_DiamondReward/Amount").text);
            Collect();
            Assert.Equal(50, GlobalValue.StoreDiamond);
            Assert.Equal(1, PlayerPrefs.GetInt("getReward"));
            Assert.Equal(new[] { "Got", "Current" }, new[] { Sprite("Reward1"), Sprite("Reward2") });
            // The wait lasts a full day from the claim, so right after it the countdown reads
            // 23:59 and some seconds.
            Assert.StartsWith("23:59:", Get<Text>("Panel_Sign/CountTime").text);

            // During the day's wait another tap pays nothing.
            Do("tap Panel_Sign/GetReward");
            Assert.False(Shown("Panel_DiamondReward"));
            Assert.Equal(50, GlobalValue.StoreDiamond);
            Assert.Equal(1, PlayerPrefs.GetInt("getReward"));
        }

        [Fact]
        public void DailyReward_SkinRewardUnlocksItsBall()
        {
            PlayerPrefs.SetInt("getReward", 3);
            // A saved date 25 hours back ends the day's wait, and a counter of 3 makes the fourth
            // reward the next one; that reward is a ball rather than coins, so no reward panel
            // opens.
            PlayerPrefs.SetString("date", DateTime.Now.AddHours(-25).ToString());
            LoadGame();
            Do("tap HUD/SignButton");
            Assert.False(Shown("Panel_Sign/CountTime"));
            Do("tap Panel_Sign/GetReward");
            Assert.True(GlobalValue.isBallUnlocked(5));
            Assert.False(Shown("Panel_DiamondReward"));
            Assert.Equal(4, PlayerPrefs.GetInt("getReward"));
            Assert.Equal("Got", Sprite("Reward4"));

            // A day later, with every reward taken, a tap pays nothing and does not throw.
            PlayerPrefs.SetString("date", DateTime.Now.AddHours(-25).ToString());
            Do("tap Panel_Sign/Close");
            Do("tap HUD/SignButton");
            Do("tap Panel_Sign/GetReward");
            // Player.log must stay empty, so a tap past the fourth reward logs nothing at all.
            Assert.Empty(Player.log);
            Assert.False(Shown("Panel_DiamondReward"));
            Assert.Equal(4, PlayerPrefs.GetInt("getReward"));
        }
    }
}
