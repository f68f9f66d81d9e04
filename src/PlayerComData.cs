using UnityEngine;
using System.Collections.Generic;
using Sniper.ProtoBuf;
using Sniper.FileType.UserItem;
using Sniper.FileType.ConfigItem;
using Sniper.Mgr;

/// <summary>
/// 玩家的其他数据 (来自服务器): 竞技场状态与档位, 宝箱 (免费箱, 成就箱) 状态, 日登奖励, 排行榜, 成就, 促销礼包,
/// 邮件, 视频奖励, 第三方账号, 战绩; 以及领到的奖励 (开箱的奖励交给 CrateOpenMgr, 其他的由 UIGetReward 显示)
/// </summary>
public class PlayerComData
{
    // 竞技场状态
    private Dictionary<int, ArenaStateItem> User_ArenaStates = new Dictionary<int, ArenaStateItem>();

    // 成就状态, 以及成就界面显示的成就 (每条成就链显示当前的一个)
    private Dictionary<int, AchStateItem> User_AchStates = new Dictionary<int, AchStateItem>();
    private List<int> User_AchIdStates = new List<int>();

    // 视频奖励与视频加成
    private Dictionary<int, VideoRewardItem> User_VideoRewardItems = new Dictionary<int, VideoRewardItem>();
    private Dictionary<int, IncentiveRewardItem> User_IncentiveRewardItems = new Dictionary<int, IncentiveRewardItem>();

    // 排行榜
    private List<WorldLeaderboardItem> User_WorldLeaderboardItems = new List<WorldLeaderboardItem>();
    private WorldLeaderboardItem User_SelfLeaderboardItem;
    private LocallLeaderboardState User_LocelLeaderboardState = new LocallLeaderboardState();
    private WorldLeaderboardStateItem User_LWWorldState = new WorldLeaderboardStateItem();

    // 促销礼包
    private List<PromotionItem> User_StorePromotionItems = new List<PromotionItem>();
    private const string GiftPkgShowTime_Key = "GiftPkgShowTime_";

    // 邮件
    private List<ExMailItem> User_ExMailItems = new List<ExMailItem>();

    // 领到的奖励 (UIGetReward 显示)
    private List<RewardItem> User_Other_Show_RewardItems = new List<RewardItem>();

    public PlayerComData()
    {
        User_LWWorldState.m_Rank = -1;
        User_LWWorldState.m_IsRewarded = true;
        User_LWWorldState.m_IsResultShown = true;
    }

    private ConfigFileDataMgr Game_ConfigFileMgr { get { return GameData.Instance().ConfigFileMgr; } }
    private PlayerData Game_PlayerData { get { return GameData.Instance().PlayerData; } }

    #region 竞技场
    /// <summary> 解锁的竞技场的最高档位 (从 0 起) </summary>
    public int ArenaTier { get { return ArenaStateItem.arenaTier; } }
    public int RoundArenaTier { get { return ArenaStateItem.roundArenalTier; } }
    public int TimingArenaTier { get { return ArenaStateItem.timingArenalTier; } }

    /// <summary> 竞技场的场数 (每种模式每档一个) </summary>
    public int MatchFieldCount
    {
        get
        {
            int count = 0;
            if (null != Game_ConfigFileMgr.ArenaCfg)
            {
                foreach (ArenaCfgItem arenaCfgItem in Game_ConfigFileMgr.ArenaCfg.Dict.Values)
                {
                    if (arenaCfgItem.m_RoomType == (int)State.GameMode.Round)
                    {
                        count++;
                    }
                }
            }
            return count;
        }
    }

    public ArenaStateItem GetArenaStateItem(int arenaId)
    {
        ArenaStateItem item;
        if (User_ArenaStates.TryGetValue(arenaId, out item))
        {
            return item;
        }
        return null;
    }

