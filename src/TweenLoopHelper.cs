/*
 * Replays every UITweener on this object from the start, once per cycle of the longest tween's
 * duration plus m_IntervalTime. It uses unscaled time, so changing Time.timeScale does not affect
 * it.
 */
using UnityEngine;

public class TweenLoopHelper : MonoBehaviour {
	
	private bool tweenEnable = true;
	public bool TweenEnable
	{
		get
		{
			return tweenEnable;
		}
		set
		{
			tweenEnable = value;
			// Enabling restarts the wait from zero, so the first replay comes a full cycle later.
			// Disabling rewinds and disables every tween.
			if(tweenEnable)
			{
				m_Time = 0;
			}
			else if (m_Tweens != null)
			{ 
				for (int index = 0, cnt = m_Tweens.Length; index < cnt; ++index)
				{
					m_Tweens[index].ResetToBeginning();
					m_Tweens[index].enabled = false;
				}
			}
		}
	}

	private float m_Duration;		// 花费时间
	private UITweener[] m_Tweens;

	private float m_Time;
	public float m_IntervalTime = 3f;	// 间隔时间

	void Start () { 
		m_Tweens = gameObject.GetComponents<UITweener>();
		
		for (int index = 0, cnt = m_Tweens.Length; index < cnt; ++index)
		{
			if(m_Duration < m_Tweens[index].duration)
			{
				m_Duration = m_Tweens[index].duration;
			}
		}
		
		// Starting the timer past the threshold makes the first Update play at once; duration 1
		// and interval 3 then repeat every 4 seconds.
		if(TweenEnable)
			m_Time = m_IntervalTime + m_Duration + 1f;
		else if (m_Tweens != null)
		{ 
			for (int index = 0, cnt = m_Tweens.Length; index < cnt; ++index)
			{
				m_Tweens[index].ResetToBeginning();
				m_Tweens[index].enabled = false;
			}
		}
	}
	
    void Update () {
			if(TweenEnable)
			{
				m_Time += Time.unscaledDeltaTime;
				// 间隔时间后重复
				if ( m_Time >= (m_IntervalTime + m_Duration) )
				{
					for (int index = 0, cnt = m_Tweens.Length; index < cnt; ++index)
					{
						m_Tweens[index].ResetToBeginning();
						m_Tweens[index].PlayForward();
					}
					m_Time = 0f;
				}
			}
	}
}
