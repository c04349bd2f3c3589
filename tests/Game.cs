using System;
using Example;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A fresh player for each test, the scene the example builds, and the example's own commands.
    /// </summary>
    public abstract class Game
    {
        protected Game()
        {
            Player.echo = false;
            Player.Reset();
        }

        protected static void LoadGame()
        {
            Scenes.BuildGame();
            Player.Run(1f);
        }

        protected static void LoadDemo()
        {
            Scenes.BuildDemo();
            Player.Run(1f);
        }

        /// <summary>
        /// Runs an example command (tap, key, gui, open, wait, show) and returns what it shows.
        /// </summary>
        protected static string Do(string command) => Program.Execute(command);

        protected static GameObject Find(string path)
        {
            GameObject go = Program.Find(path);
            Assert.True(go != null, "no active object at " + path);
            return go;
        }

        protected static T Get<T>(string path) => Find(path).GetComponent<T>();

        protected static bool Shown(string path) => Program.Find(path) != null;

        /// <summary>
        /// The texts of the tips on screen (UI_TIP pop-ups).
        /// </summary>
        protected static string Tips()
        {
            GameObject layer = GameObject.Find("uiLayer");
            string tips = "";
            foreach (var tip in layer.GetComponentsInChildren<UI_TIP>())
                tips += tip.GetComponentInChildren<UnityEngine.UI.Text>().text + "\n";
            return tips;
        }
    }
}
