/*
 * Client-side records for video rewards, incentive rewards, a linked-account reward state and
 * single rewards, each built from the matching ProtoBuf message or from another record, and
 * refreshed in place with UpdateData. Every copy is wrapped in a try/catch that logs, so a null or
 * broken source leaves the fields assigned so far and the rest unchanged instead of throwing.
 * RewardItem picks between its main and replacement item by state and, when built from a message,
 * checks the player's asset data to decide whether the reward is a new card.
 */
using UnityEngine;
using static Item;
using Sniper.ProtoBuf;

namespace Sniper.FileType.UserItem
{
    public class VideoRewardItem
    {
        /// <summary>
        /// Static, so one count is shared by all instances; nothing here changes it.
        /// </summary>
        public static int AllWatchedCnt = 0;

        public int    m_WatchedCnt = 0;
        /// <summary>
        /// Field initializers run before any constructor body, so a copy from a null source still
        /// leaves type 1 and count 0.
        /// </summary>
        public int    m_Type = 1;

        public VideoRewardItem()
        {
            m_Type = 1;
            m_WatchedCnt = 0;
        }

        public VideoRewardItem(int Type, int WatchedCnt)
        {
            m_Type = Type;
            m_WatchedCnt = WatchedCnt;
        }

        public VideoRewardItem(VideoRewardItem videoRewardItem)
        {
            try
            {
                m_Type = videoRewardItem.m_Type;
                m_WatchedCnt = videoRewardItem.m_WatchedCnt;
            }
            catch (System.Exception ex)
            {
                Debug.LogError("VideoRewardItem is error !!! " + ex.Message);
            }
        }

        public VideoRewardItem(CCVideoRewardItem ccVideoRewardItem)
        {
            try
            {
                m_Type = ccVideoRewardItem.Type;
                m_WatchedCnt = ccVideoRewardItem.WatchedCnt;
            }
            catch (System.Exception ex)
            {
                Debug.LogError("CCVideoRewardItem is error !!! " + ex.Message);
            }
        }

        public void UpdateData(VideoRewardItem videoRewardItem)
        {
            try
            {
                m_Type = videoRewardItem.m_Type;
                m_WatchedCnt = videoRewardItem.m_WatchedCnt;
            }
            catch (System.Exception ex)
            {
                Debug.LogError("VideoRewardItem UpdateData is error !!! " + ex.Message);
            }
        }

        public void UpdateData(CCVideoRewardItem ccVideoRewardItem)
        {
            try{
                m_Type = ccVideoRewardItem.Type;
                m_WatchedCnt = ccVideoRewardItem.WatchedCnt;
            }
            catch (System.Exception ex)
            {
                Debug.LogError("CCVideoRewardItem is error !!! " + ex.Message);
            }
        }
    }


    public class IncentiveRewardItem
    {
        /// <summary>
        /// A separate static from VideoRewardItem.AllWatchedCnt.
        /// </summary>
        public static int AllWatchedCnt = 0;

        public int      m_Type;
        public int      m_WatchedCnt;
        public long     m_TimeResetCd;


        /// <summary>
        /// Leaves every field at zero.
        /// </summary>
        public IncentiveRewardItem()
        {
            
        }

        public IncentiveRewardItem(IncentiveRewardItem incentiveRewardItem)
        {
            try
            {
                m_Type = incentiveRewardItem.m_Type;
                m_WatchedCnt = incentiveRewardItem.m_WatchedCnt;
                m_TimeResetCd = incentiveRewardItem.m_TimeResetCd;
            }
            catch (System.Exception ex)
            {
                Debug.LogError("IncentiveRewardItem error !!! " + ex.Message);
            }
        }

        public IncentiveRewardItem(CCIncentiveRewardItem ccIncentiveRewardItem)
        {
            try
            {
                m_Type = ccIncentiveRewardItem.Type;
                m_WatchedCnt = ccIncentiveRewardItem.WatchedCnt;
                m_TimeResetCd = ccIncentiveRewardItem.TimeResetCd;
            }
            catch (System.Exception ex)
            {
                Debug.LogError("IncentiveRewardItem CCIncentiveRewardItem error !!! " + ex.Message);
            }
        }

        public void UpdateData(IncentiveRewardItem incentiveRewardItem)
        {
            try {
                m_Type = incentiveRewardItem.m_Type;
                m_WatchedCnt = incentiveRewardItem.m_WatchedCnt;
                m_TimeResetCd = incentiveRewardItem.m_TimeResetCd;
            }
            catch (System.Exception ex)
            {
                Debug.LogError("IncentiveRewardItem  UpdateData error !!! " + ex.Message);
            }
        }

        public void UpdateData(CCIncentiveRewardItem ccIncentiveRewardItem)
        {
            try
            {
                m_Type = ccIncentiveRewardItem.Type;
                m_WatchedCnt = ccIncentiveRewardItem.WatchedCnt;
                m_TimeResetCd = ccIncentiveRewardItem.TimeResetCd;
            }
            catch (System.Exception ex)
            {
                Debug.LogError("IncentiveRewardItem UpdateData CCIncentiveRewardItem error !!! " + ex.Message);
            }
        }

    }


