/*
 * Carrier config table holding TargetCarrierCfgItem rows by id; Load builds the dictionary from
 * the CSV, and the indexer looks rows up.
 */
using UnityEngine;
using System.Collections.Generic;
using Sniper.FileType;
using Sniper.FileType.ConfigItem;

public class CarrierCfg : ConfigFile
{

    private Dictionary<int, TargetCarrierCfgItem> dict;

    public CarrierCfg()
    {
    }

    public Dictionary<int, TargetCarrierCfgItem> Dict
    {
        get
        {
            // Exposes the loaded dictionary itself, so changes made through Dict show up in
            // indexer lookups; it is null before Load.
            return dict;
        }
    }

    public override void Load(ConfigFileInfo fileInfo)
    {
		dict = DoLoadFile<TargetCarrierCfgItem>(fileInfo);
    }

    public TargetCarrierCfgItem this[int key]
    {
        get
        {
            TargetCarrierCfgItem item;
            if (dict.TryGetValue(key, out item))
            {
                return item;
            }
            Debug.LogError("CarrierCfg Id" + key + "Non-Existent");
            return null;
        }
    }
}
