using UnityEngine;
using Sniper.Mgr;
using Sniper.FileType.UserItem;
using Sniper.FileType.ConfigItem;

/// <summary>
/// 宝箱信息界面: 宝箱的名字, 档位, 内容 (CrateRewardInfo: 金币, 卡片数) 与时间, 以及按模式的操作
/// BoxTime:  对战箱 (CardCrateVs, Game_InteractData.CurrentBoxTimeLocalId): 解锁, 用钻石立即打开, 解锁完毕后打开
/// Purchase: 商店宝箱 (CardStoreBox, Game_InteractData.Purchase_UserStoreBoxId): 购买 (204, StoreBoxCfg id)
/// Rank:     排行榜当前名次的赛季奖励宝箱 (UIRank), 显示赛季剩余时间
/// </summary>
public class UICrateInfo : PanelBase
{
    public enum BoxInfoMode
    {
        BoxTime = 1,
        Purchase,
        Rank,
    }

    public static BoxInfoMode BOXINFO_MODE = BoxInfoMode.BoxTime;

    /// <summary> 购买商店宝箱的物品类型 (商店: 宝箱) </summary>
    private const int Store_Box_Type = 204;

    private UILabel labName;
    private UILabel labTierNum;
    private UISprite sprGoodsIcon;
    private CrateRewardInfo crateRewardInfo;

    private Transform tTime;
    private UILabel labTimeTitle;
    private UILabel labTime;

    private Transform tBtnUnlock;
    private Transform tBtnOpenUseMoney;
    private UILabel labOpenMoneyNum;
    private Transform tBtnOpenCash;
    private Transform tBtnPurchase;
    private UISprite sprPurchaseGold;
    private UISprite sprPurchaseDiamond;
    private UILabel labPurchaseMoneyNum;
    private Transform tAnotherOpening;

    private BubbleMgr bubbleMgr;

    private BoxCfgItem m_BoxInfo;

    private TimeBoxItem User_TimeBoxItem;
    private State.BoxTimeState Box_Time_State = State.BoxTimeState.Box_None;
    private bool isBoxTimeOpening;

    private StoreSpecialOfferItem m_UserStoreBoxInfo;
    private StoreBoxCfgItem m_StoreBoxCfgInfo;

    private long lastShowTime = long.MinValue;
    private int lastImmediatelyOpenCost = -1;
    private bool isClosing;

    #region PanelBase

    protected override void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;

        bubbleMgr = transform.GetComponent<BubbleMgr>();

