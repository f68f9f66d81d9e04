/*
 * Bullet config rows keyed by id, filled by Load through ConfigFile.DoLoadFile and read through
 * the indexer or the Dict property.
 */
using UnityEngine;
using System.Collections.Generic;
using Sniper.FileType;
using Sniper.FileType.ConfigItem;

public class BulletCfg:ConfigFile
{
    private Dictionary<int, BulletCfgItem> dict;

    public BulletCfg()
    {
    }

    public Dictionary<int, BulletCfgItem> Dict
    {
        get
        {
            return dict;
        }
    }

    public override void Load(ConfigFileInfo fileInfo)
    {
		dict = DoLoadFile<BulletCfgItem>(fileInfo);
    }
    
    public BulletCfgItem this[int key]
    {
        get
        {
            BulletCfgItem item;
            // A missing id logs an error and returns null rather than throwing, so callers must
            // null-check the result.
            if (dict.TryGetValue(key, out item))
            {
            	return item;
            }
            Debug.LogError("BulletCfg Id " + key + " Non-Existent");
            return null;
        }
    }
}
