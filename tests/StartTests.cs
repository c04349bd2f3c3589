using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests : Game
    {
        [Fact]
        public void Game_Scene_Starts_And_ShopButton_Opens_The_Shop_With_Its_Sections()
        {
            LoadGame();
            Assert.False(Shown("Panel_Shop"));
            Do("tap HUD/ShopButton");
            string shop = Do("show Panel_Shop");
            Assert.Contains("Panel_Shop/Title: SHOP", shop);
            Assert.Contains("UI_ShopTable(Clone)#1/Label: COIN BALLS", shop);
            Assert.Contains("UI_ShopTable(Clone)#2/Label: AD BALLS", shop);
            Assert.Contains("UI_ShopCell(Clone)#6/AdTimes: 0/2", shop);
        }

        [Fact]
        public void Demo_Scene_Starts_And_ScaleButton_Logs_Its_Events()
        {
            LoadDemo();
            Assert.Contains("[Start Cinematics]", Do("show UIDemo"));
            Player.log.Clear();
            Do("tap UIDemo/ScaleButton");
            Assert.Equal(new[] { "ScaleButton 按下", "ScaleButton 抬起，是否在按钮范围内,True", "ScaleButton 点击" }, Player.log);
        }
    }
}
