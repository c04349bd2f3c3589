// Stand-in for Unity's message dispatch: Awake, Update, Invoke targets... found by name, most derived class first.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // The method with that name and parameter count, searching from the runtime type down to its bases.
        internal static MethodInfo Find(Type type, string name, int args)
        {
            if (s_Cache.TryGetValue((type, name, args), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(Flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args && !x.IsGenericMethodDefinition);
            return s_Cache[(type, name, args)] = m;
        }

        // Calls the message if the object has it; exceptions are logged, as the player does. An IEnumerator result runs as a coroutine.
        internal static bool Send(Object target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m == null) return false;
            Call(target, m, args);
            return true;
        }

        internal static bool SendWithValue(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name, 1);
            if (m != null && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                Call(target, m, value);
            else if ((m = Find(target.GetType(), name, 0)) != null) Call(target, m);
            return m != null;
        }

        static void Call(Object target, MethodInfo m, params object[] args)
        {
            try
            {
                if (m.Invoke(target, args) is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }
}
