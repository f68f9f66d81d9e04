/*
 * Material config rows by id, loaded from CSV through ConfigFile and read via Dict or the indexer.
 */
using UnityEngine;
using System.Collections.Generic;
using Sniper.FileType;
using Sniper.FileType.ConfigItem;

public class MaterialCfg: ConfigFile
{
    private Dictionary<int, MaterialCfgItem> dict;

    public MaterialCfg()
    {
    }

    public Dictionary<int, MaterialCfgItem> Dict
    {
        get
        {
            return dict;
        }
    }

    public override void Load(ConfigFileInfo fileInfo)
    {
		dict = DoLoadFile<MaterialCfgItem>(fileInfo);
    }

    public MaterialCfgItem this[int key]
    {
        get
        {
            MaterialCfgItem item;
            if (dict.TryGetValue(key, out item))
            {
                return item;
            }

            // Unlike the other config tables, an unknown id returns null without logging anything.
            return null;
        }
    }
}
