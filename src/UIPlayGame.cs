/*
 * Runs the in-match HUD for the Round and Timing modes. At Init it looks up its child widgets by
 * fixed transform paths and maps the left and right avatar slots to self and opponent using
 * GameMgr's SelfPosition. It then responds to the overridden UIPlay callbacks for aiming,
 * shooting, scoring, round changes, timers and wind. Totals are kept in two integer fields and
 * reach the labels only through UpdateScore, which waits while the RoundScore popup is showing and
 * runs when it hides. Bullet supply is coordinated through PanelBase.Game_InteractData, where
 * NotEnough_BulletId and two flags choose which supply button shows and whether an equip request
 * is sent.
 */
using UnityEngine;
using System;
using System.Collections;
using Sniper;
using Sniper.ProtoBuf;
using Sniper.Util;
using static State;
using Sniper.Mgr;
using Sniper.Avatar;
using Sniper.FileType.UserItem;

public class UIPlayGame : UIPlay
{
	/// <summary>
	/// Used as the divisor for the Timing-mode warning, so the warning value drops below 1 only in
	/// the last 20 seconds. It is also passed to the arsenal panel as its total time.
	/// </summary>
	private const float TimingWarningTotalTime = 20.0f;  // 计时赛，最后20秒进入倒计时
	/// <summary>
	/// Upper bound on how long DoOnRoundTurn waits for the round-score popup. The wait ends early
	/// as soon as the popup stops showing.
	/// </summary>
	private const float DelayTime_OnRoundTurn = 2.4f;  // 等待小分结束，延缓回合开始的通知

	// 回合数
	UILabel roundLabel;
	// 枪械其他锁定时提示
	UILabel labTargetDis;

	// 总分
	UILabel totalScorePlayer;
	UILabel totalScoreOppo;

	// 计时器
	UILabel timeLabelRound;
	UILabel timeLabelTrial;
	TimeSliderRound  timeSliderRound;
	TimeSliderTrial  timeSliderTrial;
	TimeWarning timeWarning;

	// 回合开始提示
	RoundTurn roundTurnScript;

	// 快捷聊天框
	SocialContactSend socialContactSend;
	SocialContactReceive selfSocialContactReceive;
	SocialContactReceive oppoSocialContactReceive;

	WindState windState;
	RoundScore roundScore;
	ShootOff shootOff;

	PlayScreenResponse playScreenResponse;
	RangeExceedHint rangeExceedHint;

	// 控件的父节点
	private GameObject gCtrlFunction;
	private GameObject gCtrlFunctionSocial;
	private GameObject gCtrlFunctionPause; 
	private GameObject gBulletBtn;             // 弹药不足按钮
	private GameObject gArsenalBtn;            // 弹药补充按钮

	private GameObject gCtrlFunctionCancel;  // 取消射击的节点

	private float fTargetDis;
	private int intTotalScorePlayer;
	private int intTotalScoreOppo;

	// 游戏模式
	private State.GameMode GameModeUI = State.GameMode.Single;
	// 是否已过前五回合
	private bool IsRoundTimeStatus;

	// 是否是通过点击仓库进入子弹界面
	private bool isClickArsenal;

	private UIArsenal m_UIArsenal;

	/// <summary>
	/// Components are written on the 0-255 scale and divided by 255 to fit Unity's 0-1 range, so
	/// 205 becomes about 0.804.
	/// </summary>
	readonly Color colGradient_Self = new Color(2, 205, 255, 255) / 255;  // 本人 #02cdff
	readonly Color colGradient_Oppo = new Color(255, 2, 2, 255) / 255;    // 敌方 #ff0202

	/// <summary>
	/// Overwritten by every OnShootScore call, possibly with null. OnRoundScoreHideUp invokes it
	/// once the popup hides.
	/// </summary>
	private Action onRoundScoreHideUp;   // RoundScore隐藏后的其他操作

	private UILabel _labNetDelay;

	/// <summary>
	/// Starts at -1, so the first UpdateSlider call with a non-negative time always differs from it
	/// and writes the label. Both the Round and Timing labels share it.
	/// </summary>
	private int lastTimeRemain = -1;

    /// <summary>
    /// WaitForSeconds counts scaled time, so a changed Time.timeScale stretches or shrinks this
    /// delay. The wind is then applied with NormalRefresh.
    /// </summary>
    private IEnumerator DelaySetWindState(float windVal, Vector2 windDir, float delay)
    {
		yield return new WaitForSeconds(delay);
		windState.SetWindState(windVal, windDir, WindState.RefreshTweenMode.NormalRefresh);
    }

    /// <summary>
    /// In Round mode this polls once per frame until 2.4 unscaled seconds have passed or the
    /// round-score popup has hidden. It then shows the shoot-off info if any extra game has
    /// started, or the round banner otherwise. In Timing mode the shoot-off info appears only when
    /// ExtraGameCnt is exactly 1. UpdateVal then runs in every mode.
    /// </summary>
    private IEnumerator DoOnRoundTurn()
    {
        if (GameModeUI == State.GameMode.Round)
        {
            float time = 0;
            while (time < DelayTime_OnRoundTurn)
            {
                // Counting unscaled time keeps this wait independent of any time-scale change
                // during the match.
                time += Time.unscaledDeltaTime;
                // 已经停止，提前开始显示下一个小分
                if (!roundScore.isShowing)
                    break;
                yield return new WaitForSeconds(0f);
            }
            
            if (PanelBase.Game_PlaySceneData.RoomStatus.ExtraGameCnt >= 1)
            {
                shootOff.SetShootOffInfo(GameModeUI);
            }
            else
            {
                ShowRoundTurn();
            }
        }else if(GameModeUI == State.GameMode.Timing && PanelBase.Game_PlaySceneData.RoomStatus.ExtraGameCnt == 1)
        {
            shootOff.SetShootOffInfo(GameModeUI);
        }
        UpdateVal();

        yield return new WaitForSeconds(0f);
    }

