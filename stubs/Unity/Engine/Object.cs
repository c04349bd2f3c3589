// Stand-in for Unity's UnityEngine.Object, Component and Behaviour: names, fake null, Destroy and Instantiate.

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name { get => m_Name; set => m_Name = value; }
        public override string ToString() => $"{name} ({GetType().FullName})";

        // Destroyed objects compare equal to null, as in Unity.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        // The object goes away at the end of the frame (or once t seconds of scaled time passed).
        public static void Destroy(Object obj, float t = 0)
        {
            if (!IsNull(obj)) Player.s_Doomed.Add((obj, Time.time + t));
        }
        // There is only one scene, so nothing is ever unloaded.
        public static void DontDestroyOnLoad(Object target) { }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)Cloner.Clone(original, parent, worldPositionStays);
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;
        public override string name { get => m_GameObject?.name; set { if (m_GameObject != null) m_GameObject.name = value; } }
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        internal bool m_Awoken, m_Started, m_Live;   // m_Live: OnEnable delivered, OnDisable not yet

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_GameObject == null || !m_GameObject.activeInHierarchy || m_Destroyed) return;
                if (value) Activate(); else Deactivate();
            }
        }
        public bool isActiveAndEnabled => m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy;

        // The object became active in the hierarchy (or the behaviour was enabled on an active object).
        internal void Activate()
        {
            if (!m_Awoken) { m_Awoken = true; Messages.Send(this, "Awake"); }
            if (m_Enabled && !m_Live && !m_Destroyed && m_GameObject.activeInHierarchy) { m_Live = true; Messages.Send(this, "OnEnable"); }
        }
        internal void Deactivate()
        {
            if (m_Live) { m_Live = false; Messages.Send(this, "OnDisable"); }
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }
}
