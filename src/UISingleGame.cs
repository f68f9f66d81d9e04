/*
 * Single-player match screen over five rounds. Init builds the panel once: it picks the stage
 * config, falling back to stage 1, clears the final score, and wires up the score slider, round
 * popup, wind display and buttons. Each shot goes through OnShootScore, which adds the ring score
 * to the total, the slider and the round popup. When the popup finishes hiding, it calls
 * UpdateRound through OnHideUp, which either advances the round or, after round 5 or on reaching
 * the gold score, closes the screen and opens the win or fail panel. Shooting callbacks show and
 * hide the control and cancel panels through SetActiveCtrl and SetActiveCtrlCancel.
 */
using UnityEngine;
using Sniper.FileType.ConfigItem;

public class UISingleGame : UIPlay
{
    private RoundScore roundScore;
    private ScoreSlider scoreSlider;

    StageCfgItem levelInfo;

    private UILabel roundLabel;
    private WindState windState;

    GameObject gCtrlFunction;               // 控制板;
    GameObject gCtrlFunctionCancel;         // 取消
    
    /// <summary>
    /// Round being played, from 1 to 5. UpdateRound takes it to 6 after the fifth round ends.
    /// </summary>
    private int curRound = 1;

    protected override void Init()
    {
        // isInit keeps a second call from adding another ScoreSlider or subscribing UpdateRound
        // twice.
        if (isInit)
            return;
        
        isInit = true;
        InitAllComponents();

        this.SetActiveCtrl(true);
        this.SetActiveCtrlCancel(false);        
    }

    protected override void UpdateAfterStart()
    {
        InitSingleGameInfo();
        
        // Forcing the flag to true makes the next call pass the equality check in
        // SetActiveCtrlCancel, so the cancel panel is actually deactivated.
        this.m_IsActiveCtrlCancel = true;
        this.SetActiveCtrlCancel(false); 
    }

    public override float FadeIn()
    {
        return 0f;
    }


    public override float FadeOut(bool dontDestroy)
    {
        return 0f;
    }

    public override void OnEscapeKeyPressed()
    {
        // Escape does the same as the pause button. The handler does not use its button argument,
        // so null is passed.
        OnPauseBtnClick(null);
    }

    public override void OnEnterShoot()
    {
        this.m_IsStartAimShoot = false;
        SetActiveCtrl(false);
    }

    public override void OnRecallShoot()
    {
        this.m_IsStartAimShoot = true;
        SetActiveCtrl(true);
    }

    public override void OnStartAimShoot()
    {
        base.OnStartAimShoot();

        this.m_IsStartAimShoot = true;
        SetActiveCtrlCancel(true);        
    }

    public override void OnShot()
    {
        base.OnShot();

        SetActiveCtrlCancel(false);
    }

    public override void OnCancelShoot()
    {
        SetActiveCtrl(true);
        SetActiveCtrlCancel(false); 
    }


    public override void OnShootScore(bool isMiss)
    {
        // Negative ring numbers count as 0, so a miss adds nothing.
        int score = Mathf.Max(0, GameMgr.Instance.MainCamCtl.ringNumber);
        GameData.Instance().GameStateManager.SingleFinalScore += score;
        scoreSlider.AddScore(score);
        roundScore.SetInfo(score);
        roundScore.ShowRoundScore();

        // The game state is set to over on the fifth shot or once the total reaches gold. The
        // result panel itself waits for UpdateRound, after the popup hides.
        if (curRound == 5 || GameData.Instance().GameStateManager.SingleFinalScore >= levelInfo.m_Golden)
        {
            GameData.Instance().g_euGameState = EuCameraState.eu_over_state;
        }
    }


    public override void SetWindState(float wind, Vector2 windDir, WindState.RefreshTweenMode refreshTweenMode = WindState.RefreshTweenMode.NoRefresh)
    {
        windState.SetWindState(wind, windDir, refreshTweenMode); 
    }

