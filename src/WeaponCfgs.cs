using UnityEngine;
using System.Collections.Generic;
using Sniper.FileType;
using Sniper.FileType.ConfigItem;

/// <summary>
/// 瞄具
/// </summary>
public class SightCfg : ConfigTable<SightCfgItem>
{
}

/// <summary>
/// 枪托
/// </summary>
public class CheekpieceCfg : ConfigTable<CheekpieceCfgItem>
{
}

/// <summary>
/// 护木
/// </summary>
public class HandleCfg : ConfigTable<HandleCfgItem>
{
}

/// <summary>
/// 枪口
/// </summary>
public class MuzzleCfg : ConfigTable<MuzzleCfgItem>
{
}

/// <summary>
/// 全部配件 (瞄具, 枪托, 护木, 枪口 各表的合集, id 各不相同)
/// </summary>
public class PartCfg : ConfigTable<PartCfgItem>
{
}
