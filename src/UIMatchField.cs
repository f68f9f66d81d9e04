/*
 * Drives the arena selection panel: a scroll list of match field cards, two mode tabs (Round and
 * Timing), and entry buttons on each card. Init runs once from FadeIn. It finds scene objects,
 * then clones the first grid child until Game_PlayerComData.MatchFieldCount cards exist, and gives
 * their buttons 1-based indices. FadeIn sets the bubble animation targets, scrolls to
 * Game_InteractData.Match_ArenaTier after a frame, and sets isStarted once the fade ends. After
 * that, PanelUpdate rescales cards by their distance from the centre. An entry click on a card
 * that is not centred only centres it; on a centred card it resolves an arena id and opens the
 * matching or shortage panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIMatchField : PanelBase
{
    BubbleMgr bubbleMgr;
    UIScrollView scrollView;
    UICenterOnChild onChild;
    /// <summary>
    /// One widget per card in grid order, so index i is tier i and button index i + 1.
    /// </summary>
    List<UIWidget> fieldBtnList;
    List<MatchFieldCard> matchFiledCardMgrList;
    Transform tModeTabRound;
    Transform tModeTabTiming;

    Transform tTab1TabIcon;
    Transform tTab2TabIcon;
    Transform tTabUnderline;

    CameraTargetTexture cameraTargetTexture;

    /// <summary>
    /// Set after the fade-in delay and cleared at the start of FadeOut; while false, PanelUpdate
    /// does not rescale the cards.
    /// </summary>
    bool isStarted;

    /// <summary>
    /// Waits until the end of the frame so the grid is laid out, then moves to the stored tier. The
    /// offset on the grid's axis is tier times cell size: tier 2 with cellWidth 450 sets x to 900.
    /// Match_ArenaTier must be a valid index into fieldBtnList.
    /// </summary>
    IEnumerator SetScrollView()
    {
        yield return new WaitForEndOfFrame();
        UIGrid grid = scrollView.transform.GetChild(0).GetComponent<UIGrid>();
        Vector3 localOffset = scrollView.transform.localPosition;

        if (grid.arrangement == UIGrid.Arrangement.Horizontal)
        {
            localOffset.x = Game_InteractData.Match_ArenaTier * grid.cellWidth;
        }
        else
        {
            localOffset.y = Game_InteractData.Match_ArenaTier * grid.cellHeight;
        }

        onChild.CenterOn(fieldBtnList[Game_InteractData.Match_ArenaTier].transform);
        scrollView.MoveRelative(localOffset - scrollView.transform.localPosition);
    }

    /// <summary>
    /// When a new match is pending, opens the matching sub-panel after the fade and clears the
    /// flag, so entering the panel again does not reopen it.
    /// </summary>
    IEnumerator SetStarted(float delay)
    {
        yield return new WaitForSeconds(delay);
        isStarted = true;

        if (Game_InteractData.IsNewMatch)
        {
            if (null != UIMgr.Instance)
            {
                UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIMatching, UIMgr.UIPanelMode.SubPanel_Cache);
            }
            Game_InteractData.IsNewMatch = false;
        }
    }

    /// <summary>
    /// The isInit guard means repeated FadeIn calls build the cards only once. InitMatchFieldInfo
    /// must run first, because the later steps use the scrollView, bubbleMgr and tab transforms it
    /// finds.
    /// </summary>
    protected override void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;

        InitMatchFieldInfo();

        InitGenerateButtons();
        InitGenerateMatchFieldCells();
    }

    protected override void PanelUpdate()
    {
        if(isStarted)
        {
            UpdateScale();
        }
    }

    public override void OnEscapeKeyPressed()
    {
        // Does nothing while a sub-panel is on top; otherwise it closes this panel and opens the
        // home page.
        if (UIMgr.UIPanelType.Null == UIMgr.Instance.TopSubPanelType)
        {
			UIMgr.Instance.DisablePanel(type, true);
			UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIHomePage, UIMgr.UIPanelMode.Panel);
        }
    }

    public override void UpdateVal()
    {
        Game_InteractData.MainUIMode = State.MainUIMode.MatchField;
        // The forced call reapplies the tab colours and card info even when the mode is unchanged,
        // and does not start the scroll coroutine.
        SetGameModeTab(Game_InteractData.Match_GameMode, true);
    }


    public override float FadeIn()
    {
        Init();
        SetBubbleList();
        StartCoroutine(SetScrollView());

        // The bubble fade time plus 0.3 s is both the value returned and the delay before
        // isStarted turns on.
        float t = bubbleMgr.FadeIn(0, -1);
        StartCoroutine(SetStarted(t + 0.3f));

        return t + 0.3f;
    }

    public override float FadeOut(bool dontDestroy)
    {
        // UpdateScale writes the same transform that holds each card's BubbleCell, so it is
        // stopped before the fade-out animation starts.
        isStarted = false;

        SetBubbleList();
        float t = bubbleMgr.FadeOut() + 0.5f;

        // When dontDestroy is set, DestroySelf gets the delay negated (t = 1.2 becomes -1.2);
        // otherwise it gets the positive value. The returned time stays positive in both cases.
        int dest = dontDestroy ? -1 : 1;
        DestroySelf(t * dest);
        return t;
    }

    void InitMatchFieldInfo()
    {
        Transform acContent = transform.Find("Adapte_S/Anchor_Center");
        bubbleMgr = gameObject.GetComponent<BubbleMgr>();

        scrollView = acContent.Find("Scroll View").GetComponent<UIScrollView>();
        // Zeroes the scroll position and clip offset, so the offsets in SetScrollView and the
        // distance math in UpdateScale start from zero.
        scrollView.transform.localPosition = Vector3.zero;
        scrollView.panel.clipOffset = Vector2.zero;
        onChild = scrollView.transform.GetChild(0).GetComponent<UICenterOnChild>();

        cameraTargetTexture = acContent.Find("CameraTargetTexture").GetComponent<CameraTargetTexture>();
        // The 3D display gets the scroll view so its lock rigidbody follows scrolling, and its
        // lock camera feeds the texture that SetMatchFieldInfo gives to the cards.
        cameraTargetTexture.SetCamera(UISceneMgr.Instance.m_uiMatchFieldDisplay.camLock);

        UISceneMgr.Instance.m_uiMatchFieldDisplay.SetInfo(scrollView);

        //top
        Transform acTop = transform.Find("Adapte_S/Anchor_Top");
        tModeTabRound = acTop.Find("MatchMode Tab/Tab 1");
        tModeTabTiming = acTop.Find("MatchMode Tab/Tab 2");

        tTab1TabIcon = tModeTabRound.Find ("TabIcon");
        tTab2TabIcon = tModeTabTiming.Find ("TabIcon");
        tTabUnderline = acTop.Find ("MatchMode Tab/Underline");
    }
    
    void InitGenerateButtons()
    {
        ButtonBase.SetClickEvent(tModeTabRound, OnClickTabClassicMode, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tModeTabTiming, OnClickTabTimingMode, ButtonBase.TweenType.TweenScale);
    }

    void InitGenerateMatchFieldCells()
    {
        fieldBtnList = new List<UIWidget>();
        matchFiledCardMgrList = new List<MatchFieldCard>();

        Transform containerTransform = this.transform.GetChild(0);
        UIGrid grid = scrollView.transform.GetChild(0).GetComponent<UIGrid>();
        // The first grid child is the template: it stays as card 0 and is cloned for the rest.
        GameObject firstObj = grid.transform.GetChild(0).gameObject;

        fieldBtnList.Add(firstObj.gameObject.GetComponent<UIWidget>());
        // The BubbleCell sits two levels below the card root, the same transform that UpdateScale
        // rescales.
        bubbleMgr.bubbleList.Add(firstObj.transform.GetChild(0).GetChild(0).GetComponent<BubbleCell>());

        // Create the game cards according to the arena config.
        for (int i = 1; i < Game_PlayerComData.MatchFieldCount; i++)
        {
            // Clones are named from 2 upward, reparented beside the template and given a reset
            // transform; grid.Reposition below lays them out.
            GameObject object_instance = Instantiate(firstObj) as GameObject;
            object_instance.name = "MatchFiled " + (i + 1);
            object_instance.transform.SetParent(firstObj.transform.parent);
            object_instance.transform.localScale = Vector3.one;
            object_instance.transform.localPosition = Vector3.zero;
            object_instance.transform.localEulerAngles = Vector3.zero;

            fieldBtnList.Add(object_instance.gameObject.GetComponent<UIWidget>());
            bubbleMgr.bubbleList.Add(object_instance.transform.GetChild(0).GetChild(0).GetComponent<BubbleCell>());
        }

        grid.Reposition();
        for (int i = 0; i < Game_PlayerComData.MatchFieldCount; i++)
        {
            matchFiledCardMgrList.Add(fieldBtnList[i].GetComponent<MatchFieldCard>());

            // Both buttons on card i get index i + 1, which the click handlers turn back into a
            // 0-based offset.
            ButtonBase btnAd = ButtonBase.SetClickEvent(fieldBtnList[i].transform.Find("Container/MatchField/Entrance/BtnEntranceAdFree"), OnMatchFieldAdBtnClick, ButtonBase.TweenType.TweenColor);
            btnAd.index = i + 1;
            ButtonBase btn = ButtonBase.SetClickEvent(fieldBtnList[i].transform.Find("Container/MatchField/Entrance/BtnEntranceFee"), OnMatchFieldBtnClick, ButtonBase.TweenType.TweenColor);
            btn.index = i + 1;
        }
    }

    #region Tab events

    void OnClickTabClassicMode(ButtonBase btnBase)
    {
        SetGameModeTab(State.GameMode.Round);
    }

    void OnClickTabTimingMode(ButtonBase btnBase)
    {
        SetGameModeTab(State.GameMode.Timing);
    }

    void OnMatchFieldBtnClick(ButtonBase btnBase)
    {
        GameData.Instance().GameStateManager.GameMode = Game_InteractData.Match_GameMode;
        // Cards are assumed to be 450 units apart on x. For index 3 the centred position is |x| =
        // 900; if the list is more than 30 units from that, the click only centres the card.
        float delta = Mathf.Abs(scrollView.transform.localPosition.x);
        int fieldIndex = 0;
        // if the card are not in the middle, then move the scrolls
        if (Mathf.Abs(delta - (btnBase.index - 1) * 450) > 30.0f)
        {
            onChild.CenterOn(btnBase.transform);
        }
        else
        {
            int roomType = (int)GameData.Instance().GameStateManager.GameMode;
            GameData.Instance().GameStateManager.RoomType = roomType;

            // Arena id is 7000 plus the 0-based card, plus 1000 in Timing mode. For example, index
            // 3 in Timing gives 8002.
            fieldIndex = 7000 + btnBase.index - 1;
            if (GameData.Instance().GameStateManager.GameMode == State.GameMode.Timing)
            {
                fieldIndex += 1000;
            }
            GameData.Instance().GameStateManager.ArenaId = fieldIndex;
            Sniper.FileType.ConfigItem.ArenaCfgItem arenaCfgItem = Game_ConfigFileMgr.ArenaCfg[fieldIndex];
            State.ConsumeResult result = State.ConsumeResult.Error;
            // Entry is allowed with enough coins for the fee or with at least one free ticket for
            // this arena; no currency is deducted in this method.
            if (GameData.Instance().PlayerData.coin >= arenaCfgItem.m_EntryFeesItem.m_Num ||
                Game_PlayerAssetData.GetFreeEnterTickets(arenaCfgItem.m_Id).m_Num > 0)
            {
                result = State.ConsumeResult.OK;
            }
            else
            {
                result = State.ConsumeResult.ShortageGold;
            }

            switch (result)
            {
                case State.ConsumeResult.OK:
                    UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIMatching, UIMgr.UIPanelMode.SubPanel_Cache);
                    break;

                case State.ConsumeResult.ShortageDiamond:
                case State.ConsumeResult.ShortageGold:
                    Debug.Log(result.ToString());
                    UICurrencyNotEnough.SetInfo(result, State.PayReasone.pay_reason_buy_coin_match);
                    // The shortage panel opens only if it is not already present, so repeated
                    // clicks don't stack it.
                    if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UICurrencyNotEnough))
                    {
                        UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UICurrencyNotEnough, UIMgr.UIPanelMode.SubPanel_NoCache);
                    }
                    break;

                case State.ConsumeResult.Error:
                    break;
            }
        }
    }

    /// <summary>
    /// Uses the same centring check and arena id as the fee button, but entry needs a free ticket.
    /// </summary>
    void OnMatchFieldAdBtnClick(ButtonBase btnBase)
    {
        GameData.Instance().GameStateManager.GameMode = Game_InteractData.Match_GameMode;
        float delta = Mathf.Abs(scrollView.transform.localPosition.x);
        int fieldIndex = 0;
        // if the card are not in the middle, then move the scrolls
        if (Mathf.Abs(delta - (btnBase.index - 1) * 450) > 30.0f)
        {
            onChild.CenterOn(btnBase.transform);
        }
        else
        {
            int roomType = (int)GameData.Instance().GameStateManager.GameMode;
            GameData.Instance().GameStateManager.RoomType = roomType;

            fieldIndex = 7000 + btnBase.index - 1;
            if (GameData.Instance().GameStateManager.GameMode == State.GameMode.Timing)
            {
                fieldIndex += 1000;
            }
            GameData.Instance().GameStateManager.ArenaId = fieldIndex;
            Sniper.FileType.ConfigItem.ArenaCfgItem arenaCfgItem = Game_ConfigFileMgr.ArenaCfg[fieldIndex];
            Debug.Log ("OnMatchFieldAdBtnClick");

            // Without a ticket, a rewarded video is offered only if the arena's video incentive
            // config exists and the watch count is below its limit.
            if (Game_PlayerAssetData.GetFreeEnterTickets(arenaCfgItem.m_Id).m_Num > 0)
            {
                UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIMatching, UIMgr.UIPanelMode.SubPanel_Cache);
            }
            else
            {
				if( null != Game_ConfigFileMgr.VideoIncentiveCfg[arenaCfgItem.m_VideoIncentiveId] && 
					Game_PlayerComData.GetIncentiveRewardItem(Item.ItemId.VideoIncentive.FreeEnterTour).m_WatchedCnt < Game_ConfigFileMgr.VideoIncentiveCfg[arenaCfgItem.m_VideoIncentiveId].m_LimitCnt)
                {
					Sniper.Mgr.BaseMgr<Sniper.Mgr.VideoMgr>.Instance.ShowUnityAds(Item.ItemId.VideoIncentive.FreeEnterTour, arenaCfgItem.m_VideoIncentiveId, 8, arenaCfgItem.m_Id, 1);
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Scales each card by how close it is to the scroll centre. t = 1 - |delta - 450i| / 225,
    /// clamped to 0..1, so a card is full size when centred and 0.8 when 225 units or more away.
    /// Delta 500 gives card 1 t ≈ 0.78 and scale ≈ 0.96.
    /// </summary>
    void UpdateScale()
    {
        float delta = Mathf.Abs(scrollView.transform.localPosition.x);
        float t = 0.0f;

        Vector3 pointScale1 = Vector3.one * 0.8f;
        Vector3 pointScale2 = Vector3.one;

        for (int i = 0; i < Game_PlayerComData.MatchFieldCount; i++)
        {
            t = 1 - Mathf.Abs(delta - 450 * i) / 225.0f;
            t = Mathf.Clamp01(t);

            fieldBtnList[i].transform.GetChild(0).GetChild(0).localScale = Vector3.Lerp(pointScale1, pointScale2, t);
            matchFiledCardMgrList[i].UpdateUpAndDownLabelPos(t);
            // The info button is on only above 0.7, and the picture resets only below 0.7; at
            // exactly 0.7 neither happens.
            matchFiledCardMgrList[i].SetInfoBtnState(t > 0.7f);

            if (t < 0.7f)
            {
                matchFiledCardMgrList[i].ResetPic();
            }
        }
    }

    // For the Bubble animation
    void SetBubbleList()
    {
		//first is back
		bubbleMgr.bubbleList[0].delayTime = 0.0f;
		// Entry 0 starts with no delay and each card entry after it waits 0.05 s, so bubbleList[i]
		// pairs with card i - 1. The stored tier's card targets scale 1 and label position 1, and
		// the others target 0.8 and 0, the same end points UpdateScale uses.
		for (int i = 1; i < bubbleMgr.bubbleList.Count; i++)
		{
			bubbleMgr.bubbleList[i].delayTime = 0.05f;

			if (Game_InteractData.Match_ArenaTier == i - 1)
			{
				matchFiledCardMgrList[i - 1].UpdateUpAndDownLabelPos(1);
				bubbleMgr.bubbleList[i].targetScale = 1.0f;
			}
			else
			{
				matchFiledCardMgrList[i - 1].UpdateUpAndDownLabelPos(0);
				bubbleMgr.bubbleList[i].targetScale = 0.8f;
			}
		}
    }

    void SetMatchFieldInfo()
    {
        // Gives every card its 1-based id and the lock render texture; runs on each mode change.
        for (int i = 0; i < Game_PlayerComData.MatchFieldCount; i++)
        {
            matchFiledCardMgrList[i].SetMatchFieldCardID(i + 1);
            matchFiledCardMgrList[i].SetLockTexture(cameraTargetTexture.m_RenerTexture);
        }
    }

    void SetGameModeTab(State.GameMode Game_Mode,bool isForce = false)
    {
        // Clicking the tab that is already active does nothing unless the call is forced.
        if (Game_Mode == Game_InteractData.Match_GameMode && !isForce)
        {
            return;
        }

        Game_InteractData.Match_GameMode = Game_Mode;
        if (Game_InteractData.Match_GameMode == State.GameMode.Round)
		{
			TextureUtil.SetTextureColor(tTab1TabIcon.gameObject.GetComponent<UISprite>(), TextureUtil.TextureColorType.White);
			TextureUtil.SetTextureColor(tTab2TabIcon.gameObject.GetComponent<UISprite>(), TextureUtil.TextureColorType.Gray);
			TextureUtil.SetTextureColor(tTabUnderline.gameObject.GetComponent<UISprite>(), TextureUtil.TextureColorType.Mode_Class_Yellow);
        }
        else if (Game_InteractData.Match_GameMode == State.GameMode.Timing)
		{
			TextureUtil.SetTextureColor(tTab1TabIcon.gameObject.GetComponent<UISprite>(), TextureUtil.TextureColorType.Gray);
			TextureUtil.SetTextureColor(tTab2TabIcon.gameObject.GetComponent<UISprite>(), TextureUtil.TextureColorType.White);
			TextureUtil.SetTextureColor(tTabUnderline.gameObject.GetComponent<UISprite>(), TextureUtil.TextureColorType.Mode_Rush_Blue);
        }

        SetMatchFieldInfo();

        // Forced calls skip the scroll coroutine; a tab click scrolls back to the stored tier.
        if (!isForce)
        {
            StartCoroutine(SetScrollView());
        }
    }

	public override void UpdateLanguage()
	{
		
	}
}
