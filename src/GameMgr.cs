/*
 * Runs one shooting match scene and acts as its singleton hub: Awake adds a camera controller that
 * fits the game mode, finds the scene's child objects, then sets up the players, targets and UI by
 * one of three paths (tutorial, single-player stage, or networked PVP). Later, the camera
 * controllers, opponent controller and network handler call back into it. It then routes
 * bullet-time endings, score refreshes, turn changes and timer expiry to the UI panel, the camera
 * controllers and the BattleNetMsgHandler. Mode and room data come from the GameData singleton's
 * GameStateManager and playSceneData, which are read throughout rather than copied. Awake must run
 * before any other member is used, and Instance becomes null again in OnDestroy.
 */
using UnityEngine;
using System;
using Sniper;
using Sniper.ProtoBuf;
using Sniper.Mgr;

/// <summary>
/// Game mgr. 用于管理游戏过程当中的主要事物,内部会有部分嵌套代码
/// </summary>
public class GameMgr : MonoBehaviour
{
    #region Ready or status init.
    //玩家位置

    /// <summary>
    // 进入 Round 和 Timing 模式的初始位置 Idx 为 0 的默认左侧, 为 1 默认右侧
    /// </summary>
    [HideInInspector]
    public EuPlayerPos g_euPlayerPos = EuPlayerPos.Left;
    /// <summary>
    /// play equipped. 装备管理器
    /// </summary>
    public PlayEquippedMgr playEquippedMgr;
    /// <summary>
    /// Player ani mgr. 玩家的动画管理器
    /// </summary>
    public PlayerAniMgr playerMgr;
    /// <summary>
    /// 对手动画管理器
    /// </summary>
    public PlayerAniMgr oppoPlayerMgr;
    /// <summary>
    /// 子弹飞行摄像机控制
    /// </summary>
    public BulletCamCtl bulletCamScript;
    /// <summary>
    /// 主场景摄像机控制
    /// </summary>
    CameraCtl mainCamCtl;
    
	// GameData mgr
	GameStateMgr _oGameStateMgr;
    /// <summary>
    /// Room status and PVP start data for the current match. IsSelf, SelfPosition, IsAI,
    /// InitPVPData and the score and turn methods all read it.
    /// </summary>
    PlaySceneData _oPlaySceneData;

    /// <summary>
    /// The T player dir. 玩家地平线的Transform
    /// </summary>
    private Transform tPlayerDir;
    /// <summary>
    /// The T dirlight scene. 主光源的位置
    /// </summary>
    private Transform tDirlightScene;
    //场景类型
    [HideInInspector]
    public SceneNameUtil.SceneType m_euSceneType;
    /// <summary>
    /// 场景,包括了全部的场景相关的操作.
    /// </summary>
    PlaySceneMgr playSceneMgr;
    #region Could access value
    /// <summary>
    /// Set in Awake and cleared in OnDestroy. Between scenes, Instance returns null.
    /// </summary>
    static GameMgr _oInstance;
    /// <summary>
    /// Gets the instance. 单例模式,通过这种形式进行访问GameMgr
    /// </summary>
    /// <value>The instance.</value>
    public static GameMgr Instance { get { return _oInstance; } }

    /// <summary>
    /// The player euler. 玩家初始欧拉角
    /// </summary>
    [HideInInspector]
    public Vector3 playerEuler;
    /// <summary>
    /// The oppon euler. 对手初始欧拉角
    /// </summary>
    [HideInInspector]
    public Vector3 opponEuler;
    public AnimationCurve _animCurve1;
    public AnimationCurve _animCurve2;
    /// <summary>
    /// 网络消息处理
    /// </summary>
    public BattleNetMsgHandler m_oBattleNetMsgHandler;
    /// <summary>
    /// Gets the m main cam ctl.//主摄像机控制
    /// </summary>
    /// <value>The m main cam ctl.</value>
    public CameraCtl MainCamCtl
    {
        get
        {
            return mainCamCtl;
        }
    }
    /// <summary>
    /// The net work. 连接游戏服务器
    /// </summary>
    NetMgr netWork;
    /// <summary>
    /// Fetched from SniperNetWork on first access and then cached. Later reads reuse the cached
    /// reference until it becomes null.
    /// </summary>
    public NetMgr m_NetMgr
    {
        get
        {
            if (netWork == null)
            {
                netWork = SniperNetWork.Instance.NetMgr;
            }
            return netWork;
        }
    }
    /// <summary>
    /// The ui play game ctl. 对局中的ui
    /// </summary>
    UIPlay uiPlayGame;
    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public UIPlay UIPlayGameCtl
    {
        get
        {
            // The panel is only searched for while no UIPlay is cached. If the panel is not open
            // yet, this returns null and searches again on the next access. Every caller below
            // checks for null before using it.
            if (null == uiPlayGame)
            {
                GameObject oUIPlayGameObj = null;
				if(_oGameStateMgr.GameMode==State.GameMode.Single)
				{
                    oUIPlayGameObj = UIMgr.Instance.GetPanelObj(UIMgr.UIPanelType.UISingleGame);
                    if (null != oUIPlayGameObj) { uiPlayGame = oUIPlayGameObj.GetComponent<UIPlay>(); }

                    // In single mode both panels are looked up. If the tutorial play panel exists,
                    // its UIPlay replaces the one found on the single-game panel, because this
                    // assignment runs second.
                    oUIPlayGameObj = UIMgr.Instance.GetPanelObj(UIMgr.UIPanelType.UITutorial_Play);
                    if (null != oUIPlayGameObj) { uiPlayGame = oUIPlayGameObj.GetComponent<UIPlay>(); }
				}
				else
				{
                    oUIPlayGameObj = UIMgr.Instance.GetPanelObj(UIMgr.UIPanelType.UIPlayGame);
                    if (null != oUIPlayGameObj) { uiPlayGame = oUIPlayGameObj.GetComponent<UIPlay>(); }
				}
            }

            return uiPlayGame;
        }
    }
    /// <summary>
    /// The oppo player ctl. 非主角动画管理器
    /// </summary>
    OppoPlayerCtl oppoPlayerCtl;
    public OppoPlayerCtl OppoCtl
    {
        get { return oppoPlayerCtl; }
        set { oppoPlayerCtl = value; }
    }
    /// <summary>
    /// The scene info. 场景信息
    /// </summary>
    SceneInfo sceneInfo;
    /// <summary>
    /// The o target mgr. 靶子管理器
    /// </summary>
    TargetsMgr oTargetMgr;
    public TargetsMgr TargetMgr
    {
        get
        {
            return oTargetMgr;
        }
    }
    /// <summary>
    /// play scene mgr. 场景管理器
    /// </summary>
    public PlaySceneMgr m_PlaySceneMgr
    {
        get { return playSceneMgr; }
    }
    /// <summary>
    /// Gets the m T player dir. 玩家所在的最上的空对象Transform
    /// </summary>
    /// <value>The m T player dir.</value>
    public Transform m_TPlayerDir
    {
        get
        {
            return tPlayerDir;
        }
    }
    /// <summary>
    /// Gets the m T dirlight scene.方向光Transform
    /// </summary>
    /// <value>The m T dirlight scene.</value>
    public Transform m_TDirlightScene
    {
        get
        {
            return tDirlightScene;
        }
    }
    #endregion