    public void UpdateArenaStatus(CCArenaStatus ccArenaStatus)
    {
        User_ArenaStates.Clear();
        int tier = 0, roundTier = 0, timingTier = 0;
        for (int i = 0; i < ccArenaStatus.ArenaStatesCount; i++)
        {
            ArenaStateItem item = new ArenaStateItem(ccArenaStatus.ArenaStatesList[i]);
            User_ArenaStates[item.m_Id] = item;

            ArenaCfgItem arenaCfgItem = null != Game_ConfigFileMgr.ArenaCfg ? Game_ConfigFileMgr.ArenaCfg[item.m_Id] : null;
            if (!item.m_Unlock || null == arenaCfgItem)
            {
                continue;
            }
            tier = Mathf.Max(tier, arenaCfgItem.m_Tier);
            if (arenaCfgItem.m_RoomType == (int)State.GameMode.Round)
            {
                roundTier = Mathf.Max(roundTier, arenaCfgItem.m_Tier);
            }
            else if (arenaCfgItem.m_RoomType == (int)State.GameMode.Timing)
            {
                timingTier = Mathf.Max(timingTier, arenaCfgItem.m_Tier);
            }
        }
        ArenaStateItem.arenaTier = tier;
        ArenaStateItem.roundArenalTier = roundTier;
        ArenaStateItem.timingArenalTier = timingTier;

        if (null != BaseMgr<ArenaMgr>.Instance)
        {
            BaseMgr<ArenaMgr>.Instance.OnRefreshArenaState();
        }
    }
    #endregion

    #region 子弹
    /// <summary> 一个弹匣的子弹数 (每局 5 发) </summary>
    public int Magazine { get { return 5; } }
    #endregion

    #region 宝箱
    /// <summary> 成就箱 (累计胜场) 状态, 未收到前为 null </summary>
    public AccWinStatusItem AccWinStatus { get; private set; }

    /// <summary> 免费箱状态, 未收到前为 null </summary>
    public CycleTimeRewardStatusItem CycleTimeRewardStatus { get; private set; }

    public void UpdateAccWinStatus(CCAccWinStatus ccAccWinStatus)
    {
        if (null == AccWinStatus)
        {
            AccWinStatus = new AccWinStatusItem(ccAccWinStatus);
        }
        else
        {
            AccWinStatus.UpdateData(ccAccWinStatus);
        }
        UpdateCratesUI();
    }

    /// <summary> 箱子栏 (UICratesPage) 按新的状态刷新: 领取的回应先更新了用户数据, 状态在后 </summary>
    private static void UpdateCratesUI()
    {
        if (null != UIMgr.Instance)
        {
            UIMgr.Instance.UpdateUI();
        }
    }

    public void UpdateCycleTimeRewardStatus(CCCycleTimeRewardStatus ccCycleTimeRewardStatus)
    {
        if (null == CycleTimeRewardStatus)
        {
            CycleTimeRewardStatus = new CycleTimeRewardStatusItem(ccCycleTimeRewardStatus);
        }
        else
        {
            CycleTimeRewardStatus.UpdateData(ccCycleTimeRewardStatus);
        }
        UpdateCratesUI();
    }

    /// <summary> 开启拥有的宝箱 (CrateOpenMgr.currentOpenBoxItem) 的奖励 </summary>
    public void UpdateOpenBoxResponse(CCOpenBoxResponse ccOpenBoxResponse)
    {
        Sniper.FileType.UserItem.ComItem openBoxItem = BaseMgr<CrateOpenMgr>.Instance.currentOpenBoxItem;
        ShowCrateOpen(openBoxItem.m_Type, openBoxItem.m_Id, ccOpenBoxResponse.RitemsList);
    }

    /// <summary> 对战箱: 开始解锁 (无奖励) 或 开启 (有奖励) </summary>
    public void UpdateHandleTimeBoxResponse(CCHandleTimeBoxResponse ccHandleTimeBoxResponse)
    {
        if (ccHandleTimeBoxResponse.RitemsCount > 0)
        {
            ShowCrateOpen((int)Item.ItemType.VsBox, ccHandleTimeBoxResponse.TimeBoxItem.Id, ccHandleTimeBoxResponse.RitemsList);
        }
    }

