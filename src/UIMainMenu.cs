/*
 * The main menu's five-tab bottom bar opens one panel per tab after closing all other panels, and
 * tracks a single selected tab by index. Init wires each button to its handler and gives it an
 * index that matches its slot in selectedSpriteList. It then opens the page chosen by
 * Game_InteractData.MainUIMode and applies the offline mask. Every tab handler, including the
 * public wrappers other code calls, goes through IsBtnClickValid, which moves the highlight sprite
 * and the Selected background. The panel also refreshes red-point badges, raises tutorial mask
 * depths and loads a game scene after a delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sniper;
using Sniper.Mgr;
using Sniper.Tutorial;

public class UIMainMenu : PanelBase {
    /// <summary>
    /// Set in PanelAwake, so the property returns null until this panel has awakened, and a later
    /// instance overwrites an earlier one.
    /// </summary>
    private static UIMainMenu instance;

    public static UIMainMenu Instance {
        get {
            return instance;
        }
    }

    /// <summary>
    /// -1 matches no button index, so the first press of any tab passes IsBtnClickValid.
    /// </summary>
    private int curPressedBtnIndex = -1;

    private GameObject selectedBG;
    /// <summary>
    /// Slots follow the indices Init assigns: Arsenal 0, Social 1, Offline 2, Store 3, Home 4.
    /// </summary>
    private GameObject[] selectedSpriteList = new GameObject[5];
    private UISprite sprRedPointArsenal;
    private UISprite sprRedPointHome;
    private UISprite sprRedPointStore;
    private UISprite sprRedPointSocial;
    protected override void PanelAwake() {
        instance = this;
        // The escape handler is registered under this panel's type, so UIMgr can send the Escape
        // key to OnEscapeKeyPressed.
        UIMgr.Instance.RegisterOnEscapeKeyListener(OnEscapeKeyPressed, UIMgr.UIPanelType.UIMainMenu);
    }

    protected override void Init() {
        Transform tran = transform.Find("Adapte_S/Anchor_Bottom/BG");
        ButtonBase btnBase = ButtonBase.SetClickEvent(tran.Find("ArsenalBtn"), OnArsenalBtnClick);
        // All five InitSelectedSpriteList calls must finish before any handler runs, because
        // IsBtnClickValid loops over all five slots and would hit a null entry otherwise.
        InitSelectedSpriteList(btnBase, 0);

        btnBase = ButtonBase.SetClickEvent(tran.Find("SocialBtn"), OnSocialBtnClick);
        InitSelectedSpriteList(btnBase, 1);

        btnBase = ButtonBase.SetClickEvent(tran.Find("OfflineBtn"), OnOfflineBtnClick);
        InitSelectedSpriteList(btnBase, 2);

        btnBase = ButtonBase.SetClickEvent(tran.Find("StoreBtn"), OnStoreBtnClick);
        InitSelectedSpriteList(btnBase, 3);

        btnBase = ButtonBase.SetClickEvent(tran.Find("HomeBtn"), OnHomeBtnClick);
        InitSelectedSpriteList(btnBase, 4);

        //switch to which page depends on which mode is set after finish battle
        switch (Game_InteractData.MainUIMode) {
            // The initial page is opened through the normal handlers, so the highlight and
            // curPressedBtnIndex start out in step with the open panel; any other mode leaves no
            // tab selected.
            case State.MainUIMode.Home:
                btnBase = tran.Find("HomeBtn").GetComponent<ButtonBase>();
                OnHomeBtnClick(btnBase);
                break;
            case State.MainUIMode.Single:
                btnBase = tran.Find("OfflineBtn").GetComponent<ButtonBase>();
                OnOfflineBtnClick(btnBase);
                break;
            case State.MainUIMode.MatchField:
                // Match field has no tab of its own and borrows HomeBtn, so Home (index 4) is
                // highlighted while UIMatchField is open.
                btnBase = tran.Find("HomeBtn").GetComponent<ButtonBase>();
                OnMatchFieldClick(btnBase);
                break;
        }

        // Runs after the initial selection so the offline mask is drawn over the starting layout.
        SetOffline();
    }


    protected override void UpdateAfterStart() {
        UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UITopInfo);
        DealMgr.Init();
        PopWindowMgr.Instance.Arrive_MainMenu();
    }

    protected override void PanelUpdate() {
        //for only test SuperSale
        if (UnityEngine.Input.GetKeyUp(KeyCode.A)) {
            // The super sale panel opens as an uncached sub panel, and only when it does not
            // already exist, so repeated A presses don't stack copies; the promotion item is
            // replaced on every press.
            Game_InteractData.Current_PromotionItem = new Sniper.FileType.UserItem.PromotionItem(150, 0, 0, 0);
            if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UISuperSale)) {
                UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UISuperSale, UIMgr.UIPanelMode.SubPanel_NoCache);
            }
        }
    }

    public override void OnEscapeKeyPressed() {
        GameObject go = UIMgr.Instance.GetPanelObj(UIMgr.UIPanelType.UIHomePage);
        // On the home page, the first Escape shows the exit prompt and a second Escape while it
        // shows quits; on any other page Escape returns to Home.
        if (null != go && NGUITools.GetActive(go)) {
            if (UINotify.Instance.IsShowingExitGame) {
                Application.Quit();
            } else {
                UINotify.Instance.EnableExitGame();
            }
        }
        else {
            Transform tran = transform.Find("Adapte_S/Anchor_Bottom/BG");
            OnHomeBtnClick(tran.Find("HomeBtn").GetComponent<ButtonBase>());
        }
    }

    private void OnArsenalBtnClick(ButtonBase btnBase) {
        if (!IsBtnClickValid(btnBase))
            return;

        UIMgr.Instance.DisableAllPanels();
        UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIArsenal);
    }

    private void OnHomeBtnClick(ButtonBase btnBase) {
        if (!IsBtnClickValid(btnBase))
            return;

        // Home re-clicks pass the gate, so this check decides the reset: after OnMatchFieldClick
        // (also index 4) opened UIMatchField, pressing Home lands here, finds the home page
        // inactive and swaps panels, while pressing it on the home page does nothing.
        GameObject go = UIMgr.Instance.GetPanelObj(UIMgr.UIPanelType.UIHomePage);
        if (null == go || (null != go && !go.activeSelf)) {
            UIMgr.Instance.DisableAllPanels();
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIHomePage);
        }
    }

    private void OnSocialBtnClick(ButtonBase btnBase) {
        if (!IsBtnClickValid(btnBase))
            return;

        UIMgr.Instance.DisableAllPanels();
        UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIRank);
    }

    private void OnOfflineBtnClick(ButtonBase btnBase) {
        if (!IsBtnClickValid(btnBase))
            return;

        UIMgr.Instance.DisableAllPanels();
        UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UILevelSelect);
    }

    private void OnStoreBtnClick(ButtonBase btnBase) {
        if (!IsBtnClickValid(btnBase))
            return;

        UIMgr.Instance.DisableAllPanels();
        UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIStore);
    }

    private void OnMatchFieldClick(ButtonBase btnBase) {
        if (!IsBtnClickValid(btnBase))
            return;

        UIMgr.Instance.DisableAllPanels();
        UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIMatchField);
    }

    private void InitSelectedSpriteList(ButtonBase btnBase, int index) {
        btnBase.index = index;
        // The highlight object is the child named "Select" under the button's first child.
        selectedSpriteList[index] = btnBase.transform.GetChild(0).Find("Select").gameObject;
    }

    /// <summary>
    /// Rejects a press of the tab that is already current, except Home. With Store (3) current,
    /// pressing Store again returns false and changes nothing. Pressing Home twice passes both
    /// times and redraws the highlight.
    /// </summary>
    private bool IsBtnClickValid(ButtonBase btnBase) {
        int index = btnBase.index;
        if (index == curPressedBtnIndex && index != 4)
            return false;

        curPressedBtnIndex = index;
        for (int i = 0; i < 5; i++) {
            // Turns on exactly one highlight, the one for the pressed index.
            selectedSpriteList[i].SetActive(i == index);
        }
        SetSelectedBG(btnBase.transform.localPosition);

        return true;
    }

    private void SetSelectedBG(Vector3 localPos) {
        // The background is looked up once, under Adapte_H, and kept for later calls.
        if (null == selectedBG) {
            selectedBG = transform.Find("Adapte_H/Anchor_Bottom/Selected").gameObject;
        }
        // Copies the button's local position onto the background.
        selectedBG.transform.localPosition = localPos;
    }

    /// <summary>
    /// The public entry points reuse the private handlers, so tabs switched from other panels still
    /// update the highlight and the gate state.
    /// </summary>
    public void OnStorePurchaseClick() {
        Transform tran = transform.Find("Adapte_S/Anchor_Bottom/BG");
        OnStoreBtnClick(tran.Find("StoreBtn").GetComponent<ButtonBase>());
    }

    public void OnMatchFieldClick() {
        Transform tran = transform.Find("Adapte_S/Anchor_Bottom/BG");
        // Passes HomeBtn for the same reason as the MainUIMode.MatchField case in Init.
        OnMatchFieldClick(tran.Find("HomeBtn").GetComponent<ButtonBase>());
    }

    public void OnOfflineClick() {
        Transform tran = transform.Find("Adapte_S/Anchor_Bottom/BG");
        OnOfflineBtnClick(tran.Find("OfflineBtn").GetComponent<ButtonBase>());
    }

    #region LoadLogic

    public void LoadGameScene(SceneNameUtil.SceneType sceneType) {
        Debug.Log("LoadGameScene  " + sceneType);
        // The caller gets control back at once; the scene load starts two seconds later inside the
        // coroutine.
        StartCoroutine(DelayToLoad(sceneType));
    }

    IEnumerator DelayToLoad(SceneNameUtil.SceneType sceneType) {
        yield return new WaitForSeconds(2f);
        // The scene is loaded by the enum value's name.
        UILoadingLogic.LoadToGameScene(sceneType.ToString());
    }

    #endregion

    public override void UpdateLanguage() {
        Transform tran = transform.Find("Adapte_S/Anchor_Bottom/BG");
        LanguageUtil.SetText(tran.Find("OfflineBtn/Tweener/OffLine/Label"), "BT_Offline");
        LanguageUtil.SetText(tran.Find("ArsenalBtn/Tweener/Arsenal/Label"), "BT_Arsenal");
        LanguageUtil.SetText(tran.Find("HomeBtn/Tweener/Home/Label"), "BT_Home");
        LanguageUtil.SetText(tran.Find("StoreBtn/Tweener/Store/Label"), "BT_Store");
        LanguageUtil.SetText(tran.Find("SocialBtn/Tweener/Social/Label"), "BT_Tab_Leauge");

        // Selected labels get the same keys as the normal labels, so text matches whichever visual
        // is shown.
        LanguageUtil.SetText(tran.Find("OfflineBtn/Tweener/Select/Label"), "BT_Offline");
        LanguageUtil.SetText(tran.Find("ArsenalBtn/Tweener/Select/Label"), "BT_Arsenal");
        LanguageUtil.SetText(tran.Find("HomeBtn/Tweener/Select/Label"), "BT_Home");
        LanguageUtil.SetText(tran.Find("StoreBtn/Tweener/Select/Label"), "BT_Store");
        LanguageUtil.SetText(tran.Find("SocialBtn/Tweener/Select/Label"), "BT_Tab_Leauge");
    }

    private void SetOffline() {
        // Only in offline mode: shows OfflineMask, then raises the Selected background and the
        // Home and Offline buttons to the mask's depth so they stay usable while the other tabs
        // stay covered.
        if (Game_InteractData.EnterGameMode == State.EnterGameMode.OfflineMode) {
            Transform panelTran = transform.Find("Adapte_H/Anchor_Bottom");
            UISprite offlineSprite = panelTran.Find("OfflineMask").gameObject.GetComponent<UISprite>();
            NGUITools.SetActive(offlineSprite.gameObject, true);

            MaskUtil.SetWidgetDepth(panelTran.Find("Selected"), offlineSprite.depth, true);

            Transform tran = transform.Find("Adapte_S/Anchor_Bottom/BG");
            MaskUtil.SetWidgetDepth(tran.Find("HomeBtn"), offlineSprite.depth, true);
            MaskUtil.SetWidgetDepth(tran.Find("OfflineBtn"), offlineSprite.depth, true);
        }
    }

    #region Tutorial

    public override void UpdateTutorial() {
        Transform tran = transform.Find("Adapte_H/Anchor_Bottom");
        UIWidget tutorialMask = tran.Find("TutorialMask").gameObject.GetComponent<UIWidget>();
        bool enable = false;
        // The tutorial mask is shown only during the open-box, special-offer and equip-upgrade
        // steps, and hidden for any other step.
        if (TutorialInfoMgr.GetTutorialStep() == TutorialStep.tutorial_open_box) {
            enable = true;
        } else if (TutorialInfoMgr.GetTutorialStep() == TutorialStep.tutorial_buy_specialoffer) {
            // tran is switched to the Adapte_S anchor here, because the buttons live there while
            // the mask lives under Adapte_H.
            tran = transform.Find("Adapte_S/Anchor_Bottom");
            if (TutorialInfoMgr.GetTutorialSpecialOfferStep() == TutorialSpecialOfferStep.go_store) {
                // Store is lifted above the mask only during the go_store sub-step, and its depth
                // is reset in any later sub-step.
                MaskUtil.SetWidgetDepth(tran.Find("BG/StoreBtn"), tutorialMask.depth, true);
            }
            else {
                MaskUtil.ResetWidgetDepth(tran.Find("BG/StoreBtn"), tutorialMask.depth, true);
            }
            enable = true;
        } else if (TutorialInfoMgr.GetTutorialStep() == TutorialStep.tutorial_equip_upgrade) {
            tran = transform.Find("Adapte_S/Anchor_Bottom");
            if (TutorialInfoMgr.GetTutorialEquipUpgradeStep() == TutorialEquipUpgradeStep.go_arsenal) {
                // Same pattern for Arsenal: raised only during go_arsenal and reset otherwise.
                MaskUtil.SetWidgetDepth(tran.Find("BG/ArsenalBtn"), tutorialMask.depth, true);
            }
            else {
                MaskUtil.ResetWidgetDepth(tran.Find("BG/ArsenalBtn"), tutorialMask.depth, true);
            }
            enable = true;
        }

        // The active state is written only when it differs from the wanted state.
        if (enable != NGUITools.GetActive(tutorialMask.gameObject)) {
            NGUITools.SetActive(tutorialMask.gameObject, enable);
        }
    }

    #endregion

    #region Notify

    public override void UpdateNotify() {
        SetRedPoint();
    }

    /// <summary>
    /// Each badge sprite is looked up on first use and cached. It is then enabled from its
    /// manager's current counts, so calling this again simply refreshes all four badges.
    /// </summary>
    public void SetRedPoint() {
        Transform tran = transform.Find("Adapte_S/Anchor_Bottom/BG");
        if (null == sprRedPointArsenal)
            sprRedPointArsenal = tran.Find("ArsenalBtn/Tweener/RedPoint").GetComponent<UISprite>();

        // Arsenal shows when any equipped weapon can be upgraded or any new card is unviewed.
        sprRedPointArsenal.enabled = ArsenalMgr.Instance.GetWeapon_CanUpdate_Equipped_All() > 0 || ArsenalMgr.Instance.GetWeapon_NewCardNolook_All() > 0;

        if (null == sprRedPointHome)
            sprRedPointHome = tran.Find("HomeBtn/Tweener/RedPoint").GetComponent<UISprite>();

        // Home shows for completed achievements with unclaimed rewards, or an unclaimed daily
        // login reward.
        sprRedPointHome.enabled = AchMgr.Instance.GetCompletedAndNoRewarded() > 0 || !Game_PlayerComData.DailyLoginRewardStatus.m_Rewarded;

        if (null == sprRedPointStore)
            sprRedPointStore = tran.Find("StoreBtn/Tweener/RedPoint").GetComponent<UISprite>();

        sprRedPointStore.enabled = StoreMgr.Instance.IsAppearNewDaily() || StoreMgr.Instance.IsCurrencyNoCollect();

        if (null == sprRedPointSocial)
            sprRedPointSocial = tran.Find("SocialBtn/Tweener/RedPoint").GetComponent<UISprite>();

        long myRankFloat = RankMgr.Instance.GetCurrentRankFloat();
        // Social shows whenever the rank value is non-zero; 0 hides it.
        sprRedPointSocial.enabled = !(myRankFloat == 0);        
    }
    #endregion
}
