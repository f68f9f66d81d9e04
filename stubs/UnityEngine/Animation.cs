// Part of the stand-in for the Unity engine: legacy animation. An Animation plays named states in time (a state's clip
// lasts AnimationClip.length, 1 second unless set), so code that waits for a state or reads its normalizedTime sees it
// run and end, and the clip's AnimationEvents are sent as messages when their time passes. Clips move nothing unless
// curves were set on them (AnimationClip.SetCurve of a Transform's localPosition, localEulerAngles or localScale
// components, as scene content gives them): playing or sampling a state applies those at the state's time.
// AnimationCurve evaluates its keys (Hermite interpolation with the keys' tangents).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

    public sealed class AnimationEvent
    {
        public string functionName { get; set; } = "";
        public float time { get; set; }
        internal AnimationEvent Copy() => (AnimationEvent)MemberwiseClone();
    }

    public sealed class AnimationClip : Object
    {
        internal List<AnimationEvent> m_events = new List<AnimationEvent>();
        internal List<(string Path, Type Type, string Property, AnimationCurve Curve)> m_curves = new List<(string, Type, string, AnimationCurve)>();
        public float length { get; set; } = 1f;
        public bool legacy { get; set; }
        /// <summary>Adds a copy of the event.</summary>
        public void AddEvent(AnimationEvent evt) => m_events.Add(evt.Copy());
        /// <summary>Sets the curve of a component property ("localPosition.y") of the object at the relative path ("" itself).</summary>
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            m_curves.RemoveAll(c => c.Path == relativePath && c.Type == type && c.Property == propertyName);
            if (curve != null) m_curves.Add((relativePath, type, propertyName, curve));
        }
        internal override Object CloneAsset()
        {
            var c = (AnimationClip)base.CloneAsset();
            c.m_events = m_events.Select(e => e.Copy()).ToList();
            c.m_curves = m_curves.ToList();
            return c;
        }
    }

    public sealed class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public float length => clip.length;
        public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
    }

    public sealed class Animation : Behaviour
    {
        List<AnimationState> m_states = new List<AnimationState>();
        public AnimationClip clip { get; set; }

        internal override void OnAttached() { if (m_gameObject.m_inScene && !PlayerLoop.s_animations.Contains(this)) PlayerLoop.s_animations.Add(this); }
        internal override void AfterClone()
        {
            var old = m_states;
            m_states = old.Select(s => new AnimationState { name = s.name, clip = s.clip, speed = s.speed, wrapMode = s.wrapMode }).ToList();
        }

        /// <summary>The state of that name (a state with a blank 1 second clip is made when the clip is missing).</summary>
        public AnimationState this[string name] => State(name, true);

        AnimationState State(string name, bool make)
        {
            var s = m_states.FirstOrDefault(x => x.name == name);
            if (s == null && make)
            {
                var c = clip != null && clip.name == name ? clip : new AnimationClip { m_name = name };
                s = new AnimationState { name = name, clip = c };
                m_states.Add(s);
            }
            return s;
        }

        public AnimationClip GetClip(string name) => m_states.FirstOrDefault(s => s.name == name)?.clip;
        public void AddClip(AnimationClip clip, string newName)
        {
            m_states.RemoveAll(s => s.name == newName);
            m_states.Add(new AnimationState { name = newName, clip = clip });
        }
        public void RemoveClip(AnimationClip clip) => m_states.RemoveAll(s => s.clip == clip);

        public bool IsPlaying(string name) => m_states.Any(s => s.name == name && s.enabled);

        /// <summary>Plays the default clip (a blank one when there is none).</summary>
        public bool Play() => Play(clip != null ? clip.name : m_states.FirstOrDefault()?.name ?? "Default");
        /// <summary>Plays that state from its start, stopping the others.</summary>
        public bool Play(string animation)
        {
            var st = this[animation];
            foreach (var s in m_states) if (s != st) { s.enabled = false; s.time = 0; }
            if (!st.enabled) st.time = 0;
            st.enabled = true;
            return true;
        }
        public void CrossFade(string animation, float fadeLength) => Play(animation);
        public void Stop() { foreach (var s in m_states) { s.enabled = false; s.time = 0; } }
        public void Sample() { foreach (var s in m_states) if (s.enabled) Apply(s, s.time); }

        /// <summary>Sets the properties the state's clip has curves for to their values at that time.</summary>
        void Apply(AnimationState s, float time)
        {
            foreach (var c in s.clip.m_curves)
            {
                if (c.Type != typeof(Transform)) continue;
                Transform t = c.Path.Length == 0 ? transform : transform.Find(c.Path);
                string[] p = c.Property.Split('.');
                if (t == null || p.Length != 2 || p[1].Length != 1 || "xyz".IndexOf(p[1][0]) < 0) continue;
                int axis = "xyz".IndexOf(p[1][0]);
                float v = c.Curve.Evaluate(time);
                if (p[0] == "localPosition") { var x = t.localPosition; x[axis] = v; t.localPosition = x; }
                else if (p[0] == "localEulerAngles") { var x = t.localEulerAngles; x[axis] = v; t.localEulerAngles = x; }
                else if (p[0] == "localScale") { var x = t.localScale; x[axis] = v; t.localScale = x; }
            }
        }

        /// <summary>Advances the playing states (PlayerLoop, after Update), sending the animation events passed.</summary>
        internal void Advance(float dt)
        {
            foreach (var s in m_states.ToArray())
            {
                if (!s.enabled) continue;
                float from = s.time, to = from + dt * s.speed, len = s.length;
                s.time = to;
                Apply(s, len > 0 ? Math.Min(to, len) : to);
                foreach (var e in s.clip.m_events.ToArray())
                    if ((e.time > from || (from == 0 && e.time == 0)) && e.time <= to) SendEvent(e);
                if (len <= 0 || to < len) continue;
                var mode = s.wrapMode;
                if (mode == WrapMode.Loop || mode == WrapMode.PingPong) s.time = to % len;
                else if (mode == WrapMode.ClampForever) s.time = len;
                else { s.enabled = false; s.time = 0; }
            }
        }

        void SendEvent(AnimationEvent e) => gameObject.SendMessage(e.functionName, null, SendMessageOptions.DontRequireReceiver);
    }

    public struct Keyframe
    {
        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    [Serializable]
    public sealed class AnimationCurve
    {
        Keyframe[] m_keys;
        public AnimationCurve(params Keyframe[] keys) { m_keys = (keys ?? new Keyframe[0]).OrderBy(k => k.time).ToArray(); }
        public AnimationCurve() : this(new Keyframe[0]) { }
        public int length => m_keys.Length;

        /// <summary>The curve's value at that time (0 without keys; clamped to the end keys outside them).</summary>
        public float Evaluate(float time)
        {
            if (m_keys.Length == 0) return 0;
            if (m_keys.Length == 1 || time <= m_keys[0].time) return m_keys[0].value;
            var last = m_keys[m_keys.Length - 1];
            if (time >= last.time) return last.value;
            int i = 1;
            while (m_keys[i].time < time) i++;
            Keyframe a = m_keys[i - 1], b = m_keys[i];
            float dt = b.time - a.time;
            if (dt <= 0) return b.value;
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            float m0 = a.outTangent * dt, m1 = b.inTangent * dt;
            return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * m0 + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * m1;
        }
    }
}
