// Part of the stand-in for the Unity engine: Component (a part of a GameObject), Behaviour (one that can be enabled)
// and MonoBehaviour (a script: the engine calls its Awake, OnEnable, Start, Update, LateUpdate, OnDisable and
// OnDestroy, and runs its coroutines and Invokes; see PlayerLoop.cs for when).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool m_prefabContent;    // put on a prefab by what the player registered (PlayerLoop.RegisterPrefab)

        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject?.m_transform;
        public string tag { get => m_gameObject.tag; set => m_gameObject.tag = value; }

        /// <summary>Called when attached to its GameObject (built-in components hook in here).</summary>
        internal virtual void OnAttached() { }
        /// <summary>Called when destroyed.</summary>
        internal virtual void OnDetached() { }
        /// <summary>After a clone was made by Instantiate (MemberwiseClone), deep-copies what the component owns.</summary>
        internal virtual void AfterClone() { }

        public Component GetComponent(Type type) => m_gameObject.GetComponent(type);
        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => m_gameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_gameObject.GetComponentInParent<T>();

        // Unity 4 shortcut properties
        public Camera camera => m_gameObject.camera;
        public Animation animation => m_gameObject.animation;
        public Renderer renderer => m_gameObject.renderer;
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        /// <summary>Enabled behaviours are updated; for MonoBehaviours toggling calls OnEnable/OnDisable.</summary>
        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour mb) PlayerLoop.EnabledChanged(mb);
            }
        }
        public bool isActiveAndEnabled => m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started, m_onEnabled;
        internal List<Coroutine> m_coroutines = new List<Coroutine>();

        internal override void AfterClone()
        {
            m_awoken = m_started = m_onEnabled = false;
            m_coroutines = new List<Coroutine>();
        }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Messages.FindMethod(GetType(), methodName, value);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)Messages.Invoke(this, m, value);
            return routine == null ? null : PlayerLoop.StartCoroutine(this, routine, methodName);
        }
        public void StopCoroutine(string methodName) => PlayerLoop.StopCoroutines(this, c => c.m_methodName == methodName);
        public void StopCoroutine(IEnumerator routine) => PlayerLoop.StopCoroutines(this, c => c.m_routine == routine);
        public void StopCoroutine(Coroutine routine) => PlayerLoop.StopCoroutines(this, c => c == routine);

        // ---- invokes (game time, Time.time) ----
        public void Invoke(string methodName, float time) => PlayerLoop.AddInvoke(this, methodName, time);
        public void CancelInvoke() => PlayerLoop.CancelInvokes(this, null);
        public void CancelInvoke(string methodName) => PlayerLoop.CancelInvokes(this, methodName);
        public bool IsInvoking() => PlayerLoop.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => PlayerLoop.IsInvoking(this, methodName);
    }
}
