/*
 * Decides when the rating popup may show, using RateData loaded at construction, with its day
 * counter reset if a new day began. Before the first showing, the last game must be a win and at
 * least 3 wins must have been counted during tutorial_category. Later showings need a win, at
 * least 10 games today, a different day from the last showing, and no m_SingleDayNotReallyState.
 * Once the rating is complete, the popup never shows.
 */
using Sniper.Tutorial;
using UnityEngine;

namespace Sniper.Mgr {
	/// <summary>
	/// 评分管理类
	/// </summary>
	public class RateMgr : BaseMgr<RateMgr> {
		/// <summary>
		/// 首日连续赢3次，才可以弹框。
		/// 首日，三次潜在参考点，m_IsRateShowedState，剩余的每天，
		/// 第十次比赛开始有参考点，而且还要超过首次弹窗花费时间。
		/// </summary>

		private const int Aim_SingleDayMatchTimes = 10;//单日场数
		private const int Aim_MatchWins = 3;// 首日

		/// <summary>
		/// Not persisted, so after a restart no popup qualifies until a game finishes in this
		/// session.
		/// </summary>
		bool recentMatchState = false;
		RateData m_RateData;

		public RateMgr () {
			m_RateData = RWData.Load<RateData> (RateData.prefsKey);
			m_RateData.CheckSingleDayUpdate ();

			BaseMgr<ArenaMgr>.Instance.RegisterOnCompleteGameListener (OnCompleteGame);
		}

		/// <summary>
		/// 设置完成评分状态
		/// </summary>
		public void SetCompleteRateState () {
			m_RateData.SetCompleteRateState ();
		}

		/// <summary>
		/// 评分完成后不管是否是成功跳转还是失败跳转，不弹窗。
		/// </summary>
		/// <returns><c>true</c>, if complete rate state was gotten, <c>false</c> otherwise.</returns>
		public bool GetCompleteRateState () {
			return m_RateData.m_CompleteRateState;
		}


		/// <summary>
		/// 虽然当前天匹配数达到了阀值，但是因为是从0点到24点统计。所以可能不是自然24小时（终点不准）
		/// 所以，加个这个状态，当时间值为第二天，而且达到了阀值的时候，重置。
		/// </summary>
		public void SetSingleDayNotReallyState () {
			m_RateData.SetSingleDayNotReallyState ();
		}

		public void SetIsRateShowedState () {
			m_RateData.SetIsRateShowedState ();
		}

		public bool CanRateShow () {
			if (m_RateData.m_CompleteRateState) {
				return false;
			}

			if (!m_RateData.m_IsRateShowedState) {
				if (recentMatchState && m_RateData.m_MatchWins >= Aim_MatchWins) {
					return true;
				}
			} else {
				if (recentMatchState && m_RateData.m_SingleDayMatchTimes >= Aim_SingleDayMatchTimes
				    && m_RateData.IsSingleDay_Dif_RateShowed ()
				    && !m_RateData.m_SingleDayNotReallyState) {
					return true;
				}
			}
			return false;
		}

		private void OnCompleteGame (int arenaId, bool isAI, bool isWin) {
			if (m_RateData.m_CompleteRateState) {
				return;
			}
			// Before the first showing, wins are counted only during tutorial_category;
			// afterwards, every game counts toward today's total.
			if (!m_RateData.m_IsRateShowedState) {
				// 新用户最近第一局游戏时，且为连胜
				if (TutorialInfoMgr.GetTutorialStep () == Tutorial.TutorialStep.tutorial_category) {
					recentMatchState = isWin;
					if (recentMatchState)
						m_RateData.AddMatchWins ();
				}
			} else {
				//已经弹过窗口。当日比赛则比赛次数加1
				recentMatchState = isWin;
				m_RateData.AddSingleDayMatchTimes ();
			}
		}

	}
}
