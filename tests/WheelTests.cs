/*
 * Covers the turntable's free and video spins with their one-hour wait, the new-ball panel's free,
 * coin, video and OK layers, and the reward panel's flying coins and counter. Tests seed
 * GlobalValue and PlayerPrefs before LoadGame to choose a starting state. Unlocking balls 3 to 6
 * leaves the dial no ball to win, a saved Turntable Date sets the remaining wait, and a fixed
 * Random seed lands the dial on a ball. Time moves through Do wait commands or Player.Run, and
 * results are read from UI text, shown parts and saved values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class WheelTests : Game
    {
        static void UnlockCoinBalls()
        {
            foreach (int id in new[] { 3, 4, 5, 6 }) GlobalValue.UnlockBall(id);
        }

        /// <summary>
        /// Counts UIJumpGold components under uiLayer; the reward test expects ten during the
        /// payout and none once it has ended.
        /// </summary>
        static int FlyingCoins() => GameObject.Find("uiLayer").GetComponentsInChildren<UIJumpGold>().Length;

        [Fact]
        public void FreeSpin_WinsCoinsThenWaitsAnHour()
        {
            UnlockCoinBalls(); // no ball left to win: the dial stops on 50 coins
            LoadGame();
            Do("tap HUD/TurntableBtn");
            Assert.True(Shown("Panel_Turntable/Spin"));
            // Before any spin only the free Spin button shows; the video spin and the countdown
            // are hidden.
            Assert.False(Shown("Panel_Turntable/ADSpin") || Shown("Panel_Turntable/TimeText"));

            Do("tap Panel_Turntable/Spin");
            Do("tap Panel_Turntable/Close"); // ignored while the dial turns
            Assert.False(Shown("Panel_Turntable/Spin"));
            Assert.True(Shown("Panel_Turntable/ADSpin"));
            // Right after the spin the wait is just under an hour, so the text starts with NEXT
            // SPIN 00:59:5.
            Assert.StartsWith("NEXT SPIN 00:59:5", Get<Text>("Panel_Turntable/TimeText").text);
            Do("wait 2.5");
            Assert.Equal("+50", Get<Text>("Panel_DiamondReward/Amount").text);
            // The spin saves its own date key and leaves the sign-in date untouched.
            Assert.NotEqual("", PlayerPrefs.GetString("Turntable Date", ""));
            Assert.Equal("", PlayerPrefs.GetString("Signin Date", ""));

            Do("tap Panel_DiamondReward/Collect");
            // The video spin is now offered and, with the same balls unlocked, also pays 50.
            Do("tap Panel_Turntable/ADSpin");
            Do("wait 4");
            Assert.Equal("+50", Get<Text>("Panel_DiamondReward/Amount").text);
        }

        [Fact]
        public void SecondFreeSpin_AlsoWaitsAnHour()
        {
            UnlockCoinBalls();
            LoadGame();
            Do("tap HUD/TurntableBtn");
            Do("tap Panel_Turntable/Spin");
            Do("wait 4");
            Do("tap Panel_DiamondReward/Collect");
            // Moves past the hour's wait so Spin is offered again.
            Player.Run(3600, 0.5f);
            Do("tap Panel_Turntable/Spin");
            Do("wait 4");
            Assert.False(Shown("Panel_Turntable/Spin"));
            // The second free spin starts a new hour of waiting as well.
            Assert.StartsWith("NEXT SPIN 00:5", Get<Text>("Panel_Turntable/TimeText").text);
        }

        [Fact]
        public void Reopening_CountsTheHourFromTheSavedSpin()
        {
            // A spin saved 10 minutes ago leaves more than 49 minutes. Later, one saved 61 minutes
            // ago has expired, so Spin shows with no countdown.
            PlayerPrefs.SetString("Turntable Date", System.DateTime.Now.AddMinutes(-10).ToString());
            LoadGame();
            Do("tap HUD/TurntableBtn");
            Do("wait 0.5");
            Assert.False(Shown("Panel_Turntable/Spin"));
            Assert.StartsWith("NEXT SPIN 00:49:", Get<Text>("Panel_Turntable/TimeText").text);

            Do("tap Panel_Turntable/Close");
            PlayerPrefs.SetString("Turntable Date", System.DateTime.Now.AddMinutes(-61).ToString());
            Do("tap HUD/TurntableBtn");
            Assert.True(Shown("Panel_Turntable/Spin"));
            Assert.False(Shown("Panel_Turntable/TimeText"));
        }

        [Fact]
        public void BallSpin_GivesTheBallThenLaterPanelsTakeTheNormalFlow()
        {
            LoadGame();
            Do("tap HUD/TurntableBtn");
            Random.InitState(1); // this seed stops the dial on a ball
            Do("tap Panel_Turntable/Spin");
            Do("wait 4");
            Assert.True(Shown("Panel_NewBall/OkLayer"));
            // A ball won on the dial shows only the OK layer, with no price, video or free choice.
            Assert.False(Shown("Panel_NewBall/GoldLayer") || Shown("Panel_NewBall/AdLayer") || Shown("Panel_NewBall/FreeLayer"));
            string skin = Get<MeshRenderer>("Panel_NewBall/Ball").material.name;

            Do("tap Panel_NewBall/Get");
            Assert.False(Shown("Panel_NewBall"));
            // The panel's material is named Ball plus the id, so the picked id, the unlock and the
            // in-game ball must all match it.
            Assert.Equal(skin, "Ball" + GlobalValue.ballPickedID);
            Assert.True(GlobalValue.isBallUnlocked(GlobalValue.ballPickedID));
            Assert.Equal(skin, GameObject.Find("Ball").GetComponent<MeshRenderer>().material.name);
            Assert.Contains("GET A NEW BALL", Tips());

            // Opening the panel again at level 5 follows the normal flow, which shows the video
            // layer here.
            GlobalValue.level = 5;
            Do("open Panel_NewBall");
            Assert.False(Shown("Panel_NewBall/OkLayer"));
            Assert.True(Shown("Panel_NewBall/AdLayer"));
        }

        [Fact]
        public void NewBall_IsFreeOnTheFirstLevel_ThenTheResultShows()
        {
            LoadGame();
            Do("open Panel_NewBall");
            Assert.True(Shown("Panel_NewBall/FreeLayer"));
            Assert.Equal("Ball1", Get<MeshRenderer>("Panel_NewBall/Ball").material.name);
            float z = Get<RectTransform>("Panel_NewBall/Light").localEulerAngles.z;
            Do("wait 3");
            Assert.NotEqual(z, Get<RectTransform>("Panel_NewBall/Light").localEulerAngles.z);
            // On the first level ball 1 is free, the light keeps turning, and Close is still
            // hidden after three seconds.
            Assert.False(Shown("Panel_NewBall/Close"));

            Do("tap Panel_NewBall/Get");
            Assert.True(GlobalValue.isBallUnlocked(1));
            Assert.Equal(1, GlobalValue.ballPickedID);
            Do("wait 0.5");
            // Half a second after the ball is taken the result text shows; one second later
            // CheckIsFirst must be true.
            Assert.Equal("LEVEL FAILED", Get<Text>("Panel_Complete/Result").text);
            Do("wait 1");
            Assert.True(GlobalValue.CheckIsFirst());
        }

        [Fact]
        public void NewBall_SellsALockedCoinBall_CloseAfterThreeSeconds()
        {
            GlobalValue.level = 3;
            GlobalValue.StoreDiamond = 1000;
            LoadGame();
            Do("open Panel_NewBall");
            Assert.True(Shown("Panel_NewBall/GoldLayer"));
            Assert.False(Shown("Panel_NewBall/Close"));
            Do("wait 2.1");
            // Close is hidden at first and must appear by 2.1 seconds.
            Assert.True(Shown("Panel_NewBall/Close"));

            int cost = int.Parse(Get<Text>("Panel_NewBall/GoldLayer/Gold").text);
            // For example, a price of 400 gives 400 / 100 + 1 = id 5.
            int id = cost / 100 + 1; // the scene's coin balls cost 200, 300, 400, 500 for ids 3-6
            Do("tap Panel_NewBall/Get");
            Assert.Equal(1000 - cost, GlobalValue.StoreDiamond);
            Assert.True(GlobalValue.isBallUnlocked(id));
            Assert.False(Shown("Panel_NewBall"));
        }

        [Fact]
        public void NewBall_WithoutEnoughCoins_UnlocksByVideo()
        {
            GlobalValue.level = 3;
            GlobalValue.StoreDiamond = 100;
            LoadGame();
            Do("open Panel_NewBall");
            Assert.True(Shown("Panel_NewBall/AdLayer"));
            Assert.False(Shown("Panel_NewBall/GoldLayer"));
            Do("tap Panel_NewBall/Get");
            // With coins below every price, Get goes the video way: no coins are taken and exactly
            // one of balls 3 to 6 unlocks.
            Assert.Equal(100, GlobalValue.StoreDiamond);
            Assert.Equal(1, new[] { 3, 4, 5, 6 }.Count(GlobalValue.isBallUnlocked));
        }

        [Fact]
        public void RewardPanel_FliesCoinsAndCountsUpToTheSavedTotal()
        {
            GlobalValue.StoreDiamond = 30;
            LoadGame();
            ValueManager.Instance.watchAdAddGoldNum = 120;
            // Set to 1 here and expected back at 0 once the reward panel closes.
            GlobalValue.m_IsClickCompeteCircle = 1;
            Do("open Panel_DiamondReward");
            Assert.Equal("+120", Get<Text>("Panel_DiamondReward/Amount").text);

            Player.Tap(Find("Panel_DiamondReward/Collect"));
            Player.Run(1.2f);
            Assert.Equal(10, FlyingCoins());
            int shown = int.Parse(Get<Text>("HUD/Coins/Count").text);
            // The saved total jumps straight to 30 + 120 = 150, while after 1.2 seconds the HUD
            // still shows a value between the two, with ten coins in flight.
            Assert.InRange(shown, 31, 149);
            Assert.Equal(150, GlobalValue.StoreDiamond);

            // A second reward collected while the counter still counts keeps both.
            ValueManager.Instance.watchAdAddGoldNum = 20;
            // A second reward of 20, collected mid-count, must end at 150 + 20 = 170 on both the
            // HUD and the store.
            UIPanelManager.Show<Panel_DiamondReward>("Panel_DiamondReward");
            Player.Run(0.3f);
            Player.Tap(Find("Panel_DiamondReward/Collect"));
            Player.Run(2f);
            Assert.Equal(0, FlyingCoins());
            Assert.Equal("170", Get<Text>("HUD/Coins/Count").text);
            Assert.Equal(170, GlobalValue.StoreDiamond);
            Assert.False(Shown("Panel_DiamondReward"));
            Assert.Equal(0, GlobalValue.m_IsClickCompeteCircle);
        }
    }
}
