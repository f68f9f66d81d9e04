// Part of the stand-in for the Unity engine: GameObject, an object of the scene: a name, a tag, a layer, an active flag,
// its Transform in the hierarchy and its components. Placeholder objects stand for the missing prefab and scene content
// (see Placeholders.cs).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_inScene;          // false for assets (Resources.Load prefabs and their children)
        internal bool m_dontDestroyOnLoad;
        internal Type m_prefabScript;     // the script a Resources.Load prefab (and its clones) carries at its root
        string m_tag = "Untagged";

        /// <summary>A placeholder stands for missing prefab or scene content: Find/FindChild/GetChild make the missing
        /// children, GetComponent adds a missing concrete component, and MonoBehaviours added to it get their
        /// Inspector fields filled (see Placeholders.cs). Objects made with new GameObject() are not placeholders.</summary>
        public bool isPlaceholder { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            m_name = name ?? "";
            m_inScene = inScene;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (inScene) PlayerLoop.AddRoot(this);
        }

        public GameObject gameObject => this;
        public Transform transform => m_transform;
        public string tag { get => m_tag; set => m_tag = value ?? "Untagged"; }
        public int layer { get; set; }
        public bool isStatic { get; set; }

        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy => m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.m_gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            PlayerLoop.ActiveChanged(this, was);
        }

        public bool CompareTag(string tag) => m_tag == tag;

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            var c = AddComponentInternal(componentType);
            if (c != null) c.m_prefabContent = PlayerLoop.FillingPrefab;
            return c;
        }

        internal Component AddComponentInternal(Type t)
        {
            if (t == null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.ContainsGenericParameters)
            {
                Debug.LogError("AddComponent: '" + t + "' is not a component type that can be added");
                return null;
            }
            if (t == typeof(Transform)) return m_transform;
            foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (FindComponent(rc.m_Type0) == null) AddComponentInternal(rc.m_Type0);
            Component c;
            try { c = (Component)Activator.CreateInstance(t, true); }
            catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
            c.m_gameObject = this;
            m_components.Add(c);
            c.OnAttached();
            if (c is MonoBehaviour mb)
            {
                if (isPlaceholder) Placeholders.FillFields(mb);
                if (m_inScene && activeInHierarchy && !mb.m_destroyed) PlayerLoop.AwakeAndEnable(mb);
            }
            return c;
        }

        internal Component FindComponent(Type t)
        {
            foreach (var c in m_components) if (!c.m_destroyed && t.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>The first component of that type; on a placeholder a missing concrete component is added, unless it is
        /// the script of a prefab above, or one that the player's registration put on an object above (the missing
        /// content of a prefab holds no second copy of the prefab's own scripts: a script that looks up its parents for
        /// one finds that one), or one the player registered that prefab as lacking (PlayerLoop.RegisterPrefabLacks).</summary>
        public Component GetComponent(Type type)
        {
            var c = FindComponent(type);
            if (c == null && isPlaceholder && Placeholders.CanAdd(type) && !AncestorHas(type)) c = AddComponentInternal(type);
            return c;
        }

        bool AncestorHas(Type type)
        {
            for (var p = m_transform.m_parent; p != null; p = p.m_parent)
            {
                if (p.m_gameObject.m_prefabScript != null && type.IsAssignableFrom(p.m_gameObject.m_prefabScript)) return true;
                foreach (var c in p.m_gameObject.m_components)
                    if (c.m_prefabContent && !c.m_destroyed && type.IsInstanceOfType(c)) return true;
            }
            for (var p = m_transform; p != null; p = p.m_parent)
                if (p.m_gameObject.m_prefabScript != null && PlayerLoop.PrefabLacks(p.m_gameObject.m_prefabScript, type)) return true;
            return false;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T[] GetComponents<T>() => m_components.Where(c => !c.m_destroyed && c is T).Cast<T>().ToArray();

        /// <summary>The first component of that type on the object (if active) or its active descendants; on a placeholder
        /// a missing concrete component is added to the object itself.</summary>
        public T GetComponentInChildren<T>()
        {
            var c = FindInChildren(this, typeof(T), false);
            if (c == null && isPlaceholder && Placeholders.CanAdd(typeof(T))) c = AddComponentInternal(typeof(T));
            return (T)(object)c;
        }

        static Component FindInChildren(GameObject go, Type type, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return null;
            var c = go.FindComponent(type);
            if (c != null) return c;
            foreach (var ch in go.m_transform.m_children)
            {
                c = FindInChildren(ch.m_gameObject, type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            CollectInChildren(this, typeof(T), includeInactive, c => list.Add((T)(object)c));
            return list.ToArray();
        }
        static void CollectInChildren(GameObject go, Type type, bool includeInactive, Action<Component> add)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (var c in go.m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) add(c);
            foreach (var ch in go.m_transform.m_children.ToArray()) CollectInChildren(ch.m_gameObject, type, includeInactive, add);
        }

        Component GetComponentInParent(Type type)
        {
            for (var t = m_transform; t != null; t = t.m_parent)
            {
                if (!t.m_gameObject.activeInHierarchy) continue;
                var c = t.m_gameObject.FindComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));

        // Unity 4 shortcut properties: the component of that type, as GetComponent finds it
        public Camera camera => GetComponent<Camera>();
        public Animation animation => GetComponent<Animation>();
        public Renderer renderer => GetComponent<Renderer>();

        // ---- messages ----
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- lookup ----
        /// <summary>The active object with that name, or that path from a root ("a/b/c").</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.Contains("/"))
            {
                var path = name.TrimStart('/');
                int i = path.IndexOf('/');
                string first = path.Substring(0, i), rest = path.Substring(i + 1);
                foreach (var r in PlayerLoop.s_roots)
                {
                    if (r.m_destroyed || !r.activeInHierarchy || r.m_name != first) continue;
                    var t = r.m_transform.FindExisting(rest);
                    if (t != null && t.m_gameObject.activeInHierarchy) return t.m_gameObject;
                }
                return null;
            }
            foreach (var r in PlayerLoop.s_roots.ToArray())
            {
                var g = FindByName(r, name);
                if (g != null) return g;
            }
            return null;
        }
        static GameObject FindByName(GameObject go, string name)
        {
            if (go.m_destroyed || !go.activeInHierarchy) return null;
            if (go.m_name == name) return go;
            foreach (var ch in go.m_transform.m_children)
            {
                var g = FindByName(ch.m_gameObject, name);
                if (g != null) return g;
            }
            return null;
        }
    }
}
