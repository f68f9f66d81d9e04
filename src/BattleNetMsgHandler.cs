/*
 * Turns server battle messages into calls on the game manager, the local camera controller and the
 * opponent controller during a networked shooting match. The constructor registers six callbacks
 * on the shared play-scene data: opponent aim, room status, game result, turn change, start play
 * and shoot result. Destroy must be called to unregister them. The handler also owns the round
 * countdown: timeRemain is set from the server's round end timestamp, lowered by UpdateTimer while
 * startTimer is set, and passed to the game manager when it reaches zero. Turn changes run as one
 * coroutine on the game manager, and a new one replaces any still pending.
 */
using UnityEngine;
using System.Collections;
using Sniper.ProtoBuf;
using Sniper;
using Sniper.Mgr;

public class BattleNetMsgHandler
{

	private NetMgr netWork = null;
	/// <summary>
	/// Fetched from the SniperNetWork singleton on first access and cached after that.
	/// </summary>
	public NetMgr m_NetMgr{
		get{
            if (netWork == null) {
                netWork = SniperNetWork.Instance.NetMgr;
			}
			return netWork;
		}
	}

	private CameraCtl m_oPlayerCtl;
	private OppoPlayerCtl m_oOpponCtl;
	private GameStateMgr _oGameStateMgr;
	private PlaySceneData _oPlaySceneData;
	private GameMgr m_oGameMgr;
    /// <summary>
    /// Makes PopEndUIAhead's shutdown run only once for this handler; DealyDealChangeTurn also
    /// checks it to drop late turn changes.
    /// </summary>
    private bool _bPopEndUIInPVPMode = false;
    public bool m_bWaittingChangeTurnRes = false;
    /// <summary>
    /// Set from outside after a reconnect; the next room status then takes the reconnect path and
    /// clears the waiting flags.
    /// </summary>
    public bool m_bCheckRoomStateAfterReconnect = false;
    bool m_bWaittingServerCheckRes = false;
    private Coroutine m_oChangeTurnCoroutine = null;

    /// <summary>
    /// Setting this to false also calls RequestTimeOut on the wait UI; setting it to true changes
    /// only the flag.
    /// </summary>
    public bool IsWaitingServerCheckRes{
        get {
            return m_bWaittingServerCheckRes;
        }

        set {
            m_bWaittingServerCheckRes = value;
            if( !m_bWaittingServerCheckRes ) {
                UIBattleSceneWaitResponse.Instance.RequestTimeOut();
            }
        }
    }

    /// <summary>
    /// Elapsed round time in milliseconds, e.g. totalTime 50 and timeRemain 12.5 give 37500.
    /// </summary>
    public int TimeDuration{
        get{
            return (int)((totalTime - timeRemain) * 1000);
        }
    }
	/// <summary>
	/// Stores the collaborators before Init and ResetPlaySceneData, because the registered
	/// callbacks use them as soon as data arrives.
	/// </summary>
	public BattleNetMsgHandler(GameMgr oPlayMgr,CameraCtl oCameraCtl,OppoPlayerCtl oppoCtl)
	{
		m_oGameMgr = oPlayMgr;
		m_oPlayerCtl = oCameraCtl;
		m_oOpponCtl = oppoCtl;
		_oGameStateMgr = GameData.Instance().GameStateManager;
		_oPlaySceneData = GameData.Instance().playSceneData;
		Init();
		ResetPlaySceneData();
	}
	
	private void Init()
	{
        _bPopEndUIInPVPMode = false;
        m_bWaittingChangeTurnRes = false;
        m_bWaittingServerCheckRes = false;
        m_bCheckRoomStateAfterReconnect = false;
	}
	
