// Part of the stand-in for the Unity engine: Object, the base of everything the engine owns (GameObjects, components,
// assets), with the engine's null semantics for destroyed objects, and the static Instantiate/Destroy/Find calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        internal int m_id;
        internal bool m_destroyed;
        internal string m_name = "";

        public Object() { m_id = System.Threading.Interlocked.Increment(ref s_nextId); }
        internal void NewId() { m_id = System.Threading.Interlocked.Increment(ref s_nextId); }

        public string name
        {
            get => this is Component c && c.m_gameObject != null ? c.m_gameObject.m_name : m_name;
            set { if (this is Component c && c.m_gameObject != null) c.m_gameObject.m_name = value; else m_name = value ?? ""; }
        }


        internal static bool Alive(Object o) => (object)o != null && !o.m_destroyed;

        static bool Same(Object a, Object b)
        {
            bool an = (object)a == null, bn = (object)b == null;
            if (an && bn) return true;
            if (bn) return a.m_destroyed;
            if (an) return b.m_destroyed;
            return ReferenceEquals(a, b);
        }
        public static bool operator ==(Object a, Object b) => Same(a, b);
        public static bool operator !=(Object a, Object b) => !Same(a, b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object other ? Same(this, other) : o == null && m_destroyed;
        public override int GetHashCode() => m_id;
        public override string ToString() => m_destroyed ? "null" : name + " (" + GetType().FullName + ")";

        /// <summary>Asset copies (materials, clips, ...) deep-copy what they own.</summary>
        internal virtual Object CloneAsset()
        {
            var c = (Object)MemberwiseClone();
            c.NewId();
            c.m_destroyed = false;
            return c;
        }

        // ---- creation and destruction ----
        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, false, default, default);
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, false, default, default);

        /// <summary>Destroys at the end of the frame (OnDisable, OnDestroy; children too for a GameObject).</summary>
        public static void Destroy(Object obj) => PlayerLoop.QueueDestroy(obj);
        public static void DestroyImmediate(Object obj) => PlayerLoop.DestroyNow(obj);

        /// <summary>Keeps the object's root through level loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_dontDestroyOnLoad = true;
        }

        /// <summary>The first live, active object of that type in the loaded scenes.</summary>
        public static T FindObjectOfType<T>() where T : Object => (T)PlayerLoop.FindObjects(typeof(T), true).FirstOrDefault();
    }
}
