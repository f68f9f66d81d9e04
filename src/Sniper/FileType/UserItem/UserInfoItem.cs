/*
 * Holds user profile data built from server messages. UserInfoItem combines a SimpleUserData
 * profile, a ContestStatisStatus match record and three season ranks from a CCGetUserInfoResponse,
 * and ContestStatisStatus in turn owns a CWStatStatus for the four cw counters. SimpleUserData
 * treats a null, empty or "nil" social id as no linked social account, and its social-id helper
 * reads the id as underscore-separated parts. UserInfoItem's update rebuilds its nested objects,
 * while SimpleUserData, ContestStatisStatus and CWStatStatus write into their existing ones.
 */
using System;
using Sniper.ProtoBuf;

namespace Sniper.FileType.UserItem
{
    public class UserInfoItem
    {
        public SimpleUserData m_SimpleUserData;
        public ContestStatisStatus m_ContestStatisStatus;
		/// <summary>
		/// The -1 defaults survive only on the parameterless constructor, or when reading the
		/// response throws before these assignments, such as on a null response.
		/// </summary>
		public int m_pre_match_best_rank = -1; //上赛季最好排名，周三发奖前为当前赛季上赛季，周三发奖后为新的赛季上赛季
		public int m_cur_match_rank = -1;//本赛季排名 周三发奖后无效！
		public int m_last_match_rank = -1; //当前赛季上赛季排名，周三发奖后无效

        /// <summary>
        /// Leaves both nested objects null and the ranks at -1, so callers reading m_SimpleUserData
        /// need it populated first.
        /// </summary>
        public UserInfoItem()
        {
        }

        public UserInfoItem(CCGetUserInfoResponse ccGetUserInfoResponse)
        {
            try
            {
                // The nested objects catch their own exceptions, so a bad sub-message is logged
                // inside them and does not stop the rank fields below from being copied.
                m_SimpleUserData = new SimpleUserData(ccGetUserInfoResponse.SUserData);
                m_ContestStatisStatus = new ContestStatisStatus(ccGetUserInfoResponse.CStatisStatus);
				m_pre_match_best_rank = ccGetUserInfoResponse.PreMatchBestRank;
				m_cur_match_rank = ccGetUserInfoResponse.CurMatchRank;
				m_last_match_rank = ccGetUserInfoResponse.LastMatchRank;
            }
            catch (Exception exception)
            {
                UnityEngine.Debug.Log("OtherUserInfoItem error !!! " + exception.Message);
            }
        }

        public void UpdateData(CCGetUserInfoResponse ccGetUserInfoResponse)
        {
            try
            {
                // Replaces both nested objects with new instances instead of updating them, so
                // references taken from this item earlier keep the old data.
                m_SimpleUserData = new SimpleUserData(ccGetUserInfoResponse.SUserData);
                m_ContestStatisStatus = new ContestStatisStatus(ccGetUserInfoResponse.CStatisStatus);
				m_pre_match_best_rank = ccGetUserInfoResponse.PreMatchBestRank;
				m_cur_match_rank = ccGetUserInfoResponse.CurMatchRank;
				m_last_match_rank = ccGetUserInfoResponse.LastMatchRank;
            }
            catch (Exception exception)
            {
                UnityEngine.Debug.Log("OtherUserInfoItem error !!! " + exception.Message);
            }
        }
    }

    /// <summary>
    /// Compact profile of one user. m_SocialId holds the sentinel string "nil" when IsBindFackbook
    /// should report no linked account.
    /// </summary>
    public class SimpleUserData
    {
        public string m_Id;
        public string m_Name;
        public long m_Cup;
        public int m_Lv;
        public long m_Exp;
        public int m_AvatarId;
        public string m_SocialId;
        public int m_RegionId;

        /// <summary>
        /// Starts with the "nil" sentinel, so IsBindFackbook reports false and GetRealSocialId
        /// returns the sentinel before any data arrives.
        /// </summary>
        public SimpleUserData()
        {
            m_SocialId = nil;
        }

        public SimpleUserData(SimpleUserData simpleUserData)
        {
            try
            {
                m_Id = simpleUserData.m_Id;
                m_Name = simpleUserData.m_Name;
                m_Cup = simpleUserData.m_Cup;
                m_Lv = simpleUserData.m_Lv;
                m_Exp = simpleUserData.m_Exp;
                m_AvatarId = simpleUserData.m_AvatarId;
                m_SocialId = simpleUserData.m_SocialId;
                m_RegionId = simpleUserData.m_RegionId;
            }
            catch (Exception exception)
            {
                UnityEngine.Debug.LogException(exception);
            }
        }