	private void ResetPlaySceneData()
	{
		_oPlaySceneData.RegisterPlayerDirListner(new PlaySceneData.OnGetPlayerDirDel(SetPlayerDir));
		_oPlaySceneData.RegisterRoomStatusListener(new PlaySceneData.OnGetRoomStateDel(OnGetRoomState));
		_oPlaySceneData.RegisterGameResultListener(new PlaySceneData.OnGetGameResultDel(OnGetGameResult));
		_oPlaySceneData.RegisterOnGetChangeTurnListner(new PlaySceneData.OnGetChangeTurnDel(OnGetChangeTurn));
		_oPlaySceneData.RegisterOnGetStartPlayListener(new PlaySceneData.OnGetStartPlayDel(OnGetStartPlay));
		_oPlaySceneData.RegisterOnGetShootResponseListener(new PlaySceneData.OnGetShootResponseDel(OnGetShootResponse));
		
		// Both rematch states start at none, so a new match has no rematch request left over from
		// the last one.
		_oGameStateMgr.CurRematchState = State.RematchState.RematchNone;
		_oGameStateMgr.OppoRematchState = State.RematchState.RematchNone;
	}
	
	public void Destroy()
	{
		// Mirrors each registration in ResetPlaySceneData; add or remove listeners in both places
		// together.
		_oPlaySceneData.UnRegisterPlayerDirListner(new PlaySceneData.OnGetPlayerDirDel(SetPlayerDir));
		_oPlaySceneData.UnRegisterRoomStatusListener(new PlaySceneData.OnGetRoomStateDel(OnGetRoomState));
		_oPlaySceneData.UnRegisterGameResultListener(new PlaySceneData.OnGetGameResultDel(OnGetGameResult));
		_oPlaySceneData.UnRegisterOnGetChangeTurnListner(new PlaySceneData.OnGetChangeTurnDel(OnGetChangeTurn));
		_oPlaySceneData.UnRegisterOnGetStartPlayListener(new PlaySceneData.OnGetStartPlayDel(OnGetStartPlay));
		_oPlaySceneData.UnRegisterOnGetShootResponseListener(new PlaySceneData.OnGetShootResponseDel(OnGetShootResponse));
	}
	
	public void SetPlayerDir(Vector3 dir ,int shootNum)
	{
        // The opponent controller may be null, and aim updates are dropped in that case.
        if( m_oOpponCtl != null ) {
		    m_oOpponCtl.SetPlayerDir(dir ,shootNum);
        }
	}

    /// <summary>
    /// Freezes the match once: it stops both controllers, target movement and the round timer,
    /// applies the stored room status as a reconnect-style update, and sets the over state. Later
    /// calls only log.
    /// </summary>
    public void PopEndUIAhead()
    {
        if(!_bPopEndUIInPVPMode) {
            _bPopEndUIInPVPMode = true;
            m_oOpponCtl.StopCtl();
            m_oPlayerCtl.StopCtl();
            m_oGameMgr.TargetMgr.StopAllTargetsMov();
            Debug.Log("pop end ui");
            m_oGameMgr.StopRoundTimer();
            m_oGameMgr.UpdateVal(_oPlaySceneData.RoomStatus,true);
            GameData.Instance().g_euGameState = EuCameraState.eu_over_state;
        } else{
                Debug.Log("have pop end UI");
        }
    }


	/// <summary>
	/// The response Id picks the side. A P1 match goes to the local controller and clears the
	/// waiting flag, which also calls RequestTimeOut on the wait UI. A P2 match goes to the
	/// opponent controller. The arena score is reported only when an ArenaMgr instance exists, and
	/// any other Id is only logged.
	/// </summary>
	void OnGetShootResponse(CCShootResultResponse response) {
        
		if(response.Id == GameData.Instance().playSceneData.RoomStatus.P1Data.BaseData.Id) {
            Debug.LogError("do player " + response.ShootInfo.RingNumber + "  "+response.PreShootScoreSum + "  " + Time.realtimeSinceStartup );
            IsWaitingServerCheckRes = false;
			m_oPlayerCtl.OnGetShootResponse(response);
            if( BaseMgr<ArenaMgr>.Instance != null ) {
                BaseMgr<ArenaMgr>.Instance.OnSingleScore( true,response.ShootNum,response.ShootInfo.RingNumber );
            }

		} else if (response.Id == GameData.Instance().playSceneData.RoomStatus.P2Data.BaseData.Id) {
            Debug.LogError("do opponent  " + response.ShootInfo.RingNumber+ "  " + Time.realtimeSinceStartup );
            if( m_oOpponCtl != null ) {
                m_oOpponCtl.SetShootInfo(response);
            }
            if( BaseMgr<ArenaMgr>.Instance != null ) {
                BaseMgr<ArenaMgr>.Instance.OnSingleScore( false,response.ShootNum,response.ShootInfo.RingNumber );
            }
        } else {
            Debug.LogError("round cnt " + GameData.Instance().playSceneData.RoomStatus.P1Data.RoundCnt +
                "  invalid roundnum  " + response.RoundNum );
        }
    }