	/// <summary>
	/// Single mode always counts as the local player's turn. Other modes compare the room's Turn
	/// value with RoundPlayer.Player (0).
	/// </summary>
	public bool IsSelf()
	{
		if(_oGameStateMgr.GameMode != State.GameMode.Single)
		{
			return _oPlaySceneData.RoomStatus.Turn == (int)RoundPlayer.Player;
		}
		
		return true;
	}

	public State.PlayerPosition SelfPosition
	{
		get
		{
			if(_oGameStateMgr.GameMode == State.GameMode.Single)
			{
				return State.PlayerPosition.Center;
			}
			
			// The raw P1 Position integer is cast straight to State.PlayerPosition. Single mode
			// skips the room data and returns Center.
			return (State.PlayerPosition)_oPlaySceneData.RoomStatus.P1Data.Position;
		}
	}

	public bool IsAI
	{
		get
		{
			// The opponent counts as AI only when the P2 base data id is exactly the string "-1".
			return _oPlaySceneData.RoomStatus.P2Data.BaseData.Id == "-1";
		}
	}

    /// <summary>
    /// The numeric values match the index into sceneInfo.playerPos and playerEulerAngle.
    /// InitPVPData maps position 0 to Left and any other index to Right.
    /// </summary>
    public enum EuPlayerPos
    {
        Left = 0,
        Right = 1,
    }

    /// <summary>
    /// The values are compared against RoomStatus.Turn in IsSelf, so they must stay in step with
    /// the turn numbers the room data carries.
    /// </summary>
    public enum RoundPlayer
    {
        no_exist = -1,
        Player = 0,
        OppoPlayer = 1,
    }
    /// <summary>
    /// Awake this instance. 要执行的第一个方法.
    /// </summary>
    void Awake()
    {
        // Must be set first, because InitPVPData calls Instance.ReadyToPlay later in this same
        // method.
        _oInstance = this;
        // Every mode starts in the ready state. Reconnect relies on this state to decide whether
        // to resend the ready message.
        GameData.Instance().g_euGameState = EuCameraState.eu_ready_state;
		_oGameStateMgr = GameData.Instance().GameStateManager;
        _oPlaySceneData = GameData.Instance().playSceneData;

        playEquippedMgr = new PlayEquippedMgr(this);
        playSceneMgr = new PlaySceneMgr(this);
        
        Transform mainCameraTrans = null;

        // The camera controller, the bullet-effect camera and the mode-specific init all depend on
        // this child being found.
        mainCameraTrans = this.transform.Find("MainCamera");

        //add the main camera  script
        mainCamCtl = AddCameraScript(mainCameraTrans);

        // mainCamCtl is already set by AddCameraScript above. That call needed _oGameStateMgr,
        // which is why the GameData fields are assigned before it.
        bulletCamScript = mainCameraTrans.Find("BulletEffectCam").GetComponent<BulletCamCtl>();

        oTargetMgr = this.transform.Find("Targets").GetComponent<TargetsMgr>();

        // If the targets or the SceneInfo are missing, Awake returns early. Player placement, mode
        // init and the network handler are then never set up.
        if (null == oTargetMgr)
        {
            Debug.LogError("TargetsMgr is null ");
            return;
        }
        sceneInfo = FindObjectOfType<SceneInfo>();
        if (null == sceneInfo)
        {
            Debug.LogError("SceneInfo is null ");
            return;
        }

        // The player direction root is reset to the origin and given the first spawn rotation.
        // UpdateTurnWindData uses it later to turn wind into player-relative directions.
        tPlayerDir = this.transform.Find("PlayerDir");
        tPlayerDir.position = Vector3.zero;
        tPlayerDir.eulerAngles = sceneInfo.playerEulerAngle[0];

        tDirlightScene = this.transform.Find("Directional light");
        if (null != tDirlightScene)
        {
            tDirlightScene.position = sceneInfo.dirlightPos;
            tDirlightScene.eulerAngles = sceneInfo.dirlightEulerAngle;
            tDirlightScene.GetComponent<Light>().intensity = (sceneInfo.dirlightIntensity);
        }
		// The tutorial path is chosen only when the stored tutorial step is the shooting step. Any
		// other step in single mode loads the current stage instead.
		if(_oGameStateMgr.GameMode == State.GameMode.Single)
		{
			Sniper.Tutorial.TutorialStep tutorialStep = Sniper.Tutorial.TutorialInfoMgr.GetTutorialStep();
			if(tutorialStep == Sniper.Tutorial.TutorialStep.tutorial_shoot)
			{
				InitTutorialData();
			}
			else
			{
				InitSingleData();
			}
		}
		else
		{
			//设施初始化显示
			InitPVPData();
			//相关需要用到的端王消息的实例
			m_oBattleNetMsgHandler = new BattleNetMsgHandler(this, mainCamCtl, oppoPlayerCtl);
		}
		// Runs last, because m_euSceneType is only assigned inside the mode-specific init above.
		m_PlaySceneMgr.CreateSceneSpecialEffect(m_euSceneType, MainCamCtl.transform);
    }

    void Start()
    {
		// Uses the same tutorial test as Awake. Wind and the player's sight camera are set up here
		// only for a normal single stage. PVP instead syncs through the handler created in Awake.
		if(_oGameStateMgr.GameMode == State.GameMode.Single)
		{
			if(Sniper.Tutorial.TutorialInfoMgr.GetTutorialStep() != Sniper.Tutorial.TutorialStep.tutorial_shoot)
			{
				//初始化单机风力
				playSceneMgr.InitWindDataSingle();
				EnableSightCamera(true);
			}
		}
		else
		{
			//先check数据正常情况下 发送检测
			m_oBattleNetMsgHandler.SyncNetData();
		}
    }
    void Update()
    {
        #region FPS update test
        UpdateFps();
        #endregion
    }
    void LateUpdate()
    {
        // The handler exists only in PVP modes, so single play skips the per-frame timer update.
        if (m_oBattleNetMsgHandler != null)
        {
            m_oBattleNetMsgHandler.UpdateTimer();
        }
    }
    void OnDestroy()
    {
        // Disposes the equipment manager, then clears the rematch, recover and match states in the
        // shared GameStateManager, so the next match starts from none.
        playEquippedMgr.Dispose();
        playEquippedMgr = null;

        if (m_oBattleNetMsgHandler != null)
        {
            m_oBattleNetMsgHandler.Destroy();
        }

        if (_oGameStateMgr != null)
        {
            _oGameStateMgr.CurRematchState = State.RematchState.RematchNone;
            _oGameStateMgr.OppoRematchState = State.RematchState.RematchNone;
        }

        _oGameStateMgr.CurRecoverState = State.RecoverState.None;

        _oGameStateMgr.g_euMatchState = State.MatchState.MatchNone;
        // Clearing the singleton makes later Instance reads return null rather than a destroyed
        // object.
        _oInstance = null;
    }