    /// <summary> 免费箱 (按竞技场档位) 的奖励 </summary>
    public void UpdateGetCycleTimeRewardResponse(CCGetCycleTimeRewardResponse ccGetCycleTimeRewardResponse)
    {
        FreeBoxCfgItem freeBoxCfgItem = Game_ConfigFileMgr.FreeBoxCfg.IndexOfTier(ArenaTier);
        ShowCrateOpen((int)Item.ItemType.FreeBox, null != freeBoxCfgItem ? freeBoxCfgItem.m_Id : 0, ccGetCycleTimeRewardResponse.RitemsList);
    }

    /// <summary> 成就箱 (按竞技场档位) 的奖励 </summary>
    public void UpdateGetAccWinRewardResponse(CCGetAccWinRewardResponse ccGetAccWinRewardResponse)
    {
        AccWinRewardCfgItem accWinRewardCfgItem = Game_ConfigFileMgr.AccWinRewardCfg.IndexOfTier(ArenaTier);
        if (null != accWinRewardCfgItem && null != accWinRewardCfgItem.m_RewardsItem)
        {
            ShowCrateOpen(accWinRewardCfgItem.m_RewardsItem.m_Type, accWinRewardCfgItem.m_RewardsItem.m_Id, ccGetAccWinRewardResponse.RitemsList);
        }
        else
        {
            ShowCrateOpen((int)Item.ItemType.AccWinBox, 0, ccGetAccWinRewardResponse.RitemsList);
        }
    }

    /// <summary> 把开箱的奖励排进 CrateOpenMgr 的开箱队列, 并打开开箱界面 </summary>
    private void ShowCrateOpen(int boxType, int boxId, IList<CCRewardItem> ccRewardItems)
    {
        if (null == ccRewardItems || ccRewardItems.Count == 0)
        {
            return;
        }
        List<RewardItem> rewardItems = new List<RewardItem>();
        for (int i = 0; i < ccRewardItems.Count; i++)
        {
            rewardItems.Add(new RewardItem(ccRewardItems[i]));
        }
        CrateOpenMgr crateOpenMgr = BaseMgr<CrateOpenMgr>.Instance;
        crateOpenMgr.currentOpenBoxItem.UpdateData(boxType, boxId, 1);
        crateOpenMgr.AddCrateOpenItem(crateOpenMgr.currentOpenBoxItem, rewardItems);
        crateOpenMgr.Handle_OpenBox(State.ResponseResult.Ok);
        crateOpenMgr.UpdateUICrateOpen();
    }
    #endregion

    #region 日登奖励
    public DailyLoginRewardStatusItem DailyLoginRewardStatus = new DailyLoginRewardStatusItem();

    public void UpdateDailyLoginRewardStatus(CCDailyLoginRewardStatus ccDailyLoginRewardStatus)
    {
        DailyLoginRewardStatus.UpdateData(ccDailyLoginRewardStatus);
    }
    #endregion

    #region 排行榜
    public LocallLeaderboardState LocelLeaderboardState { get { return User_LocelLeaderboardState; } }

    /// <summary> 上一季的世界排名状态 (奖励) </summary>
    public WorldLeaderboardStateItem LWWorldState { get { return User_LWWorldState; } }

    /// <summary> 世界排行榜, 按奖杯从高到低, m_Rank 从 0 起 </summary>
    public List<WorldLeaderboardItem> WorldLeaderboardItems { get { return User_WorldLeaderboardItems; } }

    /// <summary> 玩家自己在排行榜上的一项 </summary>
    public WorldLeaderboardItem SelfLeaderboardItem { get { return User_SelfLeaderboardItem; } }

