// Part of the stand-in for the Unity engine: the yield instructions a coroutine can wait on (WaitForSeconds of game
// time, WaitForEndOfFrame, another Coroutine, an AsyncOperation); PlayerLoop.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A running coroutine (what StartCoroutine returns; yield it to wait until it ends).</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, EndOfFrame, Child, Async }
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal string m_methodName;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal Wait m_wait;
        internal int m_frame;          // resume no earlier than this frame
        internal float m_until;        // WaitForSeconds: game time to resume at
        internal AsyncOperation m_op;
        internal bool m_done;
        internal List<Coroutine> m_waiters;
        internal Coroutine() { }
    }

    /// <summary>A level load in progress (Application.LoadLevelAsync): progress stops at 0.9 until allowSceneActivation,
    /// then the level is loaded at the end of that frame and isDone becomes true.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string m_level;
        internal bool m_isDone;
        internal float m_progress;
        public bool isDone => m_isDone;
        public float progress => m_progress;
        public bool allowSceneActivation { get; set; } = true;
    }
}
