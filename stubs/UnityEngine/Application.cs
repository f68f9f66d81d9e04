// Part of the stand-in for the Unity engine: Application (levels, the data folder, quit), Screen (a landscape phone
// screen, 1280x720), SystemInfo, QualitySettings and Handheld (plain values).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying => true;
        public static string loadedLevelName => PlayerLoop.s_loadedLevelName;

        /// <summary>PlayerLoop.PersistentDataPath, else $SNIPER_DATA_PATH, else ~/.sniper; made if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string p = PlayerLoop.PersistentDataPath;
                if (string.IsNullOrEmpty(p)) p = Environment.GetEnvironmentVariable("SNIPER_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".sniper");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        /// <summary>Loads the level at the end of the frame: every root object not kept by DontDestroyOnLoad is
        /// destroyed, then the scene registered with PlayerLoop.RegisterScene is built.</summary>
        public static void LoadLevel(string name) => PlayerLoop.RequestLoadLevel(name);
        public static AsyncOperation LoadLevelAsync(string name) => PlayerLoop.RequestLoadLevelAsync(name);

        /// <summary>Sets PlayerLoop.QuitRequested (the player stops).</summary>
        public static void Quit() => PlayerLoop.QuitRequested = true;
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public static class SystemInfo
    {
        public static int systemMemorySize => 2048;
        public static int graphicsMemorySize => 512;
        public static string processorType => "ARMv7 VFPv3 NEON";
    }

    public static class QualitySettings
    {
        public static int antiAliasing { get; set; }
        public static int vSyncCount { get; set; }
        public static void SetQualityLevel(int index) { }
    }

    /// <summary>The phone's vibrator (inert).</summary>
    public static class Handheld
    {
        public static void Vibrate() { }
    }
}