    public void UpdateLeaderboardStatus(CCLeaderboardStatus ccLeaderboardStatus)
    {
        User_LocelLeaderboardState.m_SeasonEndTime = ccLeaderboardStatus.SeasonEndTime;
        User_LocelLeaderboardState.m_SelfWorldRank = ccLeaderboardStatus.SelfWorldRank;
        User_LocelLeaderboardState.m_CurSeasonTimes = ccLeaderboardStatus.CurSeasonTimes;
        User_LocelLeaderboardState.m_ReleaseWeekId = ccLeaderboardStatus.ReleaseWeekId;
        if (ccLeaderboardStatus.HasLwWorldState)
        {
            User_LWWorldState.UpdateData(ccLeaderboardStatus.LwWorldState);
        }
        WorldLeaderboardItem.SeasonEndTime = ccLeaderboardStatus.SeasonEndTime;
        WorldLeaderboardItem.SelftWorldRank = (int)ccLeaderboardStatus.SelfWorldRank;
    }

    public void UpdateLeaderboard(CCGetLeaderboardResponse ccGetLeaderboardResponse)
    {
        if (ccGetLeaderboardResponse.HasStatus)
        {
            UpdateLeaderboardStatus(ccGetLeaderboardResponse.Status);
        }

        UserBaseItem baseItem = Game_PlayerData.BaseItem;
        WorldLeaderboardItem.PalyerId = null != baseItem.m_Id ? baseItem.m_Id : string.Empty;

        User_WorldLeaderboardItems.Clear();
        for (int i = 0; i < ccGetLeaderboardResponse.ItemsCount; i++)
        {
            User_WorldLeaderboardItems.Add(new WorldLeaderboardItem(ccGetLeaderboardResponse.ItemsList[i]));
        }
        User_WorldLeaderboardItems.Sort(WorldLeaderboardItem.Compare);

        User_SelfLeaderboardItem = null;
        WorldLeaderboardItem.PalyerLocalIndex = -1;
        for (int i = 0; i < User_WorldLeaderboardItems.Count; i++)
        {
            User_WorldLeaderboardItems[i].SetRank(i);
            if (User_WorldLeaderboardItems[i].m_Id == WorldLeaderboardItem.PalyerId)
            {
                User_SelfLeaderboardItem = User_WorldLeaderboardItems[i];
                WorldLeaderboardItem.PalyerLocalIndex = i;
            }
        }

        if (null == User_SelfLeaderboardItem)
        {
            User_SelfLeaderboardItem = new WorldLeaderboardItem(baseItem.m_Id, baseItem.m_Name, baseItem.m_RegionId,
                                                                baseItem.m_Lv, baseItem.m_AvatarId, baseItem.m_Cup, baseItem.m_SocialId);
            User_SelfLeaderboardItem.SetRank((int)User_LocelLeaderboardState.m_SelfWorldRank);
        }
    }
    #endregion

    #region 成就
    public Dictionary<int, AchStateItem> AchStates { get { return User_AchStates; } }

    /// <summary> 成就界面显示的成就 id </summary>
    public List<int> AchIdStates { get { return User_AchIdStates; } }

    public AchStateItem GetAchStateItem(int achId)
    {
        AchStateItem item;
        if (User_AchStates.TryGetValue(achId, out item))
        {
            return item;
        }
        return null;
    }

    public void UpdateGetAchStatusResponse(CCGetAchStatusResponse ccGetAchStatusResponse)
    {
        for (int i = 0; i < ccGetAchStatusResponse.AchStatesCount; i++)
        {
            UpdateAchState(ccGetAchStatusResponse.AchStatesList[i]);
        }

        User_AchIdStates.Clear();
        foreach (AchStateItem item in User_AchStates.Values)
        {
            if (item.m_State == (int)State.AchState.Visual)
            {
                User_AchIdStates.Add(item.m_Id);
            }
        }
        AchStateSort();
    }

    public void UpdateGetAchRewardResponse(CCGetAchRewardResponse ccGetAchRewardResponse)
    {
        if (ccGetAchRewardResponse.HasAchState)
        {
            AchStateItem item = UpdateAchState(ccGetAchRewardResponse.AchState);
            if (item.m_State == (int)State.AchState.Visual && !User_AchIdStates.Contains(item.m_Id))
            {
                User_AchIdStates.Add(item.m_Id);
            }
        }
    }

