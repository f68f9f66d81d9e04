using System;
using System.Collections.Generic;

namespace Sniper.FileType.ConfigItem
{
    /// <summary>
    /// 促销礼包 (常驻促销 ComPmtGiftPkg 与触发促销 TriggerGiftPkg 共用)
    /// </summary>
    public class GiftPkgCfgItem : ConfigItem
    {
        public string m_Name;
        public int m_Type;                  // 排序用的礼包类别
        public int m_UIType;                // State.GiftPkgUIType
        public int m_Valid;                 // 1 有效
        public int m_DlPriority;            // State.DlPriority
        public long m_CD;                   // 结束后再次出现的间隔 (毫秒)
        public int m_PicId;                 // PictureCfg id
        public string m_TitlePId;           // 标题 LanguageCfg key
        public string m_TipDesId;           // 说明 LanguageCfg key
        public int m_DiscountDesId;         // 折扣 (显示的数字)
        public float m_OriginalCost;        // 原价 (美元)
        public string m_SaleParticleName;   // 特效预制体, nil 为无

        public ComItem m_CostItem = new ComItem();
        public string m_Cost
        {
            set
            {
                try
                {
                    string[] _cost = value.Split(ConfigItem.valSPs);
                    m_CostItem = new ComItem(int.Parse(_cost[0]), int.Parse(_cost[1]), int.Parse(_cost[2]));
                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError("GiftPkgCfgItem m_Cost " + m_Id + " error!!! " + e.Message);
                }
            }
        }

        public List<ComItem> m_RewardsList = new List<ComItem>();
        public string m_Rewards
        {
            set
            {
                try
                {
                    string[] _rewards = StrSplit(value, ConfigItem.valDoubleSP);
                    for (int i = 0; i < _rewards.Length; i++)
                    {
                        string[] _reward = _rewards[i].Split(ConfigItem.valSPs);
                        m_RewardsList.Add(new ComItem(int.Parse(_reward[0]), int.Parse(_reward[1]), int.Parse(_reward[2])));
                    }
                }
                catch (Exception e)
                {
                    DebuggerUtil.LogError("GiftPkgCfgItem m_Rewards " + m_Id + " error!!! " + e.Message);
                }
            }
        }

        /// <summary>
        /// 依赖的下载资源 (ClientRsInfoCfgData 中的资源名)
        /// </summary>
        public BetterList<string> m_RsDepsList = new BetterList<string>();
        public string m_RsDeps
        {
            set
            {
                string[] _deps = StrSplit(value, ConfigItem.valDoubleSP);
                for (int i = 0; i < _deps.Length; i++)
                {
                    m_RsDepsList.Add(_deps[i]);
                }
            }
        }
    }
}
