/*
 * Loads game assets by name, trying an AssetBundle under the persistent data folder first and
 * falling back to the built-in Resources folder. Most loaders open a bundle, load one asset, then
 * call Unload(false), which releases the bundle but keeps the loaded object alive. Prefab, UI,
 * animation, atlas and mesh loaders return an Instantiate copy, while materials and textures
 * return the loaded asset itself. Materials and audio clips are cached in static maps, and bundles
 * from LoadUnity and LoadFilePack stay open in a shared map.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


public class AssetsFileDataMgr
{
    /// <summary>
    /// UI panels and animations each come from one shared bundle file; the other kinds use one
    /// bundle per asset, named folder plus name plus ".assetbundle".
    /// </summary>
    static string AnimationPath = Application.persistentDataPath + "/Anim/Anim.assetbundle";
    static string AudioAssetsPath = Application.persistentDataPath + "/Audio/Audio.assetbundle";
    static string UIAssetsPath = Application.persistentDataPath + "/Pfb/UIPanel.assetbundle";
    static string PfbAssetsPath = Application.persistentDataPath + "/Pfb/" ;
    static string MatAssetsPath = Application.persistentDataPath + "/Mat/";
    static string TexAssetsPath = Application.persistentDataPath + "/Tex/" ;
    static string AtlasAssetsPath = Application.persistentDataPath + "/Atlas/" ;
    static string UnityAssetsPath = Application.persistentDataPath + "/Unity/" ;
    static string ModleAssetsPath = Application.persistentDataPath + "/Model/" ;
    /// <summary>
    /// Bundles opened by LoadUnity and LoadFilePack, keyed by bundle name; nothing here unloads
    /// them, so their contents stay available.
    /// </summary>
    static Dictionary<string, AssetBundle> map_LoadAssetBundle = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// Audio and material caches keep one object per name for the whole run, and a cached entry is
    /// returned without touching disk.
    /// </summary>
    static Dictionary<string, AudioClip> map_AudioClip = new Dictionary<string, AudioClip>();

    static Dictionary<string, Material> map_Material = new Dictionary<string, Material>();

    public static GameObject LoadUIAsset(string assetName)
    {
        // The File.Exists check skips the bundle when it is not on disk; a missing asset, or one
        // that is not a GameObject, falls through to Resources/UIPanel.
        if (File.Exists(UIAssetsPath))
        {
            AssetBundle ab = AssetBundle.CreateFromFile(UIAssetsPath);
            if (ab != null)
            {
                if (ab.Contains(assetName))
                {
                    UnityEngine.Object obj = ab.Load(assetName, typeof(GameObject));
                    GameObject go = GameObject.Instantiate(obj) as GameObject;
                    // Unload(false) comes after Instantiate, so the clone survives while the
                    // bundle's memory is released.
                    ab.Unload(false);
                    if (go != null)
                    {
                        return go;
                    }
                }
                else
                {
                    ab.Unload(false);
                }
            }
        }
        UnityEngine.Object o = Resources.Load("UIPanel/" + assetName);
        if (o != null)
        {
            GameObject go = GameObject.Instantiate(o) as GameObject;
            o = null;
            return go;
        }
        return null;
    }

    /// <summary>
    /// 动画
    /// </summary>
    public static AnimationClip LoadAnimation(string animName)
    {
        if (File.Exists(AnimationPath))
        {
            AssetBundle ab = AssetBundle.CreateFromFile(AnimationPath);
            if (ab != null)
            {
                if (ab.Contains(animName))
                {
                    UnityEngine.Object obj = ab.Load(animName, typeof(Object));
                    // Instantiate gives the caller its own copy of the clip rather than the
                    // bundle's asset.
                    AnimationClip go = GameObject.Instantiate(obj) as AnimationClip;
                    ab.Unload(false);
                    if(go!=null)
                    {
                        return go;
                    }
                }
                else
                {
                    ab.Unload(false);
                }
            }
        }
        UnityEngine.Object o = Resources.Load("Anim/" + animName);
        if (o != null)
        {
            AnimationClip go = GameObject.Instantiate(o) as AnimationClip;
            o = null;
            return go;
        }
        return null;
    }

    public static Material LoadMat(string matName)
    {
        Material map;
        // A cache hit returns the same Material instance to every caller, so changing it affects
        // all users.
        if (map_Material.TryGetValue(matName, out map)) { return map; }
        // There is no File.Exists check here; the null checks below cover a bundle that could not
        // be opened, sending the call to Resources/Mat.
        AssetBundle ab = AssetBundle.CreateFromFile(MatAssetsPath + matName + ".assetbundle");
        if (ab != null && ab.Contains(matName))
        {
            map = ab.Load(matName, typeof(Material)) as Material;
            map_Material.Add(matName, map);
            ab.Unload(false);
            return map;
        }
        else if (ab != null)
        {
            ab.Unload(false);
        }
        Object o = Resources.Load("Mat/" + matName);
        if (o != null)
        {
            map = o as Material;
            map_Material.Add(matName, map);
            o = null;
            return map;
        }
        return null;
    }

    public static GameObject LoadPfb(string pfbName)
    {
        GameObject results;
        // Each call opens the bundle again and returns a fresh instance, with no caching. A bundle
        // hit returns at once, so a failed cast yields null without trying Resources.
        AssetBundle ab = AssetBundle.CreateFromFile(PfbAssetsPath + pfbName + ".assetbundle");
        if (ab != null)
        {
            if (ab.Contains(pfbName))
            {
                UnityEngine.Object obj = ab.Load(pfbName, typeof(GameObject));
                results = GameObject.Instantiate(obj) as GameObject;
                ab.Unload(false);
                return results;
            }
            else
            {
                ab.Unload(false);
            }
        }
        UnityEngine.Object o = Resources.Load("Pfb/" + pfbName);
        if (o != null)
        {
            results = GameObject.Instantiate(o) as GameObject;
            o = null;
            return results;
        }
        return null;
    }


    public static UIAtlas LoadAtlas(string atlasName)
    {
        AssetBundle ab = AssetBundle.CreateFromFile(AtlasAssetsPath + atlasName + ".assetbundle");
        if (null != ab && ab.Contains(atlasName))
        {
            UnityEngine.Object obj = ab.Load(atlasName, typeof(Object));
            UIAtlas go = GameObject.Instantiate(obj) as UIAtlas;
            ab.Unload(false);
            return go;
        }
        else if (null != ab)
        {
            ab.Unload(false);
        }
        UnityEngine.Object o = Resources.Load("Atlas/" + atlasName);
        if (o != null)
        {
            UIAtlas go = GameObject.Instantiate(o) as UIAtlas;
            o = null;
            return go;
        }
        return null;
    }

	public static Texture LoadTex(string texName)
    {

        AssetBundle ab = AssetBundle.CreateFromFile(TexAssetsPath + texName + ".assetbundle");
        if (null != ab && ab.Contains(texName))
        {
            UnityEngine.Object obj = ab.Load(texName, typeof(Object));
            // Textures are not instantiated, so the caller gets the asset itself, and with no
            // cache each call reopens the bundle.
            Texture tex = obj as Texture;
            ab.Unload(false);
            return tex;
        }
        else if (null != ab)
        {
            ab.Unload(false);
        }
        Object obj2 = Resources.Load("Tex/" + texName, typeof(Object));
        if (null != obj2)
        {
            return obj2 as Texture;
        }
        return null;
    }

    public static AudioClip LoadAudio(string audioName)
    {
        AudioClip map;
        if (map_AudioClip.TryGetValue(audioName, out map)) { return map; }
        // Audio is read only from Resources/Audio. Misses are not cached, so each one logs an
        // error and is tried again on the next call.
        map = Resources.Load<AudioClip>("Audio/" + audioName);
        if (null != map)
        {
            map_AudioClip.Add(audioName, map);
            return map;
        }
        Debug.LogError("AudioClip Id " + audioName + " Non-Existent");
        return null;
    }

    public static Mesh LoadModle(string modleName)
    {

        AssetBundle ab = AssetBundle.CreateFromFile(ModleAssetsPath + modleName + ".assetbundle");
        if (null != ab && ab.Contains(modleName))
        {
            UnityEngine.Object obj = ab.Load(modleName, typeof(Object));
            // Both branches return a cloned Mesh, and a bundle result that is not a Mesh falls
            // through to Resources/Modle.
            Mesh go = GameObject.Instantiate(obj) as Mesh;
            ab.Unload(false);
            if(null != go)
            {
                return go;
            }
        }
        else if (null != ab)
        {
            ab.Unload(false);
        }
        Object obj2 = Resources.Load("Modle/" + modleName);
        if (null != obj2)
        {
            Mesh mesh = GameObject.Instantiate(obj2) as Mesh; ;
            if (null != mesh )
            {
                return mesh;
            }
        }
        return null;
    }

    public static void LoadUnity(string uniytName)
    {
        // The suffix test is a substring match: "Level1" becomes "Level1__unity" and loads
        // Unity/Level1__unity.assetbundle, while a name already holding "__unity" anywhere is kept
        // as is.
        if (!uniytName.Contains("__unity"))
        {
            uniytName = uniytName + "__unity";
        }
        AssetBundle ab;
       
        if (!map_LoadAssetBundle.TryGetValue(uniytName, out ab))
        {
            ab = AssetBundle.CreateFromFile(UnityAssetsPath + uniytName + ".assetbundle");
            // The bundle is stored under its suffixed name and nothing is returned; a second call
            // with the same name does nothing.
            map_LoadAssetBundle.Add(uniytName, ab);
        }
    }

    public static void LoadFilePack(string unityPfbName)
    {
        AssetBundle ab;

        // Shares map_LoadAssetBundle with LoadUnity but adds no suffix, so
        // LoadFilePack("X__unity") and LoadUnity("X") use the same entry.
        if (!map_LoadAssetBundle.TryGetValue(unityPfbName, out ab))
        {
            Debug.Log(unityPfbName);
            ab = AssetBundle.CreateFromFile(UnityAssetsPath + unityPfbName + ".assetbundle");
            map_LoadAssetBundle.Add(unityPfbName, ab);
        }
    }
}