    private AchStateItem UpdateAchState(CCAchState ccAchState)
    {
        AchStateItem item;
        if (User_AchStates.TryGetValue(ccAchState.Id, out item))
        {
            item.UpdateData(ccAchState);
        }
        else
        {
            item = new AchStateItem(ccAchState);
            User_AchStates.Add(item.m_Id, item);
        }
        return item;
    }

    /// <summary>
    /// 领取成就奖励后: 该成就记为已领取, 界面上换成成就链的下一个 (nextId 大于 0 时)
    /// </summary>
    public void SetAchReward(int achId, int nextId)
    {
        AchStateItem item = GetAchStateItem(achId);
        if (null != item)
        {
            item.m_Rewarded = true;
        }
        if (nextId <= 0)
        {
            return;
        }
        AchStateItem nextItem = GetAchStateItem(nextId);
        if (null == nextItem)
        {
            nextItem = new AchStateItem();
            nextItem.m_Id = nextId;
            nextItem.m_State = (int)State.AchState.Visual;
            User_AchStates.Add(nextId, nextItem);
        }
        int index = User_AchIdStates.IndexOf(achId);
        if (index >= 0)
        {
            User_AchIdStates[index] = nextId;
        }
        else if (!User_AchIdStates.Contains(nextId))
        {
            User_AchIdStates.Add(nextId);
        }
    }

    /// <summary> 可领取的在前, 已领取的在后, 其余按 id </summary>
    public void AchStateSort()
    {
        User_AchIdStates.Sort(delegate (int a, int b)
        {
            if (a == b)
            {
                return 0;
            }
            AchStateItem itemA = GetAchStateItem(a);
            AchStateItem itemB = GetAchStateItem(b);
            if (null == itemA || null == itemB)
            {
                return a.CompareTo(b);
            }
            return AchStateItem.Compare(itemA, itemB);
        });
    }
    #endregion

    #region 战绩与玩家信息
    /// <summary> 自己的对战战绩 </summary>
    public MulMatchInfoItem MulMatchInfoItem = new MulMatchInfoItem();

    /// <summary> 查看的 (其他) 玩家的信息, 未收到前为 null </summary>
    public UserInfoItem Target_UserInfoItem { get; private set; }

    public void UpdateMulMatchInfo(CCMulMatchInfoResponse ccMulMatchInfoResponse)
    {
        MulMatchInfoItem.UpdateData(ccMulMatchInfoResponse);
    }

    public void UpdateGetUserInfoResponse(CCGetUserInfoResponse ccGetUserInfoResponse)
    {
        Target_UserInfoItem = new UserInfoItem(ccGetUserInfoResponse);
    }
    #endregion

    #region 促销礼包
    public List<PromotionItem> StorePromotionItems { get { return User_StorePromotionItems; } }

    public void UpdatePromotion(IList<CCPromotionItem> listCCPromotionItem, bool serverPush)
    {
        User_StorePromotionItems.Clear();
        for (int i = 0; i < listCCPromotionItem.Count; i++)
        {
            PromotionItem item = new PromotionItem(listCCPromotionItem[i]);
            if (null == Game_ConfigFileMgr.GiftPkgCfg[item.m_Id])
            {
                Debug.LogError("PromotionItem " + item.m_Id + " has no GiftPkgCfg !!!");
                continue;
            }
            User_StorePromotionItems.Add(item);
        }
        User_StorePromotionItems.Sort(PromotionItem.Compare);
    }

    /// <summary> 礼包弹出后, 记下本地显示的次数 </summary>
    public void UpdatePromotionItem(PromotionItem promotionItem)
    {
        promotionItem.m_ClientShowCnt++;
        for (int i = 0; i < User_StorePromotionItems.Count; i++)
        {
            PromotionItem item = User_StorePromotionItems[i];
            if (item != promotionItem && item.m_Type == promotionItem.m_Type && item.m_Id == promotionItem.m_Id)
            {
                item.m_ClientShowCnt = promotionItem.m_ClientShowCnt;
            }
        }
    }