    #endregion

    #region Test function
    public void OnEnterShoot()
    {
        if (null != UIPlayGameCtl)
        {
            UIPlayGameCtl.OnEnterShoot();
        }
    }
    /// <summary>
    /// Only single mode shows the board this way. PVP scores go through ShowShootResult and
    /// OnShootScore with round data.
    /// </summary>
    public void ShowScoreBoard(bool isMiss)
    {
		if(_oGameStateMgr.GameMode == State.GameMode.Single)
		{
			if (null != UIPlayGameCtl)
			{
				UIPlayGameCtl.OnShootScore(isMiss);
			}
		}
    }
    /// <summary>
    /// 显示射击的环数
    /// </summary>
    public void ShowShootResult(CCShootResultResponse res, bool isUser,Action ShootUIShowCompleteDelegate)
    {
        // A null response is ignored. Otherwise its ring number, distance, previous score sum and
        // round number are forwarded to OnShootScore.
        if (res == null)
        {
            return;
        }
        OnShootScore(res.ShootInfo.RingNumber, res.ShootInfo.ShootDis,
            res.PreShootScoreSum, res.RoundNum, isUser,ShootUIShowCompleteDelegate);
    }
    /// <summary>
    /// On shoot score. 重置面板的状况,设置射击的环数,射击的距离等信息
    /// </summary>
    /// <param name="curScore">Current score.</param>
    /// <param name="shootDis">Shoot dis.</param>
    /// <param name="preTotalScore">Pre total score.</param>
    /// <param name="isUser">If set to <c>true</c> is user.</param>
    public void OnShootScore(int curScore, float shootDis, int preTotalScore, int roundNum, bool isUser,Action ShootUIShowCompleteDelegate)
    {
        if (UIPlayGameCtl != null)
        {
            UIPlayGameCtl.OnShootScore(curScore, shootDis, preTotalScore, roundNum, isUser,ShootUIShowCompleteDelegate);
        }
    }

    /// <summary>
    /// Updates the ui game slider.设置倒计时
    /// </summary>
    public void UpdateUIGameSlider(float timeRemain, float totalTime)
    {
        if (null != UIPlayGameCtl)
        {
            UIPlayGameCtl.UpdateSlider(timeRemain, totalTime);
        }
    }
    public void UpdateTurnWindData(CCRoomStatus roomStatus)
    {
        // The server's 2D wind direction becomes a world vector with Z = 0. It is then expressed
        // in the local space of the player direction root and normalised, so the UI arrow and the
        // scene wind are relative to where the player faces.
        Vector3 oWind3 = new Vector3(roomStatus.WindDir.X, roomStatus.WindDir.Y, 0);
        Vector3 oTransDir = m_TPlayerDir.InverseTransformDirection(oWind3);
        oTransDir = NetHelper.FormatVector3(oTransDir);

        oTransDir = oTransDir.normalized;

        if (null != UIPlayGameCtl)
        {
            UIPlayGameCtl.OnRoundTurn();
            UIPlayGameCtl.SetWindState(roomStatus.Wind, oTransDir,WindState.RefreshTweenMode.NormalRefresh);
        }

        //更改UI风速风向
        m_PlaySceneMgr.m_WindDir = oTransDir;
        m_PlaySceneMgr.m_WindVal = roomStatus.Wind;
        // The camera controller gets the untransformed world vector, unlike the UI and
        // PlaySceneMgr, which get the local normalised direction.
        MainCamCtl.InitWindData(roomStatus.Wind, oWind3);
    }
    
    public void UpdateVal(CCRoomStatus roomStatus,bool isReconnect=false)
    {
        if (UIPlayGameCtl == null)
        {
            return;
        }
        bool isDataReady = false;
        int p1TotalScore, p2TotalScore;
        // The totals are capped at five rounds only when the mode is Round. See CalTotalScore.
        CalTotalScore(roomStatus,out p1TotalScore,out p2TotalScore,_oGameStateMgr.GameMode==State.GameMode.Round);

        // On reconnect both totals are shown at once. In Round mode they appear only after the
        // current shooter's simulation has finished. In other modes, the side whose simulation
        // finished is refreshed, and the player is checked before the opponent.
        if (isReconnect)
            UIPlayGameCtl.OnRefreshScore(p1TotalScore, p2TotalScore);
        else if (_oGameStateMgr.GameMode == State.GameMode.Round)
        {
            if (MainCamCtl.IsPlayerTurn)
            {
                isDataReady = MainCamCtl.CurSimulateResult.m_euSimulateStep == EuSimulateStep.eu_simulate_finish;
            }
            else
            {
                isDataReady = OppoCtl.CurSimulateResult.m_euSimulateStep == EuSimulateStep.eu_simulate_finish;
            }
            if (isDataReady)
                UIPlayGameCtl.OnRefreshScore(p1TotalScore, p2TotalScore);
        }
        else
        {
            if (MainCamCtl.CurSimulateResult.m_euSimulateStep == EuSimulateStep.eu_simulate_finish)
            {
                Debug.Log("refresh p1 Score");
                UIPlayGameCtl.OnRefreshP1Score(p1TotalScore);
            }
            else if (OppoCtl.CurSimulateResult.m_euSimulateStep == EuSimulateStep.eu_simulate_finish)
            {
                Debug.Log("refresh p2 Score");
                UIPlayGameCtl.OnRefreshP2Score(p2TotalScore);
            }
        }
    }
    public void OnShot()
    {
        if (null != UIPlayGameCtl)
        {
            UIPlayGameCtl.OnShot();
        }
    }
    /// <summary>
    /// 射击完成，通知miss
    /// </summary>
    public void PlayerShootEnd()
    {
        if (null != UIPlayGameCtl)
        {
            UIPlayGameCtl.OnFinishShoot();
        }
    }
    /// <summary>
    /// Both timer calls assume PVP mode, where m_oBattleNetMsgHandler was created.
    /// </summary>
    public void StartRoundTimer()
    {
        m_oBattleNetMsgHandler.StartRoundTimer();
    }
    public void StopRoundTimer()
    {
        m_oBattleNetMsgHandler.StopRoundTimer();
    }
    #endregion

    #region Init Data

