using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Example
{
    /// <summary>
    /// The player's part: builds a scene, runs the frame loop and takes one command a line.
    /// </summary>
    public static class Program
    {
        public const string PrefsFile = "playerprefs.json";
        const string Help = "commands: tap <path> | drag <path> <dx> <dy> | key <KeyCode> | gui <label> | open <panel> | wait <seconds> | show <path> | quit\n" +
            "a path is an object's name and its children's, e.g. Panel_Shop/Scroll/Content/UI_ShopCell(Clone)#2/Buy (#n: the nth of that name)";

        public static int Main(string[] args)
        {
            string scene = args.Length > 0 ? args[0] : "game";
            Player.Reset();
            // A returning player's saved values, and new random draws at each start, as the Unity player has them.
            Player.KeepPrefsIn(PrefsFile);
            UnityEngine.Random.InitState(Environment.TickCount);
            if (scene == "demo") Scenes.BuildDemo();
            else if (scene == "game") Scenes.BuildGame();
            else { Console.WriteLine("scenes: game | demo"); return 1; }
            Player.Run(1f);
            Console.WriteLine(Help);
            string line;
            while (!Player.quit && (line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
                string shown = Execute(line);
                if (shown.Length > 0) Console.WriteLine(shown);
            }
            if (Player.quit) Console.WriteLine("the game has quit");
            PlayerPrefs.Save();
            return 0;
        }

        /// <summary>
        /// Runs one command, then lets a second of frames pass so the screen settles; returns what it shows.
        /// </summary>
        public static string Execute(string line)
        {
            line = line.Trim();
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
            string shown = "";
            switch (verb)
            {
                case "tap":
                    GameObject target = Find(arg);
                    if (target == null) return "no active object at " + arg;
                    Player.Tap(target);
                    break;
                case "drag":
                    string[] words = arg.Split(' ');
                    GameObject dragged = Find(words[0]);
                    if (dragged == null) return "no active object at " + words[0];
                    // Canvas units to screen pixels.
                    float scale = dragged.GetComponentInParent<Canvas>().rootCanvas.scaleFactor;
                    Player.DragBy(dragged, new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)) * scale);
                    Player.Run(1f);
                    return Place(dragged);
                case "key":
                    Player.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                    break;
                case "open":
                    // What the game loop (not in this code) opens: Panel_Revive, Panel_NewBall, Panel_Complete...
                    // The new-ball panel goes through MenuManager, which refreshes the balls it offers.
                    if (arg == "Panel_NewBall") MenuManager.Instance.NewBall();
                    else if (UIPanelManager.Show<UIPanel>(arg) == null) return "no panel " + arg;
                    break;
                case "gui":
                    Player.ClickGUI(arg);
                    break;
                case "wait":
                    Player.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                    return "";
                case "show":
                    GameObject root = Find(arg);
                    if (root == null) return "no active object at " + arg;
                    shown = Show(root);
                    break;
                case "":
                    return "";
                default:
                    return Help;
            }
            Player.Run(1f);
            return shown;
        }

        /// <summary>
        /// Where the object is, then the texts under it that are on screen, one "path: text" a line, and the GUI buttons drawn.
        /// </summary>
        public static string Show(GameObject root)
        {
            var sb = new StringBuilder(Place(root) + Environment.NewLine);
            foreach (var text in root.GetComponentsInChildren<Text>())
                sb.AppendLine(PathOf(text.transform) + ": " + text.text);
            foreach (var text in root.GetComponentsInChildren<TextMeshProUGUI>())
                sb.AppendLine(PathOf(text.transform) + ": " + text.text);
            foreach (var label in Player.guiLabels)
                sb.AppendLine("[" + label + "]");
            return sb.ToString().TrimEnd();
        }

        /// <summary>
        /// Where an object is: its path, its anchored position and, with an Image, the image's colour.
        /// </summary>
        static string Place(GameObject go)
        {
            Image image = go.GetComponent<Image>();
            string position = go.transform is RectTransform rect ? rect.anchoredPosition.ToString() : go.transform.localPosition.ToString();
            return PathOf(go.transform) + " at " + position + (image != null ? " colour " + image.color : "");
        }

        /// <summary>
        /// The active object at a path: its first name as GameObject.Find finds it, then children by name.
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            GameObject found = GameObject.Find(names[0]);
            for (int i = 1; i < names.Length && found != null; i++)
            {
                string[] nth = names[i].Split('#');
                int skip = nth.Length > 1 ? int.Parse(nth[1]) - 1 : 0;
                Transform parent = found.transform;
                found = null;
                for (int c = 0; c < parent.childCount && found == null; c++)
                {
                    GameObject child = parent.GetChild(c).gameObject;
                    if (child.activeInHierarchy && child.name == nth[0] && skip-- == 0) found = child;
                }
            }
            return found;
        }

        static string PathOf(Transform t)
        {
            if (t.parent == null) return t.name;
            int n = 0, same = 0;
            for (int c = 0; c < t.parent.childCount; c++)
            {
                Transform sibling = t.parent.GetChild(c);
                if (!sibling.gameObject.activeInHierarchy || sibling.name != t.name) continue;
                same++;
                if (sibling == t) n = same;
            }
            return PathOf(t.parent) + "/" + t.name + (same > 1 ? "#" + n : "");
        }
    }
}
