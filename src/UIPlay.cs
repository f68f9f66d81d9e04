/*
 * Base class for in-game HUD panels. It declares virtual hooks for round flow, shooting, scoring,
 * wind, timers and the aim-target state. Most hooks are empty, so a subclass overrides only those
 * it needs. The default behaviour is limited to vibration on shot and on aim start, logging in two
 * hooks, and a cancel handler that runs the OnCancelShoot hook and then cancels the main camera's
 * aim.
 */
using UnityEngine;
using Sniper.FileType.ConfigItem;
using Sniper.FileType.UserItem;

public class UIPlay : PanelBase 
{
    /// <summary>
    /// Protected state for subclasses; this class never reads or writes these fields.
    /// </summary>
    protected bool m_IsStartAimShoot = false;
    protected bool m_IsActiveCtrl = true;
    protected bool m_IsActiveCtrlCancel = false;
    protected Sniper.Audio.Sound_Game soundGame = null;
    /// <summary>
    /// Same parameters and default mode as WindState.SetWindState, so an override can pass them
    /// straight through.
    /// </summary>
    public virtual void SetWindState(float wind, Vector2 windDir, WindState.RefreshTweenMode refreshTweenMode = WindState.RefreshTweenMode.NormalRefresh) { }
	
    public virtual void OnRoundTurn() { }
    public virtual void OnEnterShoot()  { }
    public virtual void OnRecallShoot() { }
    public virtual void OnFinishShoot() { }

    public virtual void OnShot()
    {
        VibratorCtrl.Instance.PlayVibrator(VibratorCtrl.VibratorMode.Degree_2);
    }

    public virtual void OnStartAimShoot()
    {
        // The same Degree_2 vibration as OnShot, with an extra 0.15f argument passed to
        // PlayVibrator.
        VibratorCtrl.Instance.PlayVibrator(VibratorCtrl.VibratorMode.Degree_2, 0.15f);
    }

    public virtual void OnCancelShoot() { }
    public virtual void OnShootScore(bool isMiss) { }
    /// <summary>
    /// Overload with the full score data; the optional delegate defaults to null.
    /// </summary>
    public virtual void OnShootScore(int curScore, float shootDis, int preTotalScore, int roundNum, bool isUser, System.Action ShootUIShowCompleteDelegate = null) { }
    public virtual void OnGameFinish() { }
	public virtual void UpdateSlider(float timeRemain, float totalTime) {}

    public virtual void OnClickScreenResponse(State.ScreenResponseType screenResponseType, Vector3 clickPosition) 
    {
        Debug.Log("ScreenResponseType + " + screenResponseType.ToString());
    }

    // 开始定时器
    public virtual void StartRoundTimer() { }
    // 停止定时器
    public virtual void StopRoundTimer()  { }
	// 更新炸靶状态
    public virtual void UpdateAimTargetStatus(bool isAimTarget) {}

    /// <summary>
    /// The OnCancelShoot hook runs before the camera aim is cancelled, so subclass UI reacts first.
    /// </summary>
    protected virtual void OnClickCancel(ButtonBase button)
    {
        Debug.Log("OnClickCancel");
        OnCancelShoot();

        GameMgr.Instance.MainCamCtl.CancelAim();
    }

    /// <summary>
    /// 更新比分(round)
    /// </summary>
    public virtual void OnRefreshScore(int p1Score, int p2Score) 
    {
        Debug.Log("OnRefreshScore " + p1Score + "  "  + p2Score);
    }

    /// <summary>
    /// 更新比分(P1 Timing)
    /// </summary>
    public virtual void OnRefreshP1Score(int p1Score) 
    {
        
    }

    /// <summary>
    /// 更新比分(P2 Timing)
    /// </summary>
    public virtual void OnRefreshP2Score(int p2Score) 
    {

    }
}
