// Part of the stand-in for the Unity engine: Input, the touch screen, keys and mouse, fed by PlayerLoop.Touch and
// PlayerLoop.KeyDown (the player's typed commands or the tests).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly object s_lock = new object();
        static readonly Queue<(TouchPhase phase, Vector2 pos)> s_touchQueue = new Queue<(TouchPhase, Vector2)>();
        static readonly HashSet<KeyCode> s_pendingKeys = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
        static bool s_fingerDown;
        static Vector2 s_lastPos;
        static Touch[] s_touches = new Touch[0];

        internal static void QueueTouch(TouchPhase phase, Vector2 position) { lock (s_lock) s_touchQueue.Enqueue((phase, position)); }
        internal static void QueueKey(KeyCode key) { lock (s_lock) s_pendingKeys.Add(key); }

        internal static void ResetState()
        {
            lock (s_lock)
            {
                s_touchQueue.Clear(); s_pendingKeys.Clear(); s_down.Clear(); s_up.Clear();
                s_fingerDown = false; s_lastPos = Vector2.zero; s_touches = new Touch[0];
            }
        }

        internal static void BeginFrame()
        {
            lock (s_lock)
            {
                s_up = s_down;
                s_down = new HashSet<KeyCode>(s_pendingKeys);
                s_pendingKeys.Clear();

                if (s_touchQueue.Count > 0)
                {
                    var (phase, pos) = s_touchQueue.Dequeue();
                    s_touches = new[] { new Touch { position = pos, phase = phase } };
                    bool down = phase == TouchPhase.Began || phase == TouchPhase.Moved || phase == TouchPhase.Stationary;
                    s_fingerDown = down;
                    s_lastPos = pos;
                }
                else if (s_fingerDown)
                    s_touches = new[] { new Touch { position = s_lastPos, phase = TouchPhase.Stationary } };
                else s_touches = new Touch[0];
            }
        }

        public static int touchCount => s_touches.Length;
        public static Touch GetTouch(int index) => s_touches[index];

        public static Vector3 mousePosition => new Vector3(s_lastPos.x, s_lastPos.y, 0);

        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);
        public static bool GetKey(KeyCode key) => s_down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_up.Contains(key);
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }
}