    /// <summary>
    /// Acts only when a reconnect check is pending; it clears every wait flag and hides the wait
    /// UI.
    /// </summary>
    void ResetReconnect()
    {
        if( m_bCheckRoomStateAfterReconnect ) {
            m_bCheckRoomStateAfterReconnect = false;
            IsWaitingServerCheckRes = false;
            UIBattleSceneWaitResponse.Instance.HideWait();
            m_bWaittingChangeTurnRes = false;
        }
    }

	void OnGetRoomState(CCRoomStatus roomStatus)
	{
        // Read before ResetReconnect clears it, because the flag later decides whether UpdateVal
        // treats this status as a reconnect and whether control restarts.
        bool bReconnectFlag = m_bCheckRoomStateAfterReconnect;
        ResetReconnect();
        // Checks the stored room state, not the incoming status, before ending the match and
        // requesting the result.
        if (_oPlaySceneData.CurRoomState == State.RoomState.RunningOver )
        {
            PopEndUIAhead();
            m_NetMgr.SendGameResultRequest();
            return;
        }

		Debug.Log(" OnGetRoomState " + _oPlaySceneData.CurRoomState + " p1roundCnt " + roomStatus.P1Data.RoundCnt +
            " p1shootNum " + roomStatus.P1Data.ScoreListCount + "  p2roundcnt " + roomStatus.P2Data.RoundCnt + "  p2shootnum  " + roomStatus.P2Data.ScoreListCount);
        // While the start UI is still showing, a room status counts as the start signal.
        if( GameData.Instance().g_euGameState == EuCameraState.eu_start_ui) {
            OnGetStartPlay();
        }
        else if ( _oGameStateMgr.GameMode == State.GameMode.Arena ) {
	        // In arena mode the status either refreshes the round being simulated or triggers a
	        // turn change. On the local side, a status for the round being simulated updates the
	        // data and anything else falls through to a turn change. On the opponent's side, a
	        // status for another round is ignored entirely.
	        bool bUpdateData = false;
            bool bSelf = m_oGameMgr.IsSelf();
	        if (bSelf)
	        {
		        if (m_oPlayerCtl.IsPlayerTurn && !m_oPlayerCtl.CurSimulateResult.IsChangeTurn(roomStatus.P1Data.RoundCnt)) {
			        if(m_oPlayerCtl.CurSimulateResult.IsSimulatingCurRound(roomStatus.P1Data.RoundCnt)) {
				        Debug.Log("p1 turn, update data");
				        bUpdateData = true;
			        } else {
                        Debug.Log("my turn, change turn");
			        }
		        }
	        } else {
		        if ( !m_oPlayerCtl.IsPlayerTurn && !m_oOpponCtl.CurSimulateResult.IsChangeTurn(roomStatus.P2Data.RoundCnt))
		        {
			        if (m_oOpponCtl.CurSimulateResult.IsSimulatingCurRound(roomStatus.P2Data.RoundCnt))
			        {
				        Debug.Log("p2 turn, update data");
				        bUpdateData = true;
		        	} else {
				        Debug.Log("oppo turn, not deal");
				        return;
			        }
		        }
	        }
	        
	        if (bUpdateData)
	        {
		        IsWaitingServerCheckRes = false;
                m_bWaittingChangeTurnRes = false;
	            timeRemain = GetRemainTime(roomStatus);
                m_oGameMgr.UpdateVal(roomStatus, bReconnectFlag);
                // After a reconnect, activates whichever side has the turn.
                if(bReconnectFlag) {
                    m_oGameMgr.SetPlayerActive(bSelf);
                }                
	        }
            else
            {
                // A null response tells OnGetChangeTurn to use the stored room status.
                OnGetChangeTurn(null);
            }
        }
        else
        {
            timeRemain = GetRemainTime(roomStatus);
            // The timer restarts only when server time is left; at zero the round is already over.
            if(timeRemain > 0) {
                m_oGameMgr.StartRoundTimer();
            }
            m_oGameMgr.UpdateVal(roomStatus, bReconnectFlag);
            if(bReconnectFlag) {
                m_oPlayerCtl.StartCtl();
            }            
        }
	}

