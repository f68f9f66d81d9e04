using UnityEngine;
using System.Collections.Generic;
using Sniper.FileType;
using Sniper.FileType.ConfigItem;

/// <summary>
/// 按 m_Id 取条目的配置表 (GunCfg 等的同一写法), 各表在子类中加自己的查找.
/// </summary>
public class ConfigTable<T> : ConfigFile where T : Sniper.FileType.ConfigItem.ConfigItem
{
    protected Dictionary<int, T> dict = new Dictionary<int, T>();

    public Dictionary<int, T> Dict
    {
        get
        {
            return dict;
        }
    }

    public override void Load(ConfigFileInfo fileInfo)
    {
        dict = DoLoadFile<T>(fileInfo);
    }

    /// <summary>
    /// 合成表 (如 PartCfg, BoxCfg) 从各分表加入条目
    /// </summary>
    public void Add<TItem>(Dictionary<int, TItem> items) where TItem : T
    {
        if (items == null)
        {
            return;
        }
        foreach (TItem item in items.Values)
        {
            if (dict.ContainsKey(item.m_Id))
            {
                Debug.LogError(GetType().Name + " " + item.m_Id + " error ");
                continue;
            }
            dict.Add(item.m_Id, item);
        }
    }

    /// <summary>
    /// 满足 match 的条目中, 档位 (tier) 不超过给定档位的最高一档; 没有时取最低一档
    /// </summary>
    protected T FindByTier(System.Func<T, bool> match, System.Func<T, int> tierOf, int tier)
    {
        T below = null;
        T lowest = null;
        foreach (T item in dict.Values)
        {
            if (!match(item))
            {
                continue;
            }
            int itemTier = tierOf(item);
            if (itemTier <= tier && (below == null || itemTier > tierOf(below)))
            {
                below = item;
            }
            if (lowest == null || itemTier < tierOf(lowest))
            {
                lowest = item;
            }
        }
        return below != null ? below : lowest;
    }

    public T this[int key]
    {
        get
        {
            T item;
            if (dict != null && dict.TryGetValue(key, out item))
            {
                return item;
            }
            Debug.LogError(GetType().Name + " Id " + key + " Non-Existent");
            return null;
        }
    }
}
