using UnityEngine;
using System.Collections.Generic;
using Sniper.FileType;
using Sniper.FileType.ConfigItem;

/// <summary>
/// 每日登录奖励: 第几天 (第一周 1-7, 之后 8-14) 与档位
/// </summary>
public class DailyLoginRewardCfg : ConfigTable<DailyLoginRewardCfgItem>
{
    public DailyLoginRewardCfgItem IndexOfDayAndTier(int nthDay, int tier)
    {
        return FindByTier(item => item.m_NthDay == nthDay, item => item.m_Tier, tier);
    }
}

/// <summary>
/// 视频奖励: 类型 (免费礼物界面的三张卡 0, 1, 2) 与档位
/// </summary>
public class VideoRewardCfg : ConfigTable<VideoRewardCfgItem>
{
    public VideoRewardCfgItem IndexOfTypeAndTier(int type, int tier)
    {
        return FindByTier(item => item.m_Type == type, item => item.m_Tier, tier);
    }
}

/// <summary>
/// 视频激励 (奖励翻倍, 免费入场, 缩短开箱时间)
/// </summary>
public class VideoIncentiveCfg : ConfigTable<VideoIncentiveCfgItem>
{
}

/// <summary>
/// 世界排行榜名次奖励 (名次从 0 起)
/// </summary>
public class WorldLdbdRewardCfg : ConfigTable<WorldLdbdRewardCfgItem>
{
    /// <summary>
    /// 名次所在的奖励档; 不在任何一档时为 null
    /// </summary>
    public WorldLdbdRewardCfgItem IndexOfRank(long rank)
    {
        foreach (WorldLdbdRewardCfgItem item in dict.Values)
        {
            if (item.m_MinRank <= rank && rank <= item.m_MaxRank)
            {
                return item;
            }
        }
        return null;
    }
}

/// <summary>
/// 成就
/// </summary>
public class AchCfg : ConfigTable<AchCfgItem>
{
}
