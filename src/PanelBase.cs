/*
 * Base class for UI panels. It maps Unity callbacks to virtual hooks: Awake calls PanelAwake,
 * Start calls Init and UpdateLanguage, and after the end of that first frame UpdateAfterStart,
 * UpdateTutorial, UpdateVal and UpdateNotify run and isStart is set. Later enables repeat the last
 * three before PanelOnEnable, and LateUpdate drives PanelUpdate. Static accessors hand all panels
 * shared game data, and DestroySelf closes a panel after a delay, notifying the static
 * onWindowClose listeners first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Sniper;
using Sniper.Mgr;

public class PanelBase : MonoBehaviour {

    protected const float FadeInTime = 0.2f;
    protected const float FadeOutTime = 0.2f;
    /// <summary>
    /// Negative and below the -0.001 cut in DestroyPanelSelf, so passing it hides the panel after
    /// 0.002 s rather than destroying it.
    /// </summary>
    protected const float UnFadeOutTime = -0.002f;

    protected GameObject fadeInGameObject;
    protected bool isFadeIn = true;
    protected bool isFadeOut = true;
    public bool isDisabled = true;
    public bool isStatic;
    public bool isEscapeKey = true;
    protected bool isInit;
    protected bool isStart;

    private TweenScale tweenScale;

    private UIPanel panel;

    public bool m_IsFadeIn
    {
        get { return isFadeIn; }
        set { isFadeIn = value; }
    }

    public bool m_IsFadeOut {
        get { return isFadeOut; }
        set { isFadeOut = value; }
    }

    /// <summary>
    /// Each cached accessor fetches from GameData on first use and stores the result in a static
    /// field shared by all panels; once non-null it is never fetched again. PlaySceneData and
    /// GameStateManager are read fresh on every call.
    /// </summary>
    protected static PlayerData Game_PlayerData { 
        get { 
            if (playerData == null) {
                playerData = GameData.Instance().PlayerData;
            }
            return playerData; 
        } 
    }

    protected static PlayerAssetData Game_PlayerAssetData {
        get {
            if (playerAssetData == null) {
                playerAssetData = GameData.Instance().PlayerAssetData;
            }
            return playerAssetData;
        }
    }

    protected static PlayerComData Game_PlayerComData {
        get {
            if (playerComData == null) {
                playerComData = GameData.Instance().PlayerComData;
            }
            return playerComData;
        }
    }

    protected static InteractData Game_InteractData {
        get {
            if (interactData == null) {
                interactData = GameData.Instance().InteractData;
            }
            return interactData;
        }
    }

    protected static ConfigFileDataMgr Game_ConfigFileMgr
    {
        get
        {
            if (configFileMgr == null)
            {
                configFileMgr = GameData.Instance().ConfigFileMgr;
            }
            return configFileMgr;
        }
    }

    protected static NetData Game_NetData {
        get {
            if (netData == null) {
                netData = GameData.Instance().NetData;
            }
            return netData;
        }
    }

    protected static SettingData Game_SettingData
    {
        get
        {
            if (settingData == null)
            {
                settingData = GameData.Instance().SettingData;
            }
            return settingData;
        }
    }

    protected static OfflineData Game_OfflineData
    {
        get
        {
            if (offlineData == null)
            {
                offlineData = GameData.Instance().OfflineData;
            }
            return offlineData;
        }
    }

    protected static PlaySceneData Game_PlaySceneData
    {
        get
        {
            return GameData.Instance().PlaySceneData;
        }
    }

    protected static GameStateMgr Game_GameStateMgr
    {
        get
        {
            return GameData.Instance().GameStateManager;
        }
    }

    protected static NetMgr m_NetMgr {
        get {
            if (netMgr == null) {
                netMgr = SniperNetWork.Instance.NetMgr;
            }
            return netMgr;
        }
    }

    private static PlayerData playerData;
    private static PlayerAssetData playerAssetData;
    private static PlayerComData playerComData;
    private static InteractData interactData;
    private static ConfigFileDataMgr configFileMgr;
    private static NetData netData;
    private static SettingData settingData;
    private static OfflineData offlineData;
    private static NetMgr netMgr;

    public UIMgr.UIPanelType type;

    /// <summary>
    /// Static, so every listener hears the close of every panel, with the closing panel's type.
    /// </summary>
    protected static Action<UIMgr.UIPanelType> onWindowClose;

    public int Depth {
        get {
            if (panel == null) {
                panel = transform.GetComponent<UIPanel>();
            }
            return panel.depth;
        }
        set {
            if (panel == null) {
                panel = transform.GetComponent<UIPanel>();
            }
            panel.depth = value;
        }
    }

    /// <summary>
    /// Returns false and changes nothing for a null listener; true otherwise, after adding or
    /// removing it.
    /// </summary>
    public static bool Do_OnWindowClose(Action<UIMgr.UIPanelType> listener, bool isRegister) {
        if (null == listener) {
            return false;
        }
        if (isRegister) {
            onWindowClose += listener;
        } else {
            onWindowClose -= listener;
        }
        return true;
    }

    private void Awake() {
        PanelAwake();
    }

    /// <summary>
    /// The UIPanel is cached here in case Depth has not been read yet.
    /// </summary>
    void Start() {
        if (panel == null) {
            panel = transform.GetComponent<UIPanel>();
        }

        fadeInGameObject = gameObject;

        Init();

        UpdateLanguage();

        StartCoroutine(AfterStart());
    }

    /// <summary>
    /// isStart keeps the first enable, before AfterStart has run, from refreshing twice.
    /// </summary>
    void OnEnable() {
        if (isStart) {
            UpdateTutorial();
            UpdateVal();
            UpdateNotify();
        }

        PanelOnEnable();
    }

    void LateUpdate() {
        PanelUpdate();
    }

    private IEnumerator AfterStart() {
        // Waiting to the end of frame lets the Start of every panel created this frame finish
        // first.
        yield return new WaitForEndOfFrame();

        UpdateAfterStart();
        UpdateTutorial();
        UpdateVal();
        UpdateNotify();

        isStart = true;
    }

    /// <summary>
    /// The sign of delay picks the outcome: it waits |delay| seconds, then destroys for delay above
    /// -0.001 and only deactivates otherwise. Example: -0.7 waits 0.7 s and hides; 0 destroys right
    /// away.
    /// </summary>
    private IEnumerator DestroyPanelSelf(float delay) {
        yield return new WaitForSeconds(Mathf.Abs(delay));

        if (null != onWindowClose) {
            onWindowClose(type);
        }

        OnPanelDisable();

        if (delay > -0.001f) {
            Destroy(gameObject);
        } else {
            gameObject.SetActive(false);
        }
    }

    protected virtual void PanelAwake() {
        
    }

    protected virtual void UpdateAfterStart() {

    }

    protected virtual void OnPanelDisable()
    {

    }

    protected virtual void Init() {
        
    }

    protected virtual void PanelUpdate() {
        
    }

    protected virtual void PanelOnEnable() {

    }

    public virtual float FadeIn() {

        return 0.0f;

    }

    /// <summary>
    /// Default closes with no animation, destroying immediately whatever dontDestroy says, and
    /// reports 0 s.
    /// </summary>
    public virtual float FadeOut(bool dontDestroy = false) {

        Destroy(gameObject);

        return 0.0f;

    }

    protected void OnFadeOutFinish() {

        Destroy(gameObject);

    }

    public virtual void UpdateVal() {
        
    }

    public virtual void UpdateLanguage() {
        
    }

    public virtual void UpdateTutorial() {
        
    }

    public virtual void UpdateNotify() {
        
    }

    protected virtual void OnDisConnect() {
        
    }

    public virtual void OnEscapeKeyPressed() {
        // Only closes when this panel's type is the top sub-panel.
        if (UIMgr.Instance.TopSubPanelType == type) {
            UIMgr.Instance.DisablePanel(type, false);
        }
    }

    protected void DestroySelf(float delay) {
        // An inactive object cannot run the coroutine, so the close is skipped entirely.
        if (!gameObject.activeSelf) {
            return;
        }
        StartCoroutine(DestroyPanelSelf(delay));
    }

    protected void ResetCircleSpriteScale(GameObject spriteObj) {
        UISprite uiSprite = spriteObj.GetComponent<UISprite>();
        // Divides by the panel's x scale to cancel it; width 100 at scale 2 becomes 50.
        uiSprite.width = Mathf.RoundToInt(uiSprite.width / transform.localScale.x);
    }

    protected void SetText(Transform tInfo, string textKey) {
        // A null transform or empty key is logged and ignored; a transform without a UILabel is
        // ignored silently.
        if (null == tInfo || string.IsNullOrEmpty(textKey)) {
            Debug.LogError("tInfo = " + tInfo + " textKey = " + textKey);
            return;
        }
        UILabel label = tInfo.gameObject.GetComponent<UILabel>();
        if (null != label) {
            label.text = LanguageUtil.GetValue(textKey);
        }
    }
}