        /// <summary>
        /// The social id is stored as sent, with no "nil" substitution here; a null or empty value
        /// is handled by the helpers below.
        /// </summary>
        public SimpleUserData(CCSimpleUserData ccSimpleUserData)
        {
            try
            {
                m_Id = ccSimpleUserData.Id;
                m_Name = ccSimpleUserData.Name;
                m_Cup = ccSimpleUserData.Cup;
                m_Lv = ccSimpleUserData.Lv;
                m_Exp = ccSimpleUserData.Exp;
                m_AvatarId = ccSimpleUserData.AvatarId;
                m_SocialId = ccSimpleUserData.SocialId;            
                m_RegionId = ccSimpleUserData.RegionId;
            }
            catch (Exception exception)
            {
                UnityEngine.Debug.LogException(exception);
            }
        }

        /// <summary>
        /// Static initializers run before any instance constructor, so the parameterless
        /// constructor above already sees this value even though it is declared later.
        /// </summary>
        private static string nil = "nil";

        /// <summary>
        /// Writes into this instance, so every holder of the reference sees the change.
        /// </summary>
        public void UpdateData(SimpleUserData simpleUserData)
        {
            try
            {
                m_Id = simpleUserData.m_Id;
                m_Name = simpleUserData.m_Name;
                m_Cup = simpleUserData.m_Cup;
                m_Lv = simpleUserData.m_Lv;
                m_Exp = simpleUserData.m_Exp;
                m_AvatarId = simpleUserData.m_AvatarId;
                m_SocialId = simpleUserData.m_SocialId;  
                m_RegionId = simpleUserData.m_RegionId;
            }
            catch (Exception exception)
            {
                UnityEngine.Debug.LogException(exception);
            }
        }

        public void UpdateData(CCSimpleUserData ccSimpleUserData)
        {
            try
            {
                m_Id = ccSimpleUserData.Id;
                m_Name = ccSimpleUserData.Name;
                m_Cup = ccSimpleUserData.Cup;
                m_Lv = ccSimpleUserData.Lv;
                m_Exp = ccSimpleUserData.Exp;
                m_AvatarId = ccSimpleUserData.AvatarId;
                m_SocialId = ccSimpleUserData.SocialId;    
                m_RegionId = ccSimpleUserData.RegionId;
            }
            catch (Exception exception)
            {
                UnityEngine.Debug.LogException(exception);
            }
        }

        //获取真实SocialId
        public string GetRealSocialId()
        {
            // Example: for "x_12345" the split yields ["x", "12345"] and "12345" is returned; for
            // "a_b_c" it returns "b". A null, empty or "nil" id returns "nil" rather than null.
            if (string.IsNullOrEmpty(m_SocialId) || m_SocialId.Equals(nil))
            {
                return nil;
            }

            string[] strings = m_SocialId.Split('_');
            return strings[1];
        }

