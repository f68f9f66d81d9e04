using UnityEngine;
using Sniper.Util;
using Sniper.FileType.ConfigItem;
using Sniper.FileType.UserItem;

/// <summary>
/// 竞技场选择界面(UIMatchField)中的一张竞技场卡片:
/// 场地图与称号, 奖品, 入场费或免费入场券, 按杯数/档位显示的锁定状态
/// </summary>
public class MatchFieldCard : CardItem
{
    private const float Card_Min_Scale = 0.8f;    // 不在中间的卡片缩放(与 UIMatchField.UpdateScale 一致)

    private Transform tUp;
    private Transform tDown;
    private Vector3 vtUpPos;
    private Vector3 vtDownPos;
    private UILabel labUp;
    private UILabel labDown;

    private UISprite sprScenePic;
    private UISprite sprTitle;
    private Transform tInfoPic;
    private UILabel labDes;
    private UILabel labRules;
    private Transform tBtnInfo;

    private UISprite sprPrizeMoneyIcon;
    private UILabel labPrizeMoneyNum;
    private UISprite sprPrizeCrateIcon;
    private UILabel labPrizeCupNum;

    private Transform tEntrance;
    private Transform tBtnEntranceFee;
    private UISprite sprFeeMoneyIcon;
    private UILabel labFeeMoneyNum;
    private UILabel labFee;
    private Transform tBtnEntranceAdFree;
    private UILabel labAdFree;
    private UILabel labTicketNum;

    private Transform tLocked;
    private UITexture texLock;
    private UILabel labLockCondition;

    private ArenaCfgItem m_ArenaCfgItem;
    private bool isLocked;

    protected override void Init()
    {
        Transform tContainer = transform.Find("Container");
        Transform tField = tContainer.Find("MatchField");

        tUp = tContainer.Find("UpLabel");
        tDown = tContainer.Find("DownLabel");
        vtUpPos = tUp.localPosition;
        vtDownPos = tDown.localPosition;
        labUp = tUp.GetComponent<UILabel>();
        labDown = tDown.GetComponent<UILabel>();

        sprScenePic = tField.Find("ScenePic").GetComponent<UISprite>();
        sprTitle = tField.Find("Title").GetComponent<UISprite>();
        tInfoPic = tField.Find("InfoPic");
        labDes = tInfoPic.Find("Des").GetComponent<UILabel>();
        labRules = tInfoPic.Find("Rules").GetComponent<UILabel>();
        tBtnInfo = tField.Find("BtnInfo");

        sprPrizeMoneyIcon = tField.Find("Prize/MoneyIcon").GetComponent<UISprite>();
        labPrizeMoneyNum = tField.Find("Prize/MoneyIcon/MoneyNum").GetComponent<UILabel>();
        sprPrizeCrateIcon = tField.Find("Prize/CrateIcon").GetComponent<UISprite>();
        labPrizeCupNum = tField.Find("Prize/CupNum").GetComponent<UILabel>();

        tEntrance = tField.Find("Entrance");
        tBtnEntranceFee = tEntrance.Find("BtnEntranceFee");
        sprFeeMoneyIcon = tBtnEntranceFee.Find("MoneyIcon").GetComponent<UISprite>();
        labFeeMoneyNum = tBtnEntranceFee.Find("MoneyNum").GetComponent<UILabel>();
        labFee = tBtnEntranceFee.Find("Label").GetComponent<UILabel>();
        tBtnEntranceAdFree = tEntrance.Find("BtnEntranceAdFree");
        labAdFree = tBtnEntranceAdFree.Find("Label").GetComponent<UILabel>();
        labTicketNum = tBtnEntranceAdFree.Find("TicketNum").GetComponent<UILabel>();

        tLocked = tField.Find("Locked");
        texLock = tLocked.Find("LockTexture").GetComponent<UITexture>();
        labLockCondition = tLocked.Find("Condition").GetComponent<UILabel>();

        ButtonBase.SetClickEvent(tBtnInfo, OnInfoBtnClick, ButtonBase.TweenType.TweenScale);
        ResetPic();
    }

    /// <summary>
    /// 设置卡片对应的竞技场: 第 index 档(从 1 起), 模式取当前选择的模式
    /// </summary>
    public void SetMatchFieldCardID(int index)
    {
        int arenaId = 7000 + index - 1;
        if (CardItem.Game_InteractData.Match_GameMode == State.GameMode.Timing)
        {
            arenaId += 1000;
        }
        m_ArenaCfgItem = CardItem.Game_ConfigFileMgr.ArenaCfg[arenaId];
        if (null == m_ArenaCfgItem)
        {
            Debug.Log("MatchFieldCard ArenaCfgItem " + arenaId + " is null !!!");
            return;
        }
        UpdateVal();
    }