    public class LinkThirdRewardStatus
    {
        public int    m_FbRewardState;

        public LinkThirdRewardStatus()
        {
            m_FbRewardState = 0;
        }

        public LinkThirdRewardStatus(int fbRewardState)
        {
            m_FbRewardState = fbRewardState;
        }

        public LinkThirdRewardStatus(LinkThirdRewardStatus linkThirdRewardStatus)
        {
            try
            {
                m_FbRewardState = linkThirdRewardStatus.m_FbRewardState;
            }
            catch (System.Exception ex)
            {
                Debug.LogError("LinkThirdRewardStatus is error !!! " + ex.Message);
            }
        }

        public LinkThirdRewardStatus(CCLinkThirdRewardStatus ccLinkThirdRewardStatus)
        {
            try
            {
                // An absent field leaves the value at 0 here, while in UpdateData it keeps the
                // value already stored.
                if (ccLinkThirdRewardStatus.HasFbRewardState)
                {
                    m_FbRewardState = ccLinkThirdRewardStatus.FbRewardState;
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError("LinkThirdRewardStatus is error !!! " + ex.Message);
            }
        }

        public void UpdateData(LinkThirdRewardStatus linkThirdRewardStatus)
        {
            try
            {
                m_FbRewardState = linkThirdRewardStatus.m_FbRewardState;
            }
            catch (System.Exception ex)
            {
                Debug.LogError("LinkThirdRewardStatus UpdateData is error !!! " + ex.Message);
            }
        }

        public void UpdateData(CCLinkThirdRewardStatus ccLinkThirdRewardStatus)
        {
            try
            {
                if (ccLinkThirdRewardStatus.HasFbRewardState)
                {
                    m_FbRewardState = ccLinkThirdRewardStatus.FbRewardState;
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError("CCLinkThirdRewardStatus UpdateData is error !!! " + ex.Message);
            }
        }

    }

    public class RewardItem
    {
        /// <summary>
        /// 0 selects m_ComItem through m_WantComItem; any other value selects m_RepComItem.
        /// </summary>
        private int                 m_State;
        private ComItem m_ComItem;
        private ComItem m_RepComItem;

        public bool                 m_IsNewCard;

        public RewardItem()
        {
            m_ComItem = new ComItem();
            m_RepComItem = new ComItem();
        }

        /// <summary>
        /// With a null source the first access throws before either ComItem is made, so both stay
        /// null; m_IsNewCard is not copied and stays false.
        /// </summary>
        public RewardItem(RewardItem rewardItem)
        {
            try
            {
                m_State = rewardItem.m_State;
                m_ComItem = new ComItem(rewardItem.m_ComItem);
                m_RepComItem = new ComItem(rewardItem.m_RepComItem);
            }
            catch (System.Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        public RewardItem(CCRewardItem ccRewardItem)
        {
            try {
                // State is assigned before the lookup because m_WantComItem reads it to choose the
                // item.
                m_State = ccRewardItem.State;
                m_ComItem = new ComItem(ccRewardItem.Item);
                m_RepComItem = new ComItem(ccRewardItem.RepItem);
                m_IsNewCard = false;
                WeaponItem item = null;
                // Only guns, bullets and the four part types are looked up; currency and any other
                // type leave item null, so they never count as new cards.
                switch ((ItemType)m_WantComItem.m_Type)
                {
                    case ItemType.Currency:

                        break;
                    case ItemType.Gun:
                        item = GameData.Instance().PlayerAssetData.GetGunInfoItem(m_WantComItem.m_Id);
                        break;
                    case ItemType.Bullet:
                        item = GameData.Instance().PlayerAssetData.GetBulletInfoItem(m_WantComItem.m_Id);
                        break;
                    case ItemType.Sight:
                    case ItemType.SupportPlate:
                    case ItemType.Handle:
                    case ItemType.Muzzle:
                        item = GameData.Instance().PlayerAssetData.GetPartInfoItem(m_WantComItem.m_Id);
                        break;
                }


                // Example: a reward of 5 of a gun held at level 0 with 5 copies sets the flag; 6
                // copies held, or level 1, leaves it false.
                if (item != null && item.m_Lv == 0 && item.m_Num <= m_WantComItem.m_Num)
                {
                    m_IsNewCard = true;
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        public void UpdateData(RewardItem rewardItem)
        {
            try
            {
                m_State = rewardItem.m_State;
                // The existing ComItem objects are updated in place, so references handed out
                // earlier see the new values; m_IsNewCard is not recomputed by either UpdateData.
                m_ComItem.UpdateData(rewardItem.m_ComItem);
                m_RepComItem.UpdateData(rewardItem.m_RepComItem);
            }
            catch (System.Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        public void UpdateData(CCRewardItem ccRewardItem)
        {
            try
            {
                m_State = ccRewardItem.State;
                m_ComItem.UpdateData(ccRewardItem.Item);
                m_RepComItem.UpdateData(ccRewardItem.RepItem);
            }
            catch (System.Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        public ComItem m_WantComItem
        {
            get { return (m_State == 0) ? m_ComItem : m_RepComItem; }
        }
    }
}