    /// <summary>
    /// Unregisters the listener added in InitBulletInfo, so equipment changes no longer call
    /// OnChangeEquippedId after the panel is destroyed.
    /// </summary>
    void OnDestroy()
    {
		PanelBase.Game_GameStateMgr.UnRegisterOnChangeEquippedIdListener (OnChangeEquippedId);
	}

    // ========================= 重写函数 =========================
    protected override void Init()
    {
        // Guards Init so the lookups, listener registration and score seeding happen once per
        // panel instance.
        if (isInit)
            return;
        else
            isInit = true;

        // The order matters. InitBulletInfo uses the buttons found by GetAllComponents, and
        // UpdateScore needs the self and opponent labels that InitData assigns.
        GetAllComponents();
        InitData();
		InitBulletInfo ();       // 读取武器信息
        // The final argument tells CalTotalScore whether Round rules apply. Negative totals are
        // then clamped to 0 before display.
        GameMgr.CalTotalScore(GameData.Instance().playSceneData.RoomStatus,out intTotalScorePlayer, out intTotalScoreOppo, GameData.Instance().GameStateManager.GameMode == State.GameMode.Round);
		intTotalScorePlayer = intTotalScorePlayer < 0 ? 0 : intTotalScorePlayer;
		intTotalScoreOppo = intTotalScoreOppo < 0 ? 0 : intTotalScoreOppo;
		UpdateScore ();
    }

	/// <summary>
	/// Both fade overrides return 0 and do nothing else.
	/// </summary>
	public override float FadeIn()
	{
        return 0f;
    }

    public override float FadeOut(bool dontDestroy)
    {
        return 0f;
    }

    protected override void UpdateAfterStart()
    {
        // Setting the flag to true first lets the call below pass SetActiveCtrlCancel's equality
        // guard, so the cancel node is hidden.
        m_IsActiveCtrlCancel = true;  // 初始为true，变为false
        SetActiveCtrlCancel(false);
    }

    /// <summary>
    /// 监听Escape键的按下动作(子类继承复写)
    /// </summary>
    public override void OnEscapeKeyPressed()
    {
        // The pause panel opens only while the controls are active, which excludes the time
        // between OnEnterShoot and the finish, recall or cancel that re-enables them.
        if (m_IsActiveCtrl)   // 推出对战房间
            OnClickPause(null);
    }

    /// <summary>
    /// 更新显示数据
    /// </summary>
    public override void UpdateVal()
    {
        // Only the Round label depends on the room status. OnAutoEquipBullet runs in every mode,
        // even when the room status is null.
        CCRoomStatus ccRoomStatus = GameData.Instance().playSceneData.RoomStatus;

        if (ccRoomStatus != null && GameModeUI == State.GameMode.Round)
        {
            int nDisplayRoundCount = Mathf.Min(ccRoomStatus.P1Data.RoundCnt, 
                ccRoomStatus.P2Data.RoundCnt);
            // Normal rounds are capped at 5, and each pair of extra games adds one, rounded up by
            // integer division. For example, both RoundCnt at 5 with ExtraGameCnt 3 gives 5 + 4/2
            // = 7, shown as "7/5". ExtraGameCnt 1 or 2 adds 1.
            nDisplayRoundCount = Mathf.Min(nDisplayRoundCount, 5) + (ccRoomStatus.ExtraGameCnt + 1) / 2;
            roundLabel.text = nDisplayRoundCount.ToString() + "/5";
        }
		OnAutoEquipBullet ();
	}

    /// <summary>
    /// 进入射击状态时
    /// </summary>
    public override void OnEnterShoot()
    {
        SetActiveCtrl(false);
    }

    /// <summary>
    /// 重新配置子弹状态
    /// </summary>
    public override void OnRecallShoot()
    {
        SetActiveCtrl(true);
    }

    /// <summary>
    /// 结束射击状态时
    /// </summary>
    public override void OnFinishShoot()
    {
        SetActiveCtrl(true);
    }

    /// <summary>
    /// 开始瞄准时
    /// </summary>
    public override void OnStartAimShoot()
    {
        base.OnStartAimShoot();
        // In Round mode the cancel button appears only when GameMgr.Instance.IsSelf() is true. In
        // Timing mode it appears on every aim.
        if ((GameModeUI == State.GameMode.Round && GameMgr.Instance.IsSelf())
            || GameModeUI == State.GameMode.Timing)
            SetActiveCtrlCancel(true);
    }

    /// <summary>
    /// 开始射击时
    /// </summary>
    public override void OnShot()
    {
        base.OnShot();
        // Hides the cancel button under the same condition that showed it in OnStartAimShoot.
        if (GameModeUI == State.GameMode.Round)  // 车轮战
        {
            if (GameMgr.Instance.IsSelf())
                SetActiveCtrlCancel(false);
        }
        else
        {
            SetActiveCtrlCancel(false);
        }
        // Deducts one of the equipped bullet type from local asset data as soon as the shot fires.
        PanelBase.Game_PlayerAssetData.ConsumeBullet(PanelBase.Game_PlayerData.m_EquippedWeaponItem.m_Bullet.m_Id, 1);
    }

	/// <summary>
	/// 取消射击时
	/// </summary>
	public override void OnCancelShoot()
	{
        SetActiveCtrl(true);
        SetActiveCtrlCancel(false);
    }