    /// <summary>
    /// 可以弹出的礼包: 有效期内, 今天还没弹过的第一个
    /// </summary>
    public PromotionItem FindGiftPkgCanPop()
    {
        long now = TimeUtil.CurrentTimeMills_Server();
        for (int i = 0; i < User_StorePromotionItems.Count; i++)
        {
            PromotionItem item = User_StorePromotionItems[i];
            GiftPkgCfgItem giftPkgCfgItem = Game_ConfigFileMgr.GiftPkgCfg[item.m_Id];
            if (null == giftPkgCfgItem || giftPkgCfgItem.m_Valid != 1)
            {
                continue;
            }
            if (item.m_StartTime > now || (item.m_EndTime > 0 && item.m_EndTime <= now))
            {
                continue;
            }
            string key = GiftPkgShowTime_Key + item.m_Id;
            long showTime;
            if (long.TryParse(PlayerPrefs.GetString(key), out showTime))
            {
                if (!TimeUtil.CheckNewDay(TimeUtil.CurrentTimeSeconds() * TimeUtil.Seconds2Tick, showTime / 1000 * TimeUtil.Seconds2Tick))
                {
                    continue;
                }
            }
            return item;
        }
        return null;
    }

    /// <summary> 记下礼包弹出的时间 (本机毫秒) </summary>
    public void SetGiftPkgShowTime(int giftPkgId)
    {
        PlayerPrefs.SetString(GiftPkgShowTime_Key + giftPkgId, TimeUtil.CurrentTimeMills().ToString());
    }
    #endregion

    #region 邮件
    public List<ExMailItem> ExMailItems { get { return User_ExMailItems; } }

    public ExMailItem GetExMailItem(long mailId)
    {
        for (int i = 0; i < User_ExMailItems.Count; i++)
        {
            if (User_ExMailItems[i].m_MailItem.m_MailId == mailId)
            {
                return User_ExMailItems[i];
            }
        }
        return null;
    }

    public void ReadExMailItem(ExMailItem exMailItem)
    {
        if (null != exMailItem && exMailItem.m_MailItem.m_State == (int)State.MailState.mail_state_unread)
        {
            exMailItem.m_MailItem.m_State = (int)State.MailState.mail_state_read;
        }
    }

    public void DeleteExMailItem(ExMailItem exMailItem)
    {
        User_ExMailItems.Remove(exMailItem);
    }

    public void UpdateGetMailsResponse(CCGetMailsResponse ccGetMailsResponse)
    {
        User_ExMailItems.Clear();
        for (int i = 0; i < ccGetMailsResponse.MailsCount; i++)
        {
            User_ExMailItems.Add(new ExMailItem(ccGetMailsResponse.MailsList[i]));
        }
        User_ExMailItems.Sort(ExMailItem.Compare);
    }

    public void UpdateHandleMailsResponse(CCHandleMailsResponse ccHandleMailsResponse)
    {
        State.MailHandleType handleType = (State.MailHandleType)ccHandleMailsResponse.HandleType;
        for (int i = 0; i < ccHandleMailsResponse.MailIdsCount; i++)
        {
            ExMailItem exMailItem = GetExMailItem(ccHandleMailsResponse.MailIdsList[i]);
            if (null == exMailItem)
            {
                continue;
            }
            switch (handleType)
            {
                case State.MailHandleType.mail_handle_read:
                    ReadExMailItem(exMailItem);
                    break;
                case State.MailHandleType.mail_handle_get_reward:
                    exMailItem.m_MailItem.m_State = (int)State.MailState.mail_state_reward;
                    exMailItem.m_MailItem.hasAttachment = false;
                    break;
                case State.MailHandleType.mail_handle_delete:
                    DeleteExMailItem(exMailItem);
                    break;
            }
        }
    }
    #endregion

    #region 视频
    public int VideoAllWatchedCnt { get { return VideoRewardItem.AllWatchedCnt; } }

    public VideoRewardItem GetVideoRewardItem(Item.ItemId.Video itemVideo)
    {
        VideoRewardItem item;
        if (!User_VideoRewardItems.TryGetValue((int)itemVideo, out item))
        {
            item = new VideoRewardItem((int)itemVideo, 0);
            User_VideoRewardItems.Add(item.m_Type, item);
        }
        return item;
    }

