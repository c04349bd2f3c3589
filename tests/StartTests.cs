/*
 * Runs the example program's Main the way a player would, feeding typed commands through a
 * redirected console and returning everything it printed. Start swaps Console.In and Console.Out,
 * turns on Player.echo and deletes the prefs file before and after each run, so every run starts
 * as a new player. The finally block restores the console and echo even when Main fails or its
 * assertion throws.
 */
using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests : Game
    {
        // The example's start as a player runs it: the scene's name, typed commands, the console as the screen.
        static string Start(string scene, string commands)
        {
            TextReader stdin = Console.In;
            TextWriter stdout = Console.Out;
            var screen = new StringWriter();
            Console.SetIn(new StringReader(commands));
            Console.SetOut(screen);
            Player.echo = true;
            File.Delete(Program.PrefsFile); // a new player each time
            try
            {
                // Main takes the scene name as its only argument and must return 0.
                Assert.Equal(0, Program.Main(new[] { scene }));
            }
            finally
            {
                Player.echo = false;
                File.Delete(Program.PrefsFile);
                Console.SetIn(stdin);
                Console.SetOut(stdout);
            }
            return screen.ToString();
        }

        [Fact]
        public void Game_Scene_Starts_And_ShopButton_Opens_The_Shop_With_Its_Sections()
        {
            string screen = Start("game", "tap HUD/ShopButton\nshow Panel_Shop\nkey Escape\n");
            Assert.Contains("Panel_Shop/Title: SHOP", screen);
            Assert.Contains("UI_ShopTable(Clone)#1/Label: COIN BALLS", screen);
            Assert.Contains("UI_ShopTable(Clone)#2/Label: AD BALLS", screen);
            Assert.Contains("UI_ShopCell(Clone)#6/AdIcon/AdTimes: 0/", screen);
            // The Escape key ends the run, and the last printed line must report the quit.
            Assert.EndsWith("the game has quit" + Environment.NewLine, screen);
        }

        [Fact]
        public void Demo_Scene_Starts_And_ScaleButton_Logs_Its_Events()
        {
            string screen = Start("demo", "tap UIDemo/ScaleButton\nquit\n");
            // The button's three logged event lines must appear one after another in exactly this
            // order.
            Assert.Contains("ScaleButton 按下" + Environment.NewLine + "ScaleButton 抬起，是否在按钮范围内,True" + Environment.NewLine + "ScaleButton 点击", screen);
        }
    }
}