    /// <summary>
    /// 更新滑动条
    /// </summary>
    /// <param name="timeRemain"></param>
    /// <param name="totalTime"></param>
    public override void UpdateSlider(float timeRemain, float totalTime)
    {
        // In Round mode the slider and the warning use the same fraction. With totalTime 30 and
        // timeRemain 12, both get 0.4.
        if (GameModeUI == State.GameMode.Round)
        {
            timeSliderRound.value = Mathf.Clamp01(timeRemain / totalTime);  // 滑动条
            timeWarning.value = Mathf.Clamp01(timeRemain / totalTime);  // 倒计时闪烁的计时

            // The text is rebuilt only when the whole-second value changes. The cast truncates, so
            // 14.9 and 14.1 both show 14.
            if (lastTimeRemain != (int)timeRemain)  // 更新文字
            {
                lastTimeRemain = (int)timeRemain;
                timeLabelRound.text = TimeUtil.GetTimeString_ms(lastTimeRemain);
            }
        }
        else if(GameModeUI == State.GameMode.Timing)
        {
            timeSliderTrial.value = Mathf.Clamp01(timeRemain / totalTime);  // 滑动条

            // Here the warning measures against 20 seconds rather than the trial length. With 15
            // seconds left of 120, the slider gets 0.125 and the warning 0.75.
            timeWarning.value = Mathf.Clamp01(timeRemain / TimingWarningTotalTime);  // 倒计时闪烁的计时

            if (lastTimeRemain != (int)timeRemain)  // 更新文字
            {
                lastTimeRemain = (int)timeRemain;
                timeLabelTrial.text = TimeUtil.GetTimeString_ms(lastTimeRemain);
            }
        }
		// Only after the arsenal button has been used, the panel is fetched once and cached. It
		// receives the countdown while its GameObject is active, with the full total in Round mode
		// and 20 seconds otherwise.
		if (isClickArsenal) 
		{
			if (null == m_UIArsenal) {
				m_UIArsenal = UIMgr.Instance.GetPanelObj (UIMgr.UIPanelType.UIArsenal).GetComponent<UIArsenal> ();
			}
			if (null != m_UIArsenal && NGUITools.GetActive (m_UIArsenal.gameObject)) {
				m_UIArsenal.UpdateRemainTime (timeRemain, GameModeUI == State.GameMode.Round ? totalTime : TimingWarningTotalTime, GameModeUI, (PlayerTurn)PanelBase.Game_PlaySceneData.RoomStatus.Turn);
			}
		}
    }

    /// <summary>
    /// 回合切换时
    /// </summary>
    public override void OnRoundTurn()
    {
        // Each call starts a separate coroutine, so two quick calls run two waits.
        StartCoroutine(DoOnRoundTurn());
    }

    /// <summary>
    /// 设置风速和风向
    /// </summary>
    /// <param name="windVal"></param>
    /// <param name="windDir"></param>
    /// <param name="refreshTweenMode"></param>
    public override void SetWindState(float windVal, Vector2 windDir, WindState.RefreshTweenMode refreshTweenMode = WindState.RefreshTweenMode.NoRefresh)
    {
        // Round mode waits 2.2 seconds before applying the wind, and every other mode waits 0.4
        // seconds. Both go through DelaySetWindState.
        if (GameModeUI == State.GameMode.Round)
        {   // 车轮战
            StartCoroutine(DelaySetWindState(windVal, windDir, 2.2f));
        }
        else
        {
            StartCoroutine(DelaySetWindState(windVal, windDir, 0.4f));
        }
    }

