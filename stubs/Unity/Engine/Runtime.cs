// Stand-in for Unity's runtime services: Time, Input, Debug, Application, Screen, SystemInfo, PlayerPrefs, Resources, LayerMask, Physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            // Real time advances only by the stepped frame length, not by the wall clock as in
            // Unity.
            realtimeSinceStartup += dt;
            frameCount++;
        }
        internal static void Reset() { time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1; }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public struct Touch { public Vector2 position; }

    // Keys pressed through Player.PressKey count during the next frame; the pointer is moved by Player's tap and drag.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_Pending = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>();
        static bool s_Framing;
        public static Vector3 mousePosition { get; internal set; }
        // Touches exist only on a mobile device; this player is not one.
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");

        public static bool GetKeyDown(KeyCode key) => s_Framing ? s_Down.Contains(key) : false;
        internal static void BeginFrame() { s_Down.Clear(); s_Down.UnionWith(s_Pending); s_Pending.Clear(); s_Framing = true; }
        internal static void EndFrame() { s_Down.Clear(); s_Framing = false; }
        internal static void Reset() { s_Pending.Clear(); EndFrame(); mousePosition = Vector3.zero; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Write(LogType.Log, Text(message));
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, Text(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) => Write(LogType.Error, Text(message));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception e) =>
            Write(LogType.Exception, $"{e.GetType().Name}: {e.Message}", e.StackTrace ?? "");
        public static void LogException(Exception e, Object context) => LogException(e);
        // Pauses the editor; the player ignores it.
        public static void Break() { }

        static string Text(object message) => message?.ToString() ?? "Null";
        static void Write(LogType type, string message, string stackTrace = "")
        {
            string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "[Warning] " : "[Error] ";
            string line = prefix + message;
            if (type == LogType.Exception && stackTrace.Length > 0) line += " " + stackTrace.Split('\n')[0].Trim();
            Player.log.Add(line);
            if (Player.echo) Console.WriteLine(line);
            Application.RaiseLog(message, stackTrace, type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => false;
        public static void Quit()
        {
            foreach (MonoBehaviour b in Player.AllBehaviours()) Messages.Send(b, "OnApplicationQuit");
            Player.quit = true;
        }
        internal static void RaiseLog(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
        internal static void ResetEvents() => logMessageReceived = null;
    }

    public static class Screen
    {
        /// <summary>
        /// Changed only through Player.SetScreen, not by a window or device as in Unity.
        /// </summary>
        public static int width { get; internal set; } = 720;
        public static int height { get; internal set; } = 1280;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Fixed strings, whereas Unity reports the real device's model and an identifier unique to
        /// that device.
        /// </summary>
        public static string deviceModel => "Stand-in Device";
        public static string deviceUniqueIdentifier => "stand-in-device-0001";
    }

    // Kept in memory for the run; Save has nothing to write to.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => s_Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => s_Values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => s_Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => s_Values[key] = value;
        public static string GetString(string key, string defaultValue = "") => s_Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => s_Values[key] = value;
        public static void DeleteAll() => s_Values.Clear();

        // The file that Save writes, as the player keeps the values on disk; null (tests) keeps them in memory.
        internal static string s_File;

        // Written by type name ("Int32", "Single", "String"), so that each value keeps its type.
        public static void Save()
        {
            if (s_File == null) return;
            var byType = s_Values.GroupBy(p => p.Value.GetType().Name).ToDictionary(g => g.Key, g => g.ToDictionary(p => p.Key, p => p.Value));
            File.WriteAllText(s_File, JsonSerializer.Serialize(byType));
        }

        internal static void Load(string file)
        {
            s_File = file;
            if (!File.Exists(file)) return;
            foreach (var group in JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(file)))
                foreach (var p in group.Value)
                    s_Values[p.Key] = group.Key == "Int32" ? p.Value.GetInt32() : group.Key == "Single" ? p.Value.GetSingle() : (object)p.Value.GetString();
        }
    }

    public static class Resources
    {
        // What the host registered; missing art (materials, sprites, clips) is a blank placeholder named after the path.
        public static T Load<T>(string path) where T : Object
        {
            if (Player.s_Resources.TryGetValue(path, out Object asset))
                return asset as T ?? (asset as GameObject)?.GetComponent<T>() ?? (asset as Component)?.gameObject as T;
            // Where Unity returns null for a path with no asset, this stub makes a blank material,
            // sprite or clip for those three types and keeps it, so later loads of that path
            // return the same object.
            string name = path.Substring(path.LastIndexOf('/') + 1);
            Object blank = typeof(T) == typeof(Material) ? new Material() : typeof(T) == typeof(Sprite) ? new Sprite()
                : typeof(T) == typeof(AudioClip) ? new AudioClip() : null;
            if (blank == null) return null;
            blank.name = name;
            return (T)(Player.s_Resources[path] = blank);
        }
    }

    public struct LayerMask
    {
        /// <summary>
        /// Only these built-in layer names are known, so a layer the project adds gives -1 here,
        /// while Unity also knows the project's own layers.
        /// </summary>
        static readonly string[] s_Layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(s_Layers, layerName);
        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, l) => mask | 1 << l);
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
    }
}
