/*
 * Receives incoming network messages, decodes each protobuf body by its message code and applies
 * the result to shared client state. HandleMessage first lets the NetMgr record the response and
 * then calls one handler per code. Most handlers parse the content, cast its Result to
 * ResponseResult, update the lazily cached NetData on Ok, and pass any other result to the common
 * network error path. The login, account-creation and required-data handlers drive the NetSM state
 * machine by setting its states to SUCCESS or FAILED. The match, rematch, recover and player-state
 * handlers keep GameStateManager's match state in step with the server and send follow-up
 * requests. Several handlers also notify feature managers whatever the result, and reward-style
 * responses go on to wait handling after their data is applied.
 */
using RenvoRa;
using Sniper;
using Sniper.Mgr;
using Sniper.Util;
using Sniper.ProtoBuf;
using UnityEngine;
using System;
using ResponseResult = State.ResponseResult;
/// <summary>
/// Accepts every message code, so it sees all incoming messages rather than a filtered subset.
/// Beyond the NetMgr it was built with and the cached NetData reference, it keeps no per-message
/// state.
/// </summary>
public class RecMsgHandler_Global : INetMessageCallback {
    /// <summary>
    /// Stays null until Game_NetData fills it on first use.
    /// </summary>
    private NetData netData;
    /// <summary>
    /// Holds the NetMgr passed in at construction. It is used for the per-message receive hook,
    /// heartbeat timing and most follow-up sends, while some paths go through
    /// SniperNetWork.Instance.NetMgr instead.
    /// </summary>
    private NetMgr m_NetMgr;
    public RecMsgHandler_Global(NetMgr netMgr)
    {
        this.m_NetMgr = netMgr;
    }
    /// <summary>
    /// Returns true for any code, including codes HandleMessage has no case for. Those messages
    /// still reach OnRecResponseMessage and are then dropped by the switch.
    /// </summary>
    public bool Accept(int msgCode) {
        return true;
    }
    /// <summary>
    /// The body is empty, so a timed-out awaited request gets no handling in this class.
    /// </summary>
    public void OnTimeOut(WaittingResponseMessage msg) {
    }

    /// <summary>
    /// Reached when a rematch response reports ErrPlayerPidNull; it moves the global net state
    /// machine to its login state.
    /// </summary>
    private void OnGetPlayerPidNull() {
        SniperNetWork.Instance.NetMgr.M_NetSM.ChangeState(NetSM.loginState);
    }
    /// <summary>
    /// The NetMgr hook runs first for every message, before any parsing, so it sees each response
    /// even when the code has no case below.
    /// </summary>
    public void HandleMessage(RenvoRa.NetMessage msg) {
        m_NetMgr.OnRecResponseMessage(msg);
        // Cases that also call HandleRec_CallWait do so only after their own handler returns, so
        // wait handling is reached after NetData has been updated. Codes without a case fall
        // through with no action.
        switch ((Msg)msg.msgCode) {
            case Msg.MSG_HEART_BEAT_RESPONSE:
                HandleHeartBeat(msg);
                break;
            case Msg.MSG_CHECK_RS_RESPONSE:
                HandleCheckRsResponse(msg);
                break;
            case Msg.MSG_SERVER_TIME_RESPONSE:
                HandleServerTime(msg);
                break;
            case Msg.MSG_USER_DATA_RESPONSE:
                HandleUserDataResponse(msg);
                break;
            case Msg.MSG_GET_USER_INFO_RESPONSE:
                HandleGetUserInfoResponse(msg);
                break;
            // Purchases are among the responses that get wait handling once the handler has
            // applied the new user data and reward items.
            case Msg.MSG_BUY_ITEM_RESPONSE:
                HandleBuyItemResponse(msg);
                this.HandleRec_CallWait(msg);
                break;
            case Msg.MSG_REFRESH_STORE_SPEICALOFFER_RESPONSE:
                HandleRefreshStoreSpeicalofferResponse(msg);
                break;
            case Msg.MSG_OPEN_BOX_RESPONSE:
                HandleOpenBoxResponse(msg);
                this.HandleRec_CallWait(msg);
                break;
            case Msg.MSG_HANDLE_TIME_BOX_RESPONSE:
                HandleHandleTimeBoxResponse(msg);
                this.HandleRec_CallWait(msg);
                break;
            case Msg.MSG_EQUIP_WEAPON_RESPONSE:
                HandleEquipWeaponResponse(msg);
                break;
            case Msg.MSG_UPGRADE_WEAPON_RESPONSE:
                HandleUpgradeWeaponResponse(msg);
                this.HandleRec_CallWait(msg);
                break;
            case Msg.MSG_GET_ACC_WIN_REWARD_STATUS_RESPONSE:
                HandleGetAccWinRewardStatusResponse(msg);
                break;
            case Msg.MSG_GET_ACC_WIN_REWARD_RESPONSE:
                HandleGetAccWinRewardResponse(msg);
                this.HandleRec_CallWait(msg);
                break;
            case Msg.MSG_GET_CYCLE_TIME_REWARD_STATUS_RESPONSE:
                HandleGetCycleTimeRewardStatusResponse(msg);
                break;
            case Msg.MSG_GET_CYCLE_TIME_REWARD_RESPONSE:
                HandleGetCycleTimeRewardResponse(msg);
                this.HandleRec_CallWait(msg);
                break;
            case Msg.MSG_GET_LEADERBOARD_RESPONSE:
                HandleGetLeaderboardResponse(msg);
                break;
            case Msg.MSG_GET_WORLD_LEADERBOARD_REWARD_RESPONSE:
                HandleGetWorldLeaderboardRewardResponse(msg);
                break;
            case Msg.MSG_GET_DAILY_LOGIN_REWARD_RESPONSE:
                HandleGetDailyLoginRewardResponse(msg);
                this.HandleRec_CallWait(msg);
                break;
            case Msg.MSG_GET_ACH_STATUS_RESPONSE:
                HandleGetAchStatusResponse(msg);
                break;
            case Msg.MSG_GET_ACH_REWARD_RESPONSE:
                HandleGetAchRewardResponse(msg);
                this.HandleRec_CallWait(msg);
                break;
            case Msg.MSG_MUL_MATCH_INFO_RESPONSE:
                HandleMulMatchResponse(msg);
                break;
            case Msg.MSG_GET_PROMOTION_RESPONSE:
                HandlePromotionResponse(msg);
                break;
            case Msg.MSG_GET_VIDEO_REWARD_RESPONSE:
                HandleVideoRewardResponse(msg);
                this.HandleRec_CallWait (msg);
                break;
            case Msg.MSG_GET_VIDEO_INCENTIVE_REWARD_RESPONSE:
                HandleIncentiveRewardResponse(msg);
                this.HandleRec_CallWait (msg);
                break;
            case Msg.MSG_GET_MAILS_RESPONSE:
                HandleGetMailsResponse(msg);
                break;
            case Msg.MSG_HANDLE_MAILS_RESPONSE:
                HandleMailsResponse(msg);
                break;
            case Msg.MSG_NOTICE_RESPONSE:
                HandleNoticeResponse(msg);
                break;
            case Msg.MSG_LINK_THIRD_ACCOUNT_RESPONSE:
                HandleLinkThirdAccountResponse(msg);
                break;
            case Msg.MSG_GET_THIRD_TOKEN_RESPONSE:
                HandleGetThirdTokenResponse(msg);
                break;
            case Msg.MSG_RESTORE_ACCOUNT_RESPONSE:
                HandleRestoreAccountResponse(msg);
                break;
            case Msg.MSG_SYNC_USER_ACCOUNT_RESPONSE:
                HandleSyncUserAccountResponse(msg);
                break;
            case Msg.MSG_LINK_THIRD_ACCOUNT_REWARD_RESPONSE:
                HandleLinkThirdAccountRewardResponse(msg);
                break;
            case Msg.MSG_UPDATE_BASE_INFO_RESPONSE:
                HandleUpdateBaseInfoResponse (msg);
                break;

// ------ 线上登陆过程----
            case Msg.MSG_LOGIN_RESPONSE:
                // Start of the login sequence. Each of these three handlers sets a NetSM state to
                // SUCCESS or FAILED, and only the required-data handler also calls the common
                // error path on failure.
                HandleLogin(msg);
                break;
            case Msg.MSG_CREATE_ACCOUNT_RESPONSE:
                HandleCreateAccount(msg);
                break;
            case Msg.MSG_REQUIRE_DATA_RESPONSE:
                HandleGetRequireData(msg);
                break;

            // Match and room messages. Some of these are server-sent requests that this class
            // answers by sending a message back: the confirm, the active check and the rematch
            // request.
            case Msg.MSG_MATCH_RESPONSE:
                HandleMatchResponse(msg);
                break;
            case Msg.MSG_MATCH_CONFIRM:
                HandleMatchConfirm(msg);
                break;
            case Msg.MSG_MATCH_ACTIVE:
                HandleMatchActive(msg);
                break;
            case Msg.MSG_MATCH_CANCEL_RESPONSE:
                HandleMatchCancel(msg); 
                break;
            case Msg.MSG_REMATCH_REQUEST:
                HandleRematchRequest (msg);
                break;
            case Msg.MSG_REMATCH_RESPONSE:
                HandleRematchResponse (msg);
                break;
            case Msg.MSG_RECOVER_RESPONSE:
                HandleRecoverResponse(msg);
                break;
            case Msg.MSG_MATCH_TERMINATE:
                HandleMatchTerminate(msg);
                break;
            case Msg.MSG_PLAYER_STATE_RESPONSE:
                HandlePlayerStateResponse(msg);
                break;

            case Msg.MSG_MANUAL_CHANGE_PLAY_STATE:
                HandleManualChangePlayState(msg);
                break;
            case Msg.MSG_GET_RANDOM_SOCIAL_IDS_RESPONSE:
                HandleGetRandomSocialIdsResponse(msg);
                break; 
        }
    }

