/*
 * Holds leaderboard season values, each starting at -1, and derives a season count from two of
 * them.
 */
using UnityEngine;
using Sniper.ProtoBuf;

namespace Sniper.FileType.UserItem
{
    public class LocallLeaderboardState
    {
        public long m_SeasonEndTime = -1;
        public long m_SelfWorldRank = -1;
        public long m_CurSeasonTimes = -1;
        public long m_ReleaseWeekId = -1;

        public LocallLeaderboardState() {}

        /// <summary>
        /// Narrows both values to int, subtracts and clamps at 0: 12 and 5 give 7, while 3 and 5
        /// give 0.
        /// </summary>
        public long RealSeasonTimes {
            get {
                return Mathf.Clamp((int)m_CurSeasonTimes - (int)m_ReleaseWeekId, 0, int.MaxValue);
            }
        }
    }
}
