// Part of the stand-in for the Unity engine: PlayerPrefs, small values kept between runs, in the file
// PlayerPrefs.json under Application.persistentDataPath (read on first use, written on Save and at the end of any
// frame that changed it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static readonly object s_lock = new object();
        static Store s_store;
        static string s_file;
        static bool s_dirty;

        static PlayerPrefs() { AppDomain.CurrentDomain.ProcessExit += (s, e) => Flush(); }

        static Store Data
        {
            get
            {
                if (s_store != null) return s_store;
                s_file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                try { s_store = File.Exists(s_file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(s_file)) : null; }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs: " + s_file + " unreadable: " + e.Message); }
                return s_store ??= new Store();
            }
        }

        static void Remove(Store d, string key) { d.Ints.Remove(key); d.Strings.Remove(key); }

        public static void SetInt(string key, int value) { lock (s_lock) { var d = Data; Remove(d, key); d.Ints[key] = value; s_dirty = true; } }
        public static void SetString(string key, string value) { lock (s_lock) { var d = Data; Remove(d, key); d.Strings[key] = value ?? ""; s_dirty = true; } }
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) { lock (s_lock) return Data.Ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) { lock (s_lock) return Data.Strings.TryGetValue(key, out var v) ? v : defaultValue; }
        public static bool HasKey(string key) { lock (s_lock) { var d = Data; return d.Ints.ContainsKey(key) || d.Strings.ContainsKey(key); } }
        public static void Save() { lock (s_lock) { s_dirty = true; Flush(); } }

        internal static void Flush()
        {
            lock (s_lock)
            {
                if (!s_dirty || s_store == null) return;
                s_dirty = false;
                var tmp = s_file + ".tmp";
                File.WriteAllText(tmp, JsonSerializer.Serialize(s_store));
                File.Move(tmp, s_file, true);
            }
        }

        /// <summary>Forgets the values read (PlayerLoop.Reset): the next use reads the file again.</summary>
        internal static void DropCache() { lock (s_lock) { s_store = null; s_dirty = false; } }
    }
}
