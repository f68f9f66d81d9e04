/*
 * Runs the top bar that shows the player's gem and coin totals, opens the settings panel, and
 * sends the two add buttons to the store. Init only applies the offline mask. The first UpdateVal
 * call finds the buttons and labels and writes both totals at once. Like every later call, it then
 * starts a coroutine that scrolls the labels to the current totals after 0.8 seconds.
 * UpdateTutorial toggles a mask over the bar for certain tutorial steps.
 */
using Sniper;
using Sniper.Mgr;
using System;
using UnityEngine;
using System.Collections;

public class UICashAndGem : PanelBase
{
    private UILabel cashLabel;
    private UILabel coinLabel;
    /// <summary>
    /// These are static so other code can read the icons through m_TCashIcon and m_TCoinIcon
    /// without a panel reference. They stay null until InitCashAndGemBtn runs, and each newly
    /// initialized instance overwrites them.
    /// </summary>
    private static Transform tCashIcon;
    private static Transform tCoinIcon;
    private bool hasInited = false;

    public static Transform m_TCashIcon { get { return tCashIcon; } }
    public static Transform m_TCoinIcon { get { return tCoinIcon; } }

    IEnumerator DelayScrollLab()
    {
        // Totals are read after the wait, so changes made during the 0.8 seconds are included in
        // the scroll target.
        yield return new WaitForSeconds(0.8f);
        // The casts to int truncate any fractional part of the stored totals.
        int cashNum = (int)Game_PlayerData.gem;
        int coinNum = (int)Game_PlayerData.coin;


        TweenNumber.StartScroll(cashLabel, cashNum, -1, 1f);
        TweenNumber.StartScroll(coinLabel, coinNum, -1, 1f);
    }


    protected override void Init()
    {
        SetOffline();
    }

    public override void UpdateVal()
    {
        _UpdateVal();
    }
     
    private void _UpdateVal(bool force = false)
    {
        // Initialization calls back into this method with force set, so the first call writes the
        // labels directly before the non-forced path below also starts the delayed scroll.
        if (!hasInited)
            InitCashAndGemBtn();
        int cashNum = (int)Game_PlayerData.gem;
        int coinNum = (int)Game_PlayerData.coin;

        if (!force)
        {
            StartCoroutine(DelayScrollLab());
        }
        else
        {
            cashLabel.text = cashNum.ToString();
            coinLabel.text = coinNum.ToString();
        }
    }

    private void InitCashAndGemBtn()
    {
        Transform addCashBtn = transform.Find("Adapte_S/Anchor_TopR/Cash/AddBtn");
        Transform addGemBtn = transform.Find("Adapte_S/Anchor_TopR/Coin/AddBtn");
        Transform setBtn = transform.Find("Adapte_S/Anchor_TopL/SetBtn");

        ButtonBase.SetClickEvent(setBtn, OnSetBtnClick, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(addCashBtn, OnAddCashBtnClick, ButtonBase.TweenType.TweenColor);
        ButtonBase.SetClickEvent(addGemBtn, OnAddGemBtnClick, ButtonBase.TweenType.TweenColor);

        // cashLabel sits under the Cash node but is filled from Game_PlayerData.gem, and coinLabel
        // under the Coin node gets Game_PlayerData.coin.
        cashLabel = addCashBtn.parent.Find("Label").GetComponent<UILabel>();
        coinLabel = addGemBtn.parent.Find("Label").GetComponent<UILabel>();

        tCashIcon = addCashBtn.parent.Find("icon");
        tCoinIcon = addGemBtn.parent.Find("icon");

        hasInited = true;

        _UpdateVal(true);
    }



    private void OnSetBtnClick(ButtonBase btnBase)
    {
        if (UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UISet))
        {
            return;
        }
        else
        {
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UISet, UIMgr.UIPanelMode.SubPanel_Cache);
        }
    }

    private void OnAddCashBtnClick(ButtonBase btnBase)
    {
        UIMainMenu UIMainMenu = UnityEngine.Object.FindObjectOfType<UIMainMenu>();
        UIStore uiStore = UnityEngine.Object.FindObjectOfType<UIStore>();
        // If a store panel already exists, its tab is switched directly. Otherwise only the static
        // UIStore.current_ItemUIType is set before the main menu is asked to open the store
        // purchase.
        if (null != uiStore)
        {
            uiStore.SetStoreItemType(UIStore.ItemUIType.Coin, true);
        }
        else
        {
            UIStore.current_ItemUIType = UIStore.ItemUIType.Coin;
        }

        UIMainMenu.OnStorePurchaseClick();
    }

    private void OnAddGemBtnClick(ButtonBase btnBase)
    {
        UIMainMenu UIMainMenu = UnityEngine.Object.FindObjectOfType<UIMainMenu>();
        UIStore uiStore = UnityEngine.Object.FindObjectOfType<UIStore>();
        if (null != uiStore)
        {
            // The Coin-node add button selects the Gold item type, while the Cash-node button
            // selects Coin.
            uiStore.SetStoreItemType(UIStore.ItemUIType.Gold, true);
        }
        else
        {
            UIStore.current_ItemUIType = UIStore.ItemUIType.Gold;
        }
        UIMainMenu.OnStorePurchaseClick();
    }

    private void SetOffline()
    {
        Transform t = transform.Find("Adapte_H/Anchor_Top/Container");
        UISprite offlineMask = t.Find("OfflineMask").gameObject.GetComponent<UISprite>();

        if (Game_InteractData.EnterGameMode == State.EnterGameMode.OfflineMode)
        {
            NGUITools.SetActive(offlineMask.gameObject, true);
            t = transform.Find("Adapte_S/Anchor_TopL");
            // In offline mode the mask is shown, and SetBtn's widget depth is adjusted using the
            // mask's depth as the reference.
            MaskUtil.SetWidgetDepth(t.Find("SetBtn"), offlineMask.depth, true, true);
        }
        else
        {
            NGUITools.SetActive(offlineMask.gameObject, false);
        }
    }


    public override void UpdateTutorial()
    {
        Transform mask = transform.Find("Adapte_H/Anchor_Top/Container");
        UIWidget widget_Mask = mask.Find("TutorialMask").gameObject.GetComponent<UIWidget>();

        bool needShowMask = false;
        switch (Sniper.Tutorial.TutorialInfoMgr.GetTutorialStep())
        {
            case Sniper.Tutorial.TutorialStep.tutorial_open_box:
            case Sniper.Tutorial.TutorialStep.tutorial_buy_specialoffer:
            case Sniper.Tutorial.TutorialStep.tutorial_equip_upgrade:
                {
                    needShowMask = true;
                }
                break;
        }

        // The mask shows only for the three listed steps, and it is switched only when its active
        // state differs from the wanted one.
        if (needShowMask != NGUITools.GetActive(widget_Mask.gameObject))
        {
            NGUITools.SetActive(widget_Mask.gameObject, needShowMask);
        }
    }
}
