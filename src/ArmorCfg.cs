/*
 * Armor config table keyed by integer id: Load fills it from a CSV through the shared ConfigFile
 * loader, and the indexer reads rows back.
 */
using UnityEngine;
using System.Collections.Generic;
using Sniper.FileType;
using Sniper.FileType.ConfigItem;

public class ArmorCfg: ConfigFile
{
    private Dictionary<int, ArmorCfgItem> dict;

    public ArmorCfg()
    {
    }

    public Dictionary<int, ArmorCfgItem> Dict
    {
        get
        {
            return dict;
        }
    }

    public override void Load(ConfigFileInfo fileInfo)
    {
		dict = DoLoadFile<ArmorCfgItem>(fileInfo);
    }

    public ArmorCfgItem this[int key]
    {
        get
        {
            ArmorCfgItem item;
            // Before Load runs, dict is null and lookups throw; an unknown id logs an error and
            // returns null.
            if (dict.TryGetValue(key, out item))
            {
                return item;
            }
            Debug.LogError("ArmorCfg Id" + key + "Non-Existent");
            return null;
        }
    }
}