    private void InitAllComponents()
    {
        // An unknown stage id falls back to stage 1 so the config lookup below succeeds.
        if(false == PanelBase.Game_ConfigFileMgr.StageCfg.Dict.ContainsKey(PanelBase.Game_InteractData.CurrentStageId))
        {
            Debug.Log("GetAllComponents: not contain  " + PanelBase.Game_InteractData.CurrentStageId);
            PanelBase.Game_InteractData.CurrentStageId = 1;
        }

        GameData.Instance().GameStateManager.SingleFinalScore = 0;

        this.levelInfo = PanelBase.Game_ConfigFileMgr.StageCfg[PanelBase.Game_InteractData.CurrentStageId];

        Transform tAdapte_S = transform.Find("Adapte_S");

        this.roundLabel = tAdapte_S.Find("Anchor_TopL/Round/RoundLabel").GetComponent<UILabel>();
        this.roundLabel.text = "1/5";

        // ScoreSlider is added at runtime and initialised with the stage's gold, silver and bronze
        // thresholds and a starting score of 0.
        this.scoreSlider = tAdapte_S.Find("Anchor_Top/ScoreSlider").gameObject.AddComponent<ScoreSlider>();
        this.scoreSlider.Init(this.levelInfo.m_Golden,
                              this.levelInfo.m_Silver,
                              this.levelInfo.m_Bronze,
                              0);
        this.roundScore = tAdapte_S.Find("Anchor_Top/RoundScore").GetComponent<RoundScore>();
        this.roundScore.Init();
        // The round popup's hide callback drives round progress.
        this.roundScore.OnHideUp += this.UpdateRound;

        gCtrlFunction = tAdapte_S.Find("Anchor_TopR/CtrlFunction").gameObject;
        gCtrlFunctionCancel = tAdapte_S.Find("Anchor_TopR/CtrlFunctionCancel").gameObject;

        this.windState = tAdapte_S.Find("Anchor_TopL/WindState").GetComponent<WindState>();
        this.windState.Init();

        ButtonBase.SetClickEvent(gCtrlFunction.transform.Find("ArsenalBtn"),
                                 OnBulletBtnClick,
                                 ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tAdapte_S.Find("Anchor_TopR/PauseBtn"),
                                 OnPauseBtnClick,
                                 ButtonBase.TweenType.TweenScale);

        ButtonBase.SetClickEvent(gCtrlFunctionCancel.transform.Find("BtnCancel")   // 取消按钮;
                                 , OnClickCancel      
                                 , ButtonBase.TweenType.TweenScale);       
    }

    private void InitSingleGameInfo()
    {               
        // Wind is applied only when the scene has set up the single-player wind but has not yet
        // shown it.
        if (GameMgr.Instance.m_PlaySceneMgr.m_IsInitWindSingle && !GameMgr.Instance.m_PlaySceneMgr.m_IsInitWindSingleShow)
        {
            SetWindState(GameMgr.Instance.m_PlaySceneMgr.m_WindVal
                     , GameMgr.Instance.m_PlaySceneMgr.m_WindDir
                     , WindState.RefreshTweenMode.NormalRefresh);            
        }
    }

    public void UpdateRound()
    {
        // If aiming had started, the control panel is brought back for the next round.
        if (m_IsStartAimShoot)
        {
            SetActiveCtrl(true);
        }

        curRound++;
        // Example: with bronze 30 and gold 60, a total of 28 after five rounds opens the fail
        // panel. Reaching 60 in round 3 ends the game early and, since 60 is at least 30, opens
        // the win panel.
        if (curRound == 6 || GameData.Instance().GameStateManager.SingleFinalScore >= levelInfo.m_Golden)
        {
            NGUITools.SetActive(gameObject, false);
            
            Sniper.Audio.Sound_Result soundResult = new Sniper.Audio.Sound_Result();
            if (GameData.Instance().GameStateManager.SingleFinalScore >= levelInfo.m_Bronze)
            {
                soundResult.PlayWin();
                UIMgr.Instance.DisableAllPanels();
                UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UISingleWin, UIMgr.UIPanelMode.Panel);
            }
            else
            {
                soundResult.PlayLose();
                UIMgr.Instance.DisableAllPanels();
                UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UISingleFail, UIMgr.UIPanelMode.Panel);
            }
        }
        else
        {
            // The shown round number counts up from the initial 1/5.
            roundLabel.text = curRound.ToString() + "/5";
        }
    }


    #region UI事件

    void OnBulletBtnClick(ButtonBase btnBase)
    {
        UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIArsenal, UIMgr.UIPanelMode.Panel);
    }

    void OnPauseBtnClick(ButtonBase btnBase)
    {
        UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIPauseSingle, UIMgr.UIPanelMode.SubPanel_Cache);
    }

    private void SetActiveCtrl(bool isActive)
    {
        // Offline mode always hides the control panel, whatever isActive is.
        if (PanelBase.Game_InteractData.EnterGameMode == State.EnterGameMode.OfflineMode)
        {
            if (m_IsActiveCtrl)
            {
                BubbleTools.SetActive(gCtrlFunction, false, false, false);
            }

            this.m_IsActiveCtrl = false;
            return;
        }

        if (State.EnterGameMode.OnlineMode == PanelBase.Game_InteractData.EnterGameMode)
        {
            // Online mode toggles only on a change of state. Other modes leave the panel as it is.
            if (this.m_IsActiveCtrl == isActive)
                return;

            m_IsActiveCtrl = isActive;
            BubbleTools.SetActive(gCtrlFunction, m_IsActiveCtrl, true, false);
        }
    }
    
    private void SetActiveCtrlCancel(bool isActive)
    {
        // Acts only when the requested state differs from the current one.
        if (m_IsActiveCtrlCancel == isActive)
            return;

        m_IsActiveCtrlCancel = isActive;
        BubbleTools.SetActive(gCtrlFunctionCancel, m_IsActiveCtrlCancel, true, false);
    }

    #endregion
    
    void LateUpdate()
    {
    }
}