	/// <summary>
	/// Reads the stored room status. Over or closed rooms go straight to the end UI and the result
	/// request, and a preparing room waits. Otherwise play starts only from the start UI state, so
	/// repeated calls after the game has begun are ignored.
	/// </summary>
	public void OnGetStartPlay()
	{
		CCRoomStatus roomStatus = _oPlaySceneData.RoomStatus;
		Debug.Log("OnGetStartPlay " + _oGameStateMgr.CurRoomState);
		State.RoomState eSRoomState = ((State.RoomState)roomStatus.RunningState);
		if (eSRoomState == State.RoomState.RunningOver || eSRoomState == State.RoomState.RunningClose)
		{
			Debug.Log("enter scene and game over ");
			GameData.Instance().g_euGameState = EuCameraState.eu_over_state;
			PopEndUIAhead();
			m_NetMgr.SendGameResultRequest();
			return;
		}
        else if( eSRoomState == State.RoomState.RunningPrepare){
		    Debug.Log("room state is prepare");
		    return;
		}

		if (GameData.Instance().g_euGameState != EuCameraState.eu_start_ui)
        {
            Debug.Log("OnGetStartPlay--------" + GameData.Instance().g_euGameState);
            return;
        }
		
		m_oGameMgr.DisableWaitStartUI();
        m_oGameMgr.TargetMgr.StartAllTargetsMov();
       // Round length in seconds minus a 10 s margin, e.g. 70000 ms gives 60. It must be set
       // before GetRemainTime, which clamps to it.
       totalTime = roomStatus.RoundTotalTime / 1000f - 10f;
        timeRemain = GetRemainTime(roomStatus);

        m_oGameMgr.StartRoundTimer();

        // Timing mode runs both controllers at once; other modes activate only the side whose turn
        // it is.
        if(_oGameStateMgr.GameMode == State.GameMode.Timing ) {
		    m_oOpponCtl.StartCtl();
		    m_oPlayerCtl.StartCtl();
        }
        else{
            m_oGameMgr.SetPlayerActive(m_oGameMgr.IsSelf() );

        }
        m_oGameMgr.UpdateTurnWindData(roomStatus);
		
		GameData.Instance().g_euGameState = EuCameraState.eu_gaming_state;
        
	}
    
