/*
 * Applies server protocol messages to the shared game data objects and records, for each message
 * type, whether a reply has arrived. Each Update method hands the message, or part of it, to
 * PlayerData, PlayerAssetData, PlayerComData, OfflineData or SettingData, all reached through
 * GameData.Instance(). It then marks that message's field: plain NetDataState fields are set to
 * SUCCESS, while NetDataStateEvent fields also stamp the server time, so they can later read as
 * EXPIRED or FAILED. Several reward, box and mail responses call UpdateUserData, which also runs
 * the base-data and asset-data paths and sets their flags. ResetState restores every state and
 * event field except connectState, and some handlers end by asking UIMgr to redraw.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sniper.ProtoBuf;
using Sniper.FileType;
using Google.ProtocolBuffers;
using RenvoRa;

public class NetData
{
    public NetData()
    {

    }

    public ConnectState connectState = ConnectState.NONE;

    //当前状态
    public NetDataState State_CCUserAccount = NetDataState.NONE;
    public NetDataState State_CCUserData = NetDataState.NONE;
    public NetDataState State_CCBaseData = NetDataState.NONE;
    public NetDataState State_CCAssetData = NetDataState.NONE;  
	public NetDataState State_CCArenaStatus = NetDataState.NONE;
	/// <summary>
	/// Events take a refresh interval and a request wait, measured in the units of
	/// TimeUtil.CurrentTimeMills_Server. An interval of -1 turns expiry off, so this event never
	/// becomes EXPIRED by itself. A pending request on it becomes FAILED 5000 after it is sent.
	/// </summary>
	public NetDataStateEvent Event_CCStoreSpecialStatus = new NetDataStateEvent (-1L, 5000L);
    /// <summary>
    /// With an interval of 60000, this status reads as EXPIRED once it is in NONE and more than
    /// 60000 has passed since the last response.
    /// </summary>
    public NetDataStateEvent Event_CCAccWinStatus = new NetDataStateEvent(60000L, 5000L);
    public NetDataState State_CCycleTimeRewardStatus = NetDataState.NONE;
    public NetDataState State_CCOpenBoxResponse = NetDataState.NONE;
	public NetDataStateEvent Event_CCGetCycleTimeRewardResponse = new NetDataStateEvent (-1L, 5000L);
    public NetDataState State_CCGetAccWinRewardResponse = NetDataState.NONE;
	public NetDataState State_CCHandleTimeBoxResponse = NetDataState.NONE;
	public NetDataState State_CCDailyLoginRewardStatus = NetDataState.NONE;
	public NetDataStateEvent Event_CCGetLeaderboardResponse = new NetDataStateEvent (-1L, 5000L);
	public NetDataState State_CCLeaderboardStatus = NetDataState.NONE;
	/// <summary>
	/// Achievement status uses a longer 300000 interval before it counts as expired; its request
	/// wait is 5000 like the others.
	/// </summary>
	public NetDataStateEvent Event_CCGetAchStatusResponse = new NetDataStateEvent (300000L, 5000L);
    public NetDataState State_CCGetAchRewardResponse = NetDataState.NONE;
    public NetDataState State_CCSingleLevelStatus = NetDataState.NONE;
    public NetDataStateEvent Event_CCMulMatchInfoResponse = new NetDataStateEvent(60000L, 5000L);
    public NetDataStateEvent Event_CCPromotionStatus = new NetDataStateEvent(-1L, 5000L);
    public NetDataStateEvent Event_CCGetMailsResponse = new NetDataStateEvent(-1L, 5000L);
    public NetDataState State_CCHandleMailsResponse = NetDataState.NONE;
    public NetDataState State_CCIncentiveRewardStatus = NetDataState.NONE;
    public NetDataState State_CCVideoRewardStatus = NetDataState.NONE;
    public NetDataState State_CCGetThirdTokenResponse = NetDataState.NONE;
    public NetDataState State_CCSettingStatus = NetDataState.NONE;
    public NetDataState State_CCLinkThirdRewardStatus = NetDataState.NONE;
    public NetDataState State_CCGetUserInfoResponse = NetDataState.NONE;
    public NetDataStateEvent Event_CCGetRandomSocialIdsResponse = new NetDataStateEvent (-1L, 5000L);


    /// <summary>
    /// Each accessor calls GameData.Instance() on every use, so it always reaches whatever data
    /// object the singleton holds at that moment.
    /// </summary>
    private PlayerData PlayerData {  get { return GameData.Instance().PlayerData; } }
    private PlayerAssetData PlayerAssetData { get { return GameData.Instance().PlayerAssetData; } }
    private PlayerComData PlayerComData { get { return GameData.Instance().PlayerComData; } }
    private OfflineData OfflineData { get { return GameData.Instance().OfflineData; } }
    private SettingData SettingData { get { return GameData.Instance().SettingData; } }

    /// <summary>
    /// 重置状态 //重连的话
    /// </summary>
    public void ResetState()
    {
        //当前状态
        State_CCUserAccount = NetDataState.NONE;
        State_CCUserData = NetDataState.NONE;
        State_CCBaseData = NetDataState.NONE;
        State_CCAssetData = NetDataState.NONE;
		State_CCArenaStatus = NetDataState.NONE;
		Event_CCStoreSpecialStatus = new NetDataStateEvent (-1L, 5000L);
		Event_CCAccWinStatus = new NetDataStateEvent(60000L, 5000L);
        State_CCycleTimeRewardStatus = NetDataState.NONE;
        State_CCOpenBoxResponse = NetDataState.NONE;
		Event_CCGetCycleTimeRewardResponse = new NetDataStateEvent (-1L, 5000L);
        State_CCGetAccWinRewardResponse = NetDataState.NONE;
		State_CCHandleTimeBoxResponse = NetDataState.NONE;
		State_CCDailyLoginRewardStatus = NetDataState.NONE;
		Event_CCGetLeaderboardResponse = new NetDataStateEvent (60000L, 5000L);
		State_CCLeaderboardStatus = NetDataState.NONE;
		Event_CCGetAchStatusResponse = new NetDataStateEvent (300000L, 5000L);
        State_CCGetAchRewardResponse = NetDataState.NONE;
        State_CCSingleLevelStatus = NetDataState.NONE;
        Event_CCMulMatchInfoResponse = new NetDataStateEvent(60000L, 5000L);
        Event_CCPromotionStatus = new NetDataStateEvent(-1L, 5000L);
        Event_CCGetMailsResponse = new NetDataStateEvent(-1L, 5000L);
        State_CCHandleMailsResponse = NetDataState.NONE;
        State_CCIncentiveRewardStatus = NetDataState.NONE;
        State_CCVideoRewardStatus = NetDataState.NONE;
        State_CCGetThirdTokenResponse = NetDataState.NONE;
        State_CCSettingStatus = NetDataState.NONE;
        State_CCLinkThirdRewardStatus = NetDataState.NONE;
        State_CCGetUserInfoResponse = NetDataState.NONE;
        Event_CCGetRandomSocialIdsResponse = new NetDataStateEvent(-1L, 5000L);
    }

    /// <summary>
    /// Does nothing when UIMgr.Instance is null, so these handlers can run before any UI exists.
    /// </summary>
    private void UpdateUI()
    {
        if (null != UIMgr.Instance)
        {
            UIMgr.Instance.UpdateUI();
        }
    }
    /// <summary>
    /// Same null guard as UpdateUI, but it triggers UIMgr's notify refresh instead of the full
    /// redraw.
    /// </summary>
    private void UpdateUINotify()
    {
        if (null != UIMgr.Instance)
        {
            UIMgr.Instance.UpdateUINotify();
        }
    }

    public void UpdateUserAccount(CCUserAccount ccUserAccount)
    {
        PlayerData.UpdateUserAccount(ccUserAccount);
        State_CCUserAccount = NetDataState.SUCCESS;
    }
    public void UpdateUserData(CCUserData ccUserData)
    {
        // Base data is applied before asset data. Each path sets its own flag, so one user-data
        // message also marks State_CCBaseData and State_CCAssetData as SUCCESS.
        UpdateBaseData(ccUserData.BaseData);
        UpdateAssertData(ccUserData.AssetData);

        State_CCUserData = NetDataState.SUCCESS;
    }
    public void UpdateBaseData(CCBaseData ccBaseData)
    {
        PlayerData.UpdatePlayerInfoBaseData(ccBaseData);

        State_CCBaseData = NetDataState.SUCCESS;
    }
    public void UpdateAssertData(CCAssetData ccAssertData)
    {
        PlayerAssetData.UpdatePlayerInfoAssertData(ccAssertData);
        // Passing false skips PlayerAssetData.UpdateStecialStatus, so the store special event is
        // only stamped as answered.
        UpdateStoreSpecialStatus(ccAssertData.RelatedData.StoreSpecialStatus,false);
        State_CCAssetData = NetDataState.SUCCESS;
    }
	public void UpdateArenaStatus(CCArenaStatus ccArenalStatus)
	{
		PlayerComData.UpdateArenaStatus (ccArenalStatus);
		State_CCArenaStatus = NetDataState.SUCCESS;
	}
	/// <summary>
	/// When isUpdate is false, the event is marked answered without writing the status into
	/// PlayerAssetData. The default, true, does both.
	/// </summary>
	public void UpdateStoreSpecialStatus(CCStoreSpecialStatus ccStoreSpecialStatus,bool isUpdate = true)
	{
        if (isUpdate)
        {
            PlayerAssetData.UpdateStecialStatus(ccStoreSpecialStatus);
        }
		Event_CCStoreSpecialStatus.Handle_Response ();
	}
    public void UpdateAccWinStatus(CCAccWinStatus ccAccWinStatus)
    {
        PlayerComData.UpdateAccWinStatus(ccAccWinStatus);
        // Stamps the response time, which restarts the 60000 expiry window, before the UI redraw
        // reads the new status.
        Event_CCAccWinStatus.Handle_Response();
        UpdateUI();
    }
    public void UpdateCycleTimeRewardStatus(CCCycleTimeRewardStatus ccCycleTimeRewardStatus)
    {
        PlayerComData.UpdateCycleTimeRewardStatus(ccCycleTimeRewardStatus);
        State_CCycleTimeRewardStatus = NetDataState.SUCCESS;
    }
    public void UpdateOpenBoxResponse(CCOpenBoxResponse ccOpenBoxResponse)
    {
        PlayerComData.UpdateOpenBoxResponse(ccOpenBoxResponse);
        // Here UpdateUserData runs after PlayerComData. The cycle-time, acc-win and time-box
        // handlers apply user data first.
        UpdateUserData(ccOpenBoxResponse.UserData);
        State_CCOpenBoxResponse = NetDataState.SUCCESS;
    }
    public void UpdateGetCycleTimeRewardResponse(CCGetCycleTimeRewardResponse ccGetCycleTimeRewardResponse)
    {
        UpdateUserData(ccGetCycleTimeRewardResponse.UserData);
        PlayerComData.UpdateGetCycleTimeRewardResponse(ccGetCycleTimeRewardResponse);
        // Applies the fresh cycle status carried in the response the same way
        // UpdateCycleTimeRewardStatus does, but it leaves State_CCycleTimeRewardStatus unchanged.
        PlayerComData.UpdateCycleTimeRewardStatus(ccGetCycleTimeRewardResponse.CycleTimeRewardStatus);
		Event_CCGetCycleTimeRewardResponse.Handle_Response ();
    }
    public void UpdateGetAccWinRewardResponse(CCGetAccWinRewardResponse ccGetAccWinRewardResponse)
    {
        UpdateUserData(ccGetAccWinRewardResponse.UserData);
        PlayerComData.UpdateGetAccWinRewardResponse(ccGetAccWinRewardResponse);
        // Refreshes the accumulated-win status from the reward response without touching
        // Event_CCAccWinStatus, so that event's expiry window keeps running from its last
        // response.
        PlayerComData.UpdateAccWinStatus(ccGetAccWinRewardResponse.AccWinStatus);
        State_CCGetAccWinRewardResponse = NetDataState.SUCCESS;
    }
	public void UpdateHandleTimeBoxResponse(CCHandleTimeBoxResponse ccHandleTimeBoxResponse)
	{
		UpdateUserData(ccHandleTimeBoxResponse.UserData);
		PlayerComData.UpdateHandleTimeBoxResponse(ccHandleTimeBoxResponse);
		State_CCHandleTimeBoxResponse = NetDataState.SUCCESS;
	}
	public void UpdateDailyLoginRewardStatus(CCDailyLoginRewardStatus ccDailyLoginRewardStatus)
	{
		PlayerComData.UpdateDailyLoginRewardStatus (ccDailyLoginRewardStatus);
		State_CCDailyLoginRewardStatus = NetDataState.SUCCESS;
	}
	public void UpdateGetLeaderboardResponse(CCGetLeaderboardResponse ccGetLeaderboardResponse)
	{
        // Passing false only sets State_CCLeaderboardStatus to SUCCESS. The leaderboard data
        // itself is then stored whole by UpdateLeaderboard.
        UpdateLeaderboardStatus(ccGetLeaderboardResponse.Status,false);
		PlayerComData.UpdateLeaderboard(ccGetLeaderboardResponse);
		Event_CCGetLeaderboardResponse.Handle_Response ();
        UpdateUINotify();
    }
	public void UpdateLeaderboardStatus(CCLeaderboardStatus ccLeaderboardStatus,bool isUpdate = true)
	{
        if (isUpdate)
        {
            PlayerComData.UpdateLeaderboardStatus(ccLeaderboardStatus);
        }
		State_CCLeaderboardStatus = NetDataState.SUCCESS;
	}
	public void UpdateGetAchStatusResponse(CCGetAchStatusResponse ccGetAchStatusResponse)
	{
		PlayerComData.UpdateGetAchStatusResponse (ccGetAchStatusResponse);
        // Server-pushed updates refresh the data but do not mark the event answered. A request
        // still in flight stays RUNNING and can time out to FAILED.
        if (!ccGetAchStatusResponse.ServerPush)
        {
			Event_CCGetAchStatusResponse.Handle_Response ();
        }
        UpdateUINotify();
    }
    public void UpdateGetAchRewardResponse(CCGetAchRewardResponse ccGetAchRewardResponse)
    {
        PlayerComData.UpdateGetAchRewardResponse(ccGetAchRewardResponse);
        UpdateUserData(ccGetAchRewardResponse.UserData);
        State_CCGetAchRewardResponse = NetDataState.SUCCESS;
    }
    public void UpdateSingleLevelStatus(IList<CCLevelItemData> listCCLevelItemData)
    {
        // OfflineData merges the server list with local progress and may send local progress back;
        // see OfflineData.UpdateSingleLevelStatus.
        OfflineData.UpdateSingleLevelStatus(listCCLevelItemData);
        State_CCSingleLevelStatus = NetDataState.SUCCESS;
    }
    public void UpdateMulMatchInfoResponse(CCMulMatchInfoResponse ccMulMatchInfoResponse)
    {
        PlayerComData.UpdateMulMatchInfo(ccMulMatchInfoResponse);
        Event_CCMulMatchInfoResponse.Handle_Response();
    }
    public void UpdatePromotion(IList<CCPromotionItem> listCCPromotionItem,bool ServerPush)
    {
        PlayerComData.UpdatePromotion(listCCPromotionItem, ServerPush);
        // Same rule as the achievement handler: only a response to our own request completes
        // Event_CCPromotionStatus.
        if (!ServerPush)
        {
            Event_CCPromotionStatus.Handle_Response();
        } 
    }
    public void UpdateGetMailsResponse(CCGetMailsResponse ccGetMailsResponse)
    {
        PlayerComData.UpdateGetMailsResponse(ccGetMailsResponse);
        Event_CCGetMailsResponse.Handle_Response();
        // Uses the notify refresh rather than the full redraw, as the leaderboard and achievement
        // handlers do.
        UpdateUINotify();
    }
    public void UpdateHandleMailsResponse(CCHandleMailsResponse ccHandleMailsResponse)
    {
        PlayerComData.UpdateHandleMailsResponse(ccHandleMailsResponse);
        UpdateUserData(ccHandleMailsResponse.UserData);
        State_CCHandleMailsResponse = NetDataState.SUCCESS;
    }
    public void UpdateIncentiveRewardStatus(IList<CCIncentiveRewardItem> incentiveRewardStatusList)
    {
        PlayerComData.UpdateIncentiveRewardItem(incentiveRewardStatusList);
        State_CCIncentiveRewardStatus = NetDataState.SUCCESS;
    }
    public void UpdateVideoRewardStatus(CCVideoRewardStatus ccVideoRewardStatus)
    {
        PlayerComData.UpdateVideoRewardStatus(ccVideoRewardStatus);
        State_CCVideoRewardStatus = NetDataState.SUCCESS;
    }
    public void UpdateGetThirdTokenResponse(CCGetThirdTokenResponse ccGetThirdTokenResponse)
    {
        PlayerComData.UpdateGetThirdTokenResponse(ccGetThirdTokenResponse);
        State_CCGetThirdTokenResponse = NetDataState.SUCCESS;
    }
    public void UpdateSettingStatus(CCSettingStatus ccSettingStatus)
    {
        SettingData.UpdateSettingStatus(ccSettingStatus);
        State_CCSettingStatus = NetDataState.SUCCESS;
    }
    public void UpdateLinkThirdRewardStatus(CCLinkThirdRewardStatus ccLinkThirdRewardStatus)
    {
        PlayerComData.UpdateLinkThirdRewardStatus(ccLinkThirdRewardStatus);
        State_CCLinkThirdRewardStatus = NetDataState.SUCCESS;
    }
    public void UpdateRewardItem(IList<CCRewardItem> rewardItems)
    {
        PlayerComData.UpdateRewardItem(rewardItems);
    }
    public void UpdateGetUserInfoResponse(CCGetUserInfoResponse ccGetUserInfoResponse)
    {
        CCCWStatStatus statStatus = ccGetUserInfoResponse.CStatisStatus.CwStatStatus;
        Debug.LogError("UpdateGetUserInfoResponse  " + statStatus.CwRoundModeEnterTotalTimes + "  " +
            statStatus.CwRoundModeWinTotalTimes + "   " +
            statStatus.CwTimingModeEnterTotalTimes + "  " +
            statStatus.CwTimingModeWinTotalTimes);
        PlayerComData.UpdateGetUserInfoResponse(ccGetUserInfoResponse);
        State_CCGetUserInfoResponse = NetDataState.SUCCESS;
    }
    public void UpdateGetRandomSocialIdsResponse(CCGetRandomSocialIdsResponse response)
    {
		// Only the event is updated; the response argument is not read in this method.
		Event_CCGetRandomSocialIdsResponse.Handle_Response ();
    }
}

/// <summary>
/// Tracks one request and reply pair as a NetDataState plus the server times of the last request
/// and reply. Callers call Handle_Request when they send, Handle_Response when the reply is
/// applied, and then poll Real_NetDataState.
/// </summary>
public class NetDataStateEvent  {
    private NetDataState m_NetDataState = NetDataState.NONE;
    public long m_Interval_RefreshTime = -1;
    public long m_Wait_RefreshTime = -1;
    /// <summary>
    /// Both times start at -1. With a positive interval, a never-answered event reads as EXPIRED on
    /// first poll, because now minus -1 exceeds the interval.
    /// </summary>
    private long m_Current_RequestTime = -1;
    private long m_Current_ResponseTime = -1;

    public NetDataStateEvent(long interval_RefreshTime = -1, long wait_RefreshTime = -1)
    {
        m_Interval_RefreshTime = interval_RefreshTime;
        m_Wait_RefreshTime = wait_RefreshTime;
    }

    /// <summary>
    /// Reading this property can change the stored state. Expiry only applies from NONE, so a
    /// SUCCESS state stays SUCCESS until something sets it again. Example: request at 1000, wait
    /// 5000, read at 6500; 5500 is greater than 5000, so the state becomes FAILED.
    /// </summary>
    public NetDataState Real_NetDataState
    {
        get
        {
            if (m_NetDataState == NetDataState.NONE && m_Interval_RefreshTime > 0 && TimeUtil.CurrentTimeMills_Server() - m_Current_ResponseTime > m_Interval_RefreshTime)
            {
                m_NetDataState = NetDataState.EXPIRED;
            }

            if (m_NetDataState == NetDataState.RUNNING &&
                m_Wait_RefreshTime > 0 &&
                TimeUtil.CurrentTimeMills_Server() - m_Current_RequestTime > m_Wait_RefreshTime)
            {
                m_NetDataState = NetDataState.FAILED;

            }
            return m_NetDataState;
        }
    }
    public void Handle_Request()
    {
        m_NetDataState = NetDataState.RUNNING;
        m_Current_RequestTime = TimeUtil.CurrentTimeMills_Server();
    }
    public void Handle_Response()
    {
        m_NetDataState = NetDataState.SUCCESS;
        m_Current_ResponseTime = TimeUtil.CurrentTimeMills_Server();
    }
    /// <summary>
    /// Overrides the state without touching the stored times. Setting NONE re-arms the expiry check
    /// against the last response time.
    /// </summary>
    public void SetNetDataState(NetDataState netDataState)
    {
        m_NetDataState = netDataState;
    }
}
