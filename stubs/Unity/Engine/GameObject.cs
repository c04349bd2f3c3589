// Stand-in for Unity's UnityEngine.GameObject: components, activation (Awake/OnEnable/OnDisable), BroadcastMessage and Find.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true, m_ActiveInHierarchy = true;
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Player.s_Objects.Add(this);
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, Transform transform, bool activeSelf)
        {
            this.name = name;
            m_ActiveSelf = m_ActiveInHierarchy = activeSelf;
            Attach(transform);
            Player.s_Objects.Add(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveInHierarchy;

        public void SetActive(bool value)
        {
            // A destroyed object ignores SetActive here; in Unity the call throws a
            // MissingReferenceException.
            if (m_ActiveSelf == value || m_Destroyed) return;
            m_ActiveSelf = value;
            RefreshActive();
        }

        // Recomputes activeInHierarchy below this object, then sends Awake/OnEnable or OnDisable.
        internal void RefreshActive()
        {
            var changed = new List<GameObject>();
            CollectChanged(changed);
            foreach (GameObject go in changed)
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c.m_Destroyed || !(c is Behaviour b) || go.m_ActiveInHierarchy != go.ComputeActive()) continue;
                    if (go.m_ActiveInHierarchy) b.Activate();
                    else { b.Deactivate(); Coroutine.StopAll(b as MonoBehaviour); }
                }
        }
        bool ComputeActive() => !m_Destroyed && m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.m_ActiveInHierarchy);
        void CollectChanged(List<GameObject> changed)
        {
            bool now = ComputeActive();
            if (now == m_ActiveInHierarchy) return;
            m_ActiveInHierarchy = now;
            changed.Add(this);
            foreach (Transform child in m_Transform.m_Children.ToArray()) child.m_GameObject.CollectChanged(changed);
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            if (c is Transform t) { m_Transform = t; m_Components.Insert(0, t); }
            else m_Components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(r.m_Type) == null) AddComponent(r.m_Type);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(m_Transform is RectTransform)) m_Transform.ReplaceWith(new RectTransform());
                return m_Transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (m_ActiveInHierarchy && c is Behaviour b) b.Activate();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components) if (c is T t) return t;
            return default;
        }
        public Component GetComponent(Type type) => m_Components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => m_Components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            void Walk(GameObject go)
            {
                if (!includeInactive && !go.m_ActiveInHierarchy) return;
                found.AddRange(go.m_Components.OfType<T>());
                foreach (Transform child in go.m_Transform.m_Children) Walk(child.m_GameObject);
            }
            Walk(this);
            return found.ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
                if (t.m_GameObject.m_ActiveInHierarchy && t.m_GameObject.GetComponent<T>() is T found) return found;
            return default;
        }

        // Calls the named method on every MonoBehaviour of this object and its active children, disabled ones too (as Unity does).
        public void BroadcastMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>()) received |= Messages.SendWithValue(mb, method, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"BroadcastMessage {method} has no receiver!");
        }

        // Active objects only; "a/b" matches an object b whose parent is a, "/a/b" also requires a to be a root.
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Player.s_Objects)
            {
                if (!go.m_ActiveInHierarchy || go.name != parts[^1]) continue;
                Transform t = go.m_Transform;
                int i = parts.Length - 2;
                for (; i >= 0 && t.m_Parent != null && t.m_Parent.name == parts[i]; i--) t = t.m_Parent;
                if (i < 0 && (!rooted || t.m_Parent == null)) return go;
            }
            return null;
        }
    }
}
