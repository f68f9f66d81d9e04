/*
 * Gun config rows keyed by id: each Load call replaces the dictionary with a fresh one from the
 * shared CSV loader.
 */
using UnityEngine;
using System.Collections.Generic;
using Sniper.FileType;
using Sniper.FileType.ConfigItem;

public class GunCfg : ConfigFile
{
    private Dictionary<int, GunCfgItem> dict;

    public GunCfg()
    {
    }

    public Dictionary<int, GunCfgItem> Dict
    {
        get
        {
            return dict;
        }
    }

    public override void Load(ConfigFileInfo fileInfo)
    {
        dict = DoLoadFile<GunCfgItem>(fileInfo);
    }

    public GunCfgItem this[int key]
    {
        get
        {
            GunCfgItem item;
            // An unknown id logs an error and yields null.
            if (dict.TryGetValue(key, out item))
            {
                return item;
            }
            Debug.LogError("GunCfg Id " + key + " Non-Existent");
            return null;
        }
    }
}
