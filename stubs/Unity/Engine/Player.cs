// Stand-in for the Unity player loop: the driver that the example and the tests use to run frames and deliver input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Player
    {
        public static event Action onReset;
        public static event Action onFrame;
        public static List<string> guiLabels = new List<string>();
        public static List<string> log = new List<string>();
        public static bool quit;
        public static bool echo = true;

        internal sealed class Invocation { public MonoBehaviour owner; public string method; public float due, rate; }
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> s_Doomed = new List<(Object, float)>();
        internal static readonly List<Invocation> s_Invokes = new List<Invocation>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Object> s_Resources = new Dictionary<string, Object>();
        internal static string s_GuiClick;
        static readonly List<(FieldInfo field, object value)> s_Statics = new List<(FieldInfo, object)>();

        static Player()
        {
            AppDomain.CurrentDomain.AssemblyLoad += (_, e) => Snapshot(e.LoadedAssembly);
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) Snapshot(a);
        }

        // The scripts' static fields as they are when their assembly loads, before any of its code runs.
        static void Snapshot(Assembly assembly)
        {
            string engine = typeof(Player).Assembly.GetName().Name;
            if (assembly.IsDynamic || !assembly.GetReferencedAssemblies().Any(r => r.Name == engine)) return;
            foreach (Type type in assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral) s_Statics.Add((f, f.GetValue(null)));
        }

        // Entering play mode reloads the scripts: their statics start over, collections empty.
        static void ReloadScripts()
        {
            // A dictionary or list comes back empty even when its initializer filled it, and a
            // readonly field of any other type keeps its current value; a real script reload runs
            // the initializers again.
            foreach (var (field, value) in s_Statics)
            {
                object now = field.GetValue(null);
                if (now is IDictionary map) map.Clear();
                else if (now is IList list && !(now is Array)) list.Clear();
                else if (!field.IsInitOnly) field.SetValue(null, value);
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in s_Objects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(go);
            foreach (GameObject go in s_Objects) go.m_Destroyed = true;
            s_Objects.Clear(); s_Doomed.Clear(); s_Invokes.Clear(); s_Coroutines.Clear(); s_Resources.Clear();
            PlayerPrefs.DeleteAll();
            PlayerPrefs.s_File = null;
            Time.Reset();
            Input.Reset();
            s_GuiClick = null;
            guiLabels.Clear();
            log.Clear();
            quit = false;
            // Each reset sets a 720 by 1280 screen and random seed 0, so runs repeat exactly;
            // Unity reads the screen from the display and seeds Random differently at each launch.
            SetScreen(720, 1280);
            Random.InitState(0);
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Application.ResetEvents();
            AndroidDevice.Reset();
            ReloadScripts();
            onReset?.Invoke();
        }

        public static void Step(float deltaTime = 1f / 60f)
        {
            Time.Advance(deltaTime);
            Input.BeginFrame();
            // Start once, before the first Update; starts may wake more objects.
            for (MonoBehaviour[] pending; (pending = Live().Where(b => !b.m_Started).ToArray()).Length > 0;)
                foreach (MonoBehaviour b in pending)
                    if (!b.m_Started && b.isActiveAndEnabled) { b.m_Started = true; Messages.Send(b, "Start"); }
            Broadcast("Update");
            onFrame?.Invoke();
            RunInvokes();
            Coroutine.RunFrame();
            Broadcast("LateUpdate");
            guiLabels.Clear();
            // OnGUI is sent once per frame here, whereas Unity sends it at least twice a frame,
            // for the layout and repaint events.
            Broadcast("OnGUI");
            s_GuiClick = null;
            foreach (var d in s_Doomed.Where(d => d.due <= Time.time).ToArray()) { s_Doomed.Remove(d); DestroyNow(d.obj); }
            Input.EndFrame();
        }

        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            // Counted in whole frames so that float sums cannot add one.
            int frames = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
            for (int i = 0; i < frames; i++) Step(deltaTime);
        }

        public static void Tap(GameObject target) => PointerInput.Tap(target);
        public static void PointerEnter(GameObject target) => PointerInput.Enter(target);
        public static void PointerExit(GameObject target) => PointerInput.Exit(target);
        public static void Drag(GameObject target, Vector2 from, Vector2 to, int steps = 5) => PointerInput.Drag(target, from, to, steps);
        // A drag from the target's centre by that many screen pixels.
        public static void DragBy(GameObject target, Vector2 by)
        {
            Vector2 from = PointerInput.ScreenPoint(target);
            PointerInput.Drag(target, from, from + by, 5);
        }
        // The player's saved values: read from the file now, and written back there on PlayerPrefs.Save.
        public static void KeepPrefsIn(string file) => PlayerPrefs.Load(file);
        public static void PressKey(KeyCode key) => Input.s_Pending.Add(key);
        public static void ClickGUI(string label) => s_GuiClick = label;
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void RegisterResource(string path, Object asset) => s_Resources[path] = asset;
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour b in AllBehaviours()) Messages.Send(b, "OnApplicationPause", paused);
        }

        // Behaviours on live objects, in creation order.
        internal static IEnumerable<MonoBehaviour> AllBehaviours() =>
            s_Objects.ToArray().SelectMany(g => g.m_Components.ToArray()).OfType<MonoBehaviour>();
        static IEnumerable<MonoBehaviour> Live() => AllBehaviours().Where(b => b.isActiveAndEnabled && !b.m_Destroyed);
        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Live().ToArray())
                if (b.m_Started && b.isActiveAndEnabled && !b.m_Destroyed) Messages.Send(b, message);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in s_Invokes.OrderBy(i => i.due).ToArray())
            {
                if (i.due > Time.time || !s_Invokes.Contains(i)) continue;
                if (i.owner.m_Destroyed) { s_Invokes.Remove(i); continue; }
                if (i.rate > 0) i.due += i.rate; else s_Invokes.Remove(i);
                if (!Messages.Send(i.owner, i.method))
                    Debug.LogError($"Trying to Invoke method: {i.owner.GetType().Name}.{i.method} couldn't be called.");
            }
        }

        // OnDisable then OnDestroy for the object (and everything below a GameObject), then it is gone.
        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            // A Transform passed here is skipped without a message, while Unity refuses to destroy
            // a Transform and logs an error.
            if (obj is GameObject go)
            {
                var all = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray();
                foreach (GameObject g in all)
                    foreach (Behaviour b in g.m_Components.OfType<Behaviour>().ToArray()) b.Deactivate();
                foreach (GameObject g in all)
                    foreach (Component c in g.m_Components.ToArray()) Forget(c);
                foreach (GameObject g in all) { g.m_Destroyed = true; g.m_ActiveInHierarchy = false; s_Objects.Remove(g); }
                go.transform.m_Parent?.m_Children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                (c as Behaviour)?.Deactivate();
                Forget(c);
                c.gameObject?.m_Components.Remove(c);
            }
            else if (!(obj is Component)) obj.m_Destroyed = true;
        }
        static void Forget(Component c)
        {
            if (c is Behaviour b && b.m_Awoken) Messages.Send(b, "OnDestroy");
            c.m_Destroyed = true;
            if (c is MonoBehaviour mb) { mb.CancelInvoke(); Coroutine.StopAll(mb); }
        }
    }
}
