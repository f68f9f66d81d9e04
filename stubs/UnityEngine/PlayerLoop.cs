// Part of the stand-in for the Unity engine: PlayerLoop, the engine's frame loop and the driver that the player and
// the tests call (Unity itself has no such class; this is what the Unity player does).
//
// Driver API (namespace UnityEngine):
//   PlayerLoop.RealClock          true (default): each Frame() waits so frames follow the real clock at 30 a second;
//                                 false: each Frame() advances time by exactly 1/30 s without waiting (tests); then
//                                 Time.realtimeSinceStartup is that simulated time too
//   PlayerLoop.PersistentDataPath overrides Application.persistentDataPath (else $SNIPER_DATA_PATH, else ~/.sniper)
//   PlayerLoop.LogEnabled         Debug.Log and Debug.LogWarning on/off (errors and exceptions are always written)
//   PlayerLoop.RegisterScene(name, build)  build creates the root objects of the scene called name
//   PlayerLoop.RegisterPrefab(name, fill)  fill gives the placeholder prefab that Resources.Load makes for a path whose
//                                 last part is name what its prefab file holds beyond the placeholder rules (scripts
//                                 on children, Inspector values and arrays); it runs once, before any clone is made;
//                                 registrations under one name add up
//   PlayerLoop.RegisterPrefabLacks(script, scripts)  the prefab carrying that script holds none of those scripts: the
//                                 placeholders of its content never make them up (a script asking its parents for
//                                 one finds none, as in the prefab)
//   PlayerLoop.LoadScene(name)    loads a scene now (as Application.LoadLevel does at the end of a frame)
//   PlayerLoop.Frame()            runs one frame (order below)
//   PlayerLoop.QuitRequested      Application.Quit was called
//   PlayerLoop.RootObjects        the root objects of the loaded scenes (DontDestroyOnLoad ones included)
//   PlayerLoop.Quit()             the application is ending: OnApplicationQuit to every script (before Reset)
//   PlayerLoop.Pause(paused)      the application goes to the background (true) or comes back (false):
//                                 OnApplicationPause(paused) to every script
//   PlayerLoop.Reset()            destroys every object and clears time, input, coroutines, invokes, the PlayerPrefs
//                                 cache (written out first), the Resources cache and the quit flag; keeps the
//                                 registered scenes and the settings above
//   PlayerLoop.Touch(phase, pos)  queues a touch: each frame takes the next queued one; a finger left down stays
//                                 down as Stationary; also drives Input.mousePosition and mouse button 0
//   PlayerLoop.KeyDown(key)       Input.GetKeyDown/GetKey true in the next frame, GetKeyUp in the frame after
//   PlayerLoop.ExceptionCount / LastException   exceptions the engine caught from scripts (and Debug.LogException)
//
// One frame: time advances; input for the frame; Start of components not started yet; Update; due Invokes;
// coroutines waiting on yield null / WaitForSeconds / AsyncOperation; animations advance (animation events);
// Start of the components made since; LateUpdate; WaitForEndOfFrame coroutines; queued Destroys; a pending level
// load; PlayerPrefs written if changed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float FrameTime = 1f / 30f;

        public static bool RealClock = true;
        public static bool LogEnabled = true;
        public static string PersistentDataPath { get; set; }
        public static bool QuitRequested { get; internal set; }
        public static int ExceptionCount { get; internal set; }
        public static Exception LastException { get; internal set; }

        // ---- scene state ----
        internal static readonly List<GameObject> s_roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<Object> s_destroyQueue = new List<Object>();
        internal static readonly List<Animation> s_animations = new List<Animation>();
        static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static string s_pendingLevel;
        static AsyncOperation s_pendingOp;
        internal static string s_loadedLevelName = "";

        // ---- time ----
        internal static float s_time, s_deltaTime, s_unscaledDeltaTime, s_simRealtime;
        internal static float s_timeScale = 1f;
        internal static int s_frameCount;
        static readonly Stopwatch s_clock = Stopwatch.StartNew();
        static double s_lastFrameAt = double.NaN;
        enum Phase { Idle, Update, EndOfFrame }
        static Phase s_phase = Phase.Idle;

        class InvokeEntry { public MonoBehaviour mb; public string method; public float at; public bool cancelled; }

        public static IEnumerable<GameObject> RootObjects => s_roots.Where(Object.Alive).ToArray();

        internal static float RealtimeSinceStartup => RealClock ? (float)s_clock.Elapsed.TotalSeconds : s_simRealtime;

        public static void RegisterScene(string name, Action build) => s_scenes[name] = build;

        static readonly Dictionary<string, Action<GameObject>> s_prefabs = new Dictionary<string, Action<GameObject>>();
        public static void RegisterPrefab(string name, Action<GameObject> fill) =>
            s_prefabs[name] = s_prefabs.TryGetValue(name, out var before) ? before + fill : fill;

        internal static bool FillingPrefab;

        static readonly Dictionary<Type, Type[]> s_prefabLacks = new Dictionary<Type, Type[]>();
        public static void RegisterPrefabLacks(Type prefabScript, params Type[] scripts) => s_prefabLacks[prefabScript] = scripts;
        internal static bool PrefabLacks(Type prefabScript, Type script) =>
            s_prefabLacks.TryGetValue(prefabScript, out var lacks) && lacks.Any(t => t.IsAssignableFrom(script));

        internal static void FillPrefab(GameObject prefab)
        {
            if (!s_prefabs.TryGetValue(prefab.name, out var fill)) return;
            FillingPrefab = true;
            try { fill(prefab); }
            catch (Exception e) { Debug.LogException(e); }
            finally { FillingPrefab = false; }
        }

        public static void LoadScene(string name)
        {
            s_pendingLevel = null;
            DoLoadLevel(name);
        }

        internal static void RequestLoadLevel(string name) { s_pendingLevel = name; s_pendingOp = null; }
        internal static AsyncOperation RequestLoadLevelAsync(string name)
        {
            var op = new AsyncOperation { m_level = name };
            s_pendingOp = op;
            s_pendingLevel = null;
            return op;
        }

        static void DoLoadLevel(string name)
        {
            if (!s_scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (var r in s_roots.ToArray())
                if (Object.Alive(r) && !r.m_dontDestroyOnLoad) DestroyNow(r);
            s_loadedLevelName = name;
            try { build(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        public static void Frame()
        {
            AdvanceTime();
            Input.BeginFrame();
            s_phase = Phase.Update;
            try
            {
                RunStarts();
                foreach (var mb in s_behaviours.ToArray())
                    if (CanUpdate(mb)) Messages.Call(mb, "Update");
                RunInvokes();
                RunCoroutines(Phase.Update);
                foreach (var a in s_animations.ToArray())
                    if (Object.Alive(a) && a.isActiveAndEnabled) a.Advance(s_deltaTime);
                RunStarts();    // scripts made during Update and the coroutines start before this frame's LateUpdate
                foreach (var mb in s_behaviours.ToArray())
                    if (CanUpdate(mb)) Messages.Call(mb, "LateUpdate");
                s_phase = Phase.EndOfFrame;
                RunCoroutines(Phase.EndOfFrame);
                RunDestroys();
                if (s_pendingOp != null && !s_pendingOp.m_isDone)
                {
                    var op = s_pendingOp;
                    op.m_progress = 0.9f;
                    if (op.allowSceneActivation)
                    {
                        s_pendingOp = null;
                        DoLoadLevel(op.m_level);
                        op.m_progress = 1f;
                        op.m_isDone = true;
                    }
                }
                if (s_pendingLevel != null)
                {
                    var l = s_pendingLevel;
                    s_pendingLevel = null;
                    DoLoadLevel(l);
                }
                s_behaviours.RemoveAll(b => b.m_destroyed);
                s_animations.RemoveAll(a => a.m_destroyed);
                PlayerPrefs.Flush();
            }
            finally { s_phase = Phase.Idle; }
        }

        static void AdvanceTime()
        {
            float dt = FrameTime;
            if (RealClock)
            {
                double now = s_clock.Elapsed.TotalSeconds;
                if (!double.IsNaN(s_lastFrameAt))
                {
                    double wait = s_lastFrameAt + FrameTime - now;
                    if (wait > 0) { System.Threading.Thread.Sleep(TimeSpan.FromSeconds(wait)); now = s_clock.Elapsed.TotalSeconds; }
                    dt = (float)Math.Min(now - s_lastFrameAt, 1.0 / 3.0);
                }
                s_lastFrameAt = now;
            }
            else s_simRealtime += dt;
            s_frameCount++;
            s_unscaledDeltaTime = dt;
            s_deltaTime = dt * s_timeScale;
            s_time += s_deltaTime;
        }

        static bool CanUpdate(MonoBehaviour mb) => !mb.m_destroyed && mb.m_started && mb.m_enabled && mb.m_gameObject.activeInHierarchy;

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (var mb in s_behaviours.ToArray())
                {
                    if (mb.m_destroyed || mb.m_started || !mb.m_enabled || !mb.m_gameObject.activeInHierarchy) continue;
                    mb.m_started = true;
                    any = true;
                    if (Messages.Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine, "Start");
                }
                if (!any) break;
            }
        }

        public static void Quit()
        {
            foreach (var mb in s_behaviours.ToArray())
                if (!mb.m_destroyed) Messages.Call(mb, "OnApplicationQuit");
        }

        public static void Pause(bool paused)
        {
            foreach (var mb in s_behaviours.ToArray())
            {
                var m = mb.m_destroyed ? null : Messages.FindMethod(mb.GetType(), "OnApplicationPause", paused);
                if (m != null) Messages.Invoke(mb, m, paused);
            }
        }

        public static void Reset()
        {
            foreach (var r in s_roots.ToArray()) if (Object.Alive(r)) DestroyNow(r);
            s_roots.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_destroyQueue.Clear();
            s_animations.Clear();
            s_pendingLevel = null;
            s_pendingOp = null;
            s_loadedLevelName = "";
            s_time = s_deltaTime = s_unscaledDeltaTime = s_simRealtime = 0;
            s_timeScale = 1f;
            s_frameCount = 0;
            s_clock.Restart();
            s_lastFrameAt = double.NaN;
            Input.ResetState();
            PlayerPrefs.Flush();
            PlayerPrefs.DropCache();
            Resources.ClearCache();
            QuitRequested = false;
            ExceptionCount = 0;
            LastException = null;
        }

        // ---- input feed ----
        public static void Touch(TouchPhase phase, Vector2 position) => Input.QueueTouch(phase, position);
        public static void KeyDown(KeyCode key) => Input.QueueKey(key);

        // ---- objects ----
        internal static void AddRoot(GameObject go) { if (!s_roots.Contains(go)) s_roots.Add(go); }
        internal static void RemoveRoot(GameObject go) => s_roots.Remove(go);

        /// <summary>Every live object of the loaded scenes (only the active ones if asked).</summary>
        internal static IEnumerable<GameObject> AllSceneObjects(bool activeOnly)
        {
            var stack = new Stack<GameObject>(s_roots.Where(Object.Alive).Reverse());
            while (stack.Count > 0)
            {
                var g = stack.Pop();
                if (g.m_destroyed || (activeOnly && !g.m_activeSelf)) continue;
                yield return g;
                for (int i = g.m_transform.m_children.Count - 1; i >= 0; i--) stack.Push(g.m_transform.m_children[i].m_gameObject);
            }
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool firstOnly)
        {
            foreach (var g in AllSceneObjects(true))
            {
                if (type.IsInstanceOfType(g)) { yield return g; if (firstOnly) yield break; }
                foreach (var c in g.m_components)
                    if (!c.m_destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                        if (firstOnly) yield break;
                    }
            }
        }

        /// <summary>An asset object (and its subtree) moved under a scene object becomes scene content.</summary>
        internal static void MarkInScene(GameObject go)
        {
            go.m_inScene = true;
            foreach (var c in go.m_components) if (!c.m_destroyed) c.OnAttached();
            foreach (var ch in go.m_transform.m_children) MarkInScene(ch.m_gameObject);
        }

        // ---- lifecycle ----
        internal static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                s_behaviours.Add(mb);
                Messages.Call(mb, "Awake");
            }
            if (mb.m_destroyed || !mb.m_gameObject.activeInHierarchy) return;
            if (mb.m_enabled && !mb.m_onEnabled)
            {
                mb.m_onEnabled = true;
                Messages.Call(mb, "OnEnable");
            }
        }

        /// <summary>After activeSelf or the parent changed: runs Awake/OnEnable or OnDisable where activeInHierarchy changed.</summary>
        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (!go.m_inScene || go.m_destroyed) return;
            bool now = go.activeInHierarchy;
            if (now && !wasActive) Activate(go);
            else if (!now && wasActive) Deactivate(go);
        }

        internal static void Activate(GameObject go)
        {
            if (go.m_destroyed || !go.activeInHierarchy) return;
            foreach (var c in go.m_components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (c is MonoBehaviour mb && !mb.m_destroyed) AwakeAndEnable(mb);
            }
            foreach (var ch in go.m_transform.m_children.ToArray())
                if (ch.m_gameObject.m_activeSelf) Activate(ch.m_gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.m_components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_destroyed) continue;
                StopCoroutines(mb, _ => true);
                if (mb.m_onEnabled)
                {
                    mb.m_onEnabled = false;
                    Messages.Call(mb, "OnDisable");
                }
            }
            foreach (var ch in go.m_transform.m_children.ToArray())
                if (ch.m_gameObject.m_activeSelf && !ch.m_destroyed) Deactivate(ch.m_gameObject);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.m_awoken || mb.m_destroyed || !mb.m_gameObject.m_inScene || !mb.m_gameObject.activeInHierarchy) return;
            if (mb.m_enabled && !mb.m_onEnabled) { mb.m_onEnabled = true; Messages.Call(mb, "OnEnable"); }
            else if (!mb.m_enabled && mb.m_onEnabled) { mb.m_onEnabled = false; Messages.Call(mb, "OnDisable"); }
        }

        // ---- destruction ----
        internal static void QueueDestroy(Object obj)
        {
            if (Object.Alive(obj)) s_destroyQueue.Add(obj);
        }

        static void RunDestroys()
        {
            while (s_destroyQueue.Count > 0)
            {
                var due = s_destroyQueue.ToArray();
                s_destroyQueue.Clear();
                foreach (var o in due) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj)) return;
            switch (obj)
            {
                case GameObject go: DestroyGameObject(go); break;
                case Transform t: Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject '" + t.name + "' instead."); break;
                case Component c: DestroyComponent(c); break;
                default: obj.m_destroyed = true; break;
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, _ => true);
                CancelInvokes(mb, null);
                if (mb.m_onEnabled) { mb.m_onEnabled = false; Messages.Call(mb, "OnDisable"); }
                if (mb.m_awoken) Messages.Call(mb, "OnDestroy");
            }
            c.m_destroyed = true;
            c.m_gameObject?.m_components.Remove(c);
            c.OnDetached();
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.m_inScene && go.activeInHierarchy) Deactivate(go);
            DestroyTree(go);
            var t = go.m_transform;
            if (t.m_parent != null) t.m_parent.m_children.Remove(t);
            else RemoveRoot(go);
        }

        static void DestroyTree(GameObject go)
        {
            if (go.m_destroyed) return;
            go.m_destroyed = true;
            foreach (var c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb, _ => true);
                    CancelInvokes(mb, null);
                    if (mb.m_awoken && !mb.m_destroyed) Messages.Call(mb, "OnDestroy");
                }
                c.m_destroyed = true;
                c.OnDetached();
            }
            foreach (var ch in go.m_transform.m_children.ToArray()) DestroyTree(ch.m_gameObject);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: the routine is null"); return null; }
            var go = owner.m_gameObject;
            if (owner.m_destroyed || go == null || !go.m_inScene || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_owner = owner, m_routine = routine, m_methodName = methodName };
            co.m_stack.Push(routine);
            s_coroutines.Add(co);
            owner.m_coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            if (mb.m_coroutines.Count == 0) return;
            foreach (var co in mb.m_coroutines.ToArray())
                if (which(co)) { co.m_done = true; mb.m_coroutines.Remove(co); }
        }

        static void Step(Coroutine co)
        {
            while (!co.m_done)
            {
                var top = co.m_stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (co.m_done) return;
                if (!moved)
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.m_stack.Push(nested); continue; }
                SetWait(co, y);
                return;
            }
        }

        static void SetWait(Coroutine co, object y)
        {
            co.m_frame = s_frameCount + 1;
            switch (y)
            {
                case WaitForSeconds w:
                    co.m_wait = Coroutine.Wait.Seconds;
                    co.m_until = s_time + w.m_Seconds;
                    break;
                case WaitForEndOfFrame _:
                    co.m_wait = Coroutine.Wait.EndOfFrame;
                    if (s_phase == Phase.Update) co.m_frame = s_frameCount;
                    break;
                case Coroutine child when !child.m_done:
                    co.m_wait = Coroutine.Wait.Child;
                    (child.m_waiters ??= new List<Coroutine>()).Add(co);
                    break;
                case AsyncOperation op:
                    co.m_wait = Coroutine.Wait.Async;
                    co.m_op = op;
                    break;
                default:
                    co.m_wait = Coroutine.Wait.Frame;
                    break;
            }
        }

        static void Finish(Coroutine co)
        {
            co.m_done = true;
            co.m_owner.m_coroutines.Remove(co);
            if (co.m_waiters == null) return;
            foreach (var w in co.m_waiters) if (!w.m_done && w.m_wait == Coroutine.Wait.Child) Step(w);
        }

        static void RunCoroutines(Phase phase)
        {
            if (s_coroutines.Count == 0) return;
            foreach (var co in s_coroutines.ToArray())
            {
                if (co.m_done || s_frameCount < co.m_frame) continue;
                bool due = phase == Phase.EndOfFrame
                    ? co.m_wait == Coroutine.Wait.EndOfFrame
                    : co.m_wait == Coroutine.Wait.Frame
                      || (co.m_wait == Coroutine.Wait.Seconds && s_time >= co.m_until - 1e-5f)
                      || (co.m_wait == Coroutine.Wait.Async && co.m_op.m_isDone);
                if (due) Step(co);
            }
            s_coroutines.RemoveAll(c => c.m_done);
        }

        // ---- invokes ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float delay) =>
            s_invokes.Add(new InvokeEntry { mb = mb, method = method, at = s_time + delay });

        internal static void CancelInvokes(MonoBehaviour mb, string method)
        {
            foreach (var e in s_invokes)
                if (e.mb == (object)mb && (method == null || e.method == method)) e.cancelled = true;
        }

        internal static bool IsInvoking(MonoBehaviour mb, string method) =>
            s_invokes.Any(e => !e.cancelled && e.mb == (object)mb && (method == null || e.method == method));

        static void RunInvokes()
        {
            if (s_invokes.Count == 0) return;
            foreach (var e in s_invokes.OrderBy(e => e.at).ToArray())
            {
                if (e.cancelled || e.mb.m_destroyed) { e.cancelled = true; continue; }
                if (s_time < e.at - 1e-5f) continue;
                e.cancelled = true;
                var m = Messages.Find(e.mb.GetType(), e.method);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + e.mb.GetType().Name + "." + e.method + " couldn't be called."); e.cancelled = true; continue; }
                Messages.Invoke(e.mb, m, null);
            }
            s_invokes.RemoveAll(e => e.cancelled);
        }
    }
}