        //是否绑定社交账号
        public bool IsBindFackbook()
        {
            // Checks the same three unlinked cases as GetRealSocialId; any other string, with or
            // without an underscore, counts as linked.
            if (string.IsNullOrEmpty(m_SocialId) || nil.Equals(m_SocialId))
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Holds the four cw counters. Unlike the other classes it has no try/catch, so a null message
    /// throws to its caller; when that caller is ContestStatisStatus, its own catch logs the
    /// exception.
    /// </summary>
    public class CWStatStatus
    {
        public int m_cw_round_mode_enter_total_times;
        public int m_cw_round_mode_win_total_times;
        public int m_cw_timing_mode_enter_total_times;
        public int m_cw_timing_mode_win_total_times;

        public CWStatStatus(CCCWStatStatus ccCWStatStatus)
        {
            m_cw_round_mode_enter_total_times = ccCWStatStatus.CwRoundModeEnterTotalTimes;
            m_cw_round_mode_win_total_times = ccCWStatStatus.CwRoundModeWinTotalTimes;
            m_cw_timing_mode_enter_total_times = ccCWStatStatus.CwTimingModeEnterTotalTimes;
            m_cw_timing_mode_win_total_times = ccCWStatStatus.CwTimingModeWinTotalTimes;
        }

        public void UpdateData(CCCWStatStatus ccCWStatStatus)
        {
            m_cw_round_mode_enter_total_times = ccCWStatStatus.CwRoundModeEnterTotalTimes;
            m_cw_round_mode_win_total_times = ccCWStatStatus.CwRoundModeWinTotalTimes;
            m_cw_timing_mode_enter_total_times = ccCWStatStatus.CwTimingModeEnterTotalTimes;
            m_cw_timing_mode_win_total_times = ccCWStatStatus.CwTimingModeWinTotalTimes;
        }
    }


    /// <summary>
    /// Lifetime match record: overall counts and streaks, per-mode entry and win totals, and raw
    /// round-mode shooting totals.
    /// </summary>
    public class ContestStatisStatus
    {
        public int m_all_cnt;
        public int m_win_cnt;
        public int m_win_streak;
        public int m_max_win_streak;

        public int m_round_mode_enter_total_times;
        public int m_round_mode_win_total_times;
        public int m_timing_mode_enter_total_times;
        public int m_timing_mode_win_total_times;
        public int m_round_mode_hit_center_times;
        public int m_round_mode_total_ring_number;
        public int m_round_mode_total_shoot_times;

        /// <summary>
        /// Created by the constructor and later updated in place by UpdateData.
        /// </summary>
        public CWStatStatus m_CWStatStatus;

        public ContestStatisStatus(CCContestStatisStatus ccContestStatisStatus)
        {
            try
            {
                m_all_cnt = ccContestStatisStatus.AllCnt;
                m_win_cnt = ccContestStatisStatus.WinCnt;
                m_win_streak = ccContestStatisStatus.WinStreak;
                m_max_win_streak = ccContestStatisStatus.MaxWinStreak;

                m_round_mode_enter_total_times = ccContestStatisStatus.RoundModeEnterTotalTimes;
                m_round_mode_win_total_times = ccContestStatisStatus.RoundModeWinTotalTimes;
                m_timing_mode_enter_total_times = ccContestStatisStatus.TimingModeEnterTotalTimes;
                m_timing_mode_win_total_times = ccContestStatisStatus.TimingModeWinTotalTimes;
                m_round_mode_hit_center_times = ccContestStatisStatus.RoundModeHitCenterTimes;
                m_round_mode_total_ring_number = ccContestStatisStatus.RoundModeTotalRingNumber;
                m_round_mode_total_shoot_times = ccContestStatisStatus.RoundModeTotalShootTimes;

                // Built last, so if the nested message fails, the counters above are already set
                // when the catch logs.
                m_CWStatStatus = new CWStatStatus(ccContestStatisStatus.CwStatStatus);
            }
            catch (Exception exception)
            {
                UnityEngine.Debug.LogException(exception);
            }
        }

        public void UpdateData(CCContestStatisStatus ccContestStatisStatus)
        {
            try
            {
                m_all_cnt = ccContestStatisStatus.AllCnt;
                m_win_cnt = ccContestStatisStatus.WinCnt;
                m_win_streak = ccContestStatisStatus.WinStreak;
                m_max_win_streak = ccContestStatisStatus.MaxWinStreak;

                m_round_mode_enter_total_times = ccContestStatisStatus.RoundModeEnterTotalTimes;
                m_round_mode_win_total_times = ccContestStatisStatus.RoundModeWinTotalTimes;
                m_timing_mode_enter_total_times = ccContestStatisStatus.TimingModeEnterTotalTimes;
                m_timing_mode_win_total_times = ccContestStatisStatus.TimingModeWinTotalTimes;
                m_round_mode_hit_center_times = ccContestStatisStatus.RoundModeHitCenterTimes;
                m_round_mode_total_ring_number = ccContestStatisStatus.RoundModeTotalRingNumber;
                m_round_mode_total_shoot_times = ccContestStatisStatus.RoundModeTotalShootTimes;

                // Writes into the instance made by the constructor rather than creating a new one,
                // so it relies on that construction having succeeded.
                m_CWStatStatus.UpdateData(ccContestStatisStatus.CwStatStatus);
            }
            catch (Exception exception)
            {
                UnityEngine.Debug.LogException(exception);
            }
        }
    }
}
