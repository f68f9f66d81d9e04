using UnityEngine;
using System.Collections.Generic;
using Sniper.FileType;
using Sniper.FileType.ConfigItem;

/// <summary>
/// 单人关卡 (按 id 顺序即关卡顺序)
/// </summary>
public class StageCfg : ConfigTable<StageCfgItem>
{
}

/// <summary>
/// 靶标
/// </summary>
public class TargetCfg : ConfigTable<TargetCfgItem>
{
}

/// <summary>
/// 靶环 (环数与环序)
/// </summary>
public class RoundCfg : ConfigTable<RoundCfgItem>
{
}

/// <summary>
/// 竞技场 (经典 7000 起, 计时 8000 起)
/// </summary>
public class ArenaCfg : ConfigTable<ArenaCfgItem>
{
}