	/// <summary>
	/// Clears the wait first, then stops if the end UI was already shown or the room is over.
	/// </summary>
	System.Collections.IEnumerator DealyDealChangeTurn(CCRoomStatus roomStatus)
	{
        m_bWaittingChangeTurnRes = false;
        UIBattleSceneWaitResponse.Instance.HideWait();
        if(_bPopEndUIInPVPMode) {
            Debug.Log("stop change turn becase have poped end ui");
            yield break;
        }
        if (roomStatus.RunningState == (int)State.RoomState.RunningOver)
        {
            PopEndUIAhead();
            Debug.Log("room state is running over");
            yield break;
        }

		totalTime = roomStatus.RoundTotalTime / 1000f - 10f;
        bool bSelf = m_oGameMgr.IsSelf();
        timeRemain = GetRemainTime( roomStatus );
        // In arena or extra games, target repositioning returns an animation length. While it
        // plays the state is UI animation, and in arena the red X shows for the side whose turn it
        // is.
        if (_oGameStateMgr.GameMode == State.GameMode.Arena || roomStatus.ExtraGameCnt > 0) {
	        float waittingTime = m_oGameMgr.TargetMgr.UpdatePvpModeTargetPos(true);
	        if (waittingTime > 0)
	        {
		        GameData.Instance().g_euGameState = EuCameraState.eu_playing_ui_anim;
                if (_oGameStateMgr.GameMode == State.GameMode.Arena)
                {
                    m_oGameMgr.TargetMgr.ChangeRedXState(bSelf);
                }
                
		        yield return new WaitForSeconds(waittingTime);
	        }
        }
        // The status is applied only after any animation wait, so the new round starts on the
        // moved targets.
        m_oGameMgr.UpdateVal(roomStatus,false);
        m_oGameMgr.StartRoundTimer();
        GameData.Instance().g_euGameState = EuCameraState.eu_gaming_state;
        // Arena activates the side whose turn it is; other modes restart local control with the
        // sight camera.
        if (_oGameStateMgr.GameMode == State.GameMode.Arena)
        {
            m_oGameMgr.SetPlayerActive(bSelf);
        }
        else
        {
            m_oPlayerCtl.StartCtl();
            m_oGameMgr.EnableSightCamera(true);
            Debug.Log("change turn response");
        }
    
	}

	void OnGetChangeTurn(CCChangeTurnResponse response)
	{
        CCRoomStatus roomStatus;
        if(response == null ) {
            roomStatus = _oPlaySceneData.RoomStatus;
        }
        else{
            roomStatus = response.RoomStatus;
        }
        // Stopping the previous coroutine keeps a slow target animation from an older message from
        // applying an outdated status after a newer one.
        if (m_oChangeTurnCoroutine != null) {
            m_oGameMgr.StopCoroutine(m_oChangeTurnCoroutine);
        }
        m_oChangeTurnCoroutine = m_oGameMgr.StartCoroutine(DealyDealChangeTurn(roomStatus));
    }

	void OnGetGameResult(CCGameResultStatus status)
	{
        UIBattleSceneWaitResponse.Instance.HideWait();
		Debug.LogError("recv OnGetGameResult " + status.Reason + "  " + status.AuthorId + "  " + Time.realtimeSinceStartup );
        PopEndUIAhead();
        m_oGameMgr.DisableWaitStartUI();
        Debug.LogError("NextBoxQuaGe1WinTimes " + status.NextBoxQuaGe1WinTimes );
        // Reason 5 returns to the main scene instead of showing the finish UI; both paths then set
        // the display-end state.
        if( status.Reason == 5 ) {
            Debug.LogError("room crash and leave scene");
            UILoadingLogic.LoadToMainScene();
        }
        else {
            m_oGameMgr.UIPlayGameCtl.OnGameFinish ();
        }

        GameData.Instance().g_euGameState = EuCameraState.eu_display_end_ui;
    }

    public bool startTimer = false;
    /// <summary>
    /// Both values are in seconds; totalTime stays at 60 until a start or turn change sets it from
    /// the server.
    /// </summary>
    public float timeRemain = 0.0f;

    public float totalTime = 60.0f;
    public void StartRoundTimer()
	{
		startTimer = true;
        if ( m_oGameMgr.UIPlayGameCtl != null) {
            m_oGameMgr.UIPlayGameCtl.StartRoundTimer();
        }
	}

