/*
 * Checks the ball shop: buying with coins, unlocking through videos, choosing a skin, and how the
 * shop rebuilds its sections. Because the order of cells can vary, Cell finds a cell's path by its
 * ball id. Sections reads the section labels in their current order. Coins, unlocks and the picked
 * ball are read back from GlobalValue, and messages from the tips on screen.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ShopTests : Game
    {
        /// <summary>
        /// The scroll content that holds the section tables and ball cells.
        /// </summary>
        const string Content = "Panel_Shop/Scroll/Content";

        // The shop puts a random locked ball first, so a cell is found by its ball id.
        static string Cell(int id)
        {
            var cells = Find(Content).GetComponentsInChildren<UI_ShopCell>();
            // The path numbers clones from one, so the index found is increased by 1, and an id
            // that is not there gives #0.
            return Content + "/UI_ShopCell(Clone)#" + (Array.FindIndex(cells, c => c.data.id == id) + 1);
        }

        /// <summary>
        /// The section labels, in the order shown.
        /// </summary>
        static string[] Sections() =>
            Find(Content).GetComponentsInChildren<UI_ShopTable>().Select(t => t.lable.text).ToArray();

        [Fact]
        public void BuyingACoinBall_SpendsCoinsAndUnlocksIt()
        {
            // The coins are set before loading, so the HUD starts showing 250.
            GlobalValue.StoreDiamond = 250;
            LoadGame();
            Do("tap HUD/ShopButton");
            Do("tap " + Cell(3) + "/Buy");
            // 250 − 200 leaves 50, and the HUD count follows.
            Assert.Equal(50, GlobalValue.StoreDiamond);
            Assert.Equal("50", Get<Text>("HUD/Coins/Count").text);
            Assert.True(GlobalValue.isBallUnlocked(3));
            Assert.Contains("GET A NEW BALL!", Tips());
            // An owned ball no longer shows its Buy button.
            Assert.False(Shown(Cell(3) + "/Buy"));

            Do("tap " + Cell(4) + "/Buy");
            // 50 coins are not enough for ball 4: no coins are spent and nothing is unlocked.
            Assert.Contains("NOT ENOUGH COINS!", Tips());
            Assert.Equal(50, GlobalValue.StoreDiamond);
            Assert.False(GlobalValue.isBallUnlocked(4));
        }

        [Fact]
        public void Sections_ListUnlockedFreeBallsAndAreRebuiltOnReopening()
        {
            LoadGame();
            Do("tap HUD/ShopButton");
            Assert.Equal(new[] { "COIN BALLS", "AD BALLS" }, Sections());
            // A fresh start has no free section and 6 cells.
            Assert.Equal(6, Find(Content).GetComponentsInChildren<UI_ShopCell>().Length);

            Do("tap Panel_Shop/Close");
            GlobalValue.UnlockBall(2);
            GlobalValue.UnlockBall(9);
            Do("tap HUD/ShopButton");
            // Unlocking while the shop is closed adds a FREE BALLS section when it is opened
            // again.
            Assert.Equal(new[] { "FREE BALLS", "COIN BALLS", "AD BALLS" }, Sections());
            var ids = Find(Content).GetComponentsInChildren<UI_ShopCell>().Select(c => c.data.id).ToArray();
            Assert.Equal(new[] { 2, 9 }, ids.Take(2));
            // The two unlocked balls come first, and 6 + 2 makes 8 cells.
            Assert.Equal(8, ids.Length);
        }

        [Fact]
        public void WatchingVideos_UnlocksAnAdBallAtItsCount()
        {
            LoadGame();
            Do("tap HUD/ShopButton");
            Do("tap " + Cell(7) + "/Ad");
            // Ball 7 needs two videos, and one has been counted.
            Assert.Equal("1/2", Get<Text>(Cell(7) + "/AdIcon/AdTimes").text);
            Assert.False(GlobalValue.isBallUnlocked(7));

            Do("wait 3"); // the next video loads 3 s after one ends
            Do("tap " + Cell(7) + "/Ad");
            Assert.True(GlobalValue.isBallUnlocked(7));
            // Once unlocked, the ad icon and button are both hidden.
            Assert.False(Shown(Cell(7) + "/AdIcon"));
            Assert.Contains("GET A NEW BALL!", Tips());
            Assert.False(Shown(Cell(7) + "/Ad"));

            Do("wait 3");
            AndroidDevice.videoUnfinished = true;
            Do("tap " + Cell(8) + "/Ad");
            Assert.Contains("VIDEO PLAY FAILURE!", Tips());
            // A video that was not finished adds nothing to ball 8's count of three.
            Assert.Equal("0/3", Get<Text>(Cell(8) + "/AdIcon/AdTimes").text);
        }

        [Fact]
        public void ChoosingAnUnlockedBall_ChangesTheBallSkin()
        {
            // Balls 1 and 3 are unlocked before loading, so they can be chosen.
            GlobalValue.UnlockBall(1);
            GlobalValue.UnlockBall(3);
            LoadGame();
            var ball = GameObject.Find("Ball").GetComponent<MeshRenderer>();
            Do("tap HUD/ShopButton");
            Do("tap " + Cell(3) + "/Choose");
            Assert.Equal(3, GlobalValue.ballPickedID);
            Assert.Equal("Ball3", ball.material.name);
            // The chosen cell's border takes the shop's "choose" colour.
            Assert.Equal(Panel_Shop.Instance.color.choose, Get<Image>(Cell(3) + "/Border").color);

            // Choosing another ball clears the first one's border.
            Do("tap " + Cell(1) + "/Choose");
            Assert.Equal("Ball1", ball.material.name);
            Assert.Equal(Panel_Shop.Instance.color.border, Get<Image>(Cell(3) + "/Border").color);

            Do("tap " + Cell(1) + "/Choose");
            // Choosing the picked ball again goes back to ball 0.
            Assert.Equal(0, GlobalValue.ballPickedID);
            Assert.Equal("Ball0", ball.material.name);

            Do("tap " + Cell(4) + "/Choose");
            // Ball 4 is locked, so choosing it changes nothing.
            Assert.Equal(0, GlobalValue.ballPickedID);
        }

        [Fact]
        public void WatchingAVideoForCoins_GivesFiftyThroughTheRewardPanel()
        {
            LoadGame();
            Do("tap HUD/ShopButton");
            Do("tap Panel_Shop/WatchAdGetCoins");
            // Asking for coins closes the shop and opens the reward panel.
            Assert.False(Shown("Panel_Shop"));
            Assert.Equal("+50", Get<Text>("Panel_DiamondReward/Amount").text);
            Do("tap Panel_DiamondReward/Collect");
            Do("wait 1");
            // The count reaches 50 after collecting and one second, so the +50 was the only coins
            // added.
            Assert.Equal(50, GlobalValue.StoreDiamond);
        }
    }
}
