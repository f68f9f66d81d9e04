using UnityEngine;
using System.Collections.Generic;
using Sniper.FileType;
using Sniper.FileType.ConfigItem;

/// <summary>
/// 全部宝箱 (对战箱, 免费箱, 成就箱, 普通箱 各表的合集, id 各不相同)
/// </summary>
public class BoxCfg : ConfigTable<BoxCfgItem>
{
}

/// <summary>
/// 对战箱 (竞技胜利获得, 计时开启)
/// </summary>
public class VsBoxCfg : ConfigTable<VsBoxCfgItem>
{
}

/// <summary>
/// 普通箱 (商店, 奖励)
/// </summary>
public class ComBoxCfg : ConfigTable<ComBoxCfgItem>
{
}

/// <summary>
/// 免费箱 (按竞技场档位)
/// </summary>
public class FreeBoxCfg : ConfigTable<FreeBoxCfgItem>
{
    public FreeBoxCfgItem IndexOfTier(int tier)
    {
        return FindByTier(item => true, item => item.m_Tier, tier);
    }
}

/// <summary>
/// 成就箱 (累计胜场, 按竞技场档位)
/// </summary>
public class AccWinBoxCfg : ConfigTable<AccWinBoxCfgItem>
{
    public AccWinBoxCfgItem IndexOfTier(int tier)
    {
        return FindByTier(item => true, item => item.m_Tier, tier);
    }
}

/// <summary>
/// 累计胜场奖励 (按竞技场档位: 需要的胜场数和奖励的成就箱)
/// </summary>
public class AccWinRewardCfg : ConfigTable<AccWinRewardCfgItem>
{
    public AccWinRewardCfgItem IndexOfTier(int tier)
    {
        return FindByTier(item => true, item => item.m_Tier, tier);
    }
}
