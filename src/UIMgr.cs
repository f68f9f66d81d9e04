/*
 * Serializes the opening and closing of NGUI panels. Callers queue enable and disable requests,
 * and Update runs them one at a time, holding a lock until that panel's fade finishes. Panels sit
 * in a top-level list and a sub-panel list, and the newest active entry in each is its top. A sub
 * panel opened in cache mode parks the sub panel it covers on a stack, and that panel returns when
 * the new one closes. While a request runs, a full-screen panel blocks touches and a backdrop sits
 * under the highest sub panel; Escape goes to the newest registered handler, and every NGUI click
 * and press is forwarded to listeners.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class UIMgr : MonoBehaviour {
    /// <summary>
    /// Each name, through ToString, is also the asset name DoEnablePanel loads, so renaming a
    /// member means renaming its prefab. Null stands for no panel and makes the Do methods just
    /// release the lock.
    /// </summary>
    public enum UIPanelType {
        Null = 0,
        UIArsenal,
        UICrateInfo,
        UICratesPage,
        UIOpenCrate,
        UIEnergyPurchase,
        UIChooseStage,
        UIDisable,
        UIPauseSingle,
        UIPauseMulti,
        UISingleWin,
        UISingleFail,
        UICoinPurchase,
        UICashPurchase,
        UIFreeBonus,
        UIMatching,
        UILadder,
        UIMainMenu,
        UIHomePage,
        UIScreenPanel,
        UISet,
        UISingleGame,
        UIStore,  
        UIMission,
        UIRank,
        UIRecover,
        UITopInfo,
        UIPlayerInfo,
        UIPlayerProfile,
        UIMatchField,
        UIPlayGame,
        UIGameResult,
        UILevelSelect,
        UIRematch,
        UIRematchReject,
        UIReconnect,
        UIConnecting,
        UIWaitResponse,
		UIPerformanceInfo,
        UIWeaponPopover1,
        UIWeaponPopover2,
        UIBulletBase,           
        UIBulletPurchaseCom,    
		UIRankAward,            
		UISocialContact,
		UICurrencyNotEnough,
		UIBulletNotEnough,
		UIMailWindow,
		UISecuredAccount,
		UIRecoveryMethod,
		UISecuredEmail,
		UISecuredPhone,   
		UISecuredSuccess,
		UIHintSingle,
		UIHintDouble,
		UINetWorkError,		
		UISuperSale ,
		UIGetReward,
		UINotify,
        UIModeInfo,
		UILoadingLogic,
		UIRate,
		UIRateFiveStars,
		UIVersionUpdate,
		UIRankLeague,

		UITutorial_Play,
		UITutorial_Wind,
		UITutorial_Welcome,
		UITutorial_ClassicModeRules,
		UITutorial_BackMainMenu,
		UITutorial_OpenCrate,
		UITutorial_SpecialOffer,
		UITutorial_EquipUpgrade,
        UIBattleSceneWaitResponse,
    }

    /// <summary>
    /// Panel goes to the top-level list. Both SubPanel modes go to the sub-panel list and first
    /// queue the current top sub panel to close: SubPanel_Cache keeps it and stacks it for later
    /// return, while SubPanel_NoCache destroys it and clears the stack.
    /// </summary>
    public enum UIPanelMode {
        Panel = 0,
        SubPanel_Cache,
        SubPanel_NoCache,
    }
    public delegate void VoidDelegate(GameObject selectedObject);
    public delegate void BoolDelegate(GameObject selectedObject, bool state);
    private PanelBase screenPanel;
    private PanelBase disablePanel;
    /// <summary>
    /// Paired with disablePanelOtherQueue, so every enqueue must push to both to keep Update's two
    /// Dequeue calls in step; the bool there is the dontDestroy flag.
    /// </summary>
    private Queue<UIPanelType> disablePanelQueue;
    /// <summary>
    /// Paired with enablePanelOtherQueue in the same way; there the bool says whether the panel
    /// belongs in the sub-panel list.
    /// </summary>
    private Queue<UIPanelType> enablePanelQueue;
    private Queue<bool> enablePanelOtherQueue;
    private Queue<bool> disablePanelOtherQueue;
    /// <summary>
    /// Sub panels hidden by SubPanel_Cache opens, newest on top; DisablePanel pops one back when
    /// the top sub panel closes.
    /// </summary>
    private Stack<UIPanelType> cachePanelStack;
    private List<PanelBase> panelList;
    private List<PanelBase> subPanelList;
   
    private VoidDelegate onAllClick;
    private BoolDelegate onAllPress;
    
    /// <summary>
    /// True while a queued request is being carried out. Update sets it, and it is cleared either
    /// at once by DoEnablePanel or DoDisablePanel or by Unlock after the fade delay.
    /// </summary>
    private bool locked = false;

    public static UIMgr Instance;

    /// <summary>
    /// Panels are appended when loaded, so the last entry whose GameObject is active is the newest
    /// visible one; hidden but kept panels are skipped.
    /// </summary>
    public UIPanelType TopPanelType { 
        get {
            if(null == panelList || panelList.Count < 1)
                return UIPanelType.Null;
            for (int i = panelList.Count - 1; i >= 0; i --) {
                if(NGUITools.GetActive(panelList[i].gameObject))
                    return panelList[i].type;
            }
            return UIPanelType.Null;
        }
    }
    public UIPanelType TopSubPanelType {
        get {
            if (null == subPanelList || subPanelList.Count < 1)
                return UIPanelType.Null;
            for (int i = subPanelList.Count - 1; i >= 0; i--) {    
                if (NGUITools.GetActive(subPanelList[i].gameObject))
                    return subPanelList[i].type;
            }
            return UIPanelType.Null;
        }
    }

    /// <summary>
    /// Counts pending work too: a queued sub-panel enable or any cached panel makes this false even
    /// when no sub panel is visible yet.
    /// </summary>
    public bool IsSubPanelEmtpy {
        get {
            foreach (bool isOther in enablePanelOtherQueue) {
                if (isOther)
                    return false;
            }

            if (cachePanelStack.Count > 0)
                return false;

            foreach (PanelBase panelBase in subPanelList) {
                if (null != panelBase && NGUITools.GetActive(panelBase.gameObject))
                    return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Only the first instance becomes Instance, though every instance still builds its own
    /// collections.
    /// </summary>
    void Awake(){
        if(Instance == null)
           Instance = this;
        disablePanelQueue = new Queue<UIPanelType>();
        enablePanelQueue = new Queue<UIPanelType>();
        cachePanelStack = new Stack<UIPanelType>();
        enablePanelOtherQueue = new Queue<bool>();
        disablePanelOtherQueue = new Queue<bool>();
        panelList = new List<PanelBase>();
        subPanelList = new List<PanelBase>();
    }
    
    void Start(){
        // Makes NGUI send every event to this object as well, which is what drives OnClick and
        // OnPress below.
        UICamera.genericEventHandler = gameObject;
        locked = false;
    }

    /// <summary>
    /// Disable requests are taken before enable requests, so when DisablePanel queues a cached
    /// panel's return and then the close, the close still runs first. Only one request starts per
    /// unlocked frame.
    /// </summary>
    void Update(){
        if(!locked){
            if(disablePanelQueue.Count > 0){
                locked = true;
                UIPanelType nextType = disablePanelQueue.Dequeue();
                bool other = disablePanelOtherQueue.Dequeue();
                DoDisablePanel(nextType, other);
            }else if(enablePanelQueue.Count > 0){
                locked = true;
                UIPanelType nextType = enablePanelQueue.Dequeue();
                bool other = enablePanelOtherQueue.Dequeue();
                DoEnablePanel(nextType, other);
            }

            // Touch blocking follows the lock. While locked this whole block is skipped, so
            // touches stay blocked until a later frame finds nothing queued.
            if(locked){
                DisablePlayerTouch();
            }else{
                EnablePlayerTouch();
            }
        }
    }

    #region Monobehaviours

    /// <summary>
    /// NGUI calls this for every click because of genericEventHandler; the object passed on is
    /// NGUI's current selection.
    /// </summary>
    void OnClick() {
        if (onAllClick != null)
            onAllClick(UICamera.selectedObject);
    }

    void OnPress(bool onPress) {
        if (onAllPress != null)
            onAllPress(UICamera.selectedObject, onPress);
    }
    #endregion
    #region Coroutines
    /// <summary>
    /// Lowers the touch blocker after sec seconds.
    /// </summary>
    IEnumerator DelayEnablePlayerTouch(float sec){
        yield return new WaitForSeconds(sec);
        EnablePlayerTouch();
    }   
    /// <summary>
    /// Runs after a fade: it recomputes the backdrop and sub-panel depths for the new set of active
    /// panels, then lets Update take the next request.
    /// </summary>
    IEnumerator Unlock(float delay){
        yield return new WaitForSeconds(delay);
        SetDisablePanel();
        locked = false;
    }
    #endregion
    #region Public Functions
    /// <summary>
    /// 导入UI，除Disable外其余panel冗余数据在此不可见，父节点，相对位置，旋转角度，比例等。
    /// </summary>
    public void EnablePanel(UIPanelType type, UIPanelMode mode = UIPanelMode.Panel){
        /// 频繁开启/关闭界面，导致TopSubPanelType与disablePanelQueue不一致问题.
        if (mode == UIPanelMode.SubPanel_Cache && UIPanelType.Null != TopSubPanelType && !disablePanelQueue.Contains(TopSubPanelType)) {
            // In cache mode the covered sub panel is stacked, has its m_IsFadeOut flag cleared and
            // is queued to close with dontDestroy true, so it is hidden but kept. The Contains
            // check stops a panel that is already queued to close from being stacked twice.
            cachePanelStack.Push(TopSubPanelType);
            PanelBase panel = GetPanelObj(TopSubPanelType).GetComponent<PanelBase>();
            if (null != panel) {
                panel.m_IsFadeOut = false;
            }
            disablePanelQueue.Enqueue(TopSubPanelType);
            disablePanelOtherQueue.Enqueue(true);
        }
        else if (mode == UIPanelMode.SubPanel_NoCache && UIPanelType.Null != TopSubPanelType) {
            // No-cache mode queues the covered sub panel to close with dontDestroy false, which
            // drops it from the list. It also empties the cache stack so nothing returns later.
            if (!disablePanelQueue.Contains(TopSubPanelType)) {
                PanelBase panel = GetPanelObj(TopSubPanelType).GetComponent<PanelBase>();
                if (null != panel) {
                    panel.m_IsFadeOut = false;
                }
                disablePanelQueue.Enqueue(TopSubPanelType);
                disablePanelOtherQueue.Enqueue(false);
            }
            ClearCachePanel();
        }
        // Example: with sub panel A on top, EnablePanel(B, SubPanel_Cache) leaves disable queue
        // [A,true], enable queue [B,true] and stack [A]. A later DisablePanel(B) queues A's
        // return, and Update closes B before reactivating A.
        enablePanelQueue.Enqueue(type);
        enablePanelOtherQueue.Enqueue(mode != UIPanelMode.Panel);
    }

    /// <summary>
    /// Carries out one enable request and must end by releasing locked, either directly or through
    /// Unlock. An existing entry of the type is reused: if hidden it is reactivated and faded in,
    /// and if already showing the call only unlocks. Otherwise the prefab named after the type is
    /// loaded under the first UIRoot with its transform reset. The touch blocker and the backdrop
    /// are kept in their own fields rather than the lists, and they unlock at once.
    /// </summary>
    public void DoEnablePanel(UIPanelType type, bool isSubPanel = false) {
        if(type == UIPanelType.Null){
            locked = false;
            return;
        }
        // 如果界面列表中含有此界面，则启用界面
        for (int i = 0; i < panelList.Count; i++) {
            if (panelList[i].type == type) {
                if (panelList[i].isDisabled) {
                    panelList[i].gameObject.SetActive(true);
                    panelList[i].isDisabled = false;
                    // Hidden panels were taken off the Escape stack when closed, so they register
                    // again here.
                    if (panelList[i].isEscapeKey) {
                        RegisterOnEscapeKeyListener(panelList[i].OnEscapeKeyPressed, panelList[i].type);
                    }
                    float delay = panelList[i].FadeIn();
                    StartCoroutine(Unlock(delay));
                    return;
                }
                // The panel is already showing, so the lock is released now instead of after a
                // fade.
                locked = false;
                return;
            }
        }
        for (int i = 0; i < subPanelList.Count; i++) {
            if (subPanelList[i].type == type) {
                if (subPanelList[i].isDisabled) {
                    subPanelList[i].gameObject.SetActive(true);
                    subPanelList[i].isDisabled = false;
                    if (subPanelList[i].isEscapeKey) {
                        RegisterOnEscapeKeyListener(subPanelList[i].OnEscapeKeyPressed, subPanelList[i].type);
                    }
                    float delay = subPanelList[i].FadeIn();
                    StartCoroutine(Unlock(delay));
                    return;
                }
                locked = false;
                return;
            }
        }
        
        // 否则（界面列表中没有此界面，或被立刻删除了），向列表末尾添加此界面
        GameObject go = AssetsFileDataMgr.LoadUIAsset(type.ToString());
        go.transform.parent = UIRoot.list[0].transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;
        PanelBase panel = go.GetComponent<PanelBase>();
        panel.type = type;
        // Creating the backdrop goes through SetDisablePanel, which calls back into here only
        // while disablePanel is still null. Assigning the field first ends that recursion.
        if (type == UIPanelType.UIDisable) {
            disablePanel = panel;
            SetDisablePanel();
            locked = false;
        } else if(type == UIPanelType.UIScreenPanel){
            screenPanel = panel;
            locked = false;
        } else {
            if (isSubPanel){
                subPanelList.Add(panel);
            }else{
                panelList.Add(panel);
            }
            // The new panel is already in its list, so SetDisablePanel can include it in the
            // sub-panel depth layout.
            SetDisablePanel();
            panel.isDisabled = false;
            float delay = panel.FadeIn();
            if (panel.isEscapeKey) {
                RegisterOnEscapeKeyListener(panel.OnEscapeKeyPressed, panel.type);
            }
            StartCoroutine(Unlock(delay));
        }
        
    }
    /// <summary>
    /// 取得界面GameObject，主要用于实时更新呼叫，找不到为null
    /// </summary>
    public GameObject GetPanelObj(UIPanelType type){
        // Matches by type whether or not the panel is active, checking top-level panels before sub
        // panels. A panel dropped from its list yields null.
        if(panelList == null) return null;

        for(int i = 0; i < panelList.Count; i++)
            if(panelList[i].type == type)
                return panelList[i].gameObject;

        for (int i = 0; i < subPanelList.Count; i++)
            if (subPanelList[i].type == type)
                return subPanelList[i].gameObject;
        return null;
    }

    /// <summary>
    /// Unlike GetPanelObj, only active panels count here, and unlike IsShowing, the isDisabled flag
    /// is not consulted.
    /// </summary>
    public bool IsPanelExist(UIPanelType type){
        for(int i = 0; i < panelList.Count; i++)
            if(NGUITools.GetActive(panelList[i].gameObject) && panelList[i].type == type)
                return true;
        for (int i = 0; i < subPanelList.Count; i++)
            if (NGUITools.GetActive(subPanelList[i].gameObject) && subPanelList[i].type == type)
                return true;

        return false;
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void DisablePanel(UIPanelType type, bool dontDestroy = true){
        // If the top sub panel is closed while panels are cached, the newest cached panel is
        // queued to reopen as a sub panel. The close itself is queued after it but runs first,
        // because Update drains disables before enables.
        if (TopSubPanelType == type && cachePanelStack.Count > 0) {
            enablePanelQueue.Enqueue(cachePanelStack.Pop());
            enablePanelOtherQueue.Enqueue(true);
            PanelBase panel = GetPanelObj(type).GetComponent<PanelBase>();
            if (null != panel) {
                panel.m_IsFadeOut = false;
            }
        }
        // dontDestroy true hides the panel and keeps its entry; false lets DoDisablePanel drop it
        // from the list.
        disablePanelQueue.Enqueue(type);
        disablePanelOtherQueue.Enqueue(dontDestroy);
    }

    /// <summary>
    /// Carries out one disable request. It fades out the first entry of the type, takes it off the
    /// Escape stack, removes it from its list when it is not kept, and unlocks after the fade
    /// delay. A type that is found nowhere just unlocks.
    /// </summary>
    public void DoDisablePanel(UIPanelType type, bool dontDestroy)
    {
        if (type == UIPanelType.Null)
        {
            locked = false;
            return;
        }

        for (int i = 0; i < panelList.Count; i++){
            if (panelList[i].type == type){
                // Static top-level panels are never closed: the break jumps to the sub-panel
                // search, and the request normally ends at the unlock below.
                if (panelList[i].isStatic){
                    break;
                }
                DisablePlayerTouch();
                panelList[i].isDisabled = true;
                float delay = panelList[i].FadeOut(dontDestroy);
                if (panelList[i].isEscapeKey) {
                    UnRegisterOnEscapeKeyListener(panelList[i].OnEscapeKeyPressed, panelList[i].type);
                }
                // Only the list entry is dropped here. The object itself is handed to FadeOut with
                // the same flag, and a later enable of this type loads a fresh copy.
                if (!dontDestroy) {
                    panelList[i] = null;
                    panelList.RemoveAt(i);

                }
                StartCoroutine(Unlock(delay));
                return;
            }
        }
        for (int i = 0; i < subPanelList.Count; i++) {
            if (subPanelList[i].type == type) {
                DisablePlayerTouch();
                subPanelList[i].isDisabled = true;
                float delay = subPanelList[i].FadeOut(dontDestroy);
                if (subPanelList[i].isEscapeKey) {
                    UnRegisterOnEscapeKeyListener(subPanelList[i].OnEscapeKeyPressed, subPanelList[i].type);
                }
                // 从界面列表中移除
                if (!dontDestroy) {
                    subPanelList[i] = null;
                    subPanelList.RemoveAt(i);

                }
                StartCoroutine(Unlock(delay));
                return;
            }
        }
        locked = false;
    }
    
    /// <summary>
    /// Refreshes values on active panels and on the main menu, then also runs the notify refresh.
    /// </summary>
    public void UpdateUI(){
        if(panelList == null || subPanelList == null) return;
        for(int i = 0; i < panelList.Count; i++){
            if (panelList[i].gameObject.activeInHierarchy)
                panelList[i].UpdateVal();
        }
        for(int i = 0; i < subPanelList.Count; i++){
            if (subPanelList[i].gameObject.activeInHierarchy)
                subPanelList[i].UpdateVal();
        }
        if (null != UIMainMenu.Instance)
            UIMainMenu.Instance.UpdateVal();

        UpdateUINotify();
    }

    /// <summary>
    /// Re-applies localized text, but only to panels that are active at the time of the call.
    /// </summary>
    public void UpdateUILanguage() {
        if (panelList == null || subPanelList == null)
            return;
        for (int i = 0; i < panelList.Count; i++) {
            if (panelList[i].gameObject.activeInHierarchy)
                panelList[i].UpdateLanguage();
        }
        for (int i = 0; i < subPanelList.Count; i++) {
            if (subPanelList[i].gameObject.activeInHierarchy)
                subPanelList[i].UpdateLanguage();
        }
    }

	/// <summary>
	/// Makes the same walk as UpdateUI, calling each active panel's tutorial update and then the
	/// main menu's.
	/// </summary>
	public void UpdateUITutorial(){
		if(panelList == null || subPanelList == null) return;
		for(int i = 0; i < panelList.Count; i++){
			if (panelList[i].gameObject.activeInHierarchy)
				panelList[i].UpdateTutorial();
		}
		for(int i = 0; i < subPanelList.Count; i++){
			if (subPanelList[i].gameObject.activeInHierarchy)
				subPanelList[i].UpdateTutorial();
		}
        if (null != UIMainMenu.Instance)
            UIMainMenu.Instance.UpdateTutorial();
	}

    public void UpdateUINotify() {
        if (panelList == null || subPanelList == null)
            return;
        for (int i = 0; i < panelList.Count; i++) {
            if (panelList[i].gameObject.activeInHierarchy)
                panelList[i].UpdateNotify();
        }
        for (int i = 0; i < subPanelList.Count; i++) {
            if (subPanelList[i].gameObject.activeInHierarchy)
                subPanelList[i].UpdateNotify();
        }

        if (null != UIMainMenu.Instance)
            UIMainMenu.Instance.UpdateNotify();
    }
    #endregion
    #region helper
    /// <summary>
    /// Raises the full-screen panel to depth 100 so that it covers the panels and takes touches.
    /// The panel is created on first use.
    /// </summary>
    private void DisablePlayerTouch(){
        if(null == screenPanel){
            DoEnablePanel(UIPanelType.UIScreenPanel);
        }
        int depth = 100;
        if(screenPanel.Depth == depth)
            return;
        screenPanel.Depth = depth;
    }
    /// <summary>
    /// Depth -1 drops the blocker below the panels so touches get through; nothing happens before
    /// the blocker exists.
    /// </summary>
    private void EnablePlayerTouch(){
        if(screenPanel == null || screenPanel.Depth == -1)
            return;
        screenPanel.Depth = -1;
        
    }
    
    /// <summary>
    /// Gives each active sub panel, in list order, depth 10 plus 4 for every earlier active sub
    /// panel, and puts the backdrop one below the highest. Example: three active sub panels get 10,
    /// 14 and 18, and the backdrop gets 17, so it covers the first two but not the newest.
    /// </summary>
    private void SetDisablePanel(){
        if(null == disablePanel){
            DoEnablePanel(UIPanelType.UIDisable);
        }
        int realDepth = -1;
        bool hasDisable = false;
        int count = 0;
        for (int i = 0; i < subPanelList.Count; i++){
            if (subPanelList[i].gameObject.activeInHierarchy) {
                hasDisable = true;
                if (subPanelList[i].Depth != (count * 4) + 10) {
                    subPanelList[i].Depth = (count * 4) + 10;
                }
                if (realDepth < (count * 4) + 10) {
                    realDepth = (count * 4) + 10;
                }
                count++;
            }
        }

        if (hasDisable) {
            disablePanel.gameObject.SetActive(true);
            disablePanel.Depth = realDepth-1;
        }else if (cachePanelStack.Count > 0 || (enablePanelOtherQueue.Count > 0 && enablePanelOtherQueue.Peek())) {
            // With no sub panel showing, the backdrop stays up while cached panels wait or the
            // next queued enable is a sub panel. In that case it keeps its depth from the last
            // layout.
            disablePanel.gameObject.SetActive(true);
        }else{
            disablePanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clears the cache first so the DisablePanel calls below do not queue cached panels to reopen.
    /// Sub panels are queued to be destroyed and top-level panels to be hidden, and already hidden
    /// panels are skipped. The lists only change when the queued requests run.
    /// </summary>
    public void DisableAllPanels(){
        if(panelList == null) return;
        ClearCachePanel();
        for(int i = 0; i < subPanelList.Count; i++){
            if(subPanelList[i].isDisabled) continue;
            DisablePanel(subPanelList[i].type, false);
        }
        for(int i = 0; i < panelList.Count; i++){
            if(panelList[i].isDisabled) continue;
            DisablePanel(panelList[i].type);
        }
    }

    /// <summary>
    /// Queues the same requests as DisableAllPanels; top-level panels are queued with the default
    /// flag, which keeps them.
    /// </summary>
    public void DestroyAllPanels(){
        ClearCachePanel();
        for(int i = 0; i < subPanelList.Count; i++){
            if(subPanelList[i].isDisabled) continue;
            DisablePanel(subPanelList[i].type, false);
        }
        for(int i = 0; i < panelList.Count; i++){
            if(panelList[i].isDisabled) continue;
            DisablePanel(panelList[i].type);
        }
    }

    /// <summary>
    /// Forgets all tracked panels, cached types and Escape handlers without touching their
    /// GameObjects. Queued requests, the backdrop and the touch blocker are left as they are.
    /// </summary>
    public void ClearAllPanels(){
        subPanelList.Clear();
        panelList.Clear();

        cachePanelStack.Clear();
        ClearOnEscapeKeys();
    }
    
    public bool IsShowing(UIPanelType type){
       
        // Goes by isDisabled, so a panel whose close is queued but not yet run still counts as
        // showing.
        if(panelList != null){
            for (int i = 0; i < panelList.Count; i++) {
                if (panelList[i].type == type && !panelList[i].isDisabled){
                    return true;
                }
            }
        }
       
        if(subPanelList != null){
            for (int i = 0; i < subPanelList.Count; i++) {
                if (subPanelList[i].type == type && !subPanelList[i].isDisabled){
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Removes every occurrence of type from the cache and keeps the rest in order. Example: with
    /// A, B, C from top to bottom, removing B enumerates A and C into tmpCache as C over A. Pushing
    /// those back leaves A above C.
    /// </summary>
    public void DisableCachePanel(UIPanelType type){
        Stack<UIPanelType> tmpCache = new Stack<UIPanelType>();
        foreach(UIPanelType panel in cachePanelStack) {
            if (panel != type) {
                tmpCache.Push(panel);
            }
        }
        cachePanelStack.Clear();
        foreach(UIPanelType panel in tmpCache) {
            cachePanelStack.Push(panel);
        }
        tmpCache.Clear();
    }
    /// <summary>
    /// Pushes type onto the cache by hand, so the next close of the top sub panel reopens it.
    /// </summary>
    public void EnableCachePanel(UIPanelType type) {
        if(null == cachePanelStack)
            cachePanelStack = new Stack<UIPanelType>();
        cachePanelStack.Push(type);
    }
    public void ClearCachePanel() {
        cachePanelStack.Clear();
    }
    #endregion

    /// <summary>
    /// Escape is read in LateUpdate, after this frame's Update may already have taken the lock.
    /// </summary>
    void LateUpdate() {
        if (IsEscapeKeyPressed()) {
            OnEscapeKeyPressed();
        }
    }
    #region
    /// <summary>
    /// Panel Escape handlers, newest on top; only the top one runs.
    /// </summary>
    private Stack<Action> stack_OnEscapeKeys = null;
    /// <summary>
    /// A single handler set by SetOnEscapeKey that runs on every Escape press, even while locked.
    /// </summary>
    private Action m_OnEscapeKey = null;

    bool IsEscapeKeyPressed() {
        return Input.GetKeyDown(KeyCode.Escape);
    }

    #region Event On Escape Key Pressed
    protected void OnEscapeKeyPressed() {

        if (m_OnEscapeKey != null) { m_OnEscapeKey.Invoke(); }

        // During a transition the panel handlers are skipped, so Escape cannot start another
        // change before the fade ends.
        if (locked) { return; }
        if (stack_OnEscapeKeys != null && stack_OnEscapeKeys.Count > 0) {
            Action _OnEscapeKey = stack_OnEscapeKeys.Peek();
            if (_OnEscapeKey != null) {
                _OnEscapeKey.Invoke();
            }
        }
    }

    /// <summary>
    /// type is not used, and the same listener can be pushed more than once.
    /// </summary>
    public bool RegisterOnEscapeKeyListener(Action listener, UIPanelType type) {
        if (listener == null) { return false; }
        if (stack_OnEscapeKeys == null) {
            stack_OnEscapeKeys = new Stack<Action>();
        }
        stack_OnEscapeKeys.Push(listener);
        return true;
    }
    public bool UnRegisterOnEscapeKeyListener(Action listener, UIPanelType type) {
        if (listener == null || stack_OnEscapeKeys == null || stack_OnEscapeKeys.Count == 0) {
            return false;
        }
        // Pops down to the newest copy of listener, then pushes the popped ones back. Example:
        // with X, L, Y from top to bottom, removing L moves X to tempStack and pushes it back,
        // leaving X over Y.
        if (stack_OnEscapeKeys.Contains(listener)) {
            //将委托从栈中移除
            Stack<Action> tempStack = new Stack<Action>();
            do {
                Action tempAction = stack_OnEscapeKeys.Pop();
                if (tempAction == listener) {
                    break;
                }
                else { tempStack.Push(tempAction); }
            } while (stack_OnEscapeKeys.Count != 0);
            //将检索到此的委托之前的所有委托重新入栈
            while (tempStack.Count != 0) {
                stack_OnEscapeKeys.Push(tempStack.Pop());
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Replaces the global handler. Null is rejected, so the handler cannot be cleared through this
    /// method.
    /// </summary>
    public bool SetOnEscapeKey(Action listener) {
        if (listener == null) { return false; }
        m_OnEscapeKey = listener;
        return true;
    }
    /// <summary>
    /// 清理监听队列   
    /// </summary>
    public void ClearOnEscapeKeys() {
        if (stack_OnEscapeKeys != null) {
            stack_OnEscapeKeys.Clear();
        }
    }

    #endregion
    #endregion
    #region All

    /// <summary>
    /// Adds or removes a listener for every NGUI click on any object; a null listener returns false
    /// and changes nothing.
    /// </summary>
    public bool Do_OnAllClick(VoidDelegate listener, bool isRegister)
    {
        if (listener == null) return false;

        if (isRegister)
            onAllClick += listener;
        else
            onAllClick -= listener;

        return true;
    }

    /// <summary>
    /// Same as above for presses; the bool passed on is true on press and false on release.
    /// </summary>
    public bool Do_OnAllPress(BoolDelegate listener, bool isRegister)
    {
        if (listener == null) return false;

        if (isRegister)
            onAllPress += listener;
        else
            onAllPress -= listener;

        return true;
    }
    #endregion
}
