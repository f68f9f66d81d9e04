// Part of the stand-in for the Unity engine: what Object.Instantiate does: copies a GameObject hierarchy with its
// components (each component is a MemberwiseClone; references into the copied hierarchy are pointed at the copies;
// arrays and lists are copied; [Serializable] objects are deep-copied; other objects the component made for itself and
// delegates get the values a new component of that class starts with, as the engine only copies serialized state).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly s_engine = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Transform parent, bool setPose, Vector3 position, Quaternion rotation)
        {
            if ((object)original == null || original.m_destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.m_gameObject;
            if (srcGo == null)
            {
                var copy = original.CloneAsset();
                copy.m_name = original.m_name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = CloneObject(srcGo, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component sc && !(sc is Transform)) FixFields(sc, (Component)pair.Value, map);
            root.m_name = srcGo.m_name + "(Clone)";
            var t = root.m_transform;
            if (parent != null)
            {
                t.m_parent = parent;
                parent.m_children.Add(t);
            }
            if (setPose) { t.position = position; t.rotation = rotation; }
            if (parent == null || parent.m_gameObject.m_inScene)
            {
                if (parent == null) PlayerLoop.AddRoot(root);
                PlayerLoop.MarkInScene(root);
                PlayerLoop.Activate(root);
            }
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneObject(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.m_name, false)
            {
                tag = src.tag, layer = src.layer, isStatic = src.isStatic, isPlaceholder = src.isPlaceholder,
            };
            g.m_activeSelf = src.m_activeSelf;
            g.m_prefabScript = src.m_prefabScript;
            map[src] = g;
            var st = src.m_transform;
            g.m_transform.m_localPosition = st.m_localPosition;
            g.m_transform.m_localRotation = st.m_localRotation;
            g.m_transform.m_localScale = st.m_localScale;
            map[st] = g.m_transform;
            foreach (var c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                var copy = (Component)s_memberwiseClone.Invoke(c, null);
                copy.NewId();
                copy.m_gameObject = g;
                copy.AfterClone();
                g.m_components.Add(copy);
                map[c] = copy;
            }
            foreach (var ch in st.m_children)
            {
                if (ch.m_destroyed) continue;
                var cg = CloneObject(ch.m_gameObject, map);
                cg.m_transform.m_parent = g.m_transform;
                g.m_transform.m_children.Add(cg.m_transform);
            }
            return g;
        }

        static FieldInfo[] FieldsOf(Type type)
        {
            lock (s_fields)
            {
                if (s_fields.TryGetValue(type, out var fs)) return fs;
                var list = new List<FieldInfo>();
                for (var t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                    list.AddRange(t.GetFields(Fields).Where(f => !f.FieldType.IsValueType && !f.FieldType.IsPointer && f.FieldType != typeof(string)));
                return s_fields[type] = list.ToArray();
            }
        }

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

        static void FixFields(Component src, Component copy, Dictionary<object, object> map)
        {
            object fresh = null;
            bool freshMade = false;
            foreach (var f in FieldsOf(src.GetType()))
            {
                var dt = f.DeclaringType;
                if (dt == typeof(Component) || dt == typeof(Behaviour) || dt == typeof(MonoBehaviour)) continue;   // see AfterClone
                var v = f.GetValue(src);
                if (v == null) continue;
                object nv;
                if (v is Object || v is Array || IsList(v.GetType())) nv = CloneValue(v, map, 0);
                else if (v is Delegate || !(IsSerialized(f) && IsSerializableClass(v.GetType())))
                {
                    if (f.DeclaringType.Assembly == s_engine) continue;   // engine components keep what they share
                    if (!freshMade) { freshMade = true; try { fresh = Activator.CreateInstance(src.GetType(), true); } catch { fresh = null; } }
                    nv = fresh == null ? null : f.GetValue(fresh);
                }
                else nv = CloneValue(v, map, 0);
                if (!ReferenceEquals(nv, v)) f.SetValue(copy, nv);
            }
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        static bool IsSerializableClass(Type t) => t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);

        static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                {
                    var copy = (Array)a.Clone();
                    if (!a.GetType().GetElementType().IsValueType)
                        for (int i = 0; i < copy.Length; i++) copy.SetValue(CloneValue(copy.GetValue(i), map, depth + 1), i);
                    return copy;
                }
                case IList l when IsList(v.GetType()):
                {
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) copy.Add(CloneValue(e, map, depth + 1));
                    return copy;
                }
                case Delegate _: return null;
            }
            if (depth > 6 || !IsSerializableClass(v.GetType())) return v;
            var clone = s_memberwiseClone.Invoke(v, null);
            foreach (var f in FieldsOf(v.GetType()))
            {
                var fv = f.GetValue(v);
                if (fv == null) continue;
                var nv = CloneValue(fv, map, depth + 1);
                if (!ReferenceEquals(nv, fv)) f.SetValue(clone, nv);
            }
            return clone;
        }
    }
}
