/*
 * Caches a player's multiplayer match statistics: entry and win counts for round and timing modes,
 * two round-mode accuracy figures, three season ranks, and a second set of the four counts
 * prefixed cw. Values arrive from a CCMulMatchInfoResponse or from another instance through
 * mirrored constructor and UpdateData pairs, each copying the same thirteen fields. Adding a field
 * means touching all four copy paths, or one of them will quietly keep a stale or default value.
 */
using System;
using Sniper.FileType.ConfigItem;

namespace Sniper.FileType.UserItem
{
    public class MulMatchInfoItem
    {
        public int m_round_mode_enter_total_times;
        public int m_round_mode_win_total_times;
        public int m_timing_mode_enter_total_times;
        public int m_timing_mode_win_total_times;
        /// <summary>
        /// Unlike the integer counters, these two are floats taken as already computed values; this
        /// class does no arithmetic of its own.
        /// </summary>
        public float m_round_mode_hit_center_rate;
        public float m_round_mode_avg_ring_number;

		public int m_pre_match_best_rank;		//上赛季最好排名，周三发奖前为当前赛季上赛季，周三发奖后为新的赛季上赛季 
		public int m_cur_match_rank;			//本赛季排名 周三发奖后无效！
		/// <summary>
		/// The -1 initializer only matters for the parameterless constructor, where the other
		/// fields stay 0; every copy path overwrites it.
		/// </summary>
		public int m_last_match_rank=-1;		//当前赛季上赛季排名，周三发奖后无效

        /// <summary>
        /// These four cw counters mirror the four plain mode counters above and are filled from the
        /// response's Cw-prefixed properties.
        /// </summary>
        public int m_cw_round_mode_enter_total_times;
        public int m_cw_round_mode_win_total_times;
        public int m_cw_timing_mode_enter_total_times;
        public int m_cw_timing_mode_win_total_times;

        /// <summary>
        /// Leaves every counter at 0 and the last-season rank at -1 until UpdateData is called.
        /// </summary>
        public MulMatchInfoItem()
        {
        }

        public MulMatchInfoItem(MulMatchInfoItem mulMatchInfoItem)
        {
            // A null source throws on the first member read; the catch logs it and the object
            // keeps its defaults.
            try
            {
                m_round_mode_enter_total_times = mulMatchInfoItem.m_round_mode_enter_total_times;
                m_round_mode_win_total_times = mulMatchInfoItem.m_round_mode_win_total_times;
                m_timing_mode_enter_total_times = mulMatchInfoItem.m_timing_mode_enter_total_times;
                m_timing_mode_win_total_times = mulMatchInfoItem.m_timing_mode_win_total_times;
                m_round_mode_hit_center_rate = mulMatchInfoItem.m_round_mode_hit_center_rate;
                m_round_mode_avg_ring_number = mulMatchInfoItem.m_round_mode_avg_ring_number;
				m_pre_match_best_rank = mulMatchInfoItem.m_pre_match_best_rank;
				m_cur_match_rank = mulMatchInfoItem.m_cur_match_rank;
				m_last_match_rank = mulMatchInfoItem.m_last_match_rank;

                m_cw_round_mode_enter_total_times = mulMatchInfoItem.m_cw_round_mode_enter_total_times;
                m_cw_round_mode_win_total_times = mulMatchInfoItem.m_cw_round_mode_win_total_times;
                m_cw_timing_mode_enter_total_times = mulMatchInfoItem.m_cw_timing_mode_enter_total_times;
                m_cw_timing_mode_win_total_times =mulMatchInfoItem.m_cw_timing_mode_win_total_times;
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError("MulMatchInfoItem error!!! " + e.Message);
            }
        }