    public override void UpdateVal()
    {
        if (null == m_ArenaCfgItem)
        {
            return;
        }
        ArenaCfgItem arena = m_ArenaCfgItem;
        ArenaStateItem arenaState = CardItem.Game_PlayerComData.GetArenaStateItem(arena.m_Id);

        //场地
        sprScenePic.spriteName = CardItem.Game_ConfigFileMgr.PictureCfg[arena.m_ScenePId].m_Name;
        sprTitle.spriteName = CardItem.Game_ConfigFileMgr.PictureCfg[arena.m_TitlePId].m_Name;
        labUp.text = arena.m_Name;
        labDes.text = arena.m_Des;
        labRules.text = LanguageUtil.GetValue(arena.m_RoomType == (int)State.GameMode.Round ? "Info_Mode_Classic_Mode_Rules" : "Info_Mode_Timing_Mode_Rules");

        //本场杯数
        int cup = null != arenaState ? arenaState.m_Cup : 0;
        labDown.text = LanguageUtil.GetValue("Topic_Rank_Cup") + " " + cup + "/" + arena.m_CupMax;

        //奖品: 双方的入场费, 胜者宝箱, 杯数
        long prizeNum = arena.m_EntryFeesItem.m_Num * 2;
        SetMoneyIcon(sprPrizeMoneyIcon, arena.m_EntryFeesItem.m_Type, prizeNum);
        labPrizeMoneyNum.text = prizeNum.ToString();
        sprPrizeCrateIcon.spriteName = CardItem.Game_ConfigFileMgr.PictureCfg[arena.m_BoxIcon].m_Name;
        labPrizeCupNum.text = "+" + arena.m_WinCup;

        //入场费
        long fee = arena.m_EntryFeesItem.m_Num;
        SetMoneyIcon(sprFeeMoneyIcon, arena.m_EntryFeesItem.m_Type, fee);
        labFeeMoneyNum.text = fee.ToString();
        labFeeMoneyNum.SetTextColor(CardItem.Game_PlayerData.coin >= fee ? TextColorUtil.TextColorNoShadowType.White : TextColorUtil.TextColorNoShadowType.Red);

        //免费入场: 有入场券, 或还能看视频
        long ticketNum = CardItem.Game_PlayerAssetData.GetFreeEnterTickets(arena.m_Id).m_Num;
        VideoIncentiveCfgItem videoCfg = CardItem.Game_ConfigFileMgr.VideoIncentiveCfg[arena.m_VideoIncentiveId];
        bool canWatchVideo = null != videoCfg &&
            CardItem.Game_PlayerComData.GetIncentiveRewardItem(Item.ItemId.VideoIncentive.FreeEnterTour).m_WatchedCnt < videoCfg.m_LimitCnt;
        NGUITools.SetActive(tBtnEntranceAdFree.gameObject, ticketNum > 0 || canWatchVideo);
        LanguageUtil.SetText(labAdFree, ticketNum > 0 ? "BT_Free_Enter" : "BT_AdFree");
        labTicketNum.text = ticketNum > 0 ? "x" + ticketNum : "";

        //锁定: 档位高于该模式已解锁的最高档位, 且服务器未标记解锁
        int modeTier = arena.m_RoomType == (int)State.GameMode.Timing ? CardItem.Game_PlayerComData.TimingArenaTier : CardItem.Game_PlayerComData.RoundArenaTier;
        isLocked = arena.m_Tier > modeTier && !(null != arenaState && arenaState.m_Unlock);
        NGUITools.SetActive(tLocked.gameObject, isLocked);
        NGUITools.SetActive(tEntrance.gameObject, !isLocked);
        labLockCondition.text = LanguageUtil.GetValue("Topic_Rank_Cup") + " " + CardItem.Game_PlayerData.Cup + "/" + arena.m_UnlockCondsItem.m_Num;
        TextureUtil.SetTextureColor(sprScenePic, isLocked ? TextureUtil.TextureColorType.Gray : TextureUtil.TextureColorType.White);

        UpdateLanguage();
    }

    public override void UpdateLanguage()
    {
        LanguageUtil.SetText(labFee, "BT_Entry_Fee");
    }

    void SetMoneyIcon(UISprite sprIcon, int type, long num)
    {
        sprIcon.spriteName = type == 1 ? CardItem.GetStrDiamondName(num) : CardItem.GetStrGoldName(num);
    }

    /// <summary>
    /// 锁的贴图(由 UIMatchFieldDisplay 的锁摄像机渲染)
    /// </summary>
    public void SetLockTexture(Texture texture)
    {
        texLock.mainTexture = texture;
    }

    /// <summary>
    /// 卡片上下的文字随卡片缩放贴着卡片的上下边
    /// </summary>
    /// <param name="t">0: 卡片在两侧(缩小); 1: 卡片在中间</param>
    public void UpdateUpAndDownLabelPos(float t)
    {
        float scale = Mathf.Lerp(Card_Min_Scale, 1.0f, Mathf.Clamp01(t));
        tUp.localPosition = new Vector3(vtUpPos.x, vtUpPos.y * scale, vtUpPos.z);
        tDown.localPosition = new Vector3(vtDownPos.x, vtDownPos.y * scale, vtDownPos.z);
    }

    /// <summary>
    /// 只有中间的卡片显示信息按钮
    /// </summary>
    public void SetInfoBtnState(bool isActive)
    {
        if (tBtnInfo.gameObject.activeSelf != isActive)
        {
            NGUITools.SetActive(tBtnInfo.gameObject, isActive);
        }
    }

    /// <summary>
    /// 卡片翻回场地图(隐藏竞技场信息)
    /// </summary>
    public void ResetPic()
    {
        if (tInfoPic.gameObject.activeSelf)
        {
            NGUITools.SetActive(tInfoPic.gameObject, false);
        }
        if (!sprScenePic.gameObject.activeSelf)
        {
            NGUITools.SetActive(sprScenePic.gameObject, true);
        }
    }

    void OnInfoBtnClick(ButtonBase btnBase)
    {
        bool showInfo = !tInfoPic.gameObject.activeSelf;
        NGUITools.SetActive(tInfoPic.gameObject, showInfo);
        NGUITools.SetActive(sprScenePic.gameObject, !showInfo);
    }
}
