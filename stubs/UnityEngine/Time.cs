// Part of the stand-in for the Unity engine: Time, the frame clock that PlayerLoop advances (30 frames a second).
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Game time at this frame (scaled by timeScale).</summary>
        public static float time => PlayerLoop.s_time;
        public static float deltaTime => PlayerLoop.s_deltaTime;
        public static float unscaledDeltaTime => PlayerLoop.s_unscaledDeltaTime;
        public static float timeScale
        {
            get => PlayerLoop.s_timeScale;
            set => PlayerLoop.s_timeScale = value < 0 ? 0 : value;
        }
        /// <summary>Seconds since start (the real clock; with PlayerLoop.RealClock off, the frames' simulated time).</summary>
        public static float realtimeSinceStartup => PlayerLoop.RealtimeSinceStartup;
    }
}
