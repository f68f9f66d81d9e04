/*
 * Represents one promotion offer by source type, gift-package id, start and end time, and a client
 * display count, copied from a CCPromotionItem or from another instance. Compare sorts offers by
 * looking up each item's id in the global gift-package configuration reached through GameData.
 */
using System;
using Sniper.ProtoBuf;
using Sniper.FileType.ConfigItem;

namespace Sniper.FileType.UserItem
{
    public class PromotionItem
    {
        public int m_Type;
        public int m_Id;
        public long m_StartTime;
        public long m_EndTime;
        public int m_ClientShowCnt;

        public PromotionItem() {}

        /// <summary>
        /// The int times widen to the long fields. m_ClientShowCnt is not set here and stays 0.
        /// </summary>
        public PromotionItem(int type, int id, int startTime, int endTime)
        {
            m_Type = type;
            m_Id = id;
            m_StartTime = startTime;
            m_EndTime = endTime;
        }

        public PromotionItem(PromotionItem promotionItem)
        {
            try
            {
                m_Type = promotionItem.m_Type;
                m_Id = promotionItem.m_Id;
                m_StartTime = promotionItem.m_StartTime;
                m_EndTime = promotionItem.m_EndTime;
                m_ClientShowCnt = promotionItem.m_ClientShowCnt;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("PromotionItem error!!! " + e.Message);
            }
        }

        public PromotionItem(CCPromotionItem ccPromotionItem)
        {
            try
            {
                m_Type = ccPromotionItem.Type;
                m_Id = ccPromotionItem.Id;
                m_StartTime = ccPromotionItem.StartTime;
                m_EndTime = ccPromotionItem.EndTime;
                m_ClientShowCnt = ccPromotionItem.ClientShowCnt;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("PromotionItem error!!! " + e.Message);
            }
        }

        /// <summary>
        /// Overwrites all five fields, including the display count, from another instance.
        /// </summary>
        public void UpdateData(PromotionItem promotionItem)
        {
            try
            {
                m_Type = promotionItem.m_Type;
                m_Id = promotionItem.m_Id;
                m_StartTime = promotionItem.m_StartTime;
                m_EndTime = promotionItem.m_EndTime;
                m_ClientShowCnt = promotionItem.m_ClientShowCnt;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("PromotionItem UpdateData error!!! " + e.Message);
            }
        }

        public void UpdateData(CCPromotionItem ccPromotionItem)
        {
            try
            {
                m_Type = ccPromotionItem.Type;
                m_Id = ccPromotionItem.Id;
                m_StartTime = ccPromotionItem.StartTime;
                m_EndTime = ccPromotionItem.EndTime;
                m_ClientShowCnt = ccPromotionItem.ClientShowCnt;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("PromotionItem UpdateData error!!! " + e.Message);
            }
        }

        

        //排序
        public static int Compare(PromotionItem a, PromotionItem b)
        {
            // Both config lookups run on every call, including comparisons later decided by m_Type
            // alone, so every id in a sorted list is looked up in GiftPkgCfg.
            GiftPkgCfgItem aGiftPkgCfgItem = GameData.Instance().ConfigFileMgr.GiftPkgCfg[a.m_Id];
            GiftPkgCfgItem bGiftPkgCfgItem = GameData.Instance().ConfigFileMgr.GiftPkgCfg[b.m_Id];

            // Aim-shop entries go first and, among themselves, order by the package config's
            // m_Type ascending. All other entries order by promotion m_Type ascending, then by
            // config m_Type. Example: (aim shop, config 3), (source 5, config 1), (aim shop,
            // config 2) and (source 4, config 9), with 4 and 5 not the aim-shop value, sort as aim
            // shop/2, aim shop/3, source 4, source 5.
            if (a.m_Type == (int)EPromotionSource.EPS_AimShop &&
                b.m_Type == (int)EPromotionSource.EPS_AimShop)
            {
                if (aGiftPkgCfgItem.m_Type > bGiftPkgCfgItem.m_Type)
                {
                    return 1;
                }
                else if (aGiftPkgCfgItem.m_Type < bGiftPkgCfgItem.m_Type)
                {
                    return -1;
                }

                // Two aim-shop entries with equal config m_Type tie here without falling through
                // to the later checks.
                return 0;
            }
            else if (a.m_Type == (int)EPromotionSource.EPS_AimShop &&
                     b.m_Type != (int)EPromotionSource.EPS_AimShop)
            {
                return -1;

            }else if (a.m_Type != (int)EPromotionSource.EPS_AimShop &&
                      b.m_Type == (int)EPromotionSource.EPS_AimShop)
            {
                return 1;
            }
            
            if (a.m_Type > b.m_Type)
            {
                return 1;
            }
            else if (a.m_Type < b.m_Type)
            {
                return -1;
            }


            // Reached only when neither entry is aim shop and both share a source type.
            if (aGiftPkgCfgItem.m_Type > bGiftPkgCfgItem.m_Type)
            {
                return 1;
            }
            else if (aGiftPkgCfgItem.m_Type < bGiftPkgCfgItem.m_Type)
            {
                return -1;
            }
            else 
            {
                return 0;
            }
        }
    }
}
