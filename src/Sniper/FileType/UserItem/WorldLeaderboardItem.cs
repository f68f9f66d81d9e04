/*
 * Represents one row of the world leaderboard: a player's id, name, region, level, avatar, score
 * and social id, plus a rank and missing-data flag set on the client. Every constructor and
 * UpdateData taking raw values or a CCWorldLeaderboardItem resets the rank to 1 and the flag to
 * false, while the copy paths keep the source's values. Static fields hold values shared by all
 * rows. Compare reads PalyerId, so it must be set before sorting for ties to put the player on
 * top.
 */
using UnityEngine;
using Sniper.ProtoBuf;

namespace Sniper.FileType.UserItem
{
    public class WorldLeaderboardItem
    {
        public string m_Id;
        public string m_Name;
        public int m_RegionId = 0;
        public int m_Lv = 0;
        public int m_AvatarId = 0;
        //runtime value
        public long m_Score = 0; //手游世界排行储存是cup数据
        public string m_SocialId;
        //auto runtime value
        public int m_Rank;//名次
        public bool m_MissingData;//没有有效数据丢失
        /// <summary>
        /// These statics are shared by every row and keep their values across lists until
        /// reassigned; nothing in this class resets them.
        /// </summary>
        public static long SeasonEndTime = -1;
        public static int PalyerLocalIndex = -1;//玩家在此标上的序号
        public static int SelftWorldRank = -1;
        /// <summary>
        /// Compared against each row's m_Id in Compare to find the local player's row.
        /// </summary>
        public static string PalyerId = string.Empty;


        /// <summary>
        /// Sentinel meaning no linked social account, matched by the two social-id helpers.
        /// </summary>
        private static string nil = "nil";
        /// <summary>
        /// 构造函数
        /// </summary>
        public WorldLeaderboardItem()
        {
            // Non-null defaults let Compare call m_Id.Equals on rows made without data.
            m_Id = string.Empty;
            m_Name = string.Empty;
        }

        public WorldLeaderboardItem(string id, string name, int regionId,
                                    int lv, int avatarId, long score, string socialId)
        {
            m_Id = id;
            m_Name = name;
            m_RegionId = regionId;
            m_Lv = lv;
            m_AvatarId = avatarId;
            m_Score = score;
            m_SocialId = socialId;

            // A fresh row starts at rank 1 until SetRank assigns its real position.
            m_Rank = 1;
            m_MissingData = false;
        }