    /// <summary>
    /// Reads GameData.Instance().NetData on first access and keeps the reference, so later calls
    /// return the cached object even if GameData's NetData would now return a different one. If
    /// NetData is still null, the field stays null and the next access tries again.
    /// </summary>
    private NetData Game_NetData {
        get {
            if (netData == null) {
                netData = GameData.Instance().NetData;
            }
            return netData;
        }
    }
    /// <summary>
    /// There is no Result check here. The RequestTime carried back in the response is passed
    /// unchanged to the quality manager.
    /// </summary>
    private void HandleHeartBeat(RenvoRa.NetMessage msg) {
        CCHeartbeatResponse response = CCHeartbeatResponse.ParseFrom(msg.content);
        m_NetMgr.M_NetQualityMgr.OnReceiveHeartbeat (response.RequestTime);
    }
    /// <summary>
    /// On Ok, the version info is handled before CheckRsUtil sees the full response. On failure,
    /// the checkRs state is marked FAILED before the common error handler runs, so the state
    /// machine holds the failure whatever that handler does next.
    /// </summary>
    private void HandleCheckRsResponse(RenvoRa.NetMessage msg) {
        CCCheckRsAndVersionResponse response = CCCheckRsAndVersionResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log ("Handle CheckRs Response " + (ResponseResult)response.Result);
        switch (result) {
            case ResponseResult.Ok:
                VersionMgr.Instance.Handle_VersionInf(response.VersionInf);
                CheckRsUtil.HandleCheckRsResponse(response);
                break;
            default:
                NetSM.checkRsState.state = MStateMachine._State.FAILED;
                DealNetworkError(result);
                break;
        }
    }
    private void HandleServerTime(RenvoRa.NetMessage msg) {
        CCServerTimeResponse response = CCServerTimeResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        switch (result) {
            case ResponseResult.Ok:
                Debug.Log("~~~~~Server Time Now Is:" + response.ServerTime.ToString() + "~~~~~~~");
                // ServerTime goes to TimeUtil.UpdateTimeGapMills. HandleLogin makes the same call
                // with the ServerTime from its own response.
                TimeUtil.UpdateTimeGapMills (response.ServerTime);
                break;
            default:
                DealNetworkError(result);
                break;
        }
    }
    /// <summary>
    /// On Ok, asks the game manager to reconnect only when GameMgr.Instance is non-null; otherwise
    /// nothing happens. Any other result goes to the common error handler.
    /// </summary>
    void HandleAppFocusResponse (RenvoRa.NetMessage msg)
    {
        CCApplicationFocusResponse response = CCApplicationFocusResponse.ParseFrom (msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        switch (result) {
            case ResponseResult.Ok:
                if (GameMgr.Instance != null) {
                    GameMgr.Instance.Reconnect ();
                }
                break;

            default:
                DealNetworkError (result);
                break;

        }
    }
    /// <summary>
    /// 处理UserData
    ///
    /// </summary>
    /// <param name="msg">Message.</param>
    private void HandleUserDataResponse(RenvoRa.NetMessage msg) {
        // On Ok, the whole UserData message is handed to NetData.UpdateUserData and nothing else
        // is touched.
        CCUserDataResponse response = CCUserDataResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log("Handle UserData Response " + (ResponseResult)response.Result);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateUserData(response.UserData);
                break;
            default:
                DealNetworkError(result);
                break;
        }
    }
    /// <summary>
    /// 处理userInfo
    /// </summary>
    /// <param name="msg">Message.</param>
    public void HandleGetUserInfoResponse (RenvoRa.NetMessage msg) {
        // Unlike most handlers, this one is public and hands the entire response to NetData rather
        // than a single field.
        CCGetUserInfoResponse response = CCGetUserInfoResponse.ParseFrom (msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log("Handle GetUserInfo Response " + (ResponseResult)response.Result);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateGetUserInfoResponse (response);
                break;
            default:
                DealNetworkError (result);
                break;
        }
    }
    /// <summary>
    /// 处理购买响应
    /// </summary>
    /// <param name="msg">Message.</param>
    private void HandleBuyItemResponse(RenvoRa.NetMessage msg) {
        // ErrorConsumed takes the same path as Ok. User data is applied only when present, while
        // the reward items and the store manager are updated either way. DealMgr's purchase
        // certification check runs after the switch for every result, including failures already
        // passed to the error handler.
        CCBuyItemResponse response = CCBuyItemResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log("Handle Buy Item Response " + (ResponseResult)response.Result);
        switch (result) {
            case ResponseResult.Ok:
            case ResponseResult.ErrorConsumed:
                if (response.HasUserData) {
                    Game_NetData.UpdateUserData(response.UserData);
                }
                Game_NetData.UpdateRewardItem(response.RitemsList);
                StoreMgr.Instance.Handle_BuyItemResponse (response);
                break;
            default:
                DealNetworkError(result);
                break;
        }
        DealMgr.CheckPurchaseCertifySucess (response);
    }
    /// <summary>
    /// Logged at error level for every result. On Ok the status is applied with the second argument
    /// set to true.
    /// </summary>
    void HandleRefreshStoreSpeicalofferResponse (RenvoRa.NetMessage msg) {
        CCRefreshStoreSpeicalOfferResponse response = CCRefreshStoreSpeicalOfferResponse.ParseFrom (msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.LogError (" RefreshStoreSpeical Response" + (ResponseResult)response.Result);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateStoreSpecialStatus (response.StoreSpecialStatus, true);
                break;

            default:
                DealNetworkError (result);
                break;
        }
    }
    /// <summary>
    /// 开箱处理打开响应
    /// </summary>
    /// <param name="msg">Message.</param>
    private void HandleOpenBoxResponse(RenvoRa.NetMessage msg) {
        // CrateOpenMgr is told the result before the switch. It therefore runs before NetData
        // holds the opened items on Ok, and it also runs for failures.
        CCOpenBoxResponse response = CCOpenBoxResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log("Handle OpenBox Response " + (ResponseResult)response.Result+" response.RitemsCount = "+response.RitemsCount);
        CrateOpenMgr.Instance.Handle_OpenBox ((ResponseResult)response.Result);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateOpenBoxResponse(response);
                break;
            default:
                DealNetworkError(result);
                break;
        }
    }
    /// <summary>
    /// 处理限时宝箱打开操作回应
    /// </summary>
    /// <param name="msg">Message.</param>
    private void HandleHandleTimeBoxResponse(RenvoRa.NetMessage msg) {
        // Three consumers see every time-box response, in a fixed order. CrateOpenMgr gets the
        // result first, NetData is updated only on Ok, and BoxMgr receives the full response last,
        // even after a failure went to the error handler.
        CCHandleTimeBoxResponse response = CCHandleTimeBoxResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log(" Handle Handle TimeBox Response " + (ResponseResult)response.Result);
        CrateOpenMgr.Instance.Handle_OpenTimeBox ((ResponseResult)response.Result);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateHandleTimeBoxResponse(response);
                break;
            default:
                DealNetworkError(result);
                break;
        }
        BoxMgr.Instance.Handle_TimeBoxResponse (response);
    }
    /// <summary>
    /// 处理装备武器响应
    /// </summary>
    /// <param name="msg">Message.</param>
    private void HandleEquipWeaponResponse(RenvoRa.NetMessage msg) {
        // AutoShiftEndlessBulletId is handled as a success variant: the returned base data is
        // still applied, but the case is logged at error level and skips the common error path.
        // Only base data is refreshed here, whereas the upgrade handler refreshes the whole
        // UserData.
        CCEquipWeaponResponse response = CCEquipWeaponResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log(" EquipWeapon Response " + (ResponseResult)response.Result);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateBaseData(response.BaseData);
                Debug.Log("EquipWeapon Item  Type :" + response.Item.Type + " Id:" + response.Item.Id + " Num :" + response.Item.Num);
                break;
            case ResponseResult.AutoShiftEndlessBulletId:
                Game_NetData.UpdateBaseData(response.BaseData);
                Debug.LogError("AutoShiftEndlessBulletId");
                break;
            default:
                DealNetworkError(result);
                break;
        }
    }
    /// <summary>
    /// 处理升级武器响应
    /// </summary>
    /// <param name="msg">Message.</param>
    private void HandleUpgradeWeaponResponse(RenvoRa.NetMessage msg) {
        // On Ok the full UserData is applied. The Item fields are read only for the log line.
        CCUpgradeWeaponResponse response = CCUpgradeWeaponResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log(" UpgradeWeapon Response " + (ResponseResult)response.Result);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateUserData(response.UserData);
                Debug.Log("UpgradeWeapon Item  Type :" + response.Item.Type + " Id:" + response.Item.Id + " Num :" + response.Item.Num);

                
                break;
            default:
                DealNetworkError(result);
                break;
        }
    }
    /// <summary>
    /// Status query only. Of the two AccWin handlers, only the reward claim below is followed by
    /// wait handling in HandleMessage.
    /// </summary>
    void HandleGetAccWinRewardStatusResponse (RenvoRa.NetMessage msg) {
        CCGetAccWinRewardStatusResponse response = CCGetAccWinRewardStatusResponse.ParseFrom (msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log (" Handle GetAccWinRewardStatus Response " + (ResponseResult)response.Result);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateAccWinStatus (response.AccWinStatus);
                break;
            default:
                DealNetworkError (result);
                break;
        }
    }
    /// <summary>
    /// On Ok the whole response goes to NetData. HandleMessage calls wait handling after this
    /// returns, whatever the result.
    /// </summary>
    void HandleGetAccWinRewardResponse (RenvoRa.NetMessage msg) {
        CCGetAccWinRewardResponse response = CCGetAccWinRewardResponse.ParseFrom (msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log (" Handle GetAccWinReward Response " + (ResponseResult)response.Result);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateGetAccWinRewardResponse (response);
                break;
            default:
                DealNetworkError (result);
                break;
        }
    }
    /// <summary>
    /// Status counterpart of the cycle-time reward claim. On Ok it replaces the status in NetData,
    /// and no wait handling follows.
    /// </summary>
    void HandleGetCycleTimeRewardStatusResponse (RenvoRa.NetMessage msg) {
        CCGetCycleTimeRewardStatusResponse response = CCGetCycleTimeRewardStatusResponse.ParseFrom (msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log (" Handle GetCycleTimeRewardStatus Response " + (ResponseResult)response.Result);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateCycleTimeRewardStatus (response.CycleTimeRewardStatus);
                break;
            default:
                DealNetworkError (result);
                break;
        }
    }
    /// <summary>
    /// On Ok the entire claim response is handed to NetData. Wait handling follows in
    /// HandleMessage.
    /// </summary>
    void HandleGetCycleTimeRewardResponse (RenvoRa.NetMessage msg) {
        CCGetCycleTimeRewardResponse response = CCGetCycleTimeRewardResponse.ParseFrom (msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log (" Handle CycleTimeReward Response " + (ResponseResult)response.Result);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateGetCycleTimeRewardResponse (response);
                break;
            default:
                DealNetworkError (result);
                break;
        }
    }
    /// <summary>
    /// On Ok the full leaderboard response is stored through NetData. Any other result goes to the
    /// error handler.
    /// </summary>
    void HandleGetLeaderboardResponse (RenvoRa.NetMessage msg) {
        CCGetLeaderboardResponse response = CCGetLeaderboardResponse.ParseFrom (msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log ("Handle GetLeaderboard Response " + (ResponseResult)response.Result);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateGetLeaderboardResponse (response);
                break;
            default:
                DealNetworkError (result);
                break;
        }
    }

    /// <summary>
    /// On Ok, the leaderboard status is applied with the flag set to true before the user data. On
    /// failure, neither is applied.
    /// </summary>
    void HandleGetWorldLeaderboardRewardResponse (RenvoRa.NetMessage msg) {
        CCGetWorldLeaderboardRewardResponse response = CCGetWorldLeaderboardRewardResponse.ParseFrom (msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log (" Handle GetWorldLeaderboardReward Response " + (ResponseResult)response.Result);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateLeaderboardStatus (response.Status, true);
                Game_NetData.UpdateUserData (response.UserData);
                break;
            default:
                DealNetworkError (result);
                break;
        }
    }
    /// <summary>
    /// On Ok there are four steps, in this order: user data, daily status, StoreMgr with the status
    /// and the reward list, and finally the reward items into NetData. StoreMgr therefore runs
    /// before the reward items are added.
    /// </summary>
    void HandleGetDailyLoginRewardResponse (RenvoRa.NetMessage msg) {
        CCGetDailyLoginRewardResponse response = CCGetDailyLoginRewardResponse.ParseFrom (msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log (" Handle GetDailyLoginReward Response " + (ResponseResult)response.Result);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateUserData (response.UserData);
                Game_NetData.UpdateDailyLoginRewardStatus (response.DailyLoginRewardStatus);
                StoreMgr.Instance.Handle_DailyLoginRewardStatus (response.DailyLoginRewardStatus, response.RitemsList);
                Game_NetData.UpdateRewardItem (response.RitemsList);
                break;
            default:
                DealNetworkError (result);
                break;
        }
    }
    /// <summary>
    /// The ServerPush flag is only logged here. The whole response, flag included, is passed to
    /// NetData.
    /// </summary>
    void HandleGetAchStatusResponse (RenvoRa.NetMessage msg) {
        CCGetAchStatusResponse response = CCGetAchStatusResponse.ParseFrom (msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log ("Handle GetAchStatus Response " + (ResponseResult)response.Result + " res.ServerPush = " + response.ServerPush);
        switch ((ResponseResult)response.Result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateGetAchStatusResponse (response);
                break;
            default:
                DealNetworkError (result);
                break;
        }
    }
    /// <summary>
    /// The reward list is added to NetData after UpdateGetAchRewardResponse has applied the
    /// response. On failure, neither call is made.
    /// </summary>
    void HandleGetAchRewardResponse (RenvoRa.NetMessage msg) {
        CCGetAchRewardResponse response = CCGetAchRewardResponse.ParseFrom (msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log (" Handle GetAchReward Response " + (ResponseResult)response.Result);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateGetAchRewardResponse (response);
                Game_NetData.UpdateRewardItem (response.RitemsList);
                break;
            default:
                DealNetworkError (result);
                break;
        }
    }
    /// <summary>
    /// On Ok, NetData takes the whole Mul match info response. Any other result goes to the error
    /// handler.
    /// </summary>
    void HandleMulMatchResponse (RenvoRa.NetMessage msg) {
        CCMulMatchInfoResponse response = CCMulMatchInfoResponse.ParseFrom (msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log ("Handle MulMatch Response " + (ResponseResult)response.Result);
        switch ((ResponseResult)response.Result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateMulMatchInfoResponse (response);
                break;
            default:
                DealNetworkError (result);
                break;
        }

    }
    /// <summary>
    /// 处理促销
    /// </summary>
    /// <param name="msg">Message.</param>
    private void HandlePromotionResponse(RenvoRa.NetMessage msg) {
        // ServerPush is passed through to UpdatePromotion. HandleGetRequireData calls the same
        // method with false for its own promotion list.
        CCGetPromotionResponse response = CCGetPromotionResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log ("-----Handle Promotion Response  " + (ResponseResult)response.Result + " ServerPush = " + response.ServerPush);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdatePromotion (response.ItemsList, response.ServerPush);
                break;
            default:
                DealNetworkError(result);
                break;
        }
    }
    /// <summary>
    /// 处理观看视频的奖励
    /// </summary>
    /// <param name="msg">Message.</param>
    private void HandleVideoRewardResponse(RenvoRa.NetMessage msg) {
        // ErrorRewarded takes the same path as Ok. Each optional part is applied only when its Has
        // flag is set, so a response with neither part changes nothing. VideoMgr receives the
        // response after the switch for every result.
        CCGetVideoRewardResponse response = CCGetVideoRewardResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log ("Handle VideoReward Response " + (ResponseResult)response.Result +" VideoCode = "+response.VideoCode);
        switch (result) {
            case ResponseResult.Ok:
            case ResponseResult.ErrorRewarded:
                if (response.HasUserData) {
                    Game_NetData.UpdateUserData(response.UserData);

                }
				if (response.HasVideoRewardStatus) {
                    Game_NetData.UpdateVideoRewardStatus(response.VideoRewardStatus);
                }
                break;
            default:
                DealNetworkError(result);
                break;
        }
        VideoMgr.Instance.Handle_VideoReward (response);
    }
    /// <summary>
    /// 处理观看视频返回的奖励
    /// </summary>
    /// <param name="msg">Message.</param>
     void HandleIncentiveRewardResponse (RenvoRa.NetMessage msg) {
        // Ok, ErrorRewarded and ErrorHasGainFreeTicket all count as handled. For them, the status
        // list is always applied, user data and daily-login status only when present, and the
        // reward items last. When daily-login status is present, StoreMgr gets it together with
        // the reward list, the same call HandleGetDailyLoginRewardResponse makes. VideoMgr gets
        // the response whatever the result.
        CCGetVideoIncentiveRewardResponse response = CCGetVideoIncentiveRewardResponse.ParseFrom (msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log ("--------Handle IncentiveReward Response---------" + (ResponseResult)response.Result + " VideoCode = " + response.VideoCode);
        
        switch (result) {
            case ResponseResult.Ok:
            case ResponseResult.ErrorRewarded:
            case ResponseResult.ErrorHasGainFreeTicket:
                Game_NetData.UpdateIncentiveRewardStatus(response.IncentiveRewardStatusList);
                if (response.HasUserData)
                {
                    Game_NetData.UpdateUserData(response.UserData);
                }
                if (response.HasDailyLoginRewardStatus)
                {
                    Game_NetData.UpdateDailyLoginRewardStatus(response.DailyLoginRewardStatus);
                    StoreMgr.Instance.Handle_DailyLoginRewardStatus(response.DailyLoginRewardStatus, response.RitemsList);
                }
                Game_NetData.UpdateRewardItem(response.RitemsList);
                break;
            default:
                DealNetworkError(result);
                break;
        }
        VideoMgr.Instance.Handle_VideoIncentiveReward (response);
    }
    /// <summary>
    /// 处理获取邮件列表回应
    /// </summary>
    /// <param name="msg">Message.</param>
    private void HandleGetMailsResponse(RenvoRa.NetMessage msg) {
        // On Ok, the mail list response, including its ServerPush flag, is passed whole to
        // NetData.
        CCGetMailsResponse response = CCGetMailsResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log ("Handle GetMails Response  " + (ResponseResult)response.Result+" res.ServerPush = "+response.ServerPush);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateGetMailsResponse(response);
                break;
            default:
                DealNetworkError(result);
                break;
        }
    }
    /// <summary>
    /// 处理邮件回应
    /// </summary>
    /// <param name="msg">Message.</param>
    private void HandleMailsResponse(RenvoRa.NetMessage msg) {
        // Reward items from the handled mails are added only after the mail state update. On
        // failure, neither call is made.
        CCHandleMailsResponse response = CCHandleMailsResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log("--------Handle Mails Response-------" + (ResponseResult)response.Result);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateHandleMailsResponse(response);
                Game_NetData.UpdateRewardItem(response.RitemsList);
                break;
            default:
                DealNetworkError(result);
                break;
        }
    }
    /// <summary>
    /// 处理公告通知
    /// </summary>
    /// <param name="msg">Message.</param>
    private void HandleNoticeResponse(RenvoRa.NetMessage msg) {
        // Ok does nothing beyond logging. The notice content is logged after the switch whatever
        // the result, and nothing else stores it.
        CCNoticeResponse response = CCNoticeResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log("----------HandleNoticeResponse " + (ResponseResult)response.Result);
        switch (result) {
            case ResponseResult.Ok:
                break;
            default:
                DealNetworkError(result);
                break;
        }
        Debug.Log(response.Item.Content);
    }
    /// <summary>
    /// On Ok, the account and the link-reward status are updated. ThirdAccountMgr receives the
    /// response afterwards for every result.
    /// </summary>
    private void HandleLinkThirdAccountResponse(RenvoRa.NetMessage msg) {
        CCLinkThirdAccountResponse response = CCLinkThirdAccountResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log("HandleLinkThirdAccountResponse " + (ResponseResult)response.Result);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateUserAccount(response.UserAccount);
                Game_NetData.UpdateLinkThirdRewardStatus(response.LinkThirdRewardStatus);
                break;
            default:
                DealNetworkError(result);
                break;
        }
        ThirdAccountMgr.Instance.HandleLinkThirdAccountResponse(response);
    }
    /// <summary>
    /// On Ok, the account is updated before the base data. ThirdAccountMgr receives the response
    /// after the switch for every result.
    /// </summary>
    private void HandleRestoreAccountResponse(RenvoRa.NetMessage msg) {
        CCRestoreAccountResponse response = CCRestoreAccountResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log("HandleRestoreAccountResponse " + (ResponseResult)response.Result);
        switch ((ResponseResult)response.Result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateUserAccount(response.UserAccount);
                Game_NetData.UpdateBaseData(response.BaseData);
                break;
            default:
                DealNetworkError(result);
                break;
        }
        ThirdAccountMgr.Instance.HandleRestoreAccountResponse(response);
    }
    /// <summary>
    /// On Ok, the token response is stored in NetData. ThirdAccountMgr receives it after the
    /// switch, failures included.
    /// </summary>
    private void HandleGetThirdTokenResponse(RenvoRa.NetMessage msg) {
        CCGetThirdTokenResponse response = CCGetThirdTokenResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log("HandleGetThirdTokenResponse " + result);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateGetThirdTokenResponse(response);
                break;
            default:
                DealNetworkError(result);
                break;
        }
        ThirdAccountMgr.Instance.HandleGetThirdTokenResponse(response);
    }

    /// <summary>
    /// ErrorInvalid is only logged and does not reach the common error handler, while any other
    /// non-Ok result does.
    /// </summary>
    void HandleSyncUserAccountResponse (RenvoRa.NetMessage msg) {
        CCSyncUserAccountResponse response = CCSyncUserAccountResponse.ParseFrom (msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log ("Handle Sync UserAccount Response " + (ResponseResult)response.Result);
        switch ((ResponseResult)response.Result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateUserAccount (response.UserAccount);
                break;
            case ResponseResult.ErrorInvalid:
                Debug.LogError ("Sync Error Invalid !!!");
                break;
            default:
                DealNetworkError (result);
                break;

        }
    }

    /// <summary>
    /// Ok has no client-side effect here. Only failures are acted on, through the common error
    /// handler.
    /// </summary>
    void HandleLinkThirdAccountRewardResponse (RenvoRa.NetMessage msg) {
        CCGainLinkThirdAccountRewardResponse response = CCGainLinkThirdAccountRewardResponse.ParseFrom (msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log("Handle LinkThirdAccount RewardResponse " + (ResponseResult)response.Result);
        switch (result) {
            case ResponseResult.Ok:
                break;
            default:
                DealNetworkError(result);
                break;
        }
    }

    /// <summary>
    /// After the base data is applied, a player whose base item reports IsBindFackbook gets the
    /// avatar behaviour set to AlterSocialAvatar. Otherwise the setting is left as it was.
    /// </summary>
    void HandleUpdateBaseInfoResponse (RenvoRa.NetMessage msg)
    {
        CCUpdateBaseInfoResponse response = CCUpdateBaseInfoResponse.ParseFrom (msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log ("Handle UpdateBaseInfo Response " + result);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateBaseData(response.BaseData);
                if (GameData.Instance().PlayerData.BaseItem.IsBindFackbook())
                {
                    GameData.Instance().SettingData.SetAlterAvatarBehaviour(State.AlterAvatarBehaviour.AlterSocialAvatar);
                }
                break;
            default:
                DealNetworkError (result);
                break;
        }
    }

/*---- BEGIN 线上登陆过程----*/
    /// <summary>
    /// 处理Login
    /// </summary>
    /// <param name="msg">Message.</param>
    private void HandleLogin(RenvoRa.NetMessage msg) {
        // On success, server time is applied first, then user data, the three reward statuses and
        // the settings. GameData is then saved, and only after that is loginState marked SUCCESS.
        // A failure marks loginState FAILED without calling the common error handler.
        CCLoginResponse response = CCLoginResponse.ParseFrom(msg.content);
        Debug.Log("Handle Login " + (ResponseResult)response.Result);
        ResponseResult result = (ResponseResult)response.Result;
        switch (result) {
            case ResponseResult.Ok:
                TimeUtil.UpdateTimeGapMills(response.ServerTime);
                Game_NetData.UpdateUserData(response.UserData);
                
                Game_NetData.UpdateAccWinStatus(response.AccWinStatus);
                Game_NetData.UpdateCycleTimeRewardStatus(response.CycleTimeRewardStatus);
                Game_NetData.UpdateDailyLoginRewardStatus(response.DailyLoginRewardStatus);

                Game_NetData.UpdateSettingStatus(response.SettingStatus);
                // The save comes after all login data is applied, so the saved copy includes the
                // statuses above.
                GameData.Instance().Save();
                
                // The state changes only once the data is applied and saved. The checks and
                // requests below are issued after the change.
                NetSM.loginState.state = MStateMachine._State.SUCCESS;

                DealMgr.CheckHasPurchaseNeedCertify ();
                VideoMgr.Instance.CheckHasVideoNeedCertify ();
                ThirdAccountMgr.Instance.CheckHasFacebookLink();
                // After the purchase, video and link checks, a player-state request is sent
                // through this handler's own NetMgr.
                m_NetMgr.SendPlayerStateRequest();

                UnityEngine.Debug.Log("res.UserData.BaseData.SyncAccountFlag = " + response.UserData.BaseData.SyncAccountFlag);
                // A sync-account request follows only when the returned base data has
                // SyncAccountFlag set.
                if (response.UserData.BaseData.SyncAccountFlag) {
                    m_NetMgr.SendSyncUserAccountRequest();
                }
                
                break;
            default:
                Debug.LogError("HandleLogin not deal " + result);
                NetSM.loginState.state = MStateMachine._State.FAILED;
                break;
        }
    }

    /// <summary>
    /// 处理 创建用户
    /// </summary>
    /// <param name="msg">Message.</param>
    private void HandleCreateAccount(RenvoRa.NetMessage msg) {
        // An Ok result still counts as a failure when the returned account has an empty Id or
        // Token, and the account is stored only when both are present. No branch here calls the
        // common error handler.
        CCCreateAccountResponse response = CCCreateAccountResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        switch (result) {
            case ResponseResult.Ok:
                if (!string.IsNullOrEmpty(response.UserAccount.Id) && !string.IsNullOrEmpty(response.UserAccount.Token)) {
                    Game_NetData.UpdateUserAccount(response.UserAccount);
                    NetSM.cAccountState.state = MStateMachine._State.SUCCESS;
                }
                else {
                    NetSM.cAccountState.state = MStateMachine._State.FAILED;
                }
                break;
            default:
                Debug.LogError("Create user account failed......");
                NetSM.cAccountState.state = MStateMachine._State.FAILED;
                break;
        }
    }
    /// <summary>
    /// 处理 获取必备数据
    /// </summary>
    /// <param name="msg">Message.</param>
    private void HandleGetRequireData(RenvoRa.NetMessage msg) {
        // All seven statuses are applied before checkRequireState is marked SUCCESS, and
        // promotions from this response are passed with ServerPush false. On failure, the state is
        // marked FAILED before the error handler runs.
        CCRequireDataResponse response = CCRequireDataResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log("HandleGetRequireData   " + result);
        switch (result) {
            case ResponseResult.Ok:
                Game_NetData.UpdateArenaStatus(response.ArenaStatus);
                Game_NetData.UpdateLeaderboardStatus(response.LdbdStatus, true);
                Game_NetData.UpdateSingleLevelStatus(response.SingleLevelStatusList);
                Game_NetData.UpdatePromotion(response.PromotionItemsList, false);
                Game_NetData.UpdateIncentiveRewardStatus(response.IncentiveRewardStatusList);
                Game_NetData.UpdateVideoRewardStatus(response.VideoRewardStatus);
                Game_NetData.UpdateLinkThirdRewardStatus(response.LinkThirdRewardStatus);
                NetSM.checkRequireState.state = MStateMachine._State.SUCCESS;
                break;
            default:
                NetSM.checkRequireState.state = MStateMachine._State.FAILED;
                DealNetworkError(result);
                break;
        }
    }
/*---- END 线上登陆过程----*/


    private void HandleMatchResponse(RenvoRa.NetMessage msg) {
        // Ok is split by the local match state. If the client is already at MatchNone when the
        // match arrives, the recover panel is shown instead. Otherwise the room data is stored, a
        // fresh PlaySceneData is built, and the state becomes MatchComplete.
        CCMatchResponse response = CCMatchResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        Debug.Log("HandleMatchResponse " + result);
        switch (result) {
            case ResponseResult.Ok:
                if (GameData.Instance().GameStateManager.g_euMatchState == State.MatchState.MatchNone) {
                    UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIRecover, UIMgr.UIPanelMode.SubPanel_NoCache);
                }
                else {
                    GameData.Instance().GameStateManager.ArenaId = response.ArenaId;
                    GameData.Instance().GameStateManager.RoomType = response.RoomType;

                    // RoomType is stored both as the raw int and cast to GameMode, so the two
                    // enumerations must share numbering.
                    GameData.Instance().GameStateManager.GameMode = (State.GameMode)response.RoomType;
                    // A new PlaySceneData replaces any previous one. Room status is applied before
                    // the PvP start data here, the reverse of the order in the rematch handler.
                    GameData.Instance().playSceneData = new PlaySceneData();

                    GameData.Instance().playSceneData.OnGetRoomState(response.RoomStatus);
                    GameData.Instance().playSceneData.InitPvpData(response.PvpStartData);
                    GameData.Instance().GameStateManager.g_euMatchState = State.MatchState.MatchComplete;
                    
                    if (null != UIMgr.Instance) {
                        // If the matching panel is open, it is refreshed directly; otherwise the
                        // whole UI is refreshed.
                        GameObject goMatchPanel = UIMgr.Instance.GetPanelObj(UIMgr.UIPanelType.UIMatching);
                        if (goMatchPanel != null) {
                            goMatchPanel.GetComponent<UIMatching>().UpdateVal();
                        }
                        else {
                            UIMgr.Instance.UpdateUI();
                        }
                    }
                    Debug.Log("match success and enter game scene ");
                }
                break;
            // ErrorInvalid and ErrorNotEnough end the local match attempt without going through
            // the common error handler.
            case ResponseResult.ErrorInvalid:   
            case ResponseResult.ErrorNotEnough: 
                StopCurMatch();
                break;
            // This result only leaves the room and stops matching when no GameMgr exists. With a
            // GameMgr present, it is only logged.
            case ResponseResult.ErrPlayerPlayRunning:
                Debug.Log("ErrPlayerPlayRunning");
                if(GameMgr.Instance == null){
                    SniperNetWork.Instance.NetMgr.LeaveRoom();
                    StopCurMatch();
                }
                break;
            default:
                DealNetworkError(result);
                break;
        }
    }

    /// <summary>
    /// Hides the matching panel and resets the match state to MatchNone. The match-error, terminate
    /// and player-state paths all use it.
    /// </summary>
    private void StopCurMatch() {
        Debug.LogError("stop match..." + GameData.Instance().GameStateManager.g_euMatchState);
             UIMgr.Instance.DisablePanel(UIMgr.UIPanelType.UIMatching,false);
        GameData.Instance().GameStateManager.g_euMatchState = State.MatchState.MatchNone;
    }
    private void HandleMatchConfirm(RenvoRa.NetMessage msg) {
        // The confirm is parsed and echoed back with its room type and arena id only while the
        // client is Matching. In any other state it is logged and no confirm is sent.
        if(GameData.Instance().GameStateManager.g_euMatchState == State.MatchState.Matching){
            CCMatchConfirm response = CCMatchConfirm.ParseFrom(msg.content);
            Debug.Log("HandleMatchConfirm::  "+response.RoomType +"    "+response.ArenaId);
            m_NetMgr.SendMatchConfirm(response.RoomType, response.ArenaId);
        }else{
            Debug.LogError("not deal "+GameData.Instance().GameStateManager.g_euMatchState);
        }
    }
    /// <summary>
    /// The content is never parsed. A reply is sent when the client is Matching or the current room
    /// is RunningPlaying; otherwise nothing is sent.
    /// </summary>
    private void HandleMatchActive(RenvoRa.NetMessage msg) {
        Debug.Log("Recv match active request and response to server " + Time.time);
        if (GameData.Instance().GameStateManager.g_euMatchState == State.MatchState.Matching
           || GameData.Instance().GameStateManager.CurRoomState == State.RoomState.RunningPlaying)
        {
            Debug.Log ("HandleMatchActive::  ");
            m_NetMgr.SendMatchActive();
            
        }
    }
    /// <summary>
    /// Ok needs no local action here. Only failures go on to the common error handler.
    /// </summary>
    private void HandleMatchCancel(RenvoRa.NetMessage msg) {
        CCMatchCancelResponse response = CCMatchCancelResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        switch (result) {
            case ResponseResult.Ok:
                break;
            default:
                DealNetworkError(result);
                break;
        }
    }
    /// <summary>
    /// The opponent's rematch state is stored first, whatever its value. Only RematchAgree is acted
    /// on, according to the local rematch state: None opens the rematch panel with the message's
    /// valid time as the end time, Reject answers with a reject, and Agree is ignored. Any other
    /// incoming state is logged as an error.
    /// </summary>
    private void HandleRematchRequest (RenvoRa.NetMessage msg) {
        CCRematchRequest cCRematchRequest = CCRematchRequest.ParseFrom (msg.content);
        State.RematchState rematchState = (State.RematchState)cCRematchRequest.State;
        Debug.LogError("rqt id " + cCRematchRequest.Id + " state  " + rematchState);
        GameStateMgr gameStateMgr = GameData.Instance().GameStateManager;
        GameData.Instance().GameStateManager.OppoRematchState = rematchState;
        if (rematchState == State.RematchState.RematchAgree) {
            switch (gameStateMgr.CurRematchState) {
                case State.RematchState.RematchNone:
                    GameData.Instance().InteractData.RematchEndTime = cCRematchRequest.MsgValidTime;
                    UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIRematch, UIMgr.UIPanelMode.SubPanel_Cache);
                    break;
                case State.RematchState.RematchReject:
                    m_NetMgr.SendRematchRequest(State.RematchState.RematchReject);
                    break;
                case State.RematchState.RematchAgree:
                    Debug.Log("可能同时发送了rematch请求, 不用处理");
                    break;
            }
            
        }
        else {
            Debug.LogError("不可能到达，除非逻辑错误！！！ invalid data " + rematchState);
        }
    }
    /// <summary>
    /// Only Ok, ErrRoomPidNull and ErrPlayerPidNull have cases here. Other results neither change
    /// state nor reach the common error handler, though the UI refresh at the end runs for every
    /// result.
    /// </summary>
    private void HandleRematchResponse (RenvoRa.NetMessage msg) {
        CCRematchResponse response = CCRematchResponse.ParseFrom (msg.content);
        Debug.Log ("Handle Rematch Response " + (ResponseResult)response.Result);
        switch ((ResponseResult)response.Result) {
            case ResponseResult.Ok:
                GameStateMgr gameStateMgr = GameData.Instance().GameStateManager;
                // Within Ok, State 1 loads the game scene for the stored arena with the new PvP
                // and room data, 2 marks the opponent as rejecting and shows the reject panel, and
                // 0 only logs. Other values do nothing.
                switch (response.State) {
                    case 1:
                        // On this path, PvP start data is applied before room status, and the
                        // existing PlaySceneData is reused rather than replaced.
                        GameData.Instance().playSceneData.InitPvpData(response.PvpStartData);
                        GameData.Instance().playSceneData.OnGetRoomState(response.RoomStatus);
                        UILoadingLogic.LoadToGameScene (SceneNameUtil.GetSceneTypeByRoomId (GameData.Instance ().GameStateManager.ArenaId).ToString ());
                        Debug.LogError("rematch success and wait confirm ...");
                        break;
                    case 2:
                        Debug.LogError("rematch failed ");
                        GameData.Instance().GameStateManager.OppoRematchState = State.RematchState.RematchReject;
                        if (null != UIMgr.Instance) {
                            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIRematchReject, UIMgr.UIPanelMode.SubPanel_NoCache);
                        }
                        break;
                    case 0:
                        Debug.Log("only self rematch request response");
                        break;
                }
               
                break;
            // ErrRoomPidNull is treated the same as a rejection by the opponent.
            case ResponseResult.ErrRoomPidNull:
                Debug.LogError("ErrRoomPidNull");
                GameData.Instance().GameStateManager.OppoRematchState = State.RematchState.RematchReject;
                if (null != UIMgr.Instance) {
                    UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIRematchReject, UIMgr.UIPanelMode.SubPanel_NoCache);
                   
                }
                break;
            // Same rejection handling as above, after which the net state machine is sent to its
            // login state.
            case ResponseResult.ErrPlayerPidNull:
                GameData.Instance().GameStateManager.OppoRematchState = State.RematchState.RematchReject;
                if (null != UIMgr.Instance) {
                    UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIRematchReject, UIMgr.UIPanelMode.SubPanel_NoCache);
                   
                }
                Debug.LogError("ErrPlayerPidNull");
                OnGetPlayerPidNull();
                break;

        }

        if (null != UIMgr.Instance) {
            UIMgr.Instance.UpdateUI();
        }

      
    }
    /// <summary>
    /// On Ok, the game mode, arena, room type, recover state and match state are all set before the
    /// scene data is rebuilt. The main UI mode and match selection follow, then the UI is refreshed
    /// and a room-status request is sent before the scene load starts. RecoverMgr is told of
    /// success last.
    /// </summary>
    private void HandleRecoverResponse(RenvoRa.NetMessage msg) {
        CCRecoverResponse response = CCRecoverResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        switch (result) {
            case ResponseResult.Ok:
                GameData.Instance().GameStateManager.GameMode = (State.GameMode)response.RoomType;
                Debug.LogWarning(" HandleRecoverResponse   " + GameData.Instance().GameStateManager.GameMode);
                GameData.Instance().GameStateManager.ArenaId = response.ArenaId;
                GameData.Instance().GameStateManager.RoomType = response.RoomType;
                GameData.Instance().GameStateManager.CurRecoverState = State.RecoverState.Recovering;
                GameData.Instance().GameStateManager.g_euMatchState = State.MatchState.MatchComplete;

                GameData.Instance().playSceneData = new PlaySceneData();
                GameData.Instance().playSceneData.OnGetRoomState(response.RoomStatus);
                GameData.Instance().playSceneData.InitPvpData(response.PvpStartData);

                GameData.Instance().InteractData.MainUIMode = State.MainUIMode.MatchField;

                GameData.Instance().InteractData.Match_GameMode = (State.GameMode)response.RoomType;
                GameData.Instance().InteractData.Match_ArenalId = response.ArenaId;

                if (null != UIMgr.Instance) {
                    UIMgr.Instance.UpdateUI();
                }

                m_NetMgr.SendRoomStatusRequest();
                Debug.LogWarning("need shift scene::    room type  " + response.RoomType + " room Id  " + response.ArenaId);
                
                // The scene loads through the main menu when it exists, otherwise through the
                // loading logic. Both resolve the scene from the same arena id, since ArenaId was
                // just set from the response.
                if (null != UIMainMenu.Instance) {
                    UIMainMenu.Instance.LoadGameScene(SceneNameUtil.GetSceneTypeByRoomId(response.ArenaId));
                } else {
                    UILoadingLogic.LoadToGameScene(SceneNameUtil.GetSceneTypeByRoomId(GameData.Instance().GameStateManager.ArenaId).ToString());
                }

                RecoverMgr.Instance.Handle_Recover (ResponseResult.Ok);
                break;
            // Failure closes the recover panel before the common error handler runs.
            default:
                UIMgr.Instance.DisablePanel(UIMgr.UIPanelType.UIRecover,true);
                DealNetworkError(result);
                break;
        }
    }
    /// <summary>
    /// The local match state is reset first. If the matching panel is still shown, a new
    /// match-enter request is sent for the stored room type and arena. Because the state was just
    /// set to MatchNone, the panel is then closed unless the send call switched the state to
    /// Matching. When the panel is hidden, nothing is resent.
    /// </summary>
    public void HandleMatchTerminate(RenvoRa.NetMessage msg) {
        Debug.Log("terminate match" + GameData.Instance().GameStateManager.g_euMatchState);
        GameData.Instance().GameStateManager.g_euMatchState = State.MatchState.MatchNone;
        if (UIMgr.Instance.IsShowing(UIMgr.UIPanelType.UIMatching)) {
            Debug.Log("re send match request");
            m_NetMgr.SendMatchEnterRequest(GameData.Instance().GameStateManager.RoomType, GameData.Instance().GameStateManager.ArenaId);
            if (GameData.Instance().GameStateManager.g_euMatchState !=State.MatchState.Matching) {
                StopCurMatch();
            }
        }
        else {
            Debug.Log("client has cancel match");
        }
    }
    /// <summary>
    /// Reconciles local and server state. Inside a game scene it only asks GameMgr to reconnect.
    /// Outside one, the stored room type and arena id decide whether the server's match state is
    /// used at all.
    /// </summary>
    private void HandlePlayerStateResponse(RenvoRa.NetMessage msg) {
        CCPlayerStateResponse cCPlayerStateResponse = CCPlayerStateResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)cCPlayerStateResponse.Result;
        Debug.Log ("HandlePlayerStateResponse->" + result);
        if (result == ResponseResult.Ok) {
            //服务器
            State.PlayerState euPlayState = (State.PlayerState)cCPlayerStateResponse.State;
            State.MatchState euServerMatchStae = (State.MatchState)cCPlayerStateResponse.MatchState;
            //客户端
            State.MatchState euClientMatchState = GameData.Instance().GameStateManager.g_euMatchState;
            Debug.LogWarning("HandlePlayerState serverMatchState " + euServerMatchStae + "  euPlayState  " + euPlayState);
            Debug.LogWarning("HandlePlayerState new enter game:: clientMatchStae " + euClientMatchState);

            if (GameMgr.Instance != null) {
                Debug.LogWarning("Game scene reconnect...");
                GameMgr.Instance.Reconnect();
            }
            else {

                // Despite the names, these values are read from the local GameStateManager, not
                // from the response.
                int iServerRoomType = GameData.Instance().GameStateManager.RoomType;
                int iServerArenaId = GameData.Instance().GameStateManager.ArenaId;
                // A stored room type of -1 or 2, or an arena id of -1, ends reconciliation here.
                // The recover panel opens only when the server reports a PlayRunning or
                // PlayWaitNext play state together with MatchComplete.
                if (iServerRoomType == -1 || iServerRoomType == 2 || iServerArenaId == -1) {
                    if (euPlayState == State.PlayerState.PlayRunning || euPlayState == State.PlayerState.PlayWaitNext) {
                        if (euServerMatchStae == State.MatchState.MatchComplete) {
                            RecoverMgr.Instance.EnableUIRecover();
                        }
                    }

                    return;
                }
                //根据服务器的匹配状态同步客户端
                switch (euServerMatchStae) {
                    // Worked cases: server MatchNone with client Matching or MatchConfirm resends
                    // the enter request. Server Matching with client MatchNone sends a cancel.
                    // Server MatchConfirm with client Matching sends the confirm, and otherwise
                    // the local match stops. Server MatchComplete stops the local match and opens
                    // the recover panel.
                    case State.MatchState.MatchNone:
                        if (euClientMatchState == State.MatchState.Matching || euClientMatchState == State.MatchState.MatchConfirm) {
                            SniperNetWork.Instance.NetMgr.SendMatchEnterRequest(iServerRoomType, iServerArenaId);
                        }
                        else {
                            StopCurMatch();
                        }
                        break;
                    case State.MatchState.Matching:
                        // The server is still matching while the client has already stopped, so
                        // the server-side match is cancelled. Other client states are left alone.
                        if (euClientMatchState == State.MatchState.MatchNone) {
                            SniperNetWork.Instance.NetMgr.SendMatchCancel();
                        }
                        break;
                    case State.MatchState.MatchConfirm:
                        if (euClientMatchState == State.MatchState.Matching) {
                            SniperNetWork.Instance.NetMgr.SendMatchConfirm(iServerRoomType, iServerArenaId);
                        }
                        else {
                            StopCurMatch();
                        }
                        break;
                    case State.MatchState.MatchComplete:
                        StopCurMatch();
                        RecoverMgr.Instance.EnableUIRecover();
                        break;
                }
            }
        }
        else {
            DealNetworkError(result);
        }
    }
    /// <summary>
    /// The content is stored on InteractData before the result reaches the common error handler.
    /// Here that handler receives every result, Ok included.
    /// </summary>
    void HandleManualChangePlayState (RenvoRa.NetMessage msg) {
        CCManualChangePlayDataResponse res = CCManualChangePlayDataResponse.ParseFrom (msg.content);
        GameData.Instance ().InteractData.StrManualContent = res.Content;
        ResponseResult result = (ResponseResult)res.Result;
        DealNetworkError (result);
    }
    /// <summary>
    ///  处理获取好友信息
    /// </summary>
    /// <param name="msg">Message.</param>
    void HandleGetRandomSocialIdsResponse(RenvoRa.NetMessage msg)
    {
        // MatchAvatarMgr receives the response after the switch for every result, failures
        // included.
        CCGetRandomSocialIdsResponse response = CCGetRandomSocialIdsResponse.ParseFrom(msg.content);
        Debug.Log("Handle GetRandomSocialIds Response " + (ResponseResult)response.Result + " SocialIdsCount = " + response.SocialIdsCount);
        ResponseResult result = (ResponseResult)response.Result;
        switch (result)
        {
            case ResponseResult.Ok:
                Game_NetData.UpdateGetRandomSocialIdsResponse (response);
                break;
            default:
                DealNetworkError(result);
                break;
        }
        MatchAvatarMgr.Instance.Handle_GetRandomSocialIds(response);
    }

    /// <summary>
    /// 处理等待中的响应消息
    /// </summary>
    /// <param name="msg">Message.</param>
    public void HandleRec_CallWait(RenvoRa.NetMessage msg)
    {
        // Forwards to the global NetMgr's wait handling. HandleMessage calls this after the
        // reward, purchase, box and upgrade handlers.
        SniperNetWork.Instance.NetMgr.HandleRec_CallWait(msg);
    }

    /// <summary>
    /// Most non-Ok results in this class end here and are forwarded to the global NetMgr's common
    /// error handling.
    /// </summary>
    private void DealNetworkError(ResponseResult euState){
        SniperNetWork.Instance.NetMgr.DealNetworkCommonError(euState);
    }
}