    /// <summary>
    /// 整场游戏结束时调用
    /// </summary>
    public override void OnGameFinish()
    {   // 隐藏本面板
        // The HUD hides first. The result panel opens only if UIMgr exists and the panel is not
        // already open, and all other panels are disabled before it opens.
        NGUITools.SetActive(this.gameObject,false);
        if (null != UIMgr.Instance && !UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIGameResult))
        {   // 准备打开游戏结算面板
            UIMgr.Instance.DisableAllPanels();
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIGameResult, UIMgr.UIPanelMode.Panel);
        }
    }

    /// <summary>
    /// 一枪结束计分后
    /// </summary>
    public override void OnShootScore(int curScore, float shootDis, int preTotalScore, int roundNum, bool isUser, Action ShootUIShowCompleteDelegate = null)
    {
        if (GameModeUI == State.GameMode.Round)
        {
            // car race mode
            if (isUser)
            {
                // The popup side is 0 or 1, cast to State.PlayerPosition. The shooter's side
                // depends on SelfPosition, so the local player on Left maps to 0 and the opponent
                // to 1.
                roundScore.SetPlayerPosition((State.PlayerPosition)(GameMgr.Instance.SelfPosition == PlayerPosition.Left ? 0 : 1));
                // Only rounds 1-5 count toward the total, and a negative shot counts as 0. For
                // example, curScore -3 with preTotalScore 20 gives 20.
                if (5 >= roundNum)
                    intTotalScorePlayer = Mathf.Max(0, curScore) + preTotalScore;
			}
			else
            {
                roundScore.SetPlayerPosition((State.PlayerPosition)(GameMgr.Instance.SelfPosition == PlayerPosition.Left ? 1 : 0));
                if (5 >= roundNum)
                    intTotalScoreOppo = Mathf.Max(0, curScore) + preTotalScore;
            }
            if (5 >= roundNum)
            {
                roundScore.SetIsSelf(isUser);
                roundScore.SetInfo(curScore);
            }
            else if (6 <= roundNum)  // 加时赛的第一个枪
            {
                roundScore.SetIsSelf(isUser);
                roundScore.SetExtraShootDis(shootDis, curScore);
            }
            roundScore.ShowRoundScore();
        }
        else if (GameModeUI == State.GameMode.Timing)
        {   // timing mode
            // In Timing mode only the local player's shot uses the popup. The opponent's total is
            // written straight to its label.
            if (isUser)
            {
                roundScore.SetPlayerPosition((State.PlayerPosition)(GameMgr.Instance.SelfPosition == PlayerPosition.Left ? 0 : 1));
                intTotalScorePlayer = Mathf.Max(0, curScore) + preTotalScore;
                roundScore.SetIsSelf(true);
                roundScore.SetInfo(curScore);
                roundScore.ShowRoundScore();
            }
            else
            {
                intTotalScoreOppo = Mathf.Max(0, curScore) + preTotalScore;
                totalScoreOppo.text = intTotalScoreOppo.ToString();
            }
        }
        
        // The callback runs when the popup hides. The supply buttons are then re-evaluated, since
        // a bullet may have been consumed.
        onRoundScoreHideUp = ShootUIShowCompleteDelegate;
		SetArsenalAddBullet ();
    }

    /// <summary>
    /// 点击屏幕产生表情
    /// </summary>
    /// <param name="screenResponseType"></param>
    public override void OnClickScreenResponse(ScreenResponseType screenResponseType, Vector3 clickPosition)
    {
        playScreenResponse.SetClickScreenResponse(screenResponseType, clickPosition);
        playScreenResponse.ShowScreenResponse();
    }

    /// <summary>
    /// 开始倒计时
    /// </summary>
    public override void StartRoundTimer()
    {
        // Single mode does nothing here. Timing mode starts only the warning, and Round mode also
        // starts the round slider.
        if (GameModeUI == State.GameMode.Round)
        {
            IsRoundTimeStatus = true;
            timeSliderRound.SliderRoundStatu = true;
            timeWarning.WarningStatu = true;
        }
        else if (GameModeUI == State.GameMode.Timing)
        {
            timeWarning.WarningStatu = true;
        }
    }

    /// <summary>
    /// 停止倒计时
    /// </summary>
    public override void StopRoundTimer()
    {
        // Only Round mode stops anything, so in Timing mode the warning keeps its started state.
        if (GameModeUI == State.GameMode.Round)
        {
            IsRoundTimeStatus = false;
            timeSliderRound.SliderRoundStatu = false;
            timeWarning.WarningStatu = false;
        }
    }

	/// <summary>
	/// 改变双方分数
	/// </summary>
    public override void OnRefreshScore(int p1Score,int p2Score)
    {
        // p1Score goes to the player field and p2Score to the opponent field. While the popup is
        // showing, the labels wait for OnRoundScoreHideUp to call UpdateScore.
        intTotalScorePlayer = p1Score;
        intTotalScoreOppo = p2Score;
        if (!roundScore.isShowing)
            UpdateScore();
    }

	public override void OnRefreshP1Score(int p1Score)
	{
        intTotalScorePlayer = p1Score;
		if (!roundScore.isShowing)
			UpdateScore();
	}

	public override void OnRefreshP2Score(int p2Score)
	{
	     intTotalScoreOppo = p2Score;
		if (!roundScore.isShowing)
			UpdateScore();
	}

	public void OnTargetDisChange(float dis)
	{
		// Unity's overloaded equality makes a destroyed component compare equal to null, so a
		// distance callback that arrives after destruction returns here.
		if (this == null)
			return;
		// The "0" format rounds to a whole number, so 123.6 shows as "Dis:124".
		labTargetDis.text = string.Format("Dis:{0:0}",dis);
        fTargetDis = dis;
        SetRangeExceedHint();
    }
    
    public void SetRangeExceedHint()
    {
        // The hint is shown at most once per arena. ArenaMgr records the arena before the hint
        // appears, and every later call returns here.
        if (BaseMgr<ArenaMgr>.Instance.IsCompleteArenaRangeExceedHint(PanelBase.Game_GameStateMgr.ArenaId))
            return;
        // 设置超射程提示
        if (null == rangeExceedHint)
        {
            rangeExceedHint = transform.Find("Adapte_S/Anchor_Top/RangeExceedHint").GetComponent<RangeExceedHint>();
        }
        // The threshold is the gun's configured OffsetStartList entry, indexed by the player's
        // current level for the equipped gun.
        WeaponItem gunInfoItem = PanelBase.Game_PlayerAssetData.GetGunInfoItem(PanelBase.Game_PlayerData.m_EquippedWeaponItem.m_Gun.m_Id);
        float fOffsetRange = PanelBase.Game_ConfigFileMgr.GunCfg[PanelBase.Game_PlayerData.m_EquippedWeaponItem.m_Gun.m_Id].OffsetStartList[gunInfoItem.m_Lv];
        if (!rangeExceedHint.isShowed && fTargetDis > fOffsetRange)
        {
            BaseMgr<ArenaMgr>.Instance.SetArenaRangeExceedHint(PanelBase.Game_GameStateMgr.ArenaId);
            rangeExceedHint.Init();
            rangeExceedHint.ShowUI();
        }
    }

    // ========== 本类调用（主要是Init时） ==========

    private void GetAllComponents()
    {
        // Every path must match the prefab hierarchy. Transform.Find returns null for a missing
        // child, and the chained .gameObject then throws.
        Transform anchorTR = transform.Find("Adapte_S/Anchor_TopR");
        // 组件实例化
        // 控件
		gCtrlFunction = anchorTR.Find("CtrlFunction").gameObject;
		gBulletBtn = gCtrlFunction.transform.Find("BulletBtn").gameObject;
		gArsenalBtn = gCtrlFunction.transform.Find("ArsenalBtn").gameObject;
		// The bullet and arsenal buttons share one parent. SetArsenalAddBullet keeps exactly one
		// of them active.
		ButtonBase.SetClickEvent (gBulletBtn, OnBulletBtnClick, ButtonBase.TweenType.TweenScale);
		ButtonBase.SetClickEvent (gArsenalBtn, OnArsenalBtnClick, ButtonBase.TweenType.TweenScale);

		gCtrlFunctionCancel = anchorTR.Find("CtrlFunctionCancel").gameObject;
		ButtonBase.SetClickEvent(gCtrlFunctionCancel.transform.Find("BtnCancel"), OnClickCancel, ButtonBase.TweenType.TweenScale);


        Transform anchorBL = transform.Find("Adapte_S/Anchor_BottomL");
        gCtrlFunctionSocial = anchorBL.Find("SocialContactSend").gameObject;
        ButtonBase.SetClickEvent(gCtrlFunctionSocial.transform.Find("Expression/BtnSocial"), OnSocialContactClick, ButtonBase.TweenType.TweenScale);


        Transform anchorBR = transform.Find("Adapte_S/Anchor_BottomR");
        gCtrlFunctionPause = anchorBR.Find("CtrlFunctionPause").gameObject;
        ButtonBase.SetClickEvent(gCtrlFunctionPause.transform.Find("BtnPause"), OnClickPause, ButtonBase.TweenType.TweenScale);
    }

    // 设置组件相关数据
    private void InitData()
    {
        Transform anchorTC;
        anchorTC = transform.Find("Adapte_H/Anchor_Center");
		roundTurnScript = anchorTC.Find("RoundTurn").GetComponent<RoundTurn>();             // 回合节点
		if (null != roundTurnScript)
			roundTurnScript.Init();
        shootOff = anchorTC.Find("ShootOff").GetComponent<ShootOff>();                         // 小分结算动画
        if (null != shootOff)
            shootOff.Init();
        
        // Some components are null-checked before Init while others are used directly. A missing
        // component on an unchecked node throws during Init.
        Transform anchorBL = transform.Find("Adapte_S/Anchor_BottomL");
        socialContactSend = anchorBL.Find("SocialContactSend").GetComponent<SocialContactSend>();              // 我的聊天
		if (null != socialContactSend)
		    socialContactSend.Init();
        
        Transform anchorH = transform.Find("Adapte_H/Anchor_Top");
        timeSliderRound = anchorH.Find("TimeSliderRound").GetComponent<TimeSliderRound>();                       // 时间条
        timeLabelRound = timeSliderRound.transform.Find("TimeLabel").GetComponent<UILabel>();                  // 计时器

        Transform anchorS = transform.Find("Adapte_S/Anchor_Top");
        timeSliderTrial = anchorS.Find("TimeSliderTrial").GetComponent<TimeSliderTrial>();                       // 计时赛时间条
        timeLabelTrial = timeSliderTrial.transform.Find("TimeLabel").GetComponent<UILabel>();                  // 计时赛计时器



        Transform anchorF = transform.Find("Adapte_F");
        timeWarning = anchorF.Find("TimeWarning").GetComponent<TimeWarning>();                                 // 倒计时闪烁

        Transform anchorTL = transform.Find("Adapte_S/Anchor_TopL");
        windState = anchorTL.Find("WindState").GetComponent<WindState>();                                    // 风速
        windState.Init();
        
        Transform anchorT = transform.Find("Adapte_S/Anchor_Top");
        roundLabel = anchorT.Find("RoundLabel").GetComponent<UILabel>();                                     // 回合数
        labTargetDis = anchorT.Find("TargetDis").GetComponent<UILabel>();                                        // 瞄具其他退出锁定时提示
        roundScore = anchorT.Find("RoundScore").GetComponent<RoundScore>();                                   // 回合分数
        roundScore.Init();
        // Hooking OnHideUp lets scores held back during the popup, and the per-shot callback, run
        // when it hides.
        roundScore.OnHideUp = OnRoundScoreHideUp;


        Transform anchorTLDisp = transform.Find("Adapte_S/Anchor_TopL");
        UILabel pLeftScore = anchorTLDisp.Find("PlayerLeft/TotalScore").GetComponent<UILabel>();                        // 左头像旁边的分数
        SocialContactReceive leftScr = anchorTLDisp.Find("PlayerLeft/SocialContactReceive").GetComponent<SocialContactReceive>();                // 左头像聊天
        leftScr.Init();

        Transform anchorTRDisp = transform.Find("Adapte_S/Anchor_TopR");
        UILabel pRightScore = anchorTRDisp.Find("PlayerRight/TotalScore").GetComponent<UILabel>();                     // 右头像旁边的分数
        SocialContactReceive rightScr = anchorTRDisp.Find("PlayerRight/SocialContactReceive").GetComponent<SocialContactReceive>();              // 右头像聊天
        rightScr.Init();
       
        Transform anchorS_S = transform.Find("Adapte_S/Anchor_Center");
        playScreenResponse = anchorS_S.Find("PlayScreenResponse").gameObject.GetComponent<PlayScreenResponse>();              // 点击屏幕表情效果
        if (null != playScreenResponse)
            playScreenResponse.Init();
        
        // 计时相关
        timeLabelRound.text = "00:00";

        // 左右座次与左右UI赋值
        selfSocialContactReceive = GameMgr.Instance.SelfPosition == PlayerPosition.Left ? leftScr : rightScr;
        oppoSocialContactReceive = GameMgr.Instance.SelfPosition == PlayerPosition.Left ? rightScr : leftScr;
        totalScorePlayer = GameMgr.Instance.SelfPosition == PlayerPosition.Left ? pLeftScore : pRightScore;
        totalScoreOppo = GameMgr.Instance.SelfPosition == PlayerPosition.Left ? pRightScore : pLeftScore;

        // 隐藏车轮战相关节点
        InitGameMode();

        // 玩家信息
        InitPlayerInfo();

        // 设置回合内东西（风向风速 回合信息）
        InitPlayGameInfo();

        // 注册其他退出时锁定的通知
        GameMgr.Instance.TargetMgr.RegisterDisChangeListener(OnTargetDisChange);
        // Called once immediately so the label and range hint reflect the current distance before
        // the first change arrives.
        OnTargetDisChange(GameMgr.Instance.TargetMgr.TargetVerticalDis);
    }

    private void InitGameMode()
    {
        GameModeUI = GameData.Instance().GameStateManager.GameMode;
        // Single mode leaves both time sliders and the round label in their prefab state.
        if(GameModeUI == State.GameMode.Single)
        {

        }
        else if (GameModeUI == State.GameMode.Round)
        {
            timeSliderTrial.gameObject.SetActive(false);
        }
        else if (GameModeUI == State.GameMode.Timing)
        {
            timeSliderRound.gameObject.SetActive(false);
            roundLabel.gameObject.SetActive(false);
        }
    }

    // 玩家信息
    private void InitPlayerInfo()
    {
        // Single mode has no opponent, so both name and avatar setups are skipped.
        if (GameData.Instance().GameStateManager.GameMode == State.GameMode.Single)
            return;

        // P1's data always goes to the slot on the local player's side, and P2's to the opposite
        // slot.
        InitPlayerInfo(
            GameData.Instance().playSceneData.RoomStatus.P1Data.BaseData,  // CCBaseData
            GameMgr.Instance.SelfPosition == PlayerPosition.Left ? "Adapte_S/Anchor_TopL/PlayerLeft" : "Adapte_S/Anchor_TopR/PlayerRight",        // 头像所在节点
            GameMgr.Instance.SelfPosition == PlayerPosition.Left ? "Adapte_H/Anchor_Top/TopInfoBG/GradientLeft" : "Adapte_H/Anchor_Top/TopInfoBG/GradientRight"); // 渐变节点


        InitPlayerInfo(
            GameData.Instance().playSceneData.RoomStatus.P2Data.BaseData,    // CCBaseData
            GameMgr.Instance.SelfPosition == PlayerPosition.Left ? "Adapte_S/Anchor_TopR/PlayerRight" : "Adapte_S/Anchor_TopL/PlayerLeft",    // 头像所在节点
            GameMgr.Instance.SelfPosition == PlayerPosition.Left  ? "Adapte_H/Anchor_Top/TopInfoBG/GradientRight" : "Adapte_H/Anchor_Top/TopInfoBG/GradientLeft"); //  渐变节点
    }

    private void InitPlayGameInfo()
    {
        if (GameModeUI == State.GameMode.Single)
            return;
        CCRoomStatus ccRoomStatus = GameData.Instance().playSceneData.RoomStatus;

        if (ccRoomStatus != null)
        {
            Vector2 windDir = new Vector2(ccRoomStatus.WindDir.X, ccRoomStatus.WindDir.Y);
            // The wind direction is converted into target 0's local space, normalized, then passed
            // through NetHelper.FormatVector3. Its x component is negated when it is applied
            // below.
            windDir = (Vector2)GameMgr.Instance.TargetMgr.GetTarget(0).InverseTransformDirection(windDir).normalized;
            windDir = (Vector2)NetHelper.FormatVector3(windDir);

            // The round banner and wind are shown here only if the camera state is already gaming.
            // Otherwise they are left to the later callbacks.
            if (GameData.Instance().g_euGameState == EuCameraState.eu_gaming_state)
            {
                OnRoundTurn();
                SetWindState(ccRoomStatus.Wind, new Vector2(-windDir.x, windDir.y), WindState.RefreshTweenMode.NormalRefresh);
			}
        }
    }


    private void InitPlayerInfo(CCBaseData ccBaseData, string strPalyerPostition, string strPlayerGradient)
    {
        UILabel labelName = transform.Find(strPalyerPostition + "/PlayerName").GetComponent<UILabel>();
        // The display name comes from UserBaseItem.GetRealName, which takes two InteractData name
        // fields by ref.
        labelName.text = new UserBaseItem(ccBaseData).GetRealName(ref PanelBase.Game_InteractData.Oppo_UsingName,ref PanelBase.Game_InteractData.Oppo_UsingRobotName);
        AvatarNodeSc avatarNodeSc = transform.Find(strPalyerPostition + "/AvatarNodeSc").GetComponent<AvatarNodeSc>();
        if (null != avatarNodeSc)
        {
            avatarNodeSc.UpdateInfo(ccBaseData, true);
        }
        

        UISprite sprGradient = transform.Find(strPlayerGradient).GetComponent<UISprite>();
        if (null != sprGradient)
        {
            // The blue gradient marks the slot whose id matches the local player, and every other
            // slot gets red.
            if (ccBaseData.Id == PanelBase.Game_PlayerData.BaseItem.m_Id)
                sprGradient.color = colGradient_Self;
            else
                sprGradient.color = colGradient_Oppo;
        }
    }

    /// <summary>
    /// 初始化子弹信息
    /// </summary>
    private void InitBulletInfo()
    {
		// Each match starts with the shortage button not yet clicked and the watched bullet set to
		// the one currently equipped.
		PanelBase.Game_InteractData.IsClickedBulletNotEnough = false;
        PanelBase.Game_InteractData.NotEnough_BulletId = PanelBase.Game_PlayerData.m_EquippedWeaponItem.m_Bullet.m_Id;
        PanelBase.Game_GameStateMgr.RegisterOnChangeEquippedIdListener(OnChangeEquippedId);
        SetArsenalAddBullet();
	}

    private void OnChangeEquippedId()
    {
        // The watched bullet follows the new equipment only if its config m_Access is non-zero.
        // Otherwise the previous watched id is kept for the supply checks.
        if (PanelBase.Game_ConfigFileMgr.BulletCfg[GameData.Instance().GameStateManager.m_iEquippedWeapon.m_Bullet.m_Id].m_Access != 0)  // 有途径获取  变换子弹后 补给值
        {
            PanelBase.Game_InteractData.NotEnough_BulletId = GameData.Instance().GameStateManager.m_iEquippedWeapon.m_Bullet.m_Id;
        }
        // Re-checked because changing equipment can change the gun and its range threshold.
        SetRangeExceedHint();
    }

    /// <summary>
    /// 更新总分显示
    /// </summary>
    public void UpdateScore()
    {
        // Pushes the two stored totals to the labels, using the self/opponent mapping from
        // InitData.
        totalScorePlayer.text = intTotalScorePlayer.ToString();
        totalScoreOppo.text = intTotalScoreOppo.ToString();
    }

	/// <summary>
	/// 显示回合开始
	/// </summary>
	private void ShowRoundTurn()
	{
		if (GameModeUI == State.GameMode.Round)
		{
			roundTurnScript.SetInfo(); // 设置
			roundTurnScript.ShowRoundTurn(); // 显示

			// The countdown twinkle is enabled only when GameMgr.Instance.IsSelf() is true.
			timeWarning.TwinkleOpenStatu = GameMgr.Instance.IsSelf();
			timeSliderRound.TwinkleOpenStatu = GameMgr.Instance.IsSelf();

            CCRoomStatus ccRoomStatus = GameData.Instance().playSceneData.RoomStatus;

            // Turn 0 enlarges the player's total and colors it green while shrinking the
            // opponent's to 0.8 scale in white. Any other turn reverses this, and each tween takes
            // 0.3 seconds.
            if (ccRoomStatus.Turn == 0)
            {
                TweenScale.Begin(totalScorePlayer.gameObject, 0.3f, Vector3.one);
                TweenScale.Begin(totalScoreOppo.gameObject, 0.3f, 0.8f * Vector3.one);

                TextColorUtil.SetTextColor(totalScorePlayer, TextColorUtil.TextColorType.Green);
                TextColorUtil.SetTextColor(totalScoreOppo, TextColorUtil.TextColorNoShadowType.White);
            }
            else
            {
                TweenScale.Begin(totalScorePlayer.gameObject, 0.3f, 0.8f * Vector3.one);
                TweenScale.Begin(totalScoreOppo.gameObject, 0.3f, Vector3.one);

                TextColorUtil.SetTextColor(totalScorePlayer, TextColorUtil.TextColorNoShadowType.White);
                TextColorUtil.SetTextColor(totalScoreOppo, TextColorUtil.TextColorType.Green);
            }
        }
	}

    /// <summary>
    /// RoundScore隐藏后
    /// </summary>
    private void OnRoundScoreHideUp()
    {
		// The stored callback runs before the labels refresh.
		if (null != onRoundScoreHideUp) 
		{
			onRoundScoreHideUp();
		}
		UpdateScore();
    }


    void SetActiveCtrl(bool isActiveCtrl)
    {
        // The guard skips redundant toggles. When controls are disabled, an open chat picker is
        // closed too.
        if (m_IsActiveCtrl == isActiveCtrl)
            return;
        m_IsActiveCtrl = isActiveCtrl;
		BubbleTools.SetActive (gCtrlFunction, m_IsActiveCtrl, true, false);
		BubbleTools.SetActive (gCtrlFunctionSocial, m_IsActiveCtrl, true, false);
		BubbleTools.SetActive(gCtrlFunctionPause, m_IsActiveCtrl, true, false);

		if (!m_IsActiveCtrl && socialContactSend.IsShow)
            socialContactSend.HideSocialContact();
    }

    void SetActiveCtrlCancel(bool isActive)
    {
        // Same guard pattern as SetActiveCtrl. UpdateAfterStart relies on it by pre-setting the
        // flag.
        if (m_IsActiveCtrlCancel == isActive)
            return;
        m_IsActiveCtrlCancel = isActive;
		BubbleTools.SetActive (gCtrlFunctionCancel, m_IsActiveCtrlCancel, true, false);
	}


	/// <summary>
	/// 弹药不足补给按钮
	/// </summary>
	private void SetArsenalAddBullet()
	{
        // The shortage button shows only when all of these hold: it has not been clicked this
        // match, the watched bullet id is valid and configured with non-zero m_Access, none of it
        // is owned, and the equipped bullet's m_Access is 0. In every other case the arsenal
        // button shows.
        if (!PanelBase.Game_InteractData.IsClickedBulletNotEnough
            && PanelBase.Game_InteractData.NotEnough_BulletId >= 0
			&& null != PanelBase.Game_ConfigFileMgr.BulletCfg[PanelBase.Game_InteractData.NotEnough_BulletId]
			&& PanelBase.Game_ConfigFileMgr.BulletCfg[PanelBase.Game_InteractData.NotEnough_BulletId].m_Access != 0   // 有途径获取
			&& PanelBase.Game_PlayerAssetData.GetBulletInfoItem(PanelBase.Game_InteractData.NotEnough_BulletId).m_Num <= 0
			&& PanelBase.Game_ConfigFileMgr.BulletCfg[PanelBase.Game_PlayerData.m_EquippedWeaponItem.m_Bullet.m_Id].m_Access == 0) {    // 无法自动装备
			NGUITools.SetActive(gBulletBtn, true);
			NGUITools.SetActive(gArsenalBtn, false);
		} else {
			NGUITools.SetActive(gBulletBtn, false);
			NGUITools.SetActive(gArsenalBtn, true);
		}
	}


    // ========== 聊天表情 ==========

    /// <summary>
    /// 接受聊天信息
    /// </summary>
    /// <param name="chatMsgType"></param>
    /// <param name="msgId"></param>
    private void OnReceiveChatData(SocialContactReceive socialContactReceive, ChatMsgType chatMsgType, int msgId)
    {
        if (null != socialContactReceive)
        {
            socialContactReceive.SetChatMsgInfo(chatMsgType, msgId);
            socialContactReceive.ShowSocialContactReceive();
        }
    }


	/// <summary>
	/// 自动装备子弹
	/// </summary>
	private void OnAutoEquipBullet()
	{
        // Mirrors the shortage check, but requires owned bullets and the auto-equip flag. The flag
        // is cleared before the request, so one arming sends one equip request.
        if (PanelBase.Game_InteractData.IsAutoEquipBullet && PanelBase.Game_InteractData.NotEnough_BulletId >= 0
            && PanelBase.Game_ConfigFileMgr.BulletCfg[PanelBase.Game_InteractData.NotEnough_BulletId] != null
            && PanelBase.Game_ConfigFileMgr.BulletCfg[PanelBase.Game_InteractData.NotEnough_BulletId].m_Access != 0   // 有途径获取
            && PanelBase.Game_PlayerAssetData.GetBulletInfoItem(PanelBase.Game_InteractData.NotEnough_BulletId).m_Num > 0  // 有子弹
            && PanelBase.Game_ConfigFileMgr.BulletCfg[PanelBase.Game_PlayerData.m_EquippedWeaponItem.m_Bullet.m_Id].m_Access == 0) {    // 无法自动装备
			PanelBase.Game_InteractData.IsAutoEquipBullet = false;
            PanelBase.m_NetMgr.SendEquipWeaponRequest((int)Item.ItemType.Bullet, PanelBase.Game_InteractData.NotEnough_BulletId, 1);
		}
	}


    /// <summary>
    /// 离开游戏
    /// </summary>
    public void OnLeaveGame()
    {
        // The round timer is started before leaving the room. The end UI is then requested ahead
        // through the battle message handler.
        StartRoundTimer();
        PanelBase.m_NetMgr.LeaveRoom();
        GameMgr.Instance.m_oBattleNetMsgHandler.PopEndUIAhead();
    }

    /// <summary>
    /// 按键事件-发送聊天信息
    /// </summary>
    /// <param name="chatMsgType"></param>
    /// <param name="msgId"></param>
    public void OnSendPlayerChat(ChatMsgType chatMsgType, int msgId)
    {
        // The message is sent stamped with server time, and the local player's bubble shows right
        // away without waiting for a reply.
        PanelBase.m_NetMgr.SendPlayerChatRequest(TimeUtil.CurrentTimeMills_Server(), (int)chatMsgType, msgId);
        OnReceiveChatData(selfSocialContactReceive, chatMsgType, msgId);
    }

    void LateUpdate()
    {
        // At most one opponent message is taken per frame, and only while the opponent bubble is
        // hidden, so queued messages show one after another.
        if (PanelBase.Game_PlaySceneData.ChatQueue.Count > 0 && !oppoSocialContactReceive.isShow)
        {
            CCChatInfo chatInfo = PanelBase.Game_PlaySceneData.ChatQueue.Dequeue();
            OnReceiveChatData(oppoSocialContactReceive, (ChatMsgType)chatInfo.MsgType, chatInfo.MsgId);
        }
    }

    private void OnArsenalBtnClick(ButtonBase btnBase)
    {
		// Setting this flag makes UpdateSlider start forwarding the countdown to the arsenal
		// panel.
		isClickArsenal = true;
		UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIArsenal, UIMgr.UIPanelMode.Panel);
    }
    private void OnBulletBtnClick(ButtonBase btnBase)
    {
        // Opens only if the panel is not already open. The clicked flag makes SetArsenalAddBullet
        // swap back to the arsenal button.
        if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIBulletNotEnough))
        {   // 如果不存在
            PanelBase.Game_InteractData.IsClickedBulletNotEnough = true;  // 点击子弹不足按钮了
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIBulletNotEnough,UIMgr.UIPanelMode.SubPanel_Cache);
            SetArsenalAddBullet();
        }
    }
    private void OnSocialContactClick(ButtonBase btnBase)
    {
        // Toggles the quick-chat picker between shown and hidden.
        if (null == socialContactSend)
            return;

        if (socialContactSend.IsShow)
        {
            socialContactSend.HideSocialContact();
        }
        else
        {
            socialContactSend.ShowSocialContact();
        }
    }

    

    /// <summary>
    /// The button argument is not read, which lets OnEscapeKeyPressed pass null. The panel opens
    /// only if it is not already open.
    /// </summary>
    private void OnClickPause(ButtonBase btnBase)
    {
        if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIPauseMulti))
        {
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIPauseMulti, UIMgr.UIPanelMode.SubPanel_Cache);
        }
    }
}
