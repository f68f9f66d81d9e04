/*
 * Remembers the world rank the player last looked at, together with its season number, in
 * PlayerPrefs so the UI can show how far the rank moved since then. Leaderboard requests go out
 * when the data is not loaded or the season has ended. Every completed arena game forces a fresh
 * request through the ArenaMgr listener.
 */
using Sniper.ProtoBuf;
using Sniper.Util;
using UnityEngine;

namespace Sniper.Mgr
{
	/// <summary>
	/// 奖杯马里奥
	/// </summary>
	public class RankMgr : BaseMgr<RankMgr>
	{
		public const string lastLookedRank_Key = "lastLookedRank_Key";
		public const string lastSeasonTime_Key = "lastSeasonTime_Key";
        /// <summary>
        /// A value of -1 means no season or rank has been recorded yet.
        /// </summary>
        public long lastSeasonTime = -1;
		public long lastLookedRank = -1;

		public RankMgr ()
		{
			// Both values are stored as strings and parsed back; the default "-1" gives the "none
			// recorded" state on first launch.
			lastLookedRank = long.Parse (PlayerPrefs.GetString (lastLookedRank_Key, "-1"));
            lastSeasonTime = long.Parse(PlayerPrefs.GetString(lastSeasonTime_Key, "-1"));

			BaseMgr<ArenaMgr>.Instance.RegisterOnCompleteGameListener (OnCompleteGame);
		}

		#region Game Data

		PlayerComData Game_PlayerComData {
			get {
				return GameData.Instance ().PlayerComData;
			}
		}

		NetData Game_NetData {
			get {
				return GameData.Instance ().NetData;
			}
		}

		NetMgr m_NetMgr {
			get {
				return SniperNetWork.Instance.NetMgr;
			}
		}
		#endregion


		/// <summary>
		/// Updates memory and PlayerPrefs together so a restart reads back the same pair.
		/// </summary>
		public void SetLastlookedRank (long seasonTimes, long rank)
		{
			lastSeasonTime = seasonTimes;
			lastLookedRank = rank;
			PlayerPrefs.SetString (lastLookedRank_Key, lastLookedRank.ToString ());
            PlayerPrefs.SetString(lastSeasonTime_Key, lastSeasonTime.ToString());

		}

		/// <summary>
		/// Gets the last looked rank.进主菜单的时候，进竞技场的时候，构造界面的时候
		/// </summary>
		/// <returns>The last looked rank.</returns>
		public long GetLastLookedRank ()
		{
			// Triggers a leaderboard request if needed; returns -1 until the response is INITED,
			// and a season change resets the stored rank to -1 before returning it.
			SendMsg ();

			if (Game_NetData.Event_CCGetLeaderboardResponse.Real_NetDataState == NetDataState.INITED) {
				if (lastSeasonTime != Game_PlayerComData.LocelLeaderboardState.m_CurSeasonTimes) {
					SetLastlookedRank (Game_PlayerComData.LocelLeaderboardState.m_CurSeasonTimes, -1);
				}
				return lastLookedRank;
			} else {
				return -1;
			}
		}

        /// <summary>
        /// -1表示变坏，大于等于0表示变好.构造界面的时候用.
        /// </summary>
        /// <returns>The current rank float.</returns>
        public long GetCurrentRankFloat ()
		{
			// Called first so that a season change has already cleared lastLookedRank before the
			// comparison.
			GetLastLookedRank ();
			if (Game_NetData.Event_CCGetLeaderboardResponse.Real_NetDataState == NetDataState.INITED) {
				// Worked cases: last 50 and current 40 give -10; no last rank and current 7 give
				// -7; a missing current rank, or data not yet loaded, gives 0.
				if (lastLookedRank < 0 && Game_PlayerComData.LocelLeaderboardState.m_SelfWorldRank < 0) {
					return 0;
				} else if (lastLookedRank < 0 && Game_PlayerComData.LocelLeaderboardState.m_SelfWorldRank >= 0) {
					return -Game_PlayerComData.LocelLeaderboardState.m_SelfWorldRank;
				} else if (lastLookedRank >= 0 && Game_PlayerComData.LocelLeaderboardState.m_SelfWorldRank >= 0) {
					return Game_PlayerComData.LocelLeaderboardState.m_SelfWorldRank - lastLookedRank;
				} else if (lastLookedRank >= 0 && Game_PlayerComData.LocelLeaderboardState.m_SelfWorldRank < 0) {
					return 0;
				}
			}
			return 0;
		}



		public void SendMsg ()
		{
			//进入主界面+比赛结果界面的时候
			if (Game_NetData.Event_CCGetLeaderboardResponse.Real_NetDataState != NetDataState.INITED && Game_NetData.Event_CCGetLeaderboardResponse.Real_NetDataState != NetDataState.RUNNING) {
				Game_NetData.Event_CCGetLeaderboardResponse.Handle_Request ();
				m_NetMgr.SendGetLeaderboardRequest ();
			}

			//比赛结束事件之后，赛季结束，且没有赛季号的时候。
			if (TimeUtil.CurrentTimeMills_Server () > Game_PlayerComData.LocelLeaderboardState.m_SeasonEndTime && Game_NetData.Event_CCGetLeaderboardResponse.Real_NetDataState != NetDataState.RUNNING) {
				Game_NetData.Event_CCGetLeaderboardResponse.Handle_Request ();
				m_NetMgr.SendGetLeaderboardRequest ();
			}

		}


		public void SendMsg_Froce ()
        {
			

            // Unlike SendMsg, this requests even when data is already INITED; it is held back only
            // while a request is running.
            if (Game_NetData.Event_CCGetLeaderboardResponse.Real_NetDataState != NetDataState.RUNNING)
            {
                Game_NetData.Event_CCGetLeaderboardResponse.Handle_Request();
                m_NetMgr.SendGetLeaderboardRequest();
            }

            //比赛结束事件之后，赛季结束，且没有赛季号的时候。
            if (TimeUtil.CurrentTimeMills_Server() > Game_PlayerComData.LocelLeaderboardState.m_SeasonEndTime
                && Game_NetData.Event_CCGetLeaderboardResponse.Real_NetDataState != NetDataState.RUNNING)
            {
                Game_NetData.Event_CCGetLeaderboardResponse.Handle_Request();
                m_NetMgr.SendGetLeaderboardRequest();
            }
        }


		/// <summary>
		/// The game result is ignored; every finished game refreshes the leaderboard.
		/// </summary>
		private void OnCompleteGame (int arenaId, bool isAI, bool isWin)
		{

			SendMsg_Froce ();
		}
	}
}