        /// <summary>
        /// Maps each protobuf property onto its snake_case field; no value is checked or clamped.
        /// </summary>
        public MulMatchInfoItem(Sniper.ProtoBuf.CCMulMatchInfoResponse ccMulMatchInfoResponse)
        {
            try
            {
                m_round_mode_enter_total_times = ccMulMatchInfoResponse.RoundModeEnterTotalTimes;
                m_round_mode_win_total_times = ccMulMatchInfoResponse.RoundModeWinTotalTimes;
                m_timing_mode_enter_total_times = ccMulMatchInfoResponse.TimingModeEnterTotalTimes;
                m_timing_mode_win_total_times = ccMulMatchInfoResponse.TimingModeWinTotalTimes;
                m_round_mode_hit_center_rate = ccMulMatchInfoResponse.RoundModeHitCenterRate;
                m_round_mode_avg_ring_number = ccMulMatchInfoResponse.RoundModeAvgRingNumber;
				m_pre_match_best_rank = ccMulMatchInfoResponse.PreMatchBestRank;
				m_cur_match_rank = ccMulMatchInfoResponse.CurMatchRank;
                m_last_match_rank = ccMulMatchInfoResponse.LastMatchRank;
                

                m_cw_round_mode_enter_total_times = ccMulMatchInfoResponse.CwRoundModeEnterTotalTimes;
                m_cw_round_mode_win_total_times = ccMulMatchInfoResponse.CwRoundModeWinTotalTimes;
                m_cw_timing_mode_enter_total_times = ccMulMatchInfoResponse.CwTimingModeEnterTotalTimes;
                m_cw_timing_mode_win_total_times = ccMulMatchInfoResponse.CwTimingModeWinTotalTimes;

            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError("MulMatchInfoItem error!!! " + e.Message);
            }
        }

        /// <summary>
        /// Overwrites every field in place, including the ranks, so a caller holding this instance
        /// sees the new values. Nothing is merged or accumulated.
        /// </summary>
        public void UpdateData(MulMatchInfoItem mulMatchInfoItem)
        {
            try
            {
                m_round_mode_enter_total_times = mulMatchInfoItem.m_round_mode_enter_total_times;
                m_round_mode_win_total_times = mulMatchInfoItem.m_round_mode_win_total_times;
                m_timing_mode_enter_total_times = mulMatchInfoItem.m_timing_mode_enter_total_times;
                m_timing_mode_win_total_times = mulMatchInfoItem.m_timing_mode_win_total_times;
                m_round_mode_hit_center_rate = mulMatchInfoItem.m_round_mode_hit_center_rate;
                m_round_mode_avg_ring_number = mulMatchInfoItem.m_round_mode_avg_ring_number;
				m_pre_match_best_rank = mulMatchInfoItem.m_pre_match_best_rank;
				m_cur_match_rank = mulMatchInfoItem.m_cur_match_rank;
				m_last_match_rank = mulMatchInfoItem.m_last_match_rank;

                m_cw_round_mode_enter_total_times = mulMatchInfoItem.m_cw_round_mode_enter_total_times;
                m_cw_round_mode_win_total_times = mulMatchInfoItem.m_cw_round_mode_win_total_times;
                m_cw_timing_mode_enter_total_times = mulMatchInfoItem.m_cw_timing_mode_enter_total_times;
                m_cw_timing_mode_win_total_times = mulMatchInfoItem.m_cw_timing_mode_win_total_times;
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError("MulMatchInfoItem UpdateData error!!! " + e.Message);
            }

        }

        /// <summary>
        /// This is the same mapping as the response constructor, applied to an existing instance. A
        /// null response is caught and logged, leaving the prior values unchanged.
        /// </summary>
        public void UpdateData(Sniper.ProtoBuf.CCMulMatchInfoResponse ccMulMatchInfoResponse)
        {
            try
            {
                m_round_mode_enter_total_times = ccMulMatchInfoResponse.RoundModeEnterTotalTimes;
                m_round_mode_win_total_times = ccMulMatchInfoResponse.RoundModeWinTotalTimes;
                m_timing_mode_enter_total_times = ccMulMatchInfoResponse.TimingModeEnterTotalTimes;
                m_timing_mode_win_total_times = ccMulMatchInfoResponse.TimingModeWinTotalTimes;
                m_round_mode_hit_center_rate = ccMulMatchInfoResponse.RoundModeHitCenterRate;
                m_round_mode_avg_ring_number = ccMulMatchInfoResponse.RoundModeAvgRingNumber;
				m_pre_match_best_rank = ccMulMatchInfoResponse.PreMatchBestRank;
				m_cur_match_rank = ccMulMatchInfoResponse.CurMatchRank;
                m_last_match_rank = ccMulMatchInfoResponse.LastMatchRank;

                m_cw_round_mode_enter_total_times = ccMulMatchInfoResponse.CwRoundModeEnterTotalTimes;
                m_cw_round_mode_win_total_times = ccMulMatchInfoResponse.CwRoundModeWinTotalTimes;
                m_cw_timing_mode_enter_total_times = ccMulMatchInfoResponse.CwTimingModeEnterTotalTimes;
                m_cw_timing_mode_win_total_times = ccMulMatchInfoResponse.CwTimingModeWinTotalTimes;
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError("MulMatchInfoItem UpdateData error!!! " + e.Message);
            }
        }


    }
}