    /// <summary> 本地记下看完一次视频 (服务器的状态随后更新) </summary>
    public void WatchedVideo(Item.ItemId.Video itemVideo)
    {
        GetVideoRewardItem(itemVideo).m_WatchedCnt++;
        VideoRewardItem.AllWatchedCnt++;
    }

    public void UpdateVideoRewardStatus(CCVideoRewardStatus ccVideoRewardStatus)
    {
        User_VideoRewardItems.Clear();
        int allWatchedCnt = 0;
        for (int i = 0; i < ccVideoRewardStatus.ItemsCount; i++)
        {
            VideoRewardItem item = new VideoRewardItem(ccVideoRewardStatus.ItemsList[i]);
            User_VideoRewardItems[item.m_Type] = item;
            allWatchedCnt += item.m_WatchedCnt;
        }
        VideoRewardItem.AllWatchedCnt = allWatchedCnt;
    }

    public IncentiveRewardItem GetIncentiveRewardItem(Item.ItemId.VideoIncentive itemVideoIncentive)
    {
        IncentiveRewardItem item;
        if (!User_IncentiveRewardItems.TryGetValue((int)itemVideoIncentive, out item))
        {
            item = new IncentiveRewardItem();
            item.m_Type = (int)itemVideoIncentive;
            User_IncentiveRewardItems.Add(item.m_Type, item);
        }
        return item;
    }

    public void UpdateIncentiveRewardItem(IList<CCIncentiveRewardItem> incentiveRewardStatusList)
    {
        User_IncentiveRewardItems.Clear();
        int allWatchedCnt = 0;
        for (int i = 0; i < incentiveRewardStatusList.Count; i++)
        {
            IncentiveRewardItem item = new IncentiveRewardItem(incentiveRewardStatusList[i]);
            User_IncentiveRewardItems[item.m_Type] = item;
            allWatchedCnt += item.m_WatchedCnt;
        }
        IncentiveRewardItem.AllWatchedCnt = allWatchedCnt;
    }
    #endregion

    #region 第三方账号
    /// <summary> 绑定邮箱/手机时验证码的有效时长 (毫秒) </summary>
    public long Token_Valid_Time;

    public LinkThirdRewardStatus LinkThirdRewardStatus = new LinkThirdRewardStatus();

    public void UpdateGetThirdTokenResponse(CCGetThirdTokenResponse ccGetThirdTokenResponse)
    {
        Token_Valid_Time = ccGetThirdTokenResponse.TokenValidTime;
    }

    public void UpdateLinkThirdRewardStatus(CCLinkThirdRewardStatus ccLinkThirdRewardStatus)
    {
        LinkThirdRewardStatus.UpdateData(ccLinkThirdRewardStatus);
    }
    #endregion

    #region 奖励
    /// <summary> 领到的奖励 (UIGetReward 显示) </summary>
    public List<RewardItem> Other_Show_RewardItems { get { return User_Other_Show_RewardItems; } }

    /// <summary>
    /// 领到奖励 (购买, 日登, 成就, 视频, 邮件附件): 记下并弹出领奖界面
    /// </summary>
    public void UpdateRewardItem(IList<CCRewardItem> rewardItems)
    {
        if (null == rewardItems || rewardItems.Count == 0)
        {
            return;
        }
        User_Other_Show_RewardItems.Clear();
        for (int i = 0; i < rewardItems.Count; i++)
        {
            User_Other_Show_RewardItems.Add(new RewardItem(rewardItems[i]));
        }
        // 领奖界面关闭前, 开箱界面等着 (UIGetReward 关闭时 CrateOpenMgr.To_OnGetRewardWindowClose)
        BaseMgr<CrateOpenMgr>.Instance.IsGetRewardWindowState = true;
        BaseMgr<PopWindowMgr>.Instance.Go_GetReward();
    }
    #endregion
}
