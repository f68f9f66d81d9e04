/*
 * Records a best leaderboard result as a week id and a rank. It can be built empty, from plain
 * values, from another instance or from a CCLeaderboardBestState message. The UpdateData overloads
 * copy the same two fields onto an existing object. Failures are written with Debug.Log as
 * ordinary messages, not as errors.
 */
using System;
using UnityEngine;
using Sniper.ProtoBuf;

namespace Sniper.FileType.UserItem
{
    public class LeaderboardBestStateItem
    {
        public int m_WeekId;
        public int m_Rank;

        /// <summary>
        /// The empty constructor leaves both fields at 0.
        /// </summary>
        public LeaderboardBestStateItem() {}
        public LeaderboardBestStateItem(int weekId, int rank)
        {
            m_WeekId = weekId;
            m_Rank = rank;
        }

        /// <summary>
        /// Both fields are ints, so the copy shares nothing with the source.
        /// </summary>
        public LeaderboardBestStateItem(LeaderboardBestStateItem leaderboardBestStateItem)
        {
            try
            {
                m_WeekId = leaderboardBestStateItem.m_WeekId;
                m_Rank = leaderboardBestStateItem.m_Rank;
            }
            catch (Exception ex)
            {
                Debug.Log("LeaderboardBestStateItem error " + ex.Message);
            }
        }
        public LeaderboardBestStateItem(CCLeaderboardBestState ccLeaderboardBestState)
        {
            try
            {
                m_WeekId = ccLeaderboardBestState.WeekId;
                m_Rank = ccLeaderboardBestState.Rank;
            }
            catch (Exception ex)
            {
                Debug.Log("LeaderboardBestStateItem error " + ex.Message);
            }
        }
        public void UpdateData(LeaderboardBestStateItem leaderboardBestStateItem)
        {
            try
            {
                m_WeekId = leaderboardBestStateItem.m_WeekId;
                m_Rank = leaderboardBestStateItem.m_Rank;
            }
            catch (Exception ex)
            {
                Debug.Log("LeaderboardBestStateItem UpdateData error " + ex.Message);
            }
        }
        /// <summary>
        /// Changes the object in place, so every holder of this reference sees the new week and
        /// rank.
        /// </summary>
        public void UpdateData(CCLeaderboardBestState ccLeaderboardBestState)
        {
            try
            {
                m_WeekId = ccLeaderboardBestState.WeekId;
                m_Rank = ccLeaderboardBestState.Rank;
            }
            catch (Exception ex)
            {
                Debug.Log("LeaderboardBestStateItem UpdateData error " + ex.Message);
            }
        }
    }
}
