/*
 * Drives the crate-opening panel. Init takes the next queued open item from CrateOpenMgr, fills a
 * grid with one exhibition card per reward, cloned from the grid's first child, and after 0.2 s
 * spawns a crate whose animation end calls OnOpenCrateFinish. Once the crate has finished and the
 * previous card has arrived, each background click moves currentCardIndex on through UpdateInfo.
 * UpdateInfo shows one reward per step, then the summary grid, then either loads the next queued
 * crate or closes the panel. FadeOut destroys the crate and schedules the panel's removal.
 */
using Google.ProtocolBuffers.Collections;
using static Item;
using Sniper;
using Sniper.FileType.ConfigItem;
using Sniper.Mgr;
using Sniper.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UIOpenCrate : PanelBase
{
    private CardCrateReward cardCrateReward;

    private Transform tCardNum;

    private Transform tRewardExhibition;
    private Transform tTableRewardExhibition;
    private BubbleMgr table_BubbleMgr;

    private UILabel labCardNum;

    /// <summary>
    /// Set when the crate animation finishes; until then background clicks do nothing.
    /// </summary>
    private bool isOpenCrateFinish = false;

    private CameraTargetTexture cameraTargetTexture;
    private UITexture crateIcon;
    #region Data

    private CrateOpenMgr.CrateOpenItem m_CrateOpenItem;
    private CrateBase crateBase;
    /// <summary>
    /// Cleared when a card starts appearing and set again by CardCrateReward's arrival callback, so
    /// a click cannot skip a card while it is still moving in.
    /// </summary>
    private bool isOnCardRewardArrive = true;
    private List<CardCrateRewardExhibition> list_CardCrateRewardExhibition = new List<CardCrateRewardExhibition>();
    /// <summary>
    /// Replaced by the actual reward count in SetOpenCrateInfo.
    /// </summary>
    private int cardCount = 6;
    /// <summary>
    /// Step counter for UpdateInfo: below cardCount shows that reward, equal to it shows the
    /// summary, above it moves on to the next crate or closes.
    /// </summary>
    private int currentCardIndex = 0;

    /// <summary>
    /// Static callback invoked from FadeOut and shared by every instance.
    /// </summary>
    public static Action onFadeOut;
    #endregion Data

    #region MonoBehaviour

    private IEnumerator DelayCrateDisplay(float delay)
    {
        yield return new WaitForSeconds(delay);
        // The box config comes from CrateOpenMgr's currentOpenBoxItem rather than m_CrateOpenItem.
        crateBase = UISceneMgr.Instance.m_uiCrateDisplay.GenerateCrate(Game_ConfigFileMgr.BoxCfg[BaseMgr<CrateOpenMgr>.Instance.currentOpenBoxItem.m_Id]);
        crateBase.OnAnimFinish += OnOpenCrateFinish;
    }
    #endregion MonoBehaviour

    #region PanelBase

    protected override void Init()
    {
        // The flag makes a repeated Init call return without rebuilding the panel.
        if (isInit)
        {
            return;
        }
        isInit = true;

        InitOpenCrateInfo();
        InitGenerateButtons();

        SetOpenCrateInfo();
    }

    protected override void UpdateAfterStart()
    {
        Transform tAnchorTop = transform.Find("Adapte_S/Anchor_Top");

        // Keeps the single reward card's panel two depths above this panel.
        tAnchorTop.Find("CardCrateReward").GetComponent<UIPanel>().depth = Depth + 2;
    }

    public override float FadeIn()
    {
        return 0f;
    }

    public override float FadeOut(bool dontDestroy)
    {
        UISceneMgr.Instance.m_uiCrateDisplay.DestroyCrate(crateBase);

        // The fade time is the grid's fade plus 0.2 s, for example 0.5 s. Its sign carries
        // dontDestroy: it becomes -0.5 when the panel should be kept and 0.5 otherwise.
        float tweenTime = table_BubbleMgr.FadeOut() + 0.2f;
        int disableType = dontDestroy ? -1 : 1;
        DestroySelf(tweenTime * disableType);

        if(onFadeOut != null)
        {
            onFadeOut();
        }

        return tweenTime;
    }

    /// <summary>
    /// Empty override, so pressing escape has no effect on this panel.
    /// </summary>
    public override void OnEscapeKeyPressed()
    {
    }

    #endregion PanelBase

    private void InitOpenCrateInfo()
    {
        Transform tAnchor = null;
        tAnchor = transform.Find("Adapte_S/Anchor_Top");
        cardCrateReward = tAnchor.Find("CardCrateReward").GetComponent<CardCrateReward>();
        tRewardExhibition = tAnchor.Find("RewardExhibition");
        tTableRewardExhibition = tRewardExhibition.Find("TableRewardExhibition");
        table_BubbleMgr = tTableRewardExhibition.GetComponent<BubbleMgr>();

        tAnchor = transform.Find("Adapte_S/Anchor_BottomR");
        tCardNum = tAnchor.Find("CardNum");
        labCardNum = tCardNum.Find("CardFloor/CardNum").GetComponent<UILabel>();
    }

    private void InitGenerateButtons()
    {

        ButtonBase.SetClickEvent(transform.Find("Adapte_F/Floor").gameObject, OnBackGroundBtnClick, ButtonBase.TweenType.None);
    }

    private void SetOpenCrateInfo()
    {
        // Takes the item out of the manager's queue; with a null result the panel is left without
        // content or a crate.
        m_CrateOpenItem = BaseMgr<CrateOpenMgr>.Instance.RemoveCrateOpenItem();
        if (m_CrateOpenItem == null)
        {
            return;
        }

        cardCrateReward.SetBoxInfo(Game_ConfigFileMgr.BoxCfg[m_CrateOpenItem.m_OpenBoxItem.m_Id]);
        cardCrateReward.onCardRewardArrive += OnCardRewardArrive;

        cardCount = m_CrateOpenItem.m_OpenBox_RewardItems.Count;

        list_CardCrateRewardExhibition.Clear();
        table_BubbleMgr.bubbleList.Clear();
        // The grid's first child is the template and serves as card 0. Clones are named by index
        // and added for cards 1 onward, so 4 rewards create 3 clones.
        GameObject obj = tTableRewardExhibition.GetChild(0).gameObject;
        list_CardCrateRewardExhibition.Add(obj.GetComponent<CardCrateRewardExhibition>());
        for (int i = 1; i < cardCount; i++)
        {
            GameObject newCardCrateRewardExhibition = Instantiate(obj) as GameObject;
            newCardCrateRewardExhibition.name = i.ToString();
            newCardCrateRewardExhibition.transform.SetParent(tTableRewardExhibition);
            newCardCrateRewardExhibition.transform.localScale = Vector3.one;
            newCardCrateRewardExhibition.transform.localEulerAngles = Vector3.zero;

            list_CardCrateRewardExhibition.Add(newCardCrateRewardExhibition.GetComponent<CardCrateRewardExhibition>());
        }
        // Each card gets a BubbleCell delayed by 0.05 s per index, so the fourth card fades in
        // 0.15 s after the first.
        for (int i = 0; i < cardCount; i++)
        {
            BubbleCell bubbleCell = list_CardCrateRewardExhibition[i].gameObject.AddComponent<BubbleCell>();
            bubbleCell.delayTime = i * 0.05f;
            table_BubbleMgr.bubbleList.Add(bubbleCell);

            list_CardCrateRewardExhibition[i].SetCrateRewardInfo(m_CrateOpenItem.m_OpenBox_RewardItems[i]);
        }
        // Five or fewer rewards place the grid at y 320; six or more place it at y 400.
        if (cardCount <= 5)
        {
            tTableRewardExhibition.transform.localPosition = new Vector3(-270, 320, 0);

        }
        else
        {
            tTableRewardExhibition.transform.localPosition = new Vector3(-270, 400, 0);
        }


        // The summary stays hidden until UpdateInfo reaches its summary step.
        BubbleTools.SetActive(tRewardExhibition.gameObject, false, true, false);

        cardCrateReward.CardDisappear();

        BubbleTools.SetActive(tCardNum.gameObject, true, true, false);
        // The counter starts at the full reward count and drops as cards are shown.
        TweenNumber.StartShake(labCardNum, cardCount);

        isOpenCrateFinish = false;
        StartCoroutine(DelayCrateDisplay(0.2f));
    }

    private void OnBackGroundBtnClick(ButtonBase btnBase)
    {
        // Both flags must hold: the crate has finished opening and the previous card has arrived.
        if (isOpenCrateFinish && isOnCardRewardArrive)
        {
            UpdateInfo();
        }
    }

    private void OnOpenCrateFinish()
    {
        // Resets the step and shows the first reward at once, without waiting for a click.
        currentCardIndex = 0;
        isOpenCrateFinish = true;
        UpdateInfo();
    }

    private void OnCardRewardArrive()
    {
        isOnCardRewardArrive = true;
    }

    private void UpdateInfo()
    {
        if (currentCardIndex < cardCount)
        {
            isOnCardRewardArrive = false;
            cardCrateReward.SetCrateRewardInfo(m_CrateOpenItem.m_OpenBox_RewardItems[currentCardIndex]);
            cardCrateReward.CardAppear();
            crateBase.isPopNewCard = m_CrateOpenItem.m_OpenBox_RewardItems[currentCardIndex].m_IsNewCard;
            crateBase.CratePop();

            // Rewards left after this one: with 3 rewards, index 0 leaves 2 and index 2 leaves 0,
            // which also turns the crate light off.
            int leftNum = cardCount - currentCardIndex - 1;
            TweenNumber.StartShake(labCardNum, leftNum);
            if (leftNum == 0)
            {
                crateBase.CloseCrateLight();
            }
        }                                                   // 打开宝箱动画开始播放
        else if (currentCardIndex == cardCount)
        {
            BubbleTools.SetActive(tCardNum.gameObject, false, true, false);

            BubbleTools.SetActive(tRewardExhibition.gameObject, true, true, false);
            tTableRewardExhibition.GetComponent<MyTable>().Reposition();
            table_BubbleMgr.FadeIn(0, -1);

            cardCrateReward.CardDisappear();
            crateBase.CrateBack();
        }														// 打开宝箱动画播放完毕
        else
        {
            // On the click after the summary, another queued crate restarts the flow; otherwise
            // the panel is disabled.
            if (BaseMgr<CrateOpenMgr>.Instance.GetCrateOpenItem() != null)
            {
                ClearInfo();
                SetOpenCrateInfo();
            }
            else
            {
                UIMgr.Instance.DisablePanel(UIMgr.UIPanelType.UIOpenCrate, false);
            }
        }
        // Also runs after a restart; the stale value does no harm because isOpenCrateFinish stays
        // false until OnOpenCrateFinish resets the index to 0.
        currentCardIndex++;
    }

    private void ClearInfo()
    {
        UISceneMgr.Instance.m_uiCrateDisplay.DestroyCrate(crateBase);
        // Starts at 1 so the template card 0 survives for the next SetOpenCrateInfo call to reuse.
        for (int i = 1; i < list_CardCrateRewardExhibition.Count; i++)
        {
            Destroy(list_CardCrateRewardExhibition[i].gameObject);
        }
        table_BubbleMgr.bubbleList.Clear();
        list_CardCrateRewardExhibition.Clear();
    }
	
	public override void UpdateLanguage()
	{
		LanguageUtil.SetText (tRewardExhibition.Find ("YOUGET"), "Topic_You_Get");
	}
}
