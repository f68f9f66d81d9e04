/*
 * Stores a world leaderboard state for a week: rank, a validity flag, score, user count and the
 * flags m_ScoreSaved, m_IsRewarded and m_IsResultShown. It is built empty, copied from another
 * instance or read from a CCWorldLeaderboardState message. The two UpdateData overloads overwrite
 * all eight fields on an existing object. Failures are logged with Debug.LogError, giving only the
 * exception message.
 */
using System;
using UnityEngine;
using Sniper.ProtoBuf;

namespace Sniper.FileType.UserItem
{
    public class WorldLeaderboardStateItem
    {
        public int m_WeekId;
        public int m_Rank;
        public bool m_IsValid;
        public long m_Score;
        public long m_UserCount;
        public bool m_ScoreSaved;
        public bool m_IsRewarded;
        public bool m_IsResultShown;

        /// <summary>
        /// Leaves every field at its default: 0 for numbers and false for flags.
        /// </summary>
        public WorldLeaderboardStateItem() {}
        /// <summary>
        /// All fields are value types, so the copy is fully independent of the source.
        /// </summary>
        public WorldLeaderboardStateItem(WorldLeaderboardStateItem worldLeaderboardStateItem)
        {
            try
            {
                m_WeekId = worldLeaderboardStateItem.m_WeekId;
                m_Rank = worldLeaderboardStateItem.m_Rank;
                m_IsValid = worldLeaderboardStateItem.m_IsValid;
                m_Score = worldLeaderboardStateItem.m_Score;
                m_UserCount = worldLeaderboardStateItem.m_UserCount;
                m_ScoreSaved = worldLeaderboardStateItem.m_ScoreSaved;
                m_IsRewarded = worldLeaderboardStateItem.m_IsRewarded;
                m_IsResultShown = worldLeaderboardStateItem.m_IsResultShown;
            }
            catch (Exception ex)
            {
                Debug.LogError("WorldLeaderboardStateItem error!! " + ex.Message);
            }
        }
        public WorldLeaderboardStateItem(CCWorldLeaderboardState ccWorldLeaderboardState)
        {
            try
            {
                m_WeekId = ccWorldLeaderboardState.WeekId;
                m_Rank = ccWorldLeaderboardState.Rank;
                m_IsValid = ccWorldLeaderboardState.IsValid;
                m_Score = ccWorldLeaderboardState.Score;
                // UserCnt maps to m_UserCount; every other name matches the message directly.
                m_UserCount = ccWorldLeaderboardState.UserCnt;
                m_ScoreSaved = ccWorldLeaderboardState.ScoreSaved;
                m_IsRewarded = ccWorldLeaderboardState.IsRewarded;
                m_IsResultShown = ccWorldLeaderboardState.IsResultShown;
            }
            catch (Exception ex)
            {
                Debug.LogError("WorldLeaderboardStateItem error!! " + ex.Message);
            }
        }

        /// <summary>
        /// Replaces the three flags along with the numbers, so a flag set on this object is lost if
        /// the source doesn't also have it set.
        /// </summary>
        public void UpdateData(WorldLeaderboardStateItem worldLeaderboardStateItem)
        {
            try
            {
                m_WeekId = worldLeaderboardStateItem.m_WeekId;
                m_Rank = worldLeaderboardStateItem.m_Rank;
                m_IsValid = worldLeaderboardStateItem.m_IsValid;
                m_Score = worldLeaderboardStateItem.m_Score;
                m_UserCount = worldLeaderboardStateItem.m_UserCount;
                m_ScoreSaved = worldLeaderboardStateItem.m_ScoreSaved;
                m_IsRewarded = worldLeaderboardStateItem.m_IsRewarded;
                m_IsResultShown = worldLeaderboardStateItem.m_IsResultShown;
            }
            catch (Exception ex)
            {
                Debug.LogError("WorldLeaderboardStateItem UpdateData error!! " + ex.Message);
            }
        }
        /// <summary>
        /// With a null message the first read throws, the error is logged and no field changes.
        /// </summary>
        public void UpdateData(CCWorldLeaderboardState ccWorldLeaderboardState)
        {
            try
            {
                m_WeekId = ccWorldLeaderboardState.WeekId;
                m_Rank = ccWorldLeaderboardState.Rank;
                m_IsValid = ccWorldLeaderboardState.IsValid;
                m_Score = ccWorldLeaderboardState.Score;
                m_UserCount = ccWorldLeaderboardState.UserCnt;
                m_ScoreSaved = ccWorldLeaderboardState.ScoreSaved;
                m_IsRewarded = ccWorldLeaderboardState.IsRewarded;
                m_IsResultShown = ccWorldLeaderboardState.IsResultShown;
            }
            catch (Exception ex)
            {
                Debug.LogError("WorldLeaderboardStateItem UpdateData error!! " + ex.Message);
            }
        }
    }
}
