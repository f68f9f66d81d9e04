using UnityEngine;
using System.Collections.Generic;
using Sniper.FileType;
using Sniper.FileType.ConfigItem;

/// <summary>
/// 多语言文本, 按 id 或按名字 (m_NameId) 取
/// </summary>
public class LanguageCfg : ConfigTable<LanguageCfgItem>
{
    private Dictionary<string, LanguageCfgItem> dictByName = new Dictionary<string, LanguageCfgItem>();

    public override void Load(ConfigFileInfo fileInfo)
    {
        base.Load(fileInfo);
        dictByName = new Dictionary<string, LanguageCfgItem>();
        foreach (LanguageCfgItem item in dict.Values)
        {
            if (!string.IsNullOrEmpty(item.m_NameId) && !dictByName.ContainsKey(item.m_NameId))
            {
                dictByName.Add(item.m_NameId, item);
            }
        }
    }

    /// <summary>
    /// 没有这个名字时为 null
    /// </summary>
    public LanguageCfgItem this[string nameId]
    {
        get
        {
            LanguageCfgItem item;
            if (nameId != null && dictByName.TryGetValue(nameId, out item))
            {
                return item;
            }
            return null;
        }
    }
}

/// <summary>
/// 国际电话区号
/// </summary>
public class IDDCfg : ConfigTable<IDDCfgItem>
{
    /// <summary>
    /// 说明以国家 (地区) 代码开头的条目; 没有时取第一条
    /// </summary>
    public IDDCfgItem IndexOfDes(string country)
    {
        IDDCfgItem first = null;
        foreach (IDDCfgItem item in dict.Values)
        {
            if (first == null)
            {
                first = item;
            }
            if (!string.IsNullOrEmpty(country) && item.m_Des.StartsWith(country, System.StringComparison.OrdinalIgnoreCase))
            {
                return item;
            }
        }
        return first;
    }
}

/// <summary>
/// 脏话库 (改名时检查)
/// </summary>
public class SwearWordCfg : ConfigTable<SwearWordCfgItem>
{
}

/// <summary>
/// 机器人名字库
/// </summary>
public class RobotNameCfg : ConfigTable<RobotNameCfgItem>
{
}
