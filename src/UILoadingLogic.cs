/*
 * Drives the loading panel. It shows a description, a progress bar and buttons for each load step,
 * and it loads target scenes asynchronously through an intermediate loading scene. The static
 * LoadTo methods either store the wanted load type and scene name in statics and switch to the
 * loading scene, or, if that scene is already open, start the load on the live instance. When the
 * panel starts, UpdateAfterStart replays a cached step and the stored load type. Each frame
 * PanelUpdate then moves the bar: from downloaded byte counts while resources download, or by
 * easing toward the async scene progress, which also rotates tips and releases activation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sniper.Tutorial;
using UnityEngine;

public class UILoadingLogic : PanelBase
{
    #region 数据定义
    /// <summary>
    /// Milliseconds, because it is added to server time in milliseconds: a new tip is picked every
    /// 3000 ms.
    /// </summary>
    private const float tipIntervalRefreshTime = 3000;

    private UILabel labDes;
    private Transform tLoading;
    private Transform tGameIcon;

    private UILabel labTips;

    private Transform tProgress;
    private UILabel labProgress;
    private UISlider sldProgress;
    private float progressValue;
    /// <summary>
    /// Multiplied by deltaTime to form the Lerp factor. At 60 fps each frame closes about 3.3% of
    /// the remaining gap.
    /// </summary>
    private float loadSpeed = 2;
    private AsyncOperation asyncOperation;

    private Transform tBtnPlayOffline;

    private Transform tBtnTutorial;
    private bool isActive_BtnPlayOffline;
    private bool isActive_BtnTutorial;

    /// <summary>
    /// Current step, set only through SetLoadStep. PanelUpdate switches on it every frame.
    /// </summary>
    private LoadStep LOAD_STEP;
    /// <summary>
    /// A value of -1 means no download sample has been taken yet. dlRsTotalSize is read once when
    /// the DownLoadRs step is entered.
    /// </summary>
    private long alreadyDlRsSize = -1;
    private long dlRsTotalSize = -1;

    /// <summary>
    /// Static, so the tips are fetched from LanguageUtil once and kept across loading panel
    /// instances. FindTipRefreshId fills it lazily.
    /// </summary>
    private static List<string> list_Tips;

    /// <summary>
    /// These statics survive the switch into the loading scene. The static LoadTo methods set them
    /// before LoadLevel, and UpdateAfterStart reads them in the new panel.
    /// </summary>
    private static LoadType STARTUP_LOAD_TYPE = LoadType.StartGame;
    /// <summary>
    /// Set by Cache_LoadStep before the panel exists, then reset to None after UpdateAfterStart
    /// consumes it.
    /// </summary>
    private static LoadStep STARTUP_LOAD_STEP = LoadStep.None;
    public static string Load_SceneName = string.Empty;

    private static string Text_DownLoadRs = string.Empty;

    /// <summary>
    /// A value of -1 means no tip has been shown, so the first random pick is accepted as is.
    /// </summary>
    private static int tipCurRefreshId = -1;

    private static long tipNextRefreshTime = -1;

    private static UILoadingLogic instance;
    #endregion

    #region 构造函数和属性
    public static UILoadingLogic Instance
    {
        get { return instance; }
    }

    public static LoadType NET_STARTUP_LOAD_TYPE
    {
        get { return STARTUP_LOAD_TYPE; }
    }

    /// <summary>
    /// Clearing the static instance stops the static entry points from using a destroyed panel. The
    /// escape listener removed here is the one added in UpdateAfterStart.
    /// </summary>
    void OnDestroy()
    {
        instance = null;
        UIMgr.Instance.ClearAllPanels();
        UIMgr.Instance.UnRegisterOnEscapeKeyListener(OnEscapeKeyPressed, UIMgr.UIPanelType.UILoadingLogic);
    }
    #endregion

    #region 继承方法
    protected override void PanelAwake()
    {
        instance = this;
    }

    /// <summary>
    /// The isInit guard lets SetLoadStep call this before every step change without rebinding. For
    /// Cooperation or Timing battle scenes, the description, spinner, icon and tips are hidden.
    /// </summary>
    protected override void Init()
    {
        if (isInit) { return; }
        isInit = true;
        InitLoadingLogicInfo();
        if (SceneNameUtil.IsBattleScene(Load_SceneName)) {
            if (Game_GameStateMgr.GameMode == State.GameMode.Cooperation || Game_GameStateMgr.GameMode == State.GameMode.Timing) {
                Instance.SetBattleSceneMode();
            }
        }
    }

    protected override void UpdateAfterStart()
    {
        // Only a cached UnpackLocalRs is replayed; any other cached step is dropped by the reset
        // that follows.
        switch (STARTUP_LOAD_STEP) {
        case LoadStep.None:
            break;
        case LoadStep.UnpackLocalRs:
            SetLoadStep(LoadStep.UnpackLocalRs);
            break;
        }
        STARTUP_LOAD_STEP = LoadStep.None;

        switch (STARTUP_LOAD_TYPE) {
        case LoadType.StartGame:
            break;
        case LoadType.LoadMainScene:
            StartLoadMainScene();
            break;
        case LoadType.LoadGameScene:
            StartLoadGameScene(Load_SceneName);
            break;
        case LoadType.ReloadGame:
            StartReloadGame();
            break;
        default:
            break;
        }

        // Registered only after start; OnDestroy removes it.
        UIMgr.Instance.RegisterOnEscapeKeyListener(OnEscapeKeyPressed, UIMgr.UIPanelType.UILoadingLogic);
    }

    protected override void PanelUpdate()
    {
        switch (LOAD_STEP) {
            case LoadStep.None:
                break;
            case LoadStep.UnpackLocalRs:                
                break;
            case LoadStep.Connect:
                break;
            case LoadStep.CheckRsAndVersion:
                break;
            case LoadStep.DownLoadRs:
                // The labels update only when the downloaded counter has changed and a positive
                // total is known. For example, 250000 of 1000000 gives 0.25, so the labels show
                // "25%" and "(250/1000k)", with sizes integer-divided by 1000.
                if (alreadyDlRsSize != ResourcesMgr.alreadyDlSizePriority0_1 && dlRsTotalSize > 0) {
                    alreadyDlRsSize = ResourcesMgr.alreadyDlSizePriority0_1;
                    progressValue = Mathf.Clamp01((float)alreadyDlRsSize / (float)dlRsTotalSize);
                    labProgress.text = (int)(progressValue * 100) + "%";
                    sldProgress.value = progressValue;
                    
                    labDes.text = Text_DownLoadRs + "(" + alreadyDlRsSize / 1000 + "/" + dlRsTotalSize / 1000 + "k)";
                }

                // When the total is 0 or -1 there is nothing to measure, so the bar is shown full
                // at 100%.
                if (dlRsTotalSize <= 0) {
                    labDes.text = Text_DownLoadRs;
                    progressValue = 1;
                    labProgress.text = (int)(progressValue * 100) + "%";
                    sldProgress.value = progressValue;
                }
                break;
            case LoadStep.LoadRs:
                break;
            case LoadStep.CreateAccount:
                break;
            case LoadStep.Login:
                break;
            case LoadStep.LoadScene:
                // Until the coroutine creates asyncOperation, progressValue is moved by the
                // coroutine's warm-up loop and only displayed here.
                if (asyncOperation != null) {
                    float progress = progressValue;
                    // An async load with allowSceneActivation false stops at 0.9, so 0.9 or more
                    // is treated as a target of 1.
                    if (asyncOperation.progress < 0.9f)
                    {
                        progress = asyncOperation.progress;
                    }
                    else
                    {
                        progress = 1;
                    }
                    
                    // Lerp only approaches the target, which is why activation starts at 0.99. For
                    // example, at 0.95 with target 1 and deltaTime 0.016, it gains 0.05*0.032 =
                    // 0.0016 that frame.
                    if (progressValue < progress) {
                        progressValue = Mathf.Lerp(progressValue, progress, Time.deltaTime * loadSpeed);
                    }
                    if(progressValue >= 0.99f)
                        asyncOperation.allowSceneActivation = true;
                }
                labProgress.text = (int)(progressValue * 100) + "%";
                sldProgress.value = progressValue;

                // Once server time passes the scheduled refresh, a different random tip is shown
                // and the next refresh is set.
                if (tipNextRefreshTime < TimeUtil.CurrentTimeMills_Server()) {
                    FindTipRefreshId();
                    labTips.text = list_Tips[tipCurRefreshId];
                }
                break;
        }
    }

    public override void OnEscapeKeyPressed()
    {
        // During scene loading the key is ignored. Otherwise the first press shows the exit
        // prompt, and a press while the prompt is showing quits.
        if (LOAD_STEP != LoadStep.LoadScene) {
            if (UINotify.Instance.IsShowingExitGame) {
                Application.Quit();
            } else {
                UINotify.Instance.EnableExitGame();
            }
        }
    }
    #endregion

    #region 自定义方法
    /// <summary>
    /// Looks up child objects by fixed paths under "Adapte_S" and binds both button clicks. Init
    /// must run this before SetLoadStep touches any label.
    /// </summary>
    private void InitLoadingLogicInfo()
    {
        Transform tAnchorBottom = transform.Find("Adapte_S/Anchor_Bottom");
        labDes = tAnchorBottom.Find("LabDes").GetComponent<UILabel>();
        labTips = tAnchorBottom.Find("LabTips").GetComponent<UILabel>();

        tLoading = tAnchorBottom.Find("Loading");
        
        tProgress = tAnchorBottom.Find("Progress");
        labProgress = tProgress.Find("LabProgress").GetComponent<UILabel>();
        sldProgress = tProgress.Find("SldProgress").GetComponent<UISlider>();

        Transform tAnchorTopR = transform.Find("Adapte_S/Anchor_TopR");
        tBtnPlayOffline = tAnchorTopR.Find("BtnPlayOffline");

        Transform tAnchorCenter = transform.Find("Adapte_S/Anchor_Center");
        tGameIcon = tAnchorCenter.Find("GameIcon");

        Transform tAnchorTopL = transform.Find("Adapte_S/Anchor_TopL");
        tBtnTutorial = tAnchorTopL.Find("BtnTutorial");
        UILabel labTutorialState = tBtnTutorial.Find("BtnIcon/BtnInfo").GetComponent<UILabel>();
        // Any tutorial state other than Close shows "TUTORIAL ON".
        labTutorialState.text = GameSetting.TUTORIALSTATE == GameSetting.TutorialState.Close ? "TUTORIAL OFF" : "TUTORIAL ON";

        ButtonBase.SetClickEvent(tBtnPlayOffline, OnClickPlayOffline, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tBtnTutorial, OnClickTutorial, ButtonBase.TweenType.TweenScale);
    }

    private void OnClickPlayOffline(ButtonBase buttonBase)
    {
        Debug.Log("OnClickPlayOffline");
        PlayOffline();
    }

    private void OnClickTutorial(ButtonBase buttonBase)
    {
        UILabel labTutorialState = tBtnTutorial.Find("BtnIcon/BtnInfo").GetComponent<UILabel>();
        // Toggles only between Close and Normal; any other state is left unchanged and only the
        // label is refreshed.
        if (GameSetting.TUTORIALSTATE == GameSetting.TutorialState.Close)
        {
            GameSetting.TUTORIALSTATE = GameSetting.TutorialState.Normal;
        }
        else if (GameSetting.TUTORIALSTATE == GameSetting.TutorialState.Normal)
        {
            GameSetting.TUTORIALSTATE = GameSetting.TutorialState.Close;
        }
        labTutorialState.text = GameSetting.TUTORIALSTATE == GameSetting.TutorialState.Close ? "TUTORIAL OFF" : "TUTORIAL ON";
    }

    /// <summary>
    /// Calls Init first so the references exist even when this runs before the panel's own start.
    /// Each step sets the description text, progress bar visibility and offline button; the offline
    /// button is hidden only for None, UnpackLocalRs and LoadScene.
    /// </summary>
    public void SetLoadStep(LoadStep loadStep)
    {
        Init();
        LOAD_STEP = loadStep;
        switch (LOAD_STEP) {
            case LoadStep.None:
                LanguageUtil.SetText(labDes, "Info_Load_Connect");
                NGUITools.SetActive(tProgress.gameObject, false);
                SetActiveBtnPlayOffline(false);
                break;
            case LoadStep.UnpackLocalRs:
                labDes.text = "UnpackLocalRs";
                NGUITools.SetActive(tProgress.gameObject, false);
                SetActiveBtnPlayOffline(false);  
                break;
            case LoadStep.Connect:
                labDes.text = "Connect";
                NGUITools.SetActive(tProgress.gameObject, false);
                SetActiveBtnPlayOffline(true);
                break;
            case LoadStep.CheckRsAndVersion:
                LanguageUtil.SetText(labDes, "Info_Load_CheckRsAndVersion");
                NGUITools.SetActive(tProgress.gameObject, false);
                SetActiveBtnPlayOffline(true);
                break;
            case LoadStep.DownLoadRs:
                // The total is captured once on entering the step, and PanelUpdate divides the
                // live counter by it.
                Text_DownLoadRs = LanguageUtil.GetValue("Info_Load_DownLoadRs");
                dlRsTotalSize = ClientRsInfoCfgData.GetTotalNeedDlRsSize_Priority_0_1();
                LanguageUtil.SetText(labDes, "Info_Load_DownLoadRs");
                NGUITools.SetActive(tProgress.gameObject, true);
                SetActiveBtnPlayOffline(true);
                break;
            case LoadStep.LoadRs:
                LanguageUtil.SetText(labDes, "Info_Load_LoadRs");
                NGUITools.SetActive(tProgress.gameObject, false);
                SetActiveBtnPlayOffline(true);
                break;
            case LoadStep.CreateAccount:
            case LoadStep.Login:
            case LoadStep.CheckRequire:
                LanguageUtil.SetText(labDes, "Info_Load_Login");
                NGUITools.SetActive(tProgress.gameObject, false);
                SetActiveBtnPlayOffline(true);
                break;
            case LoadStep.LoadScene:
                // The first tip is picked here right away, which also schedules when PanelUpdate
                // will replace it.
                FindTipRefreshId();
                labTips.text = list_Tips[tipCurRefreshId];
                NGUITools.SetActive(tProgress.gameObject, true);
                SetActiveBtnPlayOffline(false);
                break;
        }
        // Tips and description are never shown together: tips only during scene loading, the
        // description otherwise.
        labTips.enabled = LoadStep.LoadScene == LOAD_STEP;
        labDes.enabled = LoadStep.LoadScene != LOAD_STEP;

        // Passes the step on to the tutorial loading overlay when one exists.
        if (Sniper.Tutorial.TutorialLoading.Instance != null)
            Sniper.Tutorial.TutorialLoading.Instance.SetLoadStep(LOAD_STEP);

        if (LOAD_STEP == LoadStep.LoadScene) {
            PrmtInfoUtil.DownloadAllPrmtRs();
        }
    }

    public void SetBattleSceneMode()
    {
        Transform tAnchorBottom = transform.Find("Adapte_S/Anchor_Bottom");
        labDes = tAnchorBottom.Find("LabDes").GetComponent<UILabel>();
        tLoading = tAnchorBottom.Find("Loading");

        Transform tAnchorCenter = transform.Find("Adapte_S/Anchor_Center");
        tGameIcon = tAnchorCenter.Find("GameIcon");

        NGUITools.SetActive(labDes.gameObject, false);
        NGUITools.SetActive(tLoading.gameObject, false);
        NGUITools.SetActive(tGameIcon.gameObject, false);
        NGUITools.SetActive(labTips.gameObject, false);
    }

    /// <summary>
    /// The cached flag skips redundant calls unless isForce is set. Because the flag starts false,
    /// a first call with false does nothing.
    /// </summary>
    private void SetActiveBtnPlayOffline(bool isActive, bool isForce = false)
    {
        if (isActive_BtnPlayOffline == isActive && !isForce) { return; }
        isActive_BtnPlayOffline = isActive;
        BubbleTools.SetActive(tBtnPlayOffline.gameObject, isActive_BtnPlayOffline, true, false);
    }

    private void SetActiveBtnTutorial(bool isActive, bool isForce = false)
    {
        if (isActive_BtnTutorial == isActive && !isForce) { return; }
        isActive_BtnTutorial = isActive;
        BubbleTools.SetActive(tBtnTutorial.gameObject, isActive_BtnTutorial, true, false);
    }

    /// <summary>
    /// Rerolls until the index differs from the previous one, but only when there is more than one
    /// tip; with a single tip, index 0 repeats.
    /// </summary>
    private void FindTipRefreshId()
    {
        if (list_Tips == null) {
            list_Tips = LanguageUtil.GetTipsValue();
        }
        int curTipRefreshId;
        do {
            curTipRefreshId = UnityEngine.Random.Range(0, list_Tips.Count);
        } while (list_Tips.Count > 1 && curTipRefreshId == tipCurRefreshId);
        
        tipCurRefreshId = curTipRefreshId;
        tipNextRefreshTime = TimeUtil.CurrentTimeMills_Server() + (long)tipIntervalRefreshTime;
    }

    //==========================LoadScene===============================

    public void StartLoadMainScene()
    {
        SetLoadStep(LoadStep.LoadScene);
        StartCoroutine(LoadMainScene());
    }

    public void StartLoadGameScene(string sceneName)
    {
        SetLoadStep(LoadStep.LoadScene);
        StartCoroutine(LoadGameScene(sceneName));
    }

    /// <summary>
    /// Resets the later network sub-states to NONE, then re-enters the connect state so the whole
    /// connect, check, download, account and login sequence runs again.
    /// </summary>
    public void StartReloadGame()
    {
        NetSM.checkRsState.state = MStateMachine._State.NONE;
        NetSM.dlFileState.state = MStateMachine._State.NONE;
        NetSM.cAccountState.state = MStateMachine._State.NONE;
        NetSM.loginState.state = MStateMachine._State.NONE;
        NetSM.checkRequireState.state = MStateMachine._State.NONE;

        m_NetMgr.M_NetSM.ChangeState(NetSM.connectState);
    }

    /// <summary>
    /// Warm-up first: Random.Range with ints excludes the upper bound, so the target is 0.15 to
    /// 0.34. The bar eases toward 1 until it passes that target, and only then does the real load
    /// start with activation held back. PanelUpdate releases it at 0.99.
    /// </summary>
    private IEnumerator LoadMainScene()
    {
        progressValue = 0;
        float randomValue = UnityEngine.Random.Range(15, 35) * 0.01f;
        while (progressValue < randomValue) {
            progressValue = Mathf.Lerp(progressValue, 1, Time.deltaTime * loadSpeed);
            // A zero-second wait resumes the coroutine on the next frame.
            yield return new WaitForSeconds(0);
        }

        asyncOperation = Application.LoadLevelAsync(SceneNameUtil.MainUIScene);
        asyncOperation.allowSceneActivation = false;
        yield return asyncOperation;
    }

    /// <summary>
    /// Same warm-up and held activation as LoadMainScene, but for the given scene name.
    /// </summary>
    private IEnumerator LoadGameScene(string sceneName)
    {
        progressValue = 0;
        float randomValue = UnityEngine.Random.Range(15, 35) * 0.01f;
        while (progressValue < randomValue)
        {
            progressValue = Mathf.Lerp(progressValue, 1, Time.deltaTime * loadSpeed);
            yield return new WaitForSeconds(0);
        }

        asyncOperation = Application.LoadLevelAsync(sceneName);
        asyncOperation.allowSceneActivation = false;
        yield return asyncOperation;
    }

    /// <summary>
    /// The only entry point that resets the time scale. Outside the loading scene, it stores the
    /// type and name and switches scenes so the new panel continues; inside, it restarts loading on
    /// the live instance.
    /// </summary>
    public static void LoadToMainScene()
    {
        Debug.Log("LoadToMainScene");
        Sniper.Mgr.BaseMgr<TimeMgr>.Instance.ResetTimeScale();
        if (null != UIMgr.Instance) {
            UIMgr.Instance.ClearAllPanels();
        }
        if (!Application.loadedLevelName.Equals(SceneNameUtil.LoadingScene))
        {
            STARTUP_LOAD_TYPE = LoadType.LoadMainScene;
            Load_SceneName = SceneNameUtil.MainUIScene;
            Application.LoadLevel(SceneNameUtil.LoadingScene);
        } else {
            Instance.StartLoadMainScene();
        }
    }

    public static void LoadToGameScene(string sceneName)
    {
        Debug.Log("LoadToGameScene " + sceneName);
        if (null != UIMgr.Instance) {
            UIMgr.Instance.ClearAllPanels();
        }
        if (!Application.loadedLevelName.Equals(SceneNameUtil.LoadingScene))
        {
            STARTUP_LOAD_TYPE = LoadType.LoadGameScene;
            Load_SceneName = sceneName;
            Application.LoadLevel(SceneNameUtil.LoadingScene);
        } else {
            Instance.StartLoadGameScene(sceneName);
        }
    }

    public static void LoadToTutorialScene()
    {
        Debug.Log("LoadToTutorialScene");
        if (null != UIMgr.Instance) {
            UIMgr.Instance.ClearAllPanels();
        }
        if (!Application.loadedLevelName.Equals(SceneNameUtil.LoadingScene))
        {
            STARTUP_LOAD_TYPE = LoadType.LoadGameScene;
            // The scene name is the name of the tutorial's scene-type enum value.
            Load_SceneName = ((SceneNameUtil.SceneType)TutorialVar.m_Scene).ToString();
            Application.LoadLevel(SceneNameUtil.LoadingScene);
        } else {
            Instance.StartLoadGameScene(((SceneNameUtil.SceneType)TutorialVar.m_Scene).ToString());
        }
    }

    public static void LoadToTutorialMatch()
    {
        Debug.Log("LoadToTutorialMatch");
        if (null != UIMgr.Instance) {
            UIMgr.Instance.ClearAllPanels();
        }
        if (!Application.loadedLevelName.Equals(SceneNameUtil.LoadingScene))
        {
            STARTUP_LOAD_TYPE = LoadType.LoadGameScene;
            Load_SceneName = SceneNameUtil.TutorialMatch;
            Application.LoadLevel(SceneNameUtil.LoadingScene);
        } else {
            Instance.StartLoadGameScene(SceneNameUtil.TutorialMatch);
        }
    }

    /// <summary>
    /// Marks offline mode and loads local files before heading to the main scene.
    /// </summary>
    public static void PlayOffline()
    {
        Game_InteractData.EnterGameMode = State.EnterGameMode.OfflineMode;
        LoadFileUtil.Offline_LoadFiles();
        LoadToMainScene();
    }

    /// <summary>
    /// The stored scene name is the loading scene itself, because a reload restarts the network
    /// state machine rather than loading another scene.
    /// </summary>
    public static void ReloadGame()
    {
        Debug.Log("ReloadGame");
        if (null != UIMgr.Instance) {
            UIMgr.Instance.ClearAllPanels();
        }
        GameData.Instance().ReloadGame();
        if (!Application.loadedLevelName.Equals(SceneNameUtil.LoadingScene))
        {
            STARTUP_LOAD_TYPE = LoadType.ReloadGame;
            Load_SceneName = SceneNameUtil.LoadingScene;
            Application.LoadLevel(SceneNameUtil.LoadingScene);
        } else {
            Instance.StartReloadGame();
        }
    }

    /// <summary>
    /// The stored step is applied by the next panel's UpdateAfterStart, where only UnpackLocalRs
    /// has an effect.
    /// </summary>
    public static void Cache_LoadStep(LoadStep loadStep)
    {
        STARTUP_LOAD_STEP = loadStep;
    }
    #endregion
}
