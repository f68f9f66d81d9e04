// Part of the stand-in for the Unity engine: Resources (the Resources folder) and AssetBundle. There is no art: a path
// loads a blank placeholder prefab named after the path's last part, carrying the MonoBehaviour of that class name
// when the game has one ("UIPanel/UIStore" carries UIStore); asked for another asset type (AudioClip, Material,
// Texture, ...) it loads a blank asset of that type with that name, and asked for a component type, that component on
// the prefab. When the caller gives no type (or Object), the game's asset folders say the type: Anim/ AnimationClip,
// Audio/ AudioClip, Mat/ Material, Tex/ Texture2D, Modle/ and Model/ Mesh; other paths are prefabs. The same path loads
// the same asset. A prefab is an asset, not in the scene (no Awake or Update) until it is Instantiate'd. Asset bundles
// are files that are not there: CreateFromFile of a missing file returns null, and a bundle holds nothing.
// A prefab gets what the player registered for its name (PlayerLoop.RegisterPrefab) when it is made.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> s_cache = new Dictionary<(string, Type), Object>();

        // the asset type a path holds when the caller does not say (by the top folder of the game's Resources)
        static readonly Dictionary<string, Type> s_folderTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            ["Anim"] = typeof(AnimationClip), ["Audio"] = typeof(AudioClip), ["Mat"] = typeof(Material),
            ["Tex"] = typeof(Texture2D), ["Modle"] = typeof(Mesh), ["Model"] = typeof(Mesh),
        };

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            var type = systemTypeInstance ?? typeof(Object);
            if (type == typeof(Object))
            {
                int slash = path.IndexOf('/');
                if (slash <= 0 || !s_folderTypes.TryGetValue(path.Substring(0, slash), out type)) type = typeof(GameObject);
            }
            if (typeof(Component).IsAssignableFrom(type))
                return ((GameObject)Load(path, typeof(GameObject)))?.GetComponent(type);
            var key = (path, type);
            if (s_cache.TryGetValue(key, out var cached) && Object.Alive(cached)) return cached;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            Object asset;
            if (type == typeof(GameObject))
            {
                var go = new GameObject(name, false) { isPlaceholder = true };
                var script = Placeholders.ScriptNamed(name);
                if (script != null) go.AddComponentInternal(script);
                go.m_prefabScript = script;
                PlayerLoop.FillPrefab(go);
                asset = go;
            }
            else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
            {
                try { asset = (Object)Activator.CreateInstance(type, true); }
                catch (Exception) { return null; }
                asset.m_name = name;
            }
            else return null;
            s_cache[key] = asset;
            return asset;
        }

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { m_isDone = true, m_progress = 1f };

        internal static void ClearCache() => s_cache.Clear();
    }

    public sealed class AssetBundle : Object
    {
        AssetBundle() { }

        /// <summary>There are no asset bundle files: a missing file gives null, as in Unity.</summary>
        public static AssetBundle CreateFromFile(string path) => File.Exists(path) ? new AssetBundle { m_name = Path.GetFileName(path) } : null;

        public bool Contains(string name) => false;
        public Object Load(string name, Type type) => null;
        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
