using Sniper.Util;

namespace Sniper.Mgr
{
		/// <summary>
		/// Persisted under prefsKey. Every setter saves immediately, so each change survives a
		/// restart.
		/// </summary>
		public class RateData :RWData
		{
				public RateData ()
				{
				}


				/// <summary>
				/// 用户在评分界面点击后设置完成状态
				/// </summary>
				public bool m_CompleteRateState;
				/// <summary>
				///  用户第一次弹出评分界面时进行赋值，
				/// </summary>
				public bool m_IsRateShowedState;
				/// <summary>
				/// 当战局胜利后该参数加1
				/// </summary>
				public int m_MatchWins;
				/// <summary>
				/// 评分界面弹出的时间
				/// </summary>
				public long m_RateShowedTime;
				/// <summary>
				/// 该参数会加1用于计算单日战局内容
				/// </summary>
				public int m_SingleDayMatchTimes;
				/// <summary>
				/// 当日最近一次战局的时间
				/// </summary>
				public long m_SingleDayTime;
				/// <summary>
				/// 跨天了，但实际上没超过24小时。
				/// </summary>
				public bool m_SingleDayNotReallyState = false;


				//保存使用的Key
				public static readonly string prefsKey = "RateData";

				/// <summary>
				/// 设置是否显示过评分对话框
				/// </summary>
				/// <param name="state">是否显示</param>
				public void SetIsRateShowedState (bool state = true)
				{
						m_IsRateShowedState = state;
						m_RateShowedTime = TimeUtil.CurrentTimeSeconds ();
						//保存
						SaveData ();
				}

				/// <summary>
				/// 增加玩家的胜场
				/// </summary>
				/// <param name="addTimes">Add times.</param>
				public void AddMatchWins (int addTimes = 1)
				{
						m_MatchWins += addTimes;
						SaveData ();
				}

				/// <summary>
				/// 检查是否跨天了。
				/// </summary>
				public void CheckSingleDayUpdate ()
				{
						// Times are stored in seconds and converted with Seconds2Tick before the
						// day comparison.
						if (TimeUtil.CheckNewDay (TimeUtil.CurrentTimeSeconds () * TimeUtil.Seconds2Tick, m_SingleDayTime * TimeUtil.Seconds2Tick)) {
								ResetSingleDayMatchTimes ();
						}
				}


				/// <summary>
				/// 玩家进行单天战局
				/// </summary>
				/// <param name="addTimes">Add times.</param>
				public void AddSingleDayMatchTimes (int addTimes = 1)
				{
						m_SingleDayMatchTimes++;
						// The time of the latest match is what CheckSingleDayUpdate and
						// IsSingleDay_Dif_RateShowed compare against.
						m_SingleDayTime = TimeUtil.CurrentTimeSeconds ();
						SaveData ();
				}

				/// <summary>
				/// 虽然当前天匹配数达到了阀值，但是因为是从0点到24点统计。所以可能不是自然24小时（终点不准）
				/// 所以，加个这个状态，当时间值为第二天，而且达到了阀值的时候，重置。
				/// </summary>
				public void SetSingleDayNotReallyState (bool state = true)
				{
						m_SingleDayNotReallyState = state;
						SaveData ();
				}

				/// <summary>
				/// 玩家当日战局的时间是否比玩家评分界面的时间要靠后（是否是新的一天去计算玩家是否可以评分）
				/// </summary>
				/// <returns><c>true</c>, if single ay_ dif_ rate showed was ised, <c>false</c> otherwise.</returns>
				public bool IsSingleDay_Dif_RateShowed ()
				{
						// True when the latest match falls on a different day from the last rate
						// popup.
						return TimeUtil.CheckNewDay (m_SingleDayTime * TimeUtil.Seconds2Tick, m_RateShowedTime * TimeUtil.Seconds2Tick);
				}

				/// <summary>
				/// 比赛当日场数重置
				/// </summary>
				public void ResetSingleDayMatchTimes ()
				{
						m_SingleDayMatchTimes = 0;
						m_SingleDayTime = TimeUtil.CurrentTimeSeconds ();
						// A day reset also clears the not-really-a-day flag.
						m_SingleDayNotReallyState = false;
						SaveData ();
				}


				/// <summary>
				/// 用于设置评分界面的点击状态.
				/// 这是从评分界面跳转到应用市场评分成功or失败的操作.
				/// </summary>
				public void SetCompleteRateState (bool state = true)
				{
						m_CompleteRateState = state;
						SaveData ();
				}

				/// <summary>
				/// 重置数据
				/// </summary>
				public void ResetData ()
				{
						// Leaves m_CompleteRateState and the single-day counters unchanged.
						m_IsRateShowedState = false;
						m_MatchWins = 0;
						SaveData ();
				}

				private void SaveData ()
				{
						this.Save (prefsKey);
				}
		}
}
