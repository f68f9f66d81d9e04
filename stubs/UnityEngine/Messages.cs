// Part of the stand-in for the Unity engine: how the engine finds and calls a script's message methods (Awake, Update,
// Invoke and SendMessage targets, ...): by name, public or not, declared on the script's class or a base class.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo> s_noArg = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<(Type, string), MethodInfo[]> s_all = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>The parameterless method of that name (most derived first), or null.</summary>
        internal static MethodInfo Find(Type type, string name)
        {
            lock (s_noArg)
            {
                if (s_noArg.TryGetValue((type, name), out var m)) return m;
                for (var t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                    m = t.GetMethod(name, Flags, null, Type.EmptyTypes, null);
                s_noArg[(type, name)] = m;
                return m;
            }
        }

        static MethodInfo[] All(Type type, string name)
        {
            lock (s_all)
            {
                if (s_all.TryGetValue((type, name), out var ms)) return ms;
                var list = new List<MethodInfo>();
                for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                    foreach (var m in t.GetMethods(Flags))
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) list.Add(m);
                return s_all[(type, name)] = list.ToArray();
            }
        }

        /// <summary>The method of that name taking no argument or one the value fits.</summary>
        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            MethodInfo none = null;
            foreach (var m in All(type, name))
            {
                var ps = m.GetParameters();
                if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(ps[0].ParameterType) != null : ps[0].ParameterType.IsInstanceOfType(value)))
                    return m;
                if (ps.Length == 1 && value == null && ps[0].ParameterType.IsValueType && none == null) none = m;
                if (ps.Length == 0 && none == null) none = m;
            }
            return none;
        }

        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object value)
        {
            try
            {
                var ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        /// <summary>Calls the parameterless message on the script if its class has it.</summary>
        internal static object Call(MonoBehaviour mb, string name)
        {
            var m = Find(mb.GetType(), name);
            return m == null ? null : Invoke(mb, m, null);
        }

        /// <summary>SendMessage: calls the method on every script of the object (disabled ones too); true if any had it.</summary>
        internal static bool Send(GameObject go, string name, object value)
        {
            if (go == null || go.m_destroyed || !go.activeInHierarchy) return false;
            bool any = false;
            foreach (var c in go.m_components.ToArray())
            {
                if (c.m_destroyed || !(c is MonoBehaviour mb)) continue;
                var m = FindMethod(mb.GetType(), name, value);
                if (m == null) continue;
                any = true;
                Invoke(mb, m, value);
            }
            return any;
        }
    }
}