        /// <summary>
        /// 构造函数1
        /// </summary>
        public WorldLeaderboardItem(WorldLeaderboardItem worldLeaderboardItem)
        {
            try
            {
                m_Id = worldLeaderboardItem.m_Id;
                m_Name = worldLeaderboardItem.m_Name;
                m_RegionId = worldLeaderboardItem.m_RegionId;
                m_Lv = worldLeaderboardItem.m_Lv;
                m_AvatarId = worldLeaderboardItem.m_AvatarId;
                m_Score = worldLeaderboardItem.m_Score;
                // Copy paths keep the computed rank and flag instead of resetting them.
                m_Rank = worldLeaderboardItem.m_Rank;
                m_MissingData = worldLeaderboardItem.m_MissingData;
                m_SocialId = worldLeaderboardItem.m_SocialId;
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError("WorldLeaderboardItem error!!! " + e.Message);
            }
        }
        /// <summary>
        /// 构造函数2
        /// </summary>
        public WorldLeaderboardItem(CCWorldLeaderboardItem ccWorldLeaderboardItem)
        {
            try
            {
                // Rank and the missing flag are not in the message, so they reset to their
                // defaults here and in the matching UpdateData.
                m_Id = ccWorldLeaderboardItem.Id;
                m_Name = ccWorldLeaderboardItem.Name;
                m_RegionId = ccWorldLeaderboardItem.RegionId;
                m_Lv = ccWorldLeaderboardItem.Lv;
                m_AvatarId = ccWorldLeaderboardItem.AvatarId;
                m_Score = ccWorldLeaderboardItem.Score;
                m_SocialId = ccWorldLeaderboardItem.SocialId;

                m_Rank = 1;
                m_MissingData = false;
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError("WorldLeaderboardItem error!!! " + e.Message);
            }
        }
        /// <summary>
        /// 结构数据
        /// </summary>
        public void UpdateData(string id, string name, int regionId,
                               int lv, int avatarId, long score, string socialId)
        {
            m_Id = id;
            m_Name = name;
            m_RegionId = regionId;
            m_Lv = lv;
            m_AvatarId = avatarId;
            m_Score = score;
            m_SocialId = socialId;

            m_Rank = 1;
            m_MissingData = false;
        }
        /// <summary>
        /// 结构数据1
        /// </summary>
        public void UpdateData(WorldLeaderboardItem worldLeaderboardItem)
        {
            try
            {
                m_Id = worldLeaderboardItem.m_Id;
                m_Name = worldLeaderboardItem.m_Name;
                m_RegionId = worldLeaderboardItem.m_RegionId;
                m_Lv = worldLeaderboardItem.m_Lv;
                m_AvatarId = worldLeaderboardItem.m_AvatarId;
                m_Score = worldLeaderboardItem.m_Score;
                m_Rank = worldLeaderboardItem.m_Rank;
                m_MissingData = worldLeaderboardItem.m_MissingData;
                m_SocialId = worldLeaderboardItem.m_SocialId;
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError("WorldLeaderboardItem UpdateData error!!! " + e.Message);
            }

        }
        /// <summary>
        /// 结构数据2
        /// </summary>
        public void UpdateData(CCWorldLeaderboardItem ccWorldLeaderboardItem)
        {
            try
            {
                m_Id = ccWorldLeaderboardItem.Id;
                m_Name = ccWorldLeaderboardItem.Name;
                m_RegionId = ccWorldLeaderboardItem.RegionId;
                m_Lv = ccWorldLeaderboardItem.Lv;
                m_AvatarId = ccWorldLeaderboardItem.AvatarId;
                m_Score = ccWorldLeaderboardItem.Score;
                m_SocialId = ccWorldLeaderboardItem.SocialId;

                m_Rank = 1;
                m_MissingData = false;
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError("WorldLeaderboardItem UpdateData error!!! " + e.Message);
            }
        }


        /// <summary>
        /// The rank is set by whoever orders the list; Compare itself never touches it.
        /// </summary>
        public void SetRank(int rank)
        {
            m_Rank = rank;
        }

        /// <summary>
        /// Calling it with no argument clears the flag.
        /// </summary>
        public void SetMissingData(bool missingData = false)
        {
            m_MissingData = missingData;
        }

        //获取真实SocialId
        public string GetRealSocialId()
        {
            if(string.IsNullOrEmpty(m_SocialId) || m_SocialId.Equals(nil))
            {
                return nil;
            }

            // Returns the second underscore-separated part: "x_42" yields "42", and "a_b_c" yields
            // "b".
            string[] strings = m_SocialId.Split('_');
            return strings[1];
        }

        //是否绑定社交账号
        public bool IsBindFackbook()
        {
            // Same unlinked cases as GetRealSocialId: null, empty or "nil".
            if (string.IsNullOrEmpty(m_SocialId) || nil.Equals(m_SocialId))
            {
                return false;
            }

            return true;
        }
        //排序
        public static int Compare(WorldLeaderboardItem a, WorldLeaderboardItem b)
        {
            // Example with PalyerId "p": rows q (100, named Bo), p (100), r (120) and s (100,
            // named Al) sort as r, p, s, q. Higher score comes first, the player comes first among
            // equal scores, and the remaining ties go by name through string.Compare, which is
            // culture-sensitive.
            if (a.m_Score > b.m_Score)
            {
                return -1;
            }
            else if (a.m_Score < b.m_Score)
            {
                return 1;
            }
            
            //当奖杯数相等时，玩家在最上
            if (a.m_Id.Equals(PalyerId) && !b.m_Id.Equals(PalyerId))
            {
                return -1;
            }

            if (!a.m_Id.Equals(PalyerId) && b.m_Id.Equals(PalyerId))
            {
                return 1;
            }


            //暂时按玩家姓名排序
            return string.Compare(a.m_Name, b.m_Name);
        }
        

    }
}
