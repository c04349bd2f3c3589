// Stand-in for Unity's Instantiate: copies a hierarchy and the fields Unity serializes, remapping references inside it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component))
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = Build(source, map);
            foreach (var pair in map) if (!(pair.Key is GameObject) && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            root.name = source.name + "(Clone)";

            // The copy starts inactive, is placed, then takes the source's activeSelf (waking if that makes it active).
            Transform t = root.transform;
            root.m_ActiveSelf = false;
            if (parent != null) t.SetParent(parent, worldPositionStays);
            else if (source.transform.parent != null) { t.position = source.transform.position; t.rotation = source.transform.rotation; }
            root.m_ActiveSelf = source.activeSelf;
            root.RefreshActive();
            return map[original];
        }

        static GameObject Build(GameObject source, Dictionary<Object, Object> map)
        {
            Transform st = source.transform;
            var t = (Transform)Activator.CreateInstance(st.GetType(), true);
            t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
            if (st is RectTransform) CopyFields(st, t, map);
            // Every copy keeps its source's activeSelf but stays inactive in the hierarchy until the root is placed.
            var go = new GameObject(source.name, t, false) { layer = source.layer, m_ActiveSelf = source.activeSelf };
            map[source] = go; map[st] = t;
            foreach (Component c in source.m_Components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.m_Children)
            {
                GameObject cg = Build(child.gameObject, map);
                cg.transform.m_Parent = t;
                t.m_Children.Add(cg.transform);
            }
            return go;
        }

        // Public or [SerializeField] instance fields, not [NonSerialized], readonly or const, over the whole class chain.
        static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))
                        && IsSerializable(f.FieldType))
                        yield return f;
        }

        static bool IsSerializable(Type t)
        {
            // Jagged arrays and lists of lists pass this check, though Unity's serializer does not
            // serialize nested containers.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && t.Namespace == "UnityEngine")
                || (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System"));
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (FieldInfo f in Serialized(from.GetType()))
                f.SetValue(to, Copy(f.GetValue(from), map, depth));
        }

        static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                // A null [Serializable] class field stays null in the copy here; Unity's
                // serializer keeps no null for such a field and gives the copy a new instance.
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object clone) ? clone : o;
                case string _: return value;
                case Array a:
                    Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Copy(a.GetValue(i), map, depth), i);
                    return arr;
                case IList list:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(Copy(item, map, depth));
                    return copy;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || (t.IsValueType && t.Namespace == "UnityEngine") || depth > 7) return value;
            // A [Serializable] class or struct: a fresh value with its serialized fields copied.
            bool constructible = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
            object fresh = t.IsValueType ? value : constructible ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(value, fresh, map, depth + 1);
            return fresh;
        }
    }
}