    /// <summary>
    /// Opens the tutorial welcome and play panels. It then places the player at spawn index 0 and
    /// builds one target from the fixed tutorial values. It finishes in the gaming state with the
    /// camera controller started.
    /// </summary>
    private void InitTutorialData()
    {
        int idx = 0;
        
        UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UITutorial_Welcome, UIMgr.UIPanelMode.SubPanel_Cache);
        UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UITutorial_Play, UIMgr.UIPanelMode.Panel);


        playerEuler = sceneInfo.playerEulerAngle[idx];
        playEquippedMgr.InitPlayer(sceneInfo.playerPos[idx], playerEuler);
        // The scene type comes from the tutorial values, so the effect creation at the end of
        // Awake uses the tutorial scene.
        m_euSceneType = (SceneNameUtil.SceneType)Sniper.Tutorial.TutorialVar.m_Scene;
        oTargetMgr.InitTargets(Sniper.Tutorial.TutorialVar.m_Target, Sniper.Tutorial.TutorialVar.m_Carrier, Sniper.Tutorial.TutorialVar.m_Offset,
            Sniper.Tutorial.TutorialVar.m_InitDis, Sniper.Tutorial.TutorialVar.m_MovSpeed, Sniper.Tutorial.TutorialVar.m_MovDir,
            (SceneNameUtil.SceneType)Sniper.Tutorial.TutorialVar.m_Scene, 1
        );
        g_euPlayerPos = EuPlayerPos.Left;

        GameData.Instance().g_euGameState = EuCameraState.eu_gaming_state;
        MainCamCtl.StartCtl();
    }

    /// <summary>
    /// The stage is chosen by the current stage id. Its scene, target, carrier, offsets and
    /// movement come from the stage config entry.
    /// </summary>
    private void InitSingleData()
    {
        int idx = 0;

        UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UISingleGame, UIMgr.UIPanelMode.Panel);

        playerEuler = sceneInfo.playerEulerAngle[idx];
        playEquippedMgr.InitPlayer(sceneInfo.playerPos[idx], playerEuler);
        Sniper.FileType.ConfigItem.StageCfgItem stageItem = GameData.Instance().ConfigFileMgr.StageCfg[GameData.Instance().InteractData.CurrentStageId];
        m_euSceneType = (SceneNameUtil.SceneType)stageItem.m_Scene;
        // The stage speed is divided by 100. A configured 250 gives a move speed of 2.5, while the
        // tutorial values are passed unscaled.
        oTargetMgr.InitTargets(stageItem.m_Target, stageItem.m_Carrier, stageItem.m_Offset,
            stageItem.m_InitDis,stageItem.m_MovSpeed/100f,stageItem.m_MovDir, (SceneNameUtil.SceneType)stageItem.m_Scene,1
        );
        g_euPlayerPos = EuPlayerPos.Left;

        GameData.Instance().g_euGameState = EuCameraState.eu_gaming_state;
        MainCamCtl.StartCtl();
        // The offline manager is told about the stage only when it has an instance.
        if (BaseMgr<OfflineMgr>.Instance != null)
        {
            BaseMgr<OfflineMgr>.Instance.OnEnterOfflineGame(stageItem.m_Id);
        }
    }

    /// <summary>
    /// Sends ready, places both players on opposite spawn points, and applies server tuning values.
    /// It then builds the targets, gives control to whoever has the turn, and leaves the game in
    /// the start-UI state to wait for the start message.
    /// </summary>
    private void InitPVPData()
    {
        int idx = 0;
        //将ready消息发出去
		Instance.ReadyToPlay();

        //进入ready状态
        GameData.Instance().g_euGameState = EuCameraState.eu_ready_state;
		//time mode force cull layer flag=8192
        if (_oGameStateMgr.GameMode==State.GameMode.Timing)
        {
            // Shift binds tighter than OR, so the added bit is 8 << 10 = 8192. That is the bit for
            // layer 13 in the camera's culling mask.
            MainCamCtl.camera.cullingMask = MainCamCtl.camera.cullingMask | 8 << 10;
        }
        //获取起始点
        idx = _oPlaySceneData.RoomStatus.P1Data.Position;
        //设置玩家位置
        Vector3 playerPos = sceneInfo.playerPos[idx];
        // The spawn index is the room's P1 position. The opponent takes the other index, 1 - idx,
        // so for idx 0 the opponent uses spawn 1. The code assumes two spawn entries.
        playerEuler = sceneInfo.playerEulerAngle[idx];
        playEquippedMgr.InitPlayer(playerPos, playerEuler);
        opponEuler = sceneInfo.playerEulerAngle[1 - idx];
        playEquippedMgr.InitOppoPlayer(sceneInfo.playerPos[1 - idx], opponEuler);
        g_euPlayerPos = (idx == 0 ? EuPlayerPos.Left : EuPlayerPos.Right);
        UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIPlayGame, UIMgr.UIPanelMode.Panel);

		//如果有等待对手进入倒计时数据，则播放倒计时
		CCPVPStartData roomStartData = _oPlaySceneData.PVPStartData;
        Debug.LogError("---" + roomStartData.HasWaitStartTimeStamp + "  " + (State.RoomState)(_oPlaySceneData.RoomStatus.RunningState));
		// The waiting countdown is shown only when the start data carries a wait timestamp and the
		// room is already Started.
		if(roomStartData.HasWaitStartTimeStamp && _oPlaySceneData.RoomStatus.RunningState == (int)State.RoomState.Started)
		{
			// Milliseconds remaining until the server's wait timestamp. A timestamp already in the
			// past gives zero or less, and no countdown UI is created.
			long playTime = roomStartData.WaitStartTimeStamp - TimeUtil.CurrentTimeMills_Server();

            Debug.Log(playTime);
            if (playTime > 0)
            {
                GameObject playTimeObj = Instantiate(Resources.Load("BattleSceneUI/UIBattleSceneWaittingGameStart",
                typeof(GameObject))) as GameObject;
                // The countdown prefab is attached under the first UIRoot and reset to the origin,
                // with no rotation and unit scale, so it sits at the root's layout position.
                playTimeObj.transform.parent = UIRoot.list[0].transform;

                playTimeObj.transform.localPosition = Vector3.zero;
                playTimeObj.transform.localEulerAngles = Vector3.zero;
                playTimeObj.transform.localScale = Vector3.one;

                m_oWaittingGameStart = playTimeObj.GetComponent<UIBattleSceneWaittingGameStart>();
                m_oWaittingGameStart.SetContent("Waitting opponent enter remain ", roomStartData.WaitStartTimeStamp);
            }
		}
		// The three sight and FOV tuning values from the server are applied only when not
		// connected to the test server, and only when each field is present.
		if(!SniperNetWork.Instance.NetMgr.IsInTestServer())
		{
			if(roomStartData.HasExpandSightFovBuff)
			{
				Var.EXPAND_SIGHT_FOV_BUFF = roomStartData.ExpandSightFovBuff;
			}
			if(roomStartData.HasFovScaleSpeedFactor)
			{
				Var.FOV_SCALE_SPEED_FACTOR = roomStartData.FovScaleSpeedFactor;
			}
			if(roomStartData.HasSlideScreenSpeedFactor)
			{
				Var.SLIDE_SCREEN_SPEED_FACTOR = roomStartData.SlideScreenSpeedFactor;
			}
		}	

        // The server sends the AI send interval in milliseconds, so 500 becomes 0.5 seconds.
        Var.AI_SEND_DATA_INTERNAL = roomStartData.AiSendDataInternal / 1000f;
        //设置场景初始化
        Sniper.FileType.ConfigItem.ArenaCfgItem arenaItem = GameData.Instance().ConfigFileMgr.ArenaCfg[_oGameStateMgr.ArenaId];
        // The arena config, chosen by ArenaId, supplies the scene type, the target start offset
        // and the number of target rows.
        m_euSceneType = (SceneNameUtil.SceneType)arenaItem.m_SceneId;
      
        //设置任务
        float initDis = arenaItem.m_TargetInitOffset;
        int targetNum = arenaItem.m_TargetNum;
        // The raw InitPosOff from the server is converted per scene by Var.GetInitOffOfScene. That
        // converted value is also the distance compared with the gun range below.
        int initOff = Var.GetInitOffOfScene(m_euSceneType, roomStartData.InitPosOff);
        oTargetMgr.InitTargets(roomStartData.TargetId,roomStartData.CarrierId, initDis,
            initOff, roomStartData.MoveSpeed, roomStartData.MoveDir,
            m_euSceneType, targetNum);

        // Only the side whose turn it is keeps an active controller. The other side's controller
        // is stopped.
        if (IsSelf())
		{
			oppoPlayerCtl.StopCtl();
		}
		else
		{
	        MainCamCtl.StopCtl();
		}

        // The distance beyond the gun's valid range, floored at zero. An offset of 300 with a
        // valid distance of 250 gives 50, and a valid distance of 320 gives 0.
        float shootDis = Mathf.Clamp(initOff - playerMgr.GunScript.ValidShootDis, 0, float.MaxValue);

        OnEnterGame(_oPlaySceneData.RoomStatus.Wind, shootDis,
            roomStartData.InitPosOff, roomStartData.TargetId, roomStartData.CarrierId);

        //场景与开场UI就绪, 等待开始消息
        GameData.Instance().g_euGameState = EuCameraState.eu_start_ui;
    }

    /// <summary>
    /// 设置瞄准镜效果
    /// 默认为主角自己的瞄准镜由主角控制（倒计时结束后）
    /// 如果是观察对方，则使用对方的瞄准镜，且主角的瞄准镜关闭
    /// 并根据不同的游戏模式，关闭对方动态刷新瞄准镜的效果
    /// </summary>
    public void EnableSightCamera(bool isEnablelPlayerSightCamera)
    {
        // The player's sight camera and the opponent's are set to opposite states. The opponent
        // side is skipped when no opponent manager exists, as in single play.
        if (playerMgr.SightCamera != null && playerMgr.SightCamera.camera != null)
        {
            playerMgr.SightCamera.camera.enabled = isEnablelPlayerSightCamera;
        }

        if (oppoPlayerMgr != null && oppoPlayerMgr.SightCamera != null && oppoPlayerMgr.SightCamera.camera != null)
        {
            oppoPlayerMgr.SightCamera.camera.enabled = !isEnablelPlayerSightCamera;
        }

        playEquippedMgr.EnableSigntCamera(isEnablelPlayerSightCamera);
    }
    #endregion


    /// <summary>
    /// Sends the camera pose and target details for the scene to the server, using P1's spawn
    /// index.
    /// </summary>
    public void SendSceneInfoData()
    {
        //获取起始点
        int idx = _oPlaySceneData.RoomStatus.P1Data.Position;
        Vector3 mainCamPos;
        // With two target rows the camera uses the player's own spawn point. Otherwise it uses the
        // midpoint of the two spawn points. The rotation always comes from the player's own spawn.
        if (oTargetMgr.m_iTargetNumCount == 2)
        {
            //如果是双排桩选择自己的位置
            mainCamPos = sceneInfo.playerPos[idx];
        }
        else
        {
            //如果是单排桩选择中间位置
            mainCamPos = (sceneInfo.playerPos[0] + sceneInfo.playerPos[1]) / 2.0f;
        }
        Vector3 mainCamEuler = sceneInfo.playerEulerAngle[idx];

        // Only target info index 0 is sent as the carrier data.
        var szLayer = oTargetMgr.GetTargetLayerObject();
        var szCarrier = oTargetMgr.GetTargetInfo(0);
        m_NetMgr.SendSceneDataRequest(mainCamPos, mainCamEuler,
            Sniper.Var.GetSceneMaxVerticalDis(m_euSceneType), szLayer, szCarrier);
    }

    #region 玩家子弹时间结束逻辑

    /// <summary>
    /// 单机模式的相关逻辑
    /// </summary>
    void SingleModeBulletTimeEnd()
    {
        // In single play the player's bullet time always ends first. After that, the camera
        // controller stays stopped if the game is over, or restarts for the next shot.
        CallBulletTimeEnd(true);

        if (GameData.Instance().g_euGameState == EuCameraState.eu_over_state)
        {
            MainCamCtl.StopCtl();
        }
        else
        {
            //打开射击相关
            MainCamCtl.StartCtl();
        }
    }
    /// <summary>
    /// Calls the  BulletTimeEnd method,区分对方还是主角
    /// </summary>
    /// <param name="isUser">If set to <c>true</c> 是主角</param>
    void CallBulletTimeEnd(bool isUser)
    {
        if (isUser)
        {
            playerMgr.OnBulletTimeEnd();
        }
        else
        {
            oppoPlayerMgr.OnBulletTimeEnd();
        }
    }

    /// <summary>
    /// 子弹时间结束,主方法
    /// </summary>
    public void OnBulletTimeEnd(bool isUser)
    {
		// Single mode ignores isUser. PVP modes first end the relevant side's simulated move, then
		// decide between the wait screen and restarting Timing-mode control.
		if(_oGameStateMgr.GameMode == State.GameMode.Single)
		{
			SingleModeBulletTimeEnd();
		}
		else
		{
			if (isUser)//是主角自己
			{
	            // In Round mode EnableSightCamera gets isUser, which is true in this branch.
	            // Timing passes true directly, so the player's sight camera is on either way.
	            MainCamCtl.SetCameraPosFirstShoot();

				if(_oGameStateMgr.GameMode == State.GameMode.Round)
				{
					EnableSightCamera(isUser);
				}
				else
				{
					EnableSightCamera(true);
				}


				// The move is finished only from the eu_move_start step. Any other step is logged
				// and left alone.
				if (MainCamCtl.CurSimulateResult.m_euSimulateStep == EuSimulateStep.eu_move_start)
				{
					MainCamCtl.SimulateMoveFinish();
				}
				else
	            {
	                Debug.LogError("main " + MainCamCtl.CurSimulateResult.m_euSimulateStep);
	            }
			}
			else
			{
	            // In Round mode the opponent's gun layer and the third-person camera are set, and
	            // the opponent's sight camera is shown, before the opponent move is finished. In
	            // Timing mode only the move is finished.
	            if (OppoCtl.CurSimulateResult.m_euSimulateStep == EuSimulateStep.eu_move_start)
				{
					oppoPlayerMgr.OnBulletTimeEnd();

					if(_oGameStateMgr.GameMode == State.GameMode.Round)
					{
						//round 模式相机逻辑
						oppoPlayerCtl.playerMgr.GunScript.SetRecusivelyLayer(21);
						MainCamCtl.SetCameraPosThirdShoot();
						
						EnableSightCamera(isUser);
					}
					OppoCtl.SimulateMoveFinish();
				}
				else
	            {
	                Debug.LogError("opp " + OppoCtl.CurSimulateResult.m_euSimulateStep);
	            }
			}

			//如果不符合回退的条件，则打开眼睛，用于显示数据，并显示等待回合，或计时回合
			if (m_oBattleNetMsgHandler.IsWaitingServerCheckRes && GameData.Instance().g_euGameState == EuCameraState.eu_gaming_state)//主动发送区分status状态
			{
				// While a shot is waiting for the server check during play, the wait-response UI
				// is shown. The Timing restart below is then skipped.
				ShowWaitServerResponse();
			}
			else if(_oGameStateMgr.GameMode == State.GameMode.Timing)
			{
				if (isUser)
				{
					// In Timing mode, control and the sight camera come back only if the handler's
					// turn timer is still running.
					if (m_oBattleNetMsgHandler.startTimer)
					{
						MainCamCtl.StartCtl();
						EnableSightCamera(true);
					}
				}
			}
		}
    }
    #endregion

    #region 子弹时间内，如果预判出结束时的处理
    /// <summary>
    /// 更新分数已经收到结束后，发送交换回合的消息
    /// </summary>
    /// <param name="isUser">是否是玩家</param>
    public void UpdateScoreFinishSendChangeTurn(bool isUser)
    {
		// Only Round mode sends a normal turn change here. The camera is prepared for the next
		// shooter unless RoundWillEnd says both players have finished the deciding round.
		if(_oGameStateMgr.GameMode == State.GameMode.Round)
		{
            SendChangeTurnRequest(State.ChangeTurnReason.Normal);
            if (!RoundWillEnd())
			{
				// A finished user shot means the opponent shoots next, so the third-person camera
				// is used. A finished opponent shot returns the first-person camera.
				bool isFirstShoot = !isUser;
				if (isFirstShoot)
				{
					MainCamCtl.SetCameraPosFirstShoot();
				}
				else
				{
					//在这里将枪设置成射击模式下的Layer
					OppoCtl.playerMgr.GunScript.SetRecusivelyLayer(21);
					MainCamCtl.SetCameraPosThirdShoot();
				}	
				// Passing totalTime as both the remaining and the total time shows a full
				// countdown bar for the next turn.
				UpdateUIGameSlider(m_oBattleNetMsgHandler.totalTime, m_oBattleNetMsgHandler.totalTime);
			}
		}
    }

    #endregion

    #region 处理计算当前分数的相关方法
    /// <summary>
    /// Both players are summed with the same rule.
    /// </summary>
    public static void CalTotalScore(CCRoomStatus roomStatus, out int p1TotalScore, out int p2TotalScore, bool isRoundMode)
    {
        p1TotalScore = CalTotalScore(roomStatus.P1Data, isRoundMode);
        p2TotalScore = CalTotalScore(roomStatus.P2Data, isRoundMode);
    }
    /// <summary>
    /// Calculates the total score.计算总分　
    /// </summary>
    /// <returns>The total score.</returns>
    /// <param name="pRoomUserData">P room user data.</param>
    public static int CalTotalScore(CCRoomUserData pRoomUserData, bool isRoundMode)
    {
        // Sums the score list, skipping negative entries. In Round mode only the first five
        // entries count. For [10, -1, 8, 9, 7, 6], Round mode gives 34 and the other modes give
        // 40. An empty list gives 0.
        int tempScore = 0;

        for (int i = 0; i < pRoomUserData.ScoreListCount; i++)
        {
            if (isRoundMode && i >= 5)
            {
                //轮次模式只算5次的分
                break;
            }
            int scoreTemp = pRoomUserData.GetScoreList(i);
            if (scoreTemp >= 0)
            {
                tempScore = tempScore + scoreTemp;
            }
        }

        return tempScore;
    }

    public static void CalExtraShootDis(CCRoomStatus roomStatus, out float p1ExtraShootDis, out float p2ExtraShootDis, bool isRoundMode)
    {
        p1ExtraShootDis = CalExtraShootDis(roomStatus.P1Data, isRoundMode);
        p2ExtraShootDis = CalExtraShootDis(roomStatus.P2Data, isRoundMode);
    }

    /// <summary>
    /// Returns the stored extra shooting distance only in Round mode when more than five scores
    /// exist. Every other case returns -1.
    /// </summary>
    public static float CalExtraShootDis(CCRoomUserData pRoomUserData, bool isRoundMode)
    {
        Debug.Log("pRoomUserData.ScoreListCount = " + pRoomUserData.ScoreListCount + " pRoomUserData.ExtraShootDis =  " + pRoomUserData.ExtraShootDis);
        if (isRoundMode)
        {
            if (pRoomUserData.ScoreListCount > 5)
            {
                return pRoomUserData.ExtraShootDis;
            }
            else
            {
                return -1;
            }
        }
        else
        {
            return -1;
        }
    }

    #endregion

    #region 设置下一个回合切换的主角或非主角
    /// <summary>
    /// 仅在本地切换逻辑,切换到下一个射击者.控制射击动画是否可执行为true
    /// </summary>
    /// <param name="isPlayer">If set to <c>true</c> is player.</param>
    public void SetPlayerActive(bool isPlayer)
    {
        // Stops one controller before starting the other, so only the active shooter has control.
        // The sight cameras and the target red-X state follow the same flag.
        if (isPlayer)
        {
            oppoPlayerCtl.StopCtl();
            MainCamCtl.StartCtl();
        }
        else
        {
            MainCamCtl.StopCtl();
            oppoPlayerCtl.StartCtl();
        }
        EnableSightCamera(isPlayer);

        oTargetMgr.ChangeRedXState(isPlayer);
    }
    #endregion
 
    /// <summary>
    /// After the player's bullet is advanced, the handler is marked as waiting for the server to
    /// check the shot. GetPressScreenResInGame and OnBulletTimeEnd read that flag.
    /// </summary>
    public void PlayerBulletMoveAhead(Vector3 aimDir)
    {
        playerMgr.BulletMoveAhead(aimDir);

        if (m_oBattleNetMsgHandler != null)
        {
            m_oBattleNetMsgHandler.IsWaitingServerCheckRes = true;
        }
    }
    /// <summary>
    /// 主角开始使用子弹时间,获取到十环的位置进行判断,方法只是使用在主角身上.如果是延迟后的逻辑必须是主角才会进入
    /// </summary>
    public void StartPlayerBulletTime(int ringNumber, int ringIndex, 
        Vector3 hitPos, bool canHit,Transform holeContainer, Transform trsMuzzle, int hitLayer,Transform trsHit)
    {
        // The player path always passes target index 0. The opponent path below passes the target
        // index it was given.
        playerMgr.StartBulletTime(ringNumber, ringIndex, hitPos, canHit,holeContainer,trsMuzzle, hitLayer,0,trsHit);
    }

    /// <summary>
    /// 方法是使用在施放者非主角.如果是延迟后的逻辑必须是主角才会进入
    /// </summary>
    public void StartOppoPlayerBulletTime(int ringNumber, int hitRingIndex, Vector3 hitPos, bool canHit,Transform holeContainer, Transform trsMuzzle, int hitLayer,int targetIndex,Transform trsHit)
    {
        oppoPlayerMgr.StartBulletTime(ringNumber, hitRingIndex, hitPos, canHit,holeContainer,trsMuzzle, hitLayer, targetIndex,trsHit);
    }

    public void StartOppoPlayerBulletTimingMode(int ringNumber, int ringIndex, Vector3 hitPos, bool canHit, Transform holeContainer, Transform trsMuzzle, int hitLayer,Transform trsHit)
    {
        oppoPlayerMgr.StartOppoPlayerBulletTimingMode(ringNumber, ringIndex, hitPos, canHit, holeContainer, trsMuzzle, hitLayer,trsHit);
    }

    #region 确定不同模式下，required字段是否赋值

    /// <summary>
    /// //相机控制
    /// </summary>
    /// <returns>The camera script.</returns>
    /// <param name="camTrans">Cam trans.</param>
    private CameraCtl AddCameraScript(Transform camTrans)
    {
        // Picks the camera controller type by game mode and adds it to the camera object. Any
        // other mode gets null, and Awake stores that as mainCamCtl.
        switch (_oGameStateMgr.GameMode)
        {
            case State.GameMode.Single:
                {
                    return camTrans.gameObject.AddComponent<SingleCamCtl>();
                }
            case State.GameMode.Round:
                {
                    return camTrans.gameObject.AddComponent<NormalCamCtl>();
                }
            case State.GameMode.Timing:
                {
                    return camTrans.gameObject.AddComponent<TimingCamCtl>();
                }
            default:
                {
                    return null;
                }
        }
    }
    #endregion



    #region 匹配阶段的等待 ready  reconnect 所需的消息包
    /// <summary>
    /// 进入匹配状态
    /// </summary>
    public void ReadyToPlay()
    {
        // Single mode sends nothing. PVP clears both rematch states before the ready message, so a
        // previous rematch request cannot carry over.
        if (_oGameStateMgr.GameMode != State.GameMode.Single)
        {
            GameData.Instance().GameStateManager.CurRematchState = State.RematchState.RematchNone;
            GameData.Instance().GameStateManager.OppoRematchState = State.RematchState.RematchNone;

            m_NetMgr.ReadyToPlay();
        }
    }

    /// <summary>
    /// Single mode does nothing. Otherwise ready is resent if the scene is still in the ready
    /// state, room status is requested, and the handler is flagged to check room state when the
    /// answer arrives.
    /// </summary>
    public void Reconnect()
    {
        if (_oGameStateMgr.GameMode == State.GameMode.Single)
            return;

        if (GameData.Instance().g_euGameState == EuCameraState.eu_ready_state)
        {
            //发送play ready
            ReadyToPlay();
        }

        m_NetMgr.SendRoomStatusRequest();
        m_oBattleNetMsgHandler.m_bCheckRoomStateAfterReconnect = true;

        Debug.Log("reconnect in game scene");
    }
    #endregion

    #region 处理需要屏蔽玩家射击时锁屏UI显示的逻辑

    /// <summary>
    /// Gets the press the screen res in game.获取游戏中锁定屏幕的类型
    /// </summary>
    /// <returns>The press the screen res in game.</returns>
    public State.ScreenResponseType GetPressScreenResInGame()
    {
        // The checks run in order: single play, finished room, pending turn change, then own turn
        // with a pending shot check. If none of these apply and it is not the player's turn, the
        // result is TurnOpponent.
        if (_oGameStateMgr.GameMode == State.GameMode.Single)
        {
            return State.ScreenResponseType.Normal;
        }
        if ((State.RoomState)_oPlaySceneData.RoomStatus.RunningState == State.RoomState.Finished)
        {
            //结算界面正常展示
            return State.ScreenResponseType.GameOver;
        }
        if (m_oBattleNetMsgHandler.m_bWaittingChangeTurnRes)
        {
            return State.ScreenResponseType.WaitNetResponse;
        }
        if (IsSelf())
        {
            if (m_oBattleNetMsgHandler.IsWaitingServerCheckRes)
            {
                return State.ScreenResponseType.WaitNetResponse;
            }
            return State.ScreenResponseType.Normal;
        }
        return State.ScreenResponseType.TurnOpponent;
    }

    #endregion
    #region 退回射击结果处理

    /// <summary>
    /// 发送结束等待请求,新的箭头依然是得到一个不能进行射击操作的屏幕
    /// </summary>
    public void SendChangeTurnRequest(State.ChangeTurnReason reason)
    {
		// The waiting flag is set before sending, so screen-lock checks already see a pending turn
		// change while the request is in flight.
		m_oBattleNetMsgHandler.m_bWaittingChangeTurnRes = true;
		// The round index sent with the request is always P1's RoundCnt.
		int roundIndex = GameData.Instance().playSceneData.RoomStatus.P1Data.RoundCnt;
        m_NetMgr.SendChangeTurn(reason,roundIndex);
        Debug.LogError(_oGameStateMgr.GameMode + "  change turn request  " + reason + Time.realtimeSinceStartup);
		// The wait UI is requested, unless the end UI is already on screen, where
		// ShowWaitServerResponse returns early.
		ShowWaitServerResponse();
    }


    /// <summary>
    /// 即将结束轮次
    /// </summary>
    /// <returns></returns>
    bool RoundWillEnd()
    {
        // Both the player's and the opponent's latest shot results must be present, and the mode
        // must be Round.
        if (_oGameStateMgr.GameMode == State.GameMode.Round &&
            MainCamCtl.ShootResultRes != null && OppoCtl.ShootResult != null)
        {
            int p1Score = MainCamCtl.ShootResultRes.PreShootScoreSum + MainCamCtl.ShootResultRes.ShootInfo.RingNumber;
            int p2Score = OppoCtl.ShootResult.PreShootScoreSum + OppoCtl.ShootResult.ShootInfo.RingNumber;

            // Round 5 ends the match only when both are at round 5 and the totals differ. From
            // round 6 onward, both being on the same round is enough. At round 5 with 45 and 43
            // this returns true, and with 44 and 44 it returns false.
            if ((MainCamCtl.ShootResultRes.RoundNum == 5 && OppoCtl.ShootResult.RoundNum == MainCamCtl.ShootResultRes.RoundNum && p1Score != p2Score)
                ||
                (MainCamCtl.ShootResultRes.RoundNum >= 6 && OppoCtl.ShootResult.RoundNum == MainCamCtl.ShootResultRes.RoundNum))
            {
                return true;
            }
        }
        return false;
    }

    #endregion
    #region 新功能

    /// <summary>
    /// 进入瞄准状态设置主摄像机位置
    /// </summary>
    public void EnterAimStateSetMainCameraPos()
    {
        // Aiming moves the camera to the aim position and changes the FOV towards 45. Leaving aim
        // changes it back towards 60.
        Instance.MainCamCtl.SetAimingPosition();
        Instance.MainCamCtl.StartChangeCameraFOV(45f);
    }

    /// <summary>
    /// 离开瞄准状态解除设置主摄像机位置
    /// </summary>
    public void ExitAimStateSetMainCameraPos()
    {
        Instance.MainCamCtl.ExitAimingSet();
        Instance.MainCamCtl.StartChangeCameraFOV(60f);
    }

    #endregion
    
    #region FPS

    /// <summary>
    /// frames counts Update calls since the last sample. lastInternal holds the realtime of that
    /// sample.
    /// </summary>
    int frames;
    double lastInternal;
    public float fps;
    public float updateInternal = 0.5f;
    public float upDownOff = 15;
    public float leftRightOff = 20;

    void UpdateFps()
    {
        frames++;

        float time = Time.realtimeSinceStartup;
        // A new rate is computed once more than updateInternal seconds have passed. For example,
        // 30 frames over 0.5 seconds gives 60. Because lastInternal starts at 0, the first sample
        // covers the time since startup.
        if (time > lastInternal + updateInternal)
        {
            fps = frames / (float)(time - lastInternal);
            frames = 0;
            lastInternal = time;
        }
    }
    #endregion

    /// <summary>
    /// 对轮次进行分开处理,如果是在瞄准中死亡则直接进行 结算计分 否则则进行射击过程.
    /// </summary>
    public void TimerOverDeal()
    {
		// Called when the turn timer runs out. Round and Timing handle it differently, and other
		// modes do nothing.
		switch(_oGameStateMgr.GameMode)
		{
		case State.GameMode.Round:
		{
				if(IsSelf())
				{
		            // If the player is still aiming, the camera controller's OnLeave handles it.
		            // Otherwise control stops, a TimeOver turn change is sent unless a shot was
		            // already sent or is being fired, and a miss is shown with the five-round
		            // total.
		            if (playerMgr.curState == AnimFSM.AnimState.Aimming)
		            {
						Instance.MainCamCtl.OnLeave();
		            }
		            else
		            {
						MainCamCtl.StopCtl();
			            //如果客户端没有发送射击信息，且当前不是射击状态
			            if(!MainCamCtl.m_bHadSendShootInfo && playerMgr.curState != AnimFSM.AnimState.Shoot)
			            {
				            //send myself end turn reason
				            SendChangeTurnRequest(State.ChangeTurnReason.TimeOver);
			            }
			            //未射击,倒计时完成后显示为未击中
			            int p1TotalScore = CalTotalScore(_oPlaySceneData.RoomStatus.P1Data, true);
			            // The -1 ring and -1 distance mark the shot as missed on the score board.
			            OnShootScore(-1, -1, p1TotalScore,
			                _oPlaySceneData.RoomStatus.P1Data.RoundCnt, true, null);
		            }
				}
				else// deal with opponent
				{
					//轮换到了对方，但是当前是离线的，发送一个计时done的消息
					if(_oPlaySceneData.RoomStatus.P2Data.HasIsOnline && !_oPlaySceneData.RoomStatus.P2Data.IsOnline)
					{
						// On the opponent's turn a TimeOver change is sent only when P2 reports
						// that it is offline. An online opponent is left to send its own change.
						Debug.LogError("p2 is off line and send change turn reason timeover");
						SendChangeTurnRequest(State.ChangeTurnReason.TimeOver);
					}
				}
				break;
	        }
		case State.GameMode.Timing:
		{
	            // While a shot is still waiting for the server check, no turn change is sent. The
	            // shot result handles the turn instead.
	            if (!m_oBattleNetMsgHandler.IsWaitingServerCheckRes)
	            {
	                Debug.LogError("timing mode send change turn");
					MainCamCtl.StopCtl();
					//发送交换的请求，无需设置切换角色，服务器会返回切换哪个角色
					SendChangeTurnRequest(State.ChangeTurnReason.TimeOver);
	                //当前射击结束，马上结算
					CCRoomStatus roomStatus = _oPlaySceneData.RoomStatus;
	                int p1TotalScore = 0;
	                int p2TotalScore = 0;
	                // Timing totals use every score with no five-round cap. The end UI is shown
	                // early only when the two totals differ.
	                CalTotalScore(roomStatus, out p1TotalScore, out p2TotalScore, false);
	                //判断结算是否已经出现，此判断加在这里，而非每轮对方射击推送时
	                if (p1TotalScore != p2TotalScore)
	                {
	                    m_oBattleNetMsgHandler.PopEndUIAhead();
	                }
	            }
	            else
				{
					Debug.LogError("wait back shoot data, not send change turn");
				}
	            break;
        }
		default:break;
		}
    }
	#region 游戏统计
	/// <summary>
	/// 进入游戏
	/// </summary>
	void OnEnterGame(float windVal, float rangeExceedValue, int positionIndex, int targetId, int carrierId)
	{
		// Match statistics are recorded only when the arena manager has an instance. Game info has
		// to be set before OnEnterGame.
		if(BaseMgr<ArenaMgr>.Instance != null)
		{
			BaseMgr<ArenaMgr>.Instance.SetGameInfo(_oGameStateMgr.ArenaId, IsAI, targetId, carrierId, positionIndex);
			BaseMgr<ArenaMgr>.Instance.OnEnterGame(windVal, rangeExceedValue);
		}
	}
	#endregion

	public UIBattleSceneWaittingGameStart m_oWaittingGameStart;
	/// <summary>
	/// Hides the waiting-countdown object if InitPVPData created one. If none was created, it does
	/// nothing.
	/// </summary>
	public void DisableWaitStartUI()
	{
		if(m_oWaittingGameStart != null)
		{
			m_oWaittingGameStart.gameObject.SetActive(false);
		}
	}

	public void ShowWaitServerResponse()
	{
		// No wait prompt is shown once the end UI is displayed, so the result screen is not
		// covered.
		if (GameData.Instance().g_euGameState == EuCameraState.eu_display_end_ui)
			return;
		UIBattleSceneWaitResponse.Instance.RequestMsg();
	}
}
