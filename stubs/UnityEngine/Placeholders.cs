// Part of the stand-in for the Unity engine: placeholders, which stand for the prefab and scene content (art, UI layout,
// Inspector wiring) that is not in this project. On a placeholder GameObject:
//  - Transform.Find/FindChild of a missing path makes the missing children (empty placeholders, named by the path);
//    Transform.GetChild of a missing index makes children up to it ("Child<i>");
//  - GetComponent/GetComponentInChildren of a missing concrete component adds it to the object (not a script that a
//    prefab above holds at its root or by the player's registration, PlayerLoop.RegisterPrefab);
//  - a MonoBehaviour added to it gets, before its Awake, what the Inspector would have wired: each public or
//    [SerializeField] field (inherited ones too, [HideInInspector] ones not) left null that has a component type gets a
//    placeholder child named after the field carrying that component (its GameObject for GameObject fields, its
//    Transform for Transform fields; a field whose type is that of a script whose fields are being filled further up
//    the chain refers to that script, and one of the script's own type stays null, so wiring does not recurse);
//    array fields get empty arrays and List fields empty lists.
// Objects made by Resources.Load, their children and their clones are placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        [ThreadStatic] static List<MonoBehaviour> t_chain;

        /// <summary>Whether a missing component of that type may be added on a placeholder.</summary>
        internal static bool CanAdd(Type t) =>
            t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters
            && t != typeof(Transform) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);

        static Type Concrete(Type t)
        {
            if (CanAdd(t)) return t;
            if (t == typeof(Renderer)) return typeof(MeshRenderer);
            if (t == typeof(Collider)) return typeof(BoxCollider);
            return null;
        }

        internal static Transform MakeChild(Transform parent, string name)
        {
            var go = new GameObject(name, false) { isPlaceholder = true, layer = parent.m_gameObject.layer };
            var t = go.m_transform;
            t.m_parent = parent;
            parent.m_children.Add(t);
            if (parent.m_gameObject.m_inScene) go.m_inScene = true;
            return t;
        }

        internal static void FillFields(MonoBehaviour mb)
        {
            var chain = t_chain ??= new List<MonoBehaviour>();
            if (chain.Count > 6) return;
            chain.Add(mb);
            try
            {
                for (var type = mb.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
                    foreach (var f in type.GetFields(Fields))
                    {
                        if (!Cloner.IsSerialized(f) || f.IsDefined(typeof(HideInInspector), true) || f.FieldType.IsValueType) continue;
                        if (f.GetValue(mb) != null) continue;
                        var value = MakeValue(mb, f, chain);
                        if (value != null) f.SetValue(mb, value);
                    }
            }
            catch (Exception e) { Debug.LogException(e); }
            finally { chain.RemoveAt(chain.Count - 1); }
        }

        static object MakeValue(MonoBehaviour mb, FieldInfo f, List<MonoBehaviour> chain)
        {
            var ft = f.FieldType;
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            if (ft == typeof(GameObject)) return MakeChild(mb.transform, f.Name).m_gameObject;
            if (ft == typeof(Transform)) return MakeChild(mb.transform, f.Name);
            if (!typeof(Component).IsAssignableFrom(ft)) return null;
            var back = chain.LastOrDefault(c => ft.IsInstanceOfType(c));
            if (back == mb) return null;          // a field of the script's own type: left null
            if (back != null) return back;
            var ct = Concrete(ft);
            if (ct == null) return null;
            var child = MakeChild(mb.transform, f.Name);
            return child.m_gameObject.AddComponentInternal(ct);
        }

        // ---- the Resources folder stand-in ----
        static Dictionary<string, Type> s_scripts;
        static int s_scannedAssemblies;

        /// <summary>The MonoBehaviour class of that simple name in the loaded assemblies, or null.</summary>
        internal static Type ScriptNamed(string name)
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (s_scripts == null || (!s_scripts.ContainsKey(name) && assemblies.Length != s_scannedAssemblies))
            {
                var map = new Dictionary<string, Type>();
                s_scannedAssemblies = assemblies.Length;
                foreach (var asm in assemblies)
                {
                    Type[] types;
                    try { types = asm.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    foreach (var t in types)
                        if (t.IsSubclassOf(typeof(MonoBehaviour)) && !t.IsAbstract && !t.ContainsGenericParameters && !t.IsNested
                            && (!map.ContainsKey(t.Name) || t.Namespace == null))
                            map[t.Name] = t;
                }
                s_scripts = map;
            }
            return s_scripts.TryGetValue(name, out var type) ? type : null;
        }
    }
}