	public void StopRoundTimer()
	{
        startTimer = false;
        if (m_oGameMgr.UIPlayGameCtl != null) {
            m_oGameMgr.UIPlayGameCtl.StopRoundTimer();
        }
    }
	/// <summary>
	/// Must be called every frame by the owner and uses RealTime.deltaTime. On reaching zero it
	/// clamps to 0, stops the timer and calls TimerOverDeal. The slider still gets the 0 value that
	/// frame.
	/// </summary>
	public void UpdateTimer()
	{
		if (startTimer)
		{
			timeRemain -= RealTime.deltaTime;
			if(timeRemain < 0) {
                timeRemain = 0;
                Debug.Log("stop timer");
				StopRoundTimer ();
				m_oGameMgr.TimerOverDeal ();
			}

			m_oGameMgr.UpdateUIGameSlider (timeRemain, totalTime);
		}
	}
	
	public void SyncNetData()
	{
		//同步服务器信息
		if (_oGameStateMgr.CurRecoverState == State.RecoverState.Recovering)
		{
			// The recovery coroutine runs after the frame ends, so the scene info below is sent
			// first.
			m_oGameMgr.StartCoroutine(RecoverSceneAfterInit());
		}
		
		m_oGameMgr.SendSceneInfoData();
		
		if (_oGameStateMgr.GameMode == State.GameMode.Arena)
		{
			// Arena enables the sight camera only when Turn is 0, which the recovery code treats
			// as P1's turn.
			m_oGameMgr.EnableSightCamera(_oPlaySceneData.RoomStatus.Turn == 0);
			return;
		}
		
		if (_oGameStateMgr.GameMode == State.GameMode.Timing)
		{
			m_oGameMgr.EnableSightCamera(true);
		}
	}
	
	/// <summary>
	/// Milliseconds until the server's round end, minus the same 10 s margin and clamped to [0,
	/// totalTime]. For example, 25000 ms left gives 15, 8000 gives 0, and 90000 with totalTime 60
	/// gives 60.
	/// </summary>
	private float GetRemainTime(CCRoomStatus roomStatus)
	{
		long timeNow = TimeUtil.CurrentTimeMills_Server();
        long deltaMillis = roomStatus.RoundEndTimestamp - timeNow;
		return Mathf.Clamp(deltaMillis / 1000f - 10f, 0f, totalTime);
	}

    /// <summary>
    /// Waits for the end of the frame so scene setup is finished, then restores targets and reruns
    /// start play.
    /// </summary>
    IEnumerator RecoverSceneAfterInit()
    {
        yield return new WaitForEndOfFrame();
        m_oGameMgr.TargetMgr.Recover();
        OnGetStartPlay();
        CCRoomStatus roomStatus = _oPlaySceneData.RoomStatus;
        State.RoomState euRoomState = ((State.RoomState)roomStatus.RunningState);
        if(euRoomState == State.RoomState.RunningPlaying || euRoomState == State.RoomState.RunningWaitPlayerReady )
        {
			UIMgr.Instance.UpdateUI();
            if (_oGameStateMgr.GameMode == State.GameMode.Arena )
			{
				// If the side whose turn it is already has one score per round, the shots were
				// sent but no turn change followed. A change turn is sent again: TimeOver on P1's
				// turn, Normal on P2's.
				if ( roomStatus.Turn == 0 )
				{
                    //p1 turn
					if (roomStatus.P1Data.ScoreListList.Count == roomStatus.P1Data.RoundCnt) {
						Debug.Log("发送完shootInfo,但没有发送changeturn消息下线，退出再次进入时，补发change_turn消息");
                        m_oGameMgr.SendChangeTurnRequest(State.ChangeTurnReason.TimeOver);
					}
				}
				else
				{
					if(roomStatus.P2Data.ScoreListList.Count == roomStatus.P2Data.RoundCnt) {
						Debug.Log("再次进入，此时是对手回合，如果对手已经射击完了，就直接发送模拟完成消息");
                        m_oGameMgr.SendChangeTurnRequest(State.ChangeTurnReason.Normal);
					}
				}
			}
        }
    }
}