        InitCrateInfo();
        InitGenerateButtons();
    }

    public override float FadeIn()
    {
        Init();
        isClosing = false;
        isFadeOut = true;

        SetCrateInfo();

        return bubbleMgr.FadeIn();
    }

    public override float FadeOut(bool dontDestroy)
    {
        if (isFadeOut)
        {
            float time = bubbleMgr.FadeOut() + 0.2f;
            int destroyFactor = dontDestroy ? -1 : 1;
            DestroySelf(time * destroyFactor);
            return time;
        }
        else
        {
            DestroySelf(dontDestroy ? UnFadeOutTime : 0f);
            return 0f;
        }
    }

    public override void UpdateVal()
    {
        SetCrateInfo();
    }

    protected override void PanelUpdate()
    {
        if (isClosing || null == m_BoxInfo)
        {
            return;
        }
        UpdateTime();
    }

    public override void UpdateLanguage()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");
        SetText(tContainer.Find("Title Anchor/TitleFrame/Title"), "Title_Info");
        LanguageUtil.SetText(tBtnUnlock.Find("Label"), "BT_Unlock");
        LanguageUtil.SetText(tBtnOpenCash.Find("Label"), "Btn_Open");
        LanguageUtil.SetText(tBtnPurchase.Find("Label"), "BT_Buy");
        LanguageUtil.SetText(tAnotherOpening, "Info_Box_Another_Box_Opening");
    }

    #endregion PanelBase

    private void InitCrateInfo()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");

        Transform tCrate = tContainer.Find("Crate");
        labName = tCrate.Find("Name").GetComponent<UILabel>();
        labTierNum = tCrate.Find("TierNum").GetComponent<UILabel>();
        sprGoodsIcon = tCrate.Find("GoodsIcon").GetComponent<UISprite>();

        crateRewardInfo = tContainer.Find("CrateRewardInfo").GetComponent<CrateRewardInfo>();
        crateRewardInfo.Init();

        tTime = tContainer.Find("Time");
        labTimeTitle = tTime.Find("TimeTitle").GetComponent<UILabel>();
        labTime = tTime.Find("TimeLabel").GetComponent<UILabel>();

        Transform tBtnCtrl = tContainer.Find("BtnCtrl");
        tBtnUnlock = tBtnCtrl.Find("BtnUnlock");
        tBtnOpenUseMoney = tBtnCtrl.Find("BtnOpenUseMoney");
        labOpenMoneyNum = tBtnOpenUseMoney.Find("MoneyNum").GetComponent<UILabel>();
        tBtnOpenCash = tBtnCtrl.Find("BtnOpenCash");
        tBtnPurchase = tBtnCtrl.Find("BtnPurchase");
        sprPurchaseGold = tBtnPurchase.Find("MoneyID/Gold").GetComponent<UISprite>();
        sprPurchaseDiamond = tBtnPurchase.Find("MoneyID/Diamond").GetComponent<UISprite>();
        labPurchaseMoneyNum = tBtnPurchase.Find("MoneyNum").GetComponent<UILabel>();
        tAnotherOpening = tBtnCtrl.Find("AnotherOpening");
    }

    private void InitGenerateButtons()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");
        ButtonBase.SetClickEvent(tContainer.Find("Title Anchor/BtnCross"), OnClickCross, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tBtnUnlock, OnClickUnlock, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tBtnOpenUseMoney, OnClickOpenUseMoney, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tBtnOpenCash, OnClickOpenCash, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tBtnPurchase, OnClickPurchase, ButtonBase.TweenType.TweenScale);
    }

    /// <summary>
    /// 按模式取宝箱并显示; 宝箱已不在 (已打开, 已刷新) 时关闭界面
    /// </summary>
    private void SetCrateInfo()
    {
        Init();

        m_BoxInfo = null;
        switch (BOXINFO_MODE)
        {
            case BoxInfoMode.BoxTime:
                SetBoxTimeInfo();
                break;
            case BoxInfoMode.Purchase:
                SetPurchaseInfo();
                break;
            case BoxInfoMode.Rank:
                SetRankInfo();
                break;
        }

        if (null == m_BoxInfo)
        {
            Close();
            return;
        }

        labName.text = m_BoxInfo.m_Name;
        labTierNum.text = LanguageUtil.GetValue("Topic_Tour") + " " + (m_BoxInfo.m_Tier + 1);
        PictureCfgItem pictureCfgItem = Game_ConfigFileMgr.PictureCfg[m_BoxInfo.m_IconId];
        if (null != pictureCfgItem)
        {
            sprGoodsIcon.spriteName = pictureCfgItem.m_Name;
        }
        crateRewardInfo.SetCrateRewardInfo(m_BoxInfo);

        lastShowTime = long.MinValue;
        lastImmediatelyOpenCost = -1;
        UpdateTime();
    }

    private void SetBoxTimeInfo()
    {
        User_TimeBoxItem = Game_PlayerAssetData.GetTimeBoxs(Game_InteractData.CurrentBoxTimeLocalId);
        Box_Time_State = null == User_TimeBoxItem ? State.BoxTimeState.Box_None : (State.BoxTimeState)User_TimeBoxItem.m_StateLoc;
        isBoxTimeOpening = Game_PlayerAssetData.IsBoxTimeOpening;
        if (Box_Time_State == State.BoxTimeState.Box_None || Box_Time_State == State.BoxTimeState.Box_Opened)
        {
            return;
        }
        m_BoxInfo = User_TimeBoxItem.m_BoxInfo;

        // 未解锁: 没有别的箱子在解锁时可解锁, 否则只能用钻石立即打开; 解锁中: 倒计时与立即打开; 解锁完毕: 打开
        bool isUnOpen = Box_Time_State == State.BoxTimeState.Box_UnOpen;
        NGUITools.SetActive(tBtnUnlock.gameObject, isUnOpen && !isBoxTimeOpening);
        NGUITools.SetActive(tAnotherOpening.gameObject, isUnOpen && isBoxTimeOpening);
        NGUITools.SetActive(tBtnOpenUseMoney.gameObject, (isUnOpen && isBoxTimeOpening) || Box_Time_State == State.BoxTimeState.Box_Opening);
        NGUITools.SetActive(tBtnOpenCash.gameObject, Box_Time_State == State.BoxTimeState.Box_CanOpen);
        NGUITools.SetActive(tBtnPurchase.gameObject, false);
        NGUITools.SetActive(tTime.gameObject, Box_Time_State != State.BoxTimeState.Box_CanOpen);
        LanguageUtil.SetText(labTimeTitle, isUnOpen && !isBoxTimeOpening ? "Topic_Tap_To_Unlock" : "Topic_Free_Open_After");
    }

    private void SetPurchaseInfo()
    {
        m_UserStoreBoxInfo = Game_PlayerAssetData.GetStoreBoxState(Game_InteractData.Purchase_UserStoreBoxId);
        if (null == m_UserStoreBoxInfo)
        {
            return;
        }
        m_StoreBoxCfgInfo = Game_ConfigFileMgr.StoreBoxCfg[m_UserStoreBoxInfo.m_ComItem.m_Id];
        if (null == m_StoreBoxCfgInfo)
        {
            return;
        }
        m_BoxInfo = Game_ConfigFileMgr.BoxCfg[m_StoreBoxCfgInfo.m_GoodsItem.m_Id];

        NGUITools.SetActive(tBtnUnlock.gameObject, false);
        NGUITools.SetActive(tAnotherOpening.gameObject, false);
        NGUITools.SetActive(tBtnOpenUseMoney.gameObject, false);
        NGUITools.SetActive(tBtnOpenCash.gameObject, false);
        NGUITools.SetActive(tBtnPurchase.gameObject, true);
        NGUITools.SetActive(tTime.gameObject, true);
        LanguageUtil.SetText(labTimeTitle, "Info_Store_Box_Refresh_In");

        sprPurchaseGold.enabled = m_UserStoreBoxInfo.m_PricesItem.m_Id == (int)Item.ItemId.Currency.Coin;
        sprPurchaseDiamond.enabled = m_UserStoreBoxInfo.m_PricesItem.m_Id == (int)Item.ItemId.Currency.Gem;
        labPurchaseMoneyNum.text = m_UserStoreBoxInfo.m_PricesItem.m_Num.ToString();
    }

    private void SetRankInfo()
    {
        WorldLdbdRewardCfgItem rankAR = Game_ConfigFileMgr.WorldLdbdRewardCfg.IndexOfRank(Game_PlayerComData.LocelLeaderboardState.m_SelfWorldRank);
        if (null == rankAR)
        {
            return;
        }
        m_BoxInfo = Game_ConfigFileMgr.BoxCfg[rankAR.m_RewardsItem.m_Id];

        NGUITools.SetActive(tBtnUnlock.gameObject, false);
        NGUITools.SetActive(tAnotherOpening.gameObject, false);
        NGUITools.SetActive(tBtnOpenUseMoney.gameObject, false);
        NGUITools.SetActive(tBtnOpenCash.gameObject, false);
        NGUITools.SetActive(tBtnPurchase.gameObject, false);
        NGUITools.SetActive(tTime.gameObject, true);
        LanguageUtil.SetText(labTimeTitle, "Info_Rank_Season_Will_End_In");
    }

    /// <summary>
    /// 每帧: 宝箱状态变了就重新显示; 时间 (解锁时长, 解锁剩余, 商店刷新, 赛季结束) 与立即打开的花费每秒刷新
    /// </summary>
    private void UpdateTime()
    {
        long seconds = -1;
        switch (BOXINFO_MODE)
        {
            case BoxInfoMode.BoxTime:
                {
                    TimeBoxItem timeBoxItem = Game_PlayerAssetData.GetTimeBoxs(Game_InteractData.CurrentBoxTimeLocalId);
                    if (timeBoxItem != User_TimeBoxItem
                        || null == timeBoxItem
                        || (int)Box_Time_State != timeBoxItem.m_StateLoc
                        || isBoxTimeOpening != Game_PlayerAssetData.IsBoxTimeOpening)
                    {
                        SetCrateInfo();
                        return;
                    }

                    if (Box_Time_State == State.BoxTimeState.Box_Opening)
                    {
                        seconds = User_TimeBoxItem.m_RemindTime / 1000;
                    }
                    else if (Box_Time_State == State.BoxTimeState.Box_UnOpen)
                    {
                        seconds = m_BoxInfo.m_OpenTime / 1000;
                    }

                    if (lastImmediatelyOpenCost != User_TimeBoxItem.m_ImmediatelyOpenCost)
                    {
                        lastImmediatelyOpenCost = User_TimeBoxItem.m_ImmediatelyOpenCost;
                        labOpenMoneyNum.text = lastImmediatelyOpenCost.ToString();
                    }
                }
                break;
            case BoxInfoMode.Purchase:
                if (Game_PlayerAssetData.GetStoreBoxState(Game_InteractData.Purchase_UserStoreBoxId) != m_UserStoreBoxInfo)
                {
                    SetCrateInfo();
                    return;
                }
                seconds = (Game_PlayerAssetData.RefreshTime_StoreSpecialOffer - TimeUtil.CurrentTimeMills_Server()) / 1000;
                break;
            case BoxInfoMode.Rank:
                seconds = (Game_PlayerComData.LocelLeaderboardState.m_SeasonEndTime - TimeUtil.CurrentTimeMills_Server()) / 1000;
                break;
        }

        if (seconds != lastShowTime)
        {
            lastShowTime = seconds;
            if (seconds < 0)
            {
                labTime.text = "--:--:--";
            }
            else if (BOXINFO_MODE == BoxInfoMode.Rank)
            {
                labTime.text = TimeUtil.GetTimeString_dhm(seconds);
            }
            else
            {
                labTime.text = TimeUtil.GetTimeString_hms(seconds);
            }
        }
    }

    private void Close()
    {
        if (isClosing)
        {
            return;
        }
        isClosing = true;
        UIMgr.Instance.DisablePanel(type);
    }

    /// <summary>
    /// 货币是否足够
    /// </summary>
    private State.ConsumeResult CheckCurrency(int currencyId, long num)
    {
        if (currencyId == (int)Item.ItemId.Currency.Gem)
        {
            return Game_PlayerData.gem >= num ? State.ConsumeResult.OK : State.ConsumeResult.ShortageDiamond;
        }
        if (currencyId == (int)Item.ItemId.Currency.Coin)
        {
            return Game_PlayerData.coin >= num ? State.ConsumeResult.OK : State.ConsumeResult.ShortageGold;
        }
        return State.ConsumeResult.Error;
    }

    private void EnableCurrencyNotEnough(State.ConsumeResult result, State.PayReasone payReasone)
    {
        isFadeOut = false;
        UICurrencyNotEnough.SetInfo(result, payReasone);
        if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UICurrencyNotEnough))
        {
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UICurrencyNotEnough, UIMgr.UIPanelMode.SubPanel_NoCache);
        }
    }

    #region ButtonCallBack

    private void OnClickCross(ButtonBase button)
    {
        OnEscapeKeyPressed();
    }

    private void OnClickUnlock(ButtonBase button)
    {
        if (null == User_TimeBoxItem || Box_Time_State != State.BoxTimeState.Box_UnOpen)
        {
            return;
        }
        m_NetMgr.SendHandleTimeBoxRequest(User_TimeBoxItem.m_Type, User_TimeBoxItem.m_Id, 1,
            (int)State.BoxTimeOpenType.Open_Box_PrePare, User_TimeBoxItem.m_LocId);
    }

    private void OnClickOpenUseMoney(ButtonBase button)
    {
        if (null == User_TimeBoxItem
            || (Box_Time_State != State.BoxTimeState.Box_UnOpen && Box_Time_State != State.BoxTimeState.Box_Opening))
        {
            return;
        }

        State.ConsumeResult result = CheckCurrency(m_BoxInfo.m_ImmediatelyOpenCostItem.m_Id, User_TimeBoxItem.m_ImmediatelyOpenCost);
        switch (result)
        {
            case State.ConsumeResult.OK:
                m_NetMgr.SendHandleTimeBoxRequest(User_TimeBoxItem.m_Type, User_TimeBoxItem.m_Id, 1,
                    (int)State.BoxTimeOpenType.Open_Box_Imm_Open, User_TimeBoxItem.m_LocId);
                break;
            case State.ConsumeResult.ShortageDiamond:
            case State.ConsumeResult.ShortageGold:
                EnableCurrencyNotEnough(result, State.PayReasone.pay_reason_open_chest);
                break;
            default:
                Debug.LogError("Open BoxCfgItem " + m_BoxInfo.m_Id + " error!!!");
                break;
        }
    }

    private void OnClickOpenCash(ButtonBase button)
    {
        if (null == User_TimeBoxItem || Box_Time_State != State.BoxTimeState.Box_CanOpen)
        {
            return;
        }
        m_NetMgr.SendHandleTimeBoxRequest(User_TimeBoxItem.m_Type, User_TimeBoxItem.m_Id, 1,
            (int)State.BoxTimeOpenType.Open_Box_Open, User_TimeBoxItem.m_LocId);
    }

    private void OnClickPurchase(ButtonBase button)
    {
        if (null == m_UserStoreBoxInfo || null == m_StoreBoxCfgInfo)
        {
            return;
        }

        State.ConsumeResult result = CheckCurrency(m_UserStoreBoxInfo.m_PricesItem.m_Id, m_UserStoreBoxInfo.m_PricesItem.m_Num);
        switch (result)
        {
            case State.ConsumeResult.OK:
                DealMgr.PrepareBuyItemRequest(Store_Box_Type, m_StoreBoxCfgInfo.m_Id, 1);
                OnEscapeKeyPressed();
                break;
            case State.ConsumeResult.ShortageDiamond:
            case State.ConsumeResult.ShortageGold:
                EnableCurrencyNotEnough(result, State.PayReasone.pay_reason_buy_chest);
                break;
            default:
                Debug.LogError("Purchase StoreBoxCfgItem " + m_StoreBoxCfgInfo.m_Id + " error!!!");
                break;
        }
    }

    #endregion ButtonCallBack
}
