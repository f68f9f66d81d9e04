/*
 * Builds and sends the client's protocol-buffer requests, and decides what happens when one of
 * them times out. Each public Send method fills a generated builder, serializes the result with
 * ToByteArray and passes the bytes, a Msg code and an integer third argument to the shared NetMgr.
 * Most senders stamp the request with the current player id through playerId. Purchase and reward
 * sends also register a numeric code with UIWaitResponse, and box sends register the same code
 * with CrateOpenMgr. When a pending request expires, OnTimeOut switches on its Msg code to resend
 * it, report it to the waiting UI, notify a manager with LocalTimeOut, or drop it.
 */
using System.Collections.Generic;
using UnityEngine;
using RenvoRa;
using Google.ProtocolBuffers;
using Sniper.ProtoBuf;
using Sniper.Mgr;
using Google.ProtocolBuffers.Collections;

/// <summary>
/// 发送消息接口实现
/// </summary>
public class SendMsgHandle : INetMessageCallback {
        
		/// <summary>
		/// The only transport this class uses. It is assigned once in the constructor and never
		/// reassigned. If null is passed in, every send that reaches Request throws
		/// NullReferenceException.
		/// </summary>
		private NetMgr m_NetMgr;
		
		/// <summary>
		/// Stores the NetMgr without validating it, so a bad argument only fails later, at the
		/// first send.
		/// </summary>
		public SendMsgHandle(NetMgr netMgr) {
				m_NetMgr = netMgr;
		}
		#region INetMessageCallback 接口的实现
		
		/// <summary>
		/// Returns true for every api value, so this callback never filters messages by code.
		/// </summary>
		public bool Accept(int api) {
			return true;
		}
		public void HandleMessage(NetMessage responseMsg) {
		}
		
		/// <summary>
		/// Receives an expired pending request and recovers its Msg code by casting
		/// msg.message.msgCode. msg must be non-null here, because msg.message is read before
		/// either helper's null check runs. The cases form four groups: plain resend, resend only
		/// while a game condition holds, reporting to UIWaitResponse, and notifying a manager with
		/// LocalTimeOut. Codes with no case, such as MSG_HEART_BEAT_REQUEST or MSG_MATCH_REQUEST,
		/// get no retry and no UI update.
		/// </summary>
		public void OnTimeOut(WaittingResponseMessage msg) {
			Msg resendMsg = (Msg)msg.message.msgCode;
			switch (resendMsg) {
				// Required-data requests are resent on every timeout, and each resend is logged as
				// an error.
				case Msg.MSG_REQUIRE_DATA_REQUEST: {
						Debug.LogError("resend MSG_REQUIRE_DATA_REQUEST");
						HandleTimeOut_ReSend(msg);
				    }
				    break;
				// The buy, upgrade, win-reward, cycle-reward, daily-login and achievement timeouts
				// below are never resent. They only hand the message code to the waiting UI
				// through HandleTimeOut_CallWait.
				case Msg.MSG_BUY_ITEM_REQUEST: {
						HandleTimeOut_CallWait(msg);
				    }
				    break;
				// Box opening reports the timeout in two places: the waiting UI through
				// HandleTimeOut_CallWait, and CrateOpenMgr with LocalTimeOut. This mirrors the two
				// RequestMsg(19) registrations made in SendOpenBoxRequest.
				case Msg.MSG_OPEN_BOX_REQUEST: {
						HandleTimeOut_CallWait(msg);
						BaseMgr<CrateOpenMgr>.Instance.Handle_OpenBox(State.ResponseResult.LocalTimeOut);
				    }
				    break;
				// Same two-way report as box opening, this time for the RequestMsg(20)
				// registrations made by SendHandleTimeBoxRequest.
				case Msg.MSG_HANDLE_TIME_BOX_REQUEST: {
						HandleTimeOut_CallWait(msg);
						BaseMgr<CrateOpenMgr>.Instance.Handle_OpenTimeBox(State.ResponseResult.LocalTimeOut);
				    }
				    break;
				case Msg.MSG_UPGRADE_WEAPON_REQUEST: {
						HandleTimeOut_CallWait(msg);
				    }
				    break;
				case Msg.MSG_GET_ACC_WIN_REWARD_REQUEST: {
						HandleTimeOut_CallWait(msg);
				    }
				    break;
				case Msg.MSG_GET_CYCLE_TIME_REWARD_REQUEST: {
						HandleTimeOut_CallWait(msg);
				    }
				    break;
				case Msg.MSG_GET_DAILY_LOGIN_REWARD_REQUEST: {
						HandleTimeOut_CallWait(msg);
				    }
				    break;
				case Msg.MSG_GET_ACH_REWARD_REQUEST: {
						HandleTimeOut_CallWait(msg);
				    }
				    break;
				// Video reward timeouts neither resend nor touch the waiting UI. VideoMgr is asked
				// to check for a video still needing certification. The incentive case below does
				// the same.
				case Msg.MSG_GET_VIDEO_REWARD_REQUEST: {
						BaseMgr<VideoMgr>.Instance.CheckHasVideoNeedCertify();
				    }
				    break;
				case Msg.MSG_GET_VIDEO_INCENTIVE_REWARD_REQUEST: {
						BaseMgr<VideoMgr>.Instance.CheckHasVideoNeedCertify();
				    }
				    break;
				
				// Recover timeouts are not resent. RecoverMgr receives LocalTimeOut instead.
				case Msg.MSG_RECOVER_REQUEST: {
						RecoverMgr.Instance.Handle_Recover(State.ResponseResult.LocalTimeOut);
				    }
				    break;
				case Msg.MSG_READY_TO_PLAY: {
						// The state is logged before the check, so every timeout of this message
						// leaves a trace whether or not it is resent.
						Debug.Log("resend to play " +GameData.Instance().g_euGameState);
						// Resent only while g_euGameState equals 0. In any other state the
						// timed-out ready message is dropped.
						if (GameData.Instance().g_euGameState == 0) {
							HandleTimeOut_ReSend(msg);
						}
				    }
				    break;
				 // Room-status timeouts are resent unconditionally.
				 case Msg.MSG_ROOM_STATUS_REQUEST: {
				        Debug.LogError("resend MSG_ROOM_STATUS_REQUEST");
						HandleTimeOut_ReSend(msg);
				    }
					break;		
				case Msg.MSG_SCENE_VERIFICATION_DATA_REQUEST: {
						// Resent only while GameMgr.Instance exists. A timeout that fires after
						// GameMgr is gone drops the request without logging.
						if (null != GameMgr.Instance) {
							Debug.LogError("resend MSG_SCENE_VERIFICATION_DATA_REQUEST");
							HandleTimeOut_ReSend(msg);
						}
				    }
				    break;
				case Msg.MSG_UPDATE_SINGLE_LEVEL_ITEM_REQUEST: {
						Debug.LogError("resend MSG_UPDATE_SINGLE_LEVEL_ITEM_REQUEST");
						HandleTimeOut_ReSend(msg);
				    }
				    break;
				case Msg.MSG_SHOOT_INFO_REQUEST: {
						// Shoot info is resent only in eu_gaming_state or eu_playing_ui_anim. A
						// timeout arriving in any other EuCameraState value is dropped silently.
						if (GameData.Instance().g_euGameState == EuCameraState.eu_gaming_state || GameData.Instance().g_euGameState == EuCameraState.eu_playing_ui_anim) {
							Debug.LogError("resend MSG_SHOOT_INFO_REQUEST");
							HandleTimeOut_ReSend(msg);
						}
				    }
				    break;
				case Msg.MSG_GAME_RESULT_REQUEST: {
						// Same GameMgr.Instance condition as scene verification: without it the
						// result request is not resent.
						if (null != GameMgr.Instance)  {
							Debug.LogError("resend MSG_GAME_RESULT_REQUEST");
							HandleTimeOut_ReSend(msg);
						}
				    }
				    break;
				// Leave-room timeouts are always resent, with no state check.
				case Msg.MSG_LEAVE_ROOM_REQUEST: {
						Debug.LogError("resend MSG_LEAVE_ROOM_REQUEST");
						HandleTimeOut_ReSend(msg);
				    }
				    break;
				
			}
		}
		
		#endregion
		
		/// <summary>
		/// Read fresh from GameData on every access, so requests built after the account id changes
		/// carry the new id. No null or empty check is made here.
		/// </summary>
		private string playerId
		{
			get
			{
				return GameData.Instance().PlayerData.Account.m_Id;
			}
		}

		/// <summary> 心跳 </summary>
		public void HeartbeatRequest() {
			// When CheckNetConnect(1) reports false, nothing is built or sent and the method
			// returns silently.
			if (!m_NetMgr.CheckNetConnect(1)) {
			    return;
			}
			CCHeartbeatRequest.Builder build = CCHeartbeatRequest.CreateBuilder();
			// Carries the client's current time in milliseconds from TimeUtil.CurrentTimeMills.
			build.SetRequestTime(TimeUtil.CurrentTimeMills());																																					
			CCHeartbeatRequest request = build.Build();
			m_NetMgr.Request(Msg.MSG_HEART_BEAT_REQUEST, request.ToByteArray(), -1);
		}			
		
		/// <summary> 发送Check RS Request </summary>
		public void SendCheckRsRequest() {
			Debug.Log("Send CheckRs Request " + Platform.GetClientVersion());
			CCCheckRsAndVersionRequest.Builder builder = CCCheckRsAndVersionRequest.CreateBuilder();
			// Uses the same Platform.GetClientVersion string that was just logged. No player id is
			// attached to this request.
			builder.SetClientVersion(Platform.GetClientVersion());
			CCCheckRsAndVersionRequest request = builder.Build();
			m_NetMgr.Request(Msg.MSG_CHECK_RS_REQUEST, request.ToByteArray(), -1);
		}
		
		/// <summary> 发送服务器时间Request </summary>
		public void SendServerTimeRequest() {
			Debug.Log("Send ServerTime Request");
			CCServerTimeRequest.Builder builder = CCServerTimeRequest.CreateBuilder();
			// Only the player id is sent. OnTimeOut has no case for this message, so an expiry is
			// not retried.
			builder.SetId(playerId);
			CCServerTimeRequest  request = builder.Build();
			m_NetMgr.Request(Msg.MSG_SERVER_TIME_REQUEST, request.ToByteArray(),  -1);
		}
		
		/// <summary> 发送退出游戏请求 </summary>
		public void SendQuitGameRequest() {
			Debug.Log("Send Quit Game Request " + Time.realtimeSinceStartup);
			CCQuitGameRequest.Builder builder = CCQuitGameRequest.CreateBuilder();
			// The log line includes Time.realtimeSinceStartup so the quit moment can be matched
			// against later logs.
			builder.SetId(playerId);
			CCQuitGameRequest request = builder.Build();
			m_NetMgr.Request(Msg.MSG_QUIT_GAME_REQUEST, request.ToByteArray(), -1);
		}
		
		/// <summary> 发送应用程序进入后台或恢复请求 </summary>
		public void SendAppFocusRequest(bool focus) {
			// Both focus values use the same message. Only the Focus field differs between
			// entering the background and resuming.
			CCApplicationFocusRequest  request= CCApplicationFocusRequest.CreateBuilder().SetId(playerId).SetFocus(focus).Build();
			m_NetMgr.Request(Msg.MSG_APP_FOCUS_REQUEST, request.ToByteArray(), -1);
		}
		
		/// <summary> 发送玩家用户数据请求  </summary>
		public void SendUserDataRequest() {
			// User data and asset data requests below carry nothing but the player id and pass -1.
			CCUserDataRequest request = CCUserDataRequest.CreateBuilder().SetId(playerId).Build();
			m_NetMgr.Request(Msg.MSG_USER_DATA_REQUEST, request.ToByteArray(), -1);
		}
		
		/// <summary> 发送玩家资产数据请求  </summary>
		public void SendAssetDataRequest() {
			CCAssetDataRequest request = CCAssetDataRequest.CreateBuilder().SetId(playerId).Build();
			m_NetMgr.Request(Msg.MSG_ASSET_DATA_REQUEST, request.ToByteArray(), -1);
		}
				
		/// <summary> 发送玩家查询信息请求 </summary>
		public void SendGetUserInfoRequest(string targetId) {
			Debug.Log("Send GetUserInfo Request targetId = " + targetId);
			CCGetUserInfoRequest.Builder builder = CCGetUserInfoRequest.CreateBuilder();
			builder.SetId(playerId);
			// targetId is passed through unchanged as TgtId, alongside the caller's own id.
			builder.SetTgtId(targetId);
			CCGetUserInfoRequest  request = builder.Build();
			m_NetMgr.Request(Msg.MSG_GET_USER_INFO_REQUEST, request.ToByteArray(),-1);
		}
		
			/// <summary> 发送购买物品请求 </summary>
		public void SendBuyItemRequest(int itemType, int itemId, int itemCount, string package_id, string package_name, string token, string payLoad, int reason) {
			Debug.Log("Buy Item Request itemType " + itemType + " itemId " + itemId + " itemCount " + itemCount);
			// The item and the bill data are built as separate sub-messages and nested in the
			// request. package_id goes into ProductId and package_name into PackageName.
			CCItem cur_item = CCItem.CreateBuilder().SetId(itemId).SetType(itemType).SetNum(itemCount).Build();
			CCBillData billData = CCBillData.CreateBuilder().SetPackageName(package_name).SetProductId(package_id).
				                    SetToken(token).SetPayload(payLoad).Build();
			CCBuyItemRequest request = CCBuyItemRequest.CreateBuilder().SetId(playerId).SetItem(cur_item).SetBillData(billData)
				                                         .SetReason(reason).Build();
			// Registration with the waiting UI happens after Request, and only when a
			// UIWaitResponse exists. On timeout, OnTimeOut hands this message's code to
			// UIWaitResponse.RequestTimeOut.
			m_NetMgr.Request(Msg.MSG_BUY_ITEM_REQUEST, request.ToByteArray(),0);
			if (null != UIWaitResponse.Instance) {
					UIWaitResponse.Instance.RequestMsg(17);
			}
		}
		
		
		/// <summary> 发送刷新限时优惠礼包商店请求 </summary>
		public void SendRefreshStoreSpeicalOfferRequest() {
			Debug.Log("Send Refresh Store SpeicalOffer Request");
			CCRefreshStoreSpeicalOfferRequest.Builder builder = CCRefreshStoreSpeicalOfferRequest.CreateBuilder();
			builder.SetId(playerId);
			CCRefreshStoreSpeicalOfferRequest request = builder.Build();
			// Like most refresh and status queries here, it passes -1 and does not register with
			// UIWaitResponse.
			m_NetMgr.Request(Msg.MSG_REFRESH_STORE_SPEICALOFFER_REQUEST, request.ToByteArray(),-1);			
		}

		
		/// <summary> 发送请求打开箱子 </summary>
		public void SendOpenBoxRequest(int itemType, int itemId, int itemNum) {
			Debug.Log("Send OpenBox Request  itemType =  " + itemType + " itemId =" + itemId + " itemNum = " + itemNum);
			CCItem curItem = CCItem.CreateBuilder().SetType(itemType).SetId(itemId).SetNum(itemNum).Build();
			CCOpenBoxRequest.Builder builder = CCOpenBoxRequest.CreateBuilder();
			builder.SetId(playerId);
			builder.SetItem(curItem);
			CCOpenBoxRequest request = builder.Build();
			// The UI registration is guarded by a null check, but the CrateOpenMgr registration on
			// the next lines is made without one.
			m_NetMgr.Request(Msg.MSG_OPEN_BOX_REQUEST, request.ToByteArray(), 0);
			if (null != UIWaitResponse.Instance)
			    UIWaitResponse.Instance.RequestMsg(19);
			BaseMgr<CrateOpenMgr>.Instance.RequestMsg(19);
			
		}
		
		/// <summary> 发送处理限时箱子请求 </summary>
		public void SendHandleTimeBoxRequest(int itemType, int itemId, int itemNum, int openType, int localId) {
			Debug.Log("Send HandleTimeBox Request " + TimeUtil.GameTimeSeconds());
			CCItem curItem = CCItem.CreateBuilder().SetType(itemType).SetId(itemId).SetNum(itemNum).Build();
			CCHandleTimeBoxRequest.Builder builder = CCHandleTimeBoxRequest.CreateBuilder();
			builder.SetId(playerId);
			builder.SetItem(curItem);
			// openType and localId pass through unchanged as OpType and LocId.
			builder.SetOpType(openType);
			builder.SetLocId(localId);
			CCHandleTimeBoxRequest request = builder.Build();
			// Registers 20 with both UIWaitResponse and CrateOpenMgr; the
			// MSG_HANDLE_TIME_BOX_REQUEST timeout case reports to both.
			m_NetMgr.Request(Msg.MSG_HANDLE_TIME_BOX_REQUEST, request.ToByteArray(), 0);
			if (null != UIWaitResponse.Instance)
			    UIWaitResponse.Instance.RequestMsg(20);
			BaseMgr<CrateOpenMgr>.Instance.RequestMsg(20);
		}
		
		/// <summary> 发送请求装备武器 </summary>
		public void SendEquipWeaponRequest(int itemType, int itemId, int itemNum) {
			Debug.Log("Send EquipWeapon Request  ItemTyoe " + itemType + " ItemId " + itemId + " ItemNum " + itemNum);
			CCItem curItem = CCItem.CreateBuilder().SetType(itemType).SetId(itemId).SetNum(itemNum).Build();
			CCEquipWeaponRequest.Builder builder = CCEquipWeaponRequest.CreateBuilder();
			builder.SetId(playerId);
			builder.SetItem(curItem);
			CCEquipWeaponRequest request = builder.Build();           
			// Equipping passes -1, registers nothing with UIWaitResponse, and has no OnTimeOut
			// case. The upgrade sender below passes 0 and registers 22.
			m_NetMgr.Request(Msg.MSG_EQUIP_WEAPON_REQUEST, request.ToByteArray(), -1);
		}

		
		/// <summary> 发送请求升级武器 </summary>
		public void SendUpgradeWeaponRequest(int itemType, int itemId, int itemNum) {
			Debug.Log("Send UpgradeWeapon Request  ItemTyoe " + itemType + " ItemId " + itemId + " ItemNum " + itemNum);
			CCItem curItem = CCItem.CreateBuilder().SetType(itemType).SetId(itemId).SetNum(itemNum).Build();
			CCUpgradeWeaponRequest.Builder builder = CCUpgradeWeaponRequest.CreateBuilder();
			builder.SetId(playerId);
			builder.SetItem(curItem);
			CCUpgradeWeaponRequest request = builder.Build();           
			// The MSG_UPGRADE_WEAPON_REQUEST timeout case reports to the waiting UI registered
			// just after this call.
			m_NetMgr.Request(Msg.MSG_UPGRADE_WEAPON_REQUEST, request.ToByteArray(), 0);
			if (null != UIWaitResponse.Instance)
			    UIWaitResponse.Instance.RequestMsg(22);
		}
		
		/// <summary> 发送获取累计胜场奖励状态请求 </summary>
		public void SendGetAccWinRewardStatusRequest() {
			Debug.Log("Send GetAccWinReward Request " + TimeUtil.GameTimeSeconds());
			CCGetAccWinRewardStatusRequest.Builder builder = CCGetAccWinRewardStatusRequest.CreateBuilder();
			builder.SetId(playerId);
			CCGetAccWinRewardStatusRequest request = builder.Build();
			// Status queries pass -1 and skip the waiting UI. The matching reward request below
			// passes 0 and registers 24.
			m_NetMgr.Request(Msg.MSG_GET_ACC_WIN_REWARD_STATUS_REQUEST, request.ToByteArray(), -1);			
		}
		
		/// <summary> 发送获取累计胜场奖励请求 </summary>
		public void SendGetAccWinRewardRequest() {
			Debug.Log("Send GetAccWinReward Request " + TimeUtil.GameTimeSeconds());
			CCGetAccWinRewardRequest.Builder builder = CCGetAccWinRewardRequest.CreateBuilder();
			builder.SetId(playerId);
			CCGetAccWinRewardRequest request = builder.Build();
			// A timeout here reaches the waiting UI through the MSG_GET_ACC_WIN_REWARD_REQUEST
			// case of OnTimeOut.
			m_NetMgr.Request(Msg.MSG_GET_ACC_WIN_REWARD_REQUEST, request.ToByteArray(), 0);
			if (null != UIWaitResponse.Instance)
			    UIWaitResponse.Instance.RequestMsg(24);
		}
		
		/// <summary> 发送获取周期奖励状态请求 </summary>
		public void SendGetCycleTimeRewardStatusRequest() {
			Debug.Log("Send GetCycleTimeRewardStatus Request " + TimeUtil.GameTimeSeconds());
			CCGetCycleTimeRewardStatusRequest.Builder builder = CCGetCycleTimeRewardStatusRequest.CreateBuilder();
			builder.SetId(playerId);
			CCGetCycleTimeRewardStatusRequest request = builder.Build();
			// Same status/reward split as the win reward: this query passes -1 and registers
			// nothing.
			m_NetMgr.Request(Msg.MSG_GET_CYCLE_TIME_REWARD_STATUS_REQUEST, request.ToByteArray(), -1);		
		}
		
		/// <summary> 发送获取周期奖励请求 </summary>
		public void SendGetCycleTimeRewardRequest() {
			Debug.Log("Send GetCycleTimeReward Request " + TimeUtil.GameTimeSeconds());
			CCGetCycleTimeRewardRequest.Builder builder = CCGetCycleTimeRewardRequest.CreateBuilder();
			builder.SetId(playerId);
			CCGetCycleTimeRewardRequest request = builder.Build();
			// Registers 26. Its timeout is reported to the waiting UI, not resent.
			m_NetMgr.Request(Msg.MSG_GET_CYCLE_TIME_REWARD_REQUEST, request.ToByteArray(), 0);
			if (null != UIWaitResponse.Instance)
			    UIWaitResponse.Instance.RequestMsg(26);
		}
		
		/// <summary> 发送获取排行榜前N请求 </summary>
		public void SendGetLeaderboardRequest() {
			Debug.Log("Send GetLeaderboard Request " + TimeUtil.GameTimeSeconds());
			CCGetLeaderboardRequest.Builder builder = CCGetLeaderboardRequest.CreateBuilder();
			builder.SetId(playerId);
			CCGetLeaderboardRequest request = builder.Build();
			m_NetMgr.Request(Msg.MSG_GET_LEADERBOARD_REQUEST, request.ToByteArray(), -1);
		}

		/// <summary> 发送获取世界排行榜奖励请求 </summary>
		public void SendGetWorldLeaderboardRewardRequest() {
			Debug.Log("Send GetWorldLeaderboardReward Request " + TimeUtil.GameTimeSeconds());
			CCGetWorldLeaderboardRewardRequest.Builder builder = CCGetWorldLeaderboardRewardRequest.CreateBuilder();
			builder.SetId(playerId);
			CCGetWorldLeaderboardRewardRequest request = builder.Build();
			// Passes 5 as the third argument. It has no OnTimeOut case and no waiting-UI
			// registration.
			m_NetMgr.Request(Msg.MSG_GET_WORLD_LEADERBOARD_REWARD_REQUEST, request.ToByteArray(), 5);
		}
			/// <summary> 发送显示世界排行榜结果请求 </summary>
		public void SendShowWorldLeaderboardResultRequest() {
			Debug.Log("Send ShowWorldLeaderboardResult Request " + TimeUtil.GameTimeSeconds());
			CCShowWorldLeaderboardResultRequest.Builder builder = CCShowWorldLeaderboardResultRequest.CreateBuilder();
			builder.SetId(playerId);
			CCShowWorldLeaderboardResultRequest request = builder.Build();
			m_NetMgr.Request(Msg.MSG_SHOW_WORLD_LEADERBOARD_RESULT_REQUEST, request.ToByteArray(), -1);
		}
		
		/// <summary> 发送获取每日登陆奖励请求 </summary>
		public void SendGetDailyLoginRewardRequest() {
			Debug.Log("Send GetDailyLoginReward Request " + TimeUtil.GameTimeSeconds());
			CCGetDailyLoginRewardRequest.Builder builder = CCGetDailyLoginRewardRequest.CreateBuilder();
			builder.SetId(playerId);
			CCGetDailyLoginRewardRequest request = builder.Build();
			// Registers 30. The daily-login timeout case reports to the waiting UI.
			m_NetMgr.Request(Msg.MSG_GET_DAILY_LOGIN_REWARD_REQUEST, request.ToByteArray(), 0);
			if (null != UIWaitResponse.Instance)
			    UIWaitResponse.Instance.RequestMsg(30);
		}
	
	 
		
		/// <summary> 发送获取成就状态请求 </summary>
		public void SendGetAchStatusRequest() {
			Debug.Log("Send GetAchStatus Request " + TimeUtil.GameTimeSeconds());
			CCGetAchStatusRequest.Builder builder = CCGetAchStatusRequest.CreateBuilder();
			builder.SetId(playerId);
			CCGetAchStatusRequest request = builder.Build();
			m_NetMgr.Request(Msg.MSG_GET_ACH_STATUS_REQUEST, request.ToByteArray(), -1);	
		}
		
		/// <summary> 发送获取成就奖励请求 </summary>
		public void SendGetAchRewardRequest(int achId) {
			Debug.Log("Send GetAchReward Request achId " + achId   + " " + TimeUtil.GameTimeSeconds());
			CCGetAchRewardRequest.Builder builder = CCGetAchRewardRequest.CreateBuilder();
			builder.SetId(playerId);
			// achId is the only per-call field. A timeout is reported to the waiting UI with this
			// message's code.
			builder.SetAchId(achId);
			CCGetAchRewardRequest request = builder.Build();
			m_NetMgr.Request(Msg.MSG_GET_ACH_REWARD_REQUEST, request.ToByteArray(), 0);
	    	if (null != UIWaitResponse.Instance)
	    	    UIWaitResponse.Instance.RequestMsg(32);
		}	
			
		/// <summary> 发送获取开发赛信息请求 </summary>
		public void SendMulMatchInfoRequest() {
			CCMulMatchInfoRequest.Builder builder = CCMulMatchInfoRequest.CreateBuilder();
			builder.SetId(playerId);
			CCMulMatchInfoRequest request = builder.Build();
			// Only the player id is sent, with -1 and no OnTimeOut case.
			m_NetMgr.Request(Msg.MSG_MUL_MATCH_INFO_REQUEST, request.ToByteArray(), -1);							  
		}		


		/// <summary> 发送获取推广请求 </summary>
		public void SendPromotionRequest() {
			Debug.Log("SendPromotionRequest");
			CCGetPromotionRequest.Builder builder = CCGetPromotionRequest.CreateBuilder();
			builder.SetId(playerId);
			CCGetPromotionRequest request = builder.Build();
			m_NetMgr.Request(Msg.MSG_GET_PROMOTION_REQUEST, request.ToByteArray(), -1);
		}
		
		/// <summary> 发送获取视频奖励请求 </summary>
		public void SendVideoRewardRequest(int rewardId, string videoCode) {
			Debug.Log("VideoReward Request rewardId " + rewardId + " videoCode = " + videoCode);
		    CCGetVideoRewardRequest.Builder builder = CCGetVideoRewardRequest.CreateBuilder();
			builder.SetId(playerId);
			builder.SetRewardId(rewardId);
			builder.SetVideoCode(videoCode);
			CCGetVideoRewardRequest request = builder.Build();
			// Passes 0 but registers nothing with UIWaitResponse. A timeout triggers
			// VideoMgr.CheckHasVideoNeedCertify instead.
			m_NetMgr.Request(Msg.MSG_GET_VIDEO_REWARD_REQUEST, request.ToByteArray(), 0);
		}
		
		/// <summary> 发送获取激励视频奖励请求 </summary>
		public void SendIncentiveRewardRequest(int incentiveId, string videoCode, int itemType = -1, int itemId = -1, int itemNum = -1) {
			Debug.Log("incentiveId = " + incentiveId + "videoCode " + videoCode + " itemType = " + itemType + " itemId = " + itemId + " itemNum = " + itemNum);
			CCGetVideoIncentiveRewardRequest request;
			// A negative itemType selects the form without an item. Calling with only incentiveId
			// and videoCode leaves itemType at its default -1, so Item is omitted. With itemType 0
			// or above the item is attached using itemId and itemNum as given, even when those are
			// still at their -1 defaults.
			if (itemType < 0) {
				request = CCGetVideoIncentiveRewardRequest.CreateBuilder().SetId(playerId)
				                                                          .SetIncentiveId(incentiveId)
				                                                          .SetVideoCode(videoCode).Build();
			}
			else {
				CCItem curItem = CCItem.CreateBuilder().SetType(itemType).SetId(itemId).SetNum(itemNum).Build();
				request = CCGetVideoIncentiveRewardRequest.CreateBuilder().SetId(playerId)
				                                                          .SetIncentiveId(incentiveId).SetItem(curItem)
				                                                          .SetVideoCode(videoCode).Build();
			}
			m_NetMgr.Request(Msg.MSG_GET_VIDEO_INCENTIVE_REWARD_REQUEST, request.ToByteArray(), 0);
		}
		
		/// <summary> 获取邮件连接请求 </summary>
		public void SendGetMailsRequest() {
			CCGetMailsRequest request = CCGetMailsRequest.CreateBuilder().SetId(playerId).Build();
			// Only the player id is sent. There is no OnTimeOut case, so an expiry is not retried.
			m_NetMgr.Request(Msg.MSG_GET_MAILS_REQUEST, request.ToByteArray(), 0);
		}

		/// <summary> 发送处理邮件请求 </summary>
		public void SendHandleMailsRequest(int handleType, int mailType, List<long> mailIds) {
			Debug.Log("Send HandleMailsRequest handleType " + handleType + " mailType" + mailType);
			var builder = CCHandleMailsRequest.CreateBuilder();
			builder.SetId(playerId).SetHandleType(handleType).SetMailType(mailType);
			// Every id is appended in list order, duplicates included. An empty list sends a
			// request with no mail ids. A null list throws NullReferenceException at
			// mailIds.Count.
			for (int i = 0; i < mailIds.Count; i++) {
				 builder.AddMailIds(mailIds[i]);
			}
			CCHandleMailsRequest request = builder.Build();
			m_NetMgr.Request(Msg.MSG_HANDLE_MAILS_REQUEST, request.ToByteArray(), 3);
		}
		
		/// <summary> 发送关联账号请求 </summary>
		public void SendLinkThirdAccountRequest(State.EuThirdAccountType thirdType, State.EuSocialType socialType, string thirdAccountId, string token) {
			Debug.Log("LinkThirdAccountRequest thirdType = " + thirdType + " socialType = " + socialType + " thirdAccountId = " + thirdAccountId);
			// The third-party account is packed as external id, enum type, enum sub-type and
			// token. Link and restore build this item identically and differ only in the outer
			// message and Msg code.
			CCThirdAccountItem item = CCThirdAccountItem.CreateBuilder().SetId(thirdAccountId).SetType((int)thirdType)
				                                                        .SetSubType((int)socialType).SetToken(token).Build();
			CCLinkThirdAccountRequest request = CCLinkThirdAccountRequest.CreateBuilder().SetId(playerId).SetItem(item).Build();
			m_NetMgr.Request(Msg.MSG_LINK_THIRD_ACCOUNT_REQUEST, request.ToByteArray(), 0);
		}
		
		/// <summary> 发送同步账号数据请求 </summary>
		public void SendRestoreAccountRequest(State.EuThirdAccountType thirdType, State.EuSocialType socialType, string thirdAccountId, string token) {
			Debug.Log(" RestoreAccountRequest thirdType = " + thirdType + " socialType = " + socialType + " thirdAccountId = " + thirdAccountId);
			CCThirdAccountItem item = CCThirdAccountItem.CreateBuilder().SetId(thirdAccountId).SetType((int)thirdType)
				                                                        .SetSubType((int)socialType).SetToken(token).Build();
			// Same item as the link request, wrapped in a restore message under
			// MSG_RESTORE_ACCOUNT_REQUEST.
			CCRestoreAccountRequest request = CCRestoreAccountRequest.CreateBuilder().SetId(playerId).SetItem(item).Build();
			m_NetMgr.Request(Msg.MSG_RESTORE_ACCOUNT_REQUEST, request.ToByteArray(), 0);
		}
		
		/// <summary> 发送获得第三方账号token请求 </summary>
		public void SendGetThirdTokenRequest(State.EuThirdAccountType thirdType, State.EuSocialType socialType, string thirdAccountId, bool is_link) {
			Debug.Log("thirdType = " + thirdType + " socialType = " + socialType + " thirdAccountId = " + thirdAccountId +
				      " is_link = " + is_link);
			// Same item shape as link and restore, except the token field is set to string.Empty.
			// is_link travels on the outer request, not in the item.
			CCThirdAccountItem item = CCThirdAccountItem.CreateBuilder().SetId(thirdAccountId).SetType((int)thirdType)
				                                                        .SetSubType((int)socialType).SetToken(string.Empty).Build();
			CCGetThirdTokenRequest request = CCGetThirdTokenRequest.CreateBuilder().SetId(playerId).
				                                            SetIsLink(is_link).SetItem(item).Build();
			m_NetMgr.Request(Msg.MSG_GET_THIRD_TOKEN_REQUEST, request.ToByteArray(), 0);
		}
		
		
		/// <summary> 发送刷新账号信息请求 </summary>
		public void SendSyncUserAccountRequest() {
			CCSyncUserAccountRequest request = CCSyncUserAccountRequest.CreateBuilder().SetId(playerId).Build();
			// Carries only the player id and passes -1.
			m_NetMgr.Request(Msg.MSG_SYNC_USER_ACCOUNT_REQUEST, request.ToByteArray(), -1);
		}
	
		/// <summary> 发送关联账号奖励请求 </summary>
		public void SendLinkThirdAccountRewardRequest() {
			Debug.Log("Send Link ThirdAccount RewardRequest");
			CCGainLinkThirdAccountRewardRequest request =  CCGainLinkThirdAccountRewardRequest.CreateBuilder().SetId(playerId).Build();
			// Registers 44 with the waiting UI. OnTimeOut has no case for this message.
			m_NetMgr.Request(Msg.MSG_LINK_THIRD_ACCOUNT_REWARD_REQUEST, request.ToByteArray(), 0);
			if (null != UIWaitResponse.Instance)
			    UIWaitResponse.Instance.RequestMsg(44);
		}
			
		/// <summary> 发送修改用户信息请求 </summary>
		public void SendUpdateBaseInfoRequest (string name, int avatarId, int opFlag) {
			Debug.Log("Send UpdateBaseInfo Request name = " + name + " avatarId = " + avatarId + " opFlag = " + opFlag);
			// name, avatarId and opFlag are sent as given; how opFlag is read is left to the
			// receiver.
			CCUpdateBaseInfoRequest request = CCUpdateBaseInfoRequest.CreateBuilder().SetId(playerId).SetName(name).
				                                                       SetAvatarId(avatarId).SetOpFlag(opFlag).Build(); 
			m_NetMgr.Request(Msg.MSG_UPDATE_BASE_INFO_REQUEST, request.ToByteArray(), -1);
		}
		
		/// <summary> 发送刷新推广请求 </summary>
		public void SendUpdatePromotionItemRequest(int type, int id, int clientShowCnt) {
			Debug.Log("SendUpdatePromotionItemRequest type = " + type  + " id " + id + " clientShowCnt = " + clientShowCnt);
			// Start and end time are always sent as 0. Only type, id and clientShowCnt come from
			// the caller.
			CCPromotionItem item = CCPromotionItem.CreateBuilder().SetType(type).SetId(id).SetStartTime(0)
				                                                  .SetEndTime(0).SetClientShowCnt(clientShowCnt).Build();
			CCUpdatePromotionItemRequest request = CCUpdatePromotionItemRequest.CreateBuilder().SetId(playerId).SetItem(item).Build();
			m_NetMgr.Request(Msg.MSG_UPDATE_PROMOTION_ITEM_REQUEST, request.ToByteArray(), -1);
		}

		
		/// <summary> 发送登录请求 </summary>
		public void Login() {
			// Id and token are read directly instead of through playerId, so both can be checked
			// before anything is built.
			PlayerData playerData = GameData.Instance().PlayerData;
			string id = playerData.Account.m_Id;
			string token = playerData.Account.m_Token;
			// 如果第一次为正式登录，那么id为空，登录请求不发送
			if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(token)) {
				// A missing id or token marks both NetSM.cAccountState and NetSM.loginState as
				// FAILED and sends nothing.
				NetSM.cAccountState.state = MStateMachine._State.FAILED;
				NetSM.loginState.state = MStateMachine._State.FAILED;
				return;
			}
			long startTime = TimeUtil.CurrentTimeMills();
			// TimeUtil.startTime is stamped just before the request is built, so it records when
			// this login attempt began.
			TimeUtil.startTime = startTime;
			Debug.Log("startlogin: id=" + id);
			CCLoginExtraData extraData = GetExtraData();
			// The client version field is the literal "1.1.1", whereas SendCheckRsRequest sends
			// Platform.GetClientVersion.
			CCLoginRequest request = CCLoginRequest.CreateBuilder()
				.SetId(id)
				.SetToken(token)
				.SetClientVersion("1.1.1")
				.SetExtraData(extraData)
				.Build();
			m_NetMgr.Request(Msg.MSG_LOGIN_REQUEST, request.ToByteArray(), -1);
		}

		/// <summary>
		/// Collects device details from Platform and Unity's SystemInfo. phoneName joins model and
		/// manufacturer with an underscore, so model "A" and manufacturer "B" give "A_B".
		/// </summary>
		private CCLoginExtraData GetExtraData() {
			string country = Platform.GetCountry();
			string cpu = SystemInfo.processorType;
			int osType = Platform.GetOsType();
			int iSdk = Platform.GetVersionSdk();
			string phoneName = Platform.GetPhoneModel() + "_" + Platform.GetManufacturer();
			CCLoginExtraData extraData = CCLoginExtraData.CreateBuilder()
				.SetVersionSdkInt(iSdk)
				.SetOsType(osType)
				.SetCountry(country)
				.SetCpu(cpu)
				.SetPhoneName(phoneName)
				.Build();
			Debug.Log("processorType = " + cpu + " country " + country + " phonename " + phoneName);
			return extraData;
		}		

		/// <summary> 发送创建账号请求 </summary>
	    public void CreateAccount() {
			Debug.Log(" Create Account ");
			// Built with no fields set. Unlike the other account senders, it carries no player id.
			CCCreateAccountRequest request = CCCreateAccountRequest.CreateBuilder().Build();
			m_NetMgr.Request(Msg.MSG_CREATE_ACCOUNT_REQUEST, request.ToByteArray(), -1);
		}
		
		/// <summary> 发送获取相关配置请求 </summary>
		public void GetRequireDataRequest() {
			Debug.Log("Send RequireData Request");
			CCRequireDataRequest.Builder builder = CCRequireDataRequest.CreateBuilder();
			builder.SetId(playerId);
			CCRequireDataRequest request = builder.Build();
			// On timeout this request is always resent, through the first case of OnTimeOut.
			m_NetMgr.Request(Msg.MSG_REQUIRE_DATA_REQUEST, request.ToByteArray(), -1);
		}

		/// <summary> 发送匹配请求 </summary>
		public void SendMatchRequest(int roomType, int roomId) {
			Debug.Log("Send Match Request roomType = " + roomType + " roomId = " + roomId);
			// Only room type and arena id are sent. The roomId argument fills the ArenaId field,
			// and no player id is attached.
			CCMatchRequest request = CCMatchRequest.CreateBuilder().SetRoomType(roomType).SetArenaId(roomId).Build();
			m_NetMgr.Request(Msg.MSG_MATCH_REQUEST, request.ToByteArray(), 8);
		}

		/// <summary> 发送匹配存活请求 </summary>
		public void SendMatchActive() {
			int roomType = GameData.Instance().GameStateManager.RoomType;
			int arenaId = GameData.Instance().GameStateManager.ArenaId;
			// Same guard as SendMatchCancel: a roomType of -1 or 2, or an arenaId of -1, stops the
			// send. For example, roomType 2 with arenaId 5 only logs and returns.
			if (roomType == -1 || roomType == 2 || arenaId == -1) {
				Debug.Log("invalid roomType or arenaId");
				return;
			}
			CCMatchActive request = CCMatchActive.CreateBuilder().SetId(playerId).SetRoomType(roomType).SetArenaId(arenaId).Build();
			m_NetMgr.Request(Msg.MSG_MATCH_ACTIVE, request.ToByteArray(), -1);
		}
				
		/// <summary> 发送匹配确认请求 </summary>
		public void SendMatchConfirm(int roomType, int arenaId) {
			Debug.Log("Send Match Confirm");
			// No validity guard here, unlike SendMatchActive and SendMatchCancel, so the values go
			// out as given.
			CCMatchConfirm request = CCMatchConfirm.CreateBuilder().SetId(playerId).SetRoomType(roomType).SetArenaId(arenaId).Build();
			m_NetMgr.Request(Msg.MSG_MATCH_CONFIRM, request.ToByteArray(), 1);
		}

		/// <summary> 发送匹配取消请求 </summary>
		public void SendMatchCancel(int roomType, int arenaId) {
			// Same guard as SendMatchActive, but the early return here writes no log.
			if (roomType == -1 || roomType == 2 || arenaId == -1) return;
			Debug.Log("Send Match Cancel");
			CCMatchCancelRequest request = CCMatchCancelRequest.CreateBuilder().SetId(playerId).SetRoomType(roomType).
				                                               SetArenaId(arenaId).Build();
			m_NetMgr.Request(Msg.MSG_MATCH_CANCEL_REQUEST, request.ToByteArray(), 3);							  			             			               
		}

		/// <summary> 发送再来一局请求 </summary>
		public void SendRematchRequest(int state) {
			Debug.Log("Send Rematch Request");
			// state passes through unchanged. The third argument is 10 and OnTimeOut has no case
			// for rematch.
			CCRematchRequest request = CCRematchRequest.CreateBuilder().SetId(playerId).SetState(state).Build();
			m_NetMgr.Request(Msg.MSG_REMATCH_REQUEST, request.ToByteArray(), 10);
		}
		
		/// <summary> 发送数据请求 </summary>
		public void SendRecoverRequest() {
			Debug.Log("Send RecoverRequest "+ TimeUtil.CurrentTimeMills_Server());
			var request = CCRecoverRequest.CreateBuilder().SetId(playerId).Build();
			// A timeout is handed to RecoverMgr with LocalTimeOut rather than resent.
			m_NetMgr.Request(Msg.MSG_RECOVER_REQUEST,request.ToByteArray(), 1);						
		}

	
		/// <summary> 发送射击结果请求 </summary>
		public void SendShootInfoRequest(Vector3 camPos, int roundNum, Vector3 aim_dir, int duration, int shootNum) {
			// Camera position and aim direction are both scaled by RoundExpand1000, so each
			// component is sent as an integer. The direction sent by SendPlayerDir is not scaled.
			CCVector3 pos = CCVector3.CreateBuilder().SetX(RoundExpand1000(camPos.x))
				                                     .SetY(RoundExpand1000(camPos.y))
				                                     .SetZ(RoundExpand1000(camPos.z)).Build();
			CCVector3 dir = CCVector3.CreateBuilder().SetX(RoundExpand1000(aim_dir.x))
				                                     .SetY(RoundExpand1000(aim_dir.y))
				                                     .SetZ(RoundExpand1000(aim_dir.z)).Build();
			CCShootResultRequest request = CCShootResultRequest.CreateBuilder().SetCamPos(pos)
				                                   .SetRoundNum(roundNum).SetShootNum(shootNum).SetAimDir(dir).SetDurationTime(duration).Build();
			// On timeout this message is resent only during the two camera states checked in
			// OnTimeOut.
			m_NetMgr.Request(Msg.MSG_SHOOT_INFO_REQUEST, request.ToByteArray(), 2);
		}

		/// <summary>
		/// Multiplies by 1000000 before rounding through NetHelper.Round; for example 1.25f becomes
		/// 1250000. Magnitudes above about 2147.48 scale past the int range.
		/// </summary>
		private int RoundExpand1000(float x) {
			return NetHelper.Round(x * 1000000);
		}

		/// <summary> 发送玩家拖动方向 </summary>
		public void SendPlayerDir(Vector3 dir, int shootNum) {
			// Components are copied as raw floats with no scaling. This is the only sender that
			// calls Request with two arguments.
			CCVector3 cdir = CCVector3.CreateBuilder().SetX(dir.x).SetY(dir.y).SetZ(dir.z).Build();
			CCPlayerDirRequest request = CCPlayerDirRequest.CreateBuilder().SetDir(cdir).SetShootNum(shootNum).Build();
			m_NetMgr.Request(Msg.MSG_PLAYER_DIR, request.ToByteArray());
		}
		
		
	    /// <summary> 发送玩家聊天请求 </summary>
		public void SendPlayerChatRequest(long sendTime, int msgType, int msgId) {
			// sendTime comes from the caller rather than from TimeUtil. The player id sits inside
			// the chat info, not on the outer request.
			CCChatInfo chatInfo = CCChatInfo.CreateBuilder().SetId(playerId).SetTime(sendTime).
				                             SetMsgType(msgType).SetMsgId(msgId).Build();
			CCChatRequest request = CCChatRequest.CreateBuilder().SetChatInfo(chatInfo).Build();
			m_NetMgr.Request(Msg.MSG_PLAYER_CHAT_REQUEST, request.ToByteArray(), 2);
		}

		/// <summary> 发送换手请求 </summary>
		public void SendChangeTurnRequest(State.ChangeTurnReason reason, int roundNum) {
			// The ChangeTurnReason value is sent as its int together with the round number. The
			// call passes -1.
			CCChangeTurnRequest request = CCChangeTurnRequest.CreateBuilder().SetId(playerId).SetReason((int)reason).SetRoundNum(roundNum).Build();
			m_NetMgr.Request(Msg.MSG_CHANGE_TURN_REQUEST, request.ToByteArray(), -1);
		}

		/// <summary> 发送准备播放动画请求 </summary>
		public void SendReadyToPlay() {
			CCReadyToPlayRequest request = CCReadyToPlayRequest.CreateBuilder().SetId(playerId).Build();
			// A timeout on this message is resent only while g_euGameState is 0.
			m_NetMgr.Request(Msg.MSG_READY_TO_PLAY, request.ToByteArray(), 1);
		}
		
		/// <summary> 发送房间状态请求 </summary>
		public void SendRoomStatusRequest() {
			CCRoomStatusRequest request = CCRoomStatusRequest.CreateBuilder().SetId(playerId).Build();
			// Room-status timeouts are always resent.
			m_NetMgr.Request(Msg.MSG_ROOM_STATUS_REQUEST, request.ToByteArray(), 1);	
		}
		
		/// <summary> 发送等待结果请求 </summary>
		public void SendGameResultRequest() {
			CCGameResultRequest request = CCGameResultRequest.CreateBuilder().SetId(playerId).Build();
			// Game-result timeouts are resent only while GameMgr.Instance exists.
			m_NetMgr.Request(Msg.MSG_GAME_RESULT_REQUEST, request.ToByteArray(), 1);	
		}
		
		/// <summary> 发送请求结果展示请求 </summary>
		public void SendGameResultViewRequest() {
			CCGameResultShowRequest request = CCGameResultShowRequest.CreateBuilder().SetId(playerId).Build();
			// Passes -1 and has no OnTimeOut case, unlike the game-result request above.
			m_NetMgr.Request(Msg.MSG_GAME_RESULT_SHOW_REQUEST, request.ToByteArray(), -1);
		}
		
		/// <summary> 发送离开房间请求 </summary>
		public void SendLeaveRoomRequest() {
			Debug.Log("SendLeaveRoomRequest " + Time.realtimeSinceStartup);
			CCLeaveRoomRequest request = CCLeaveRoomRequest.CreateBuilder().SetId(playerId).Build();
			// Leave-room timeouts are always resent, even outside a game.
			m_NetMgr.Request(Msg.MSG_LEAVE_ROOM_REQUEST, request.ToByteArray(), 1);
		}
		
		/// <summary> 发送场景数据请求 </summary>
		public void SendSceneDataRequest(Vector3 target_init_pos, Vector3 player_init_euler, int maxVerticalDis, List<CCTargetSubObject> listData, List<TargetProperties.TargetInfo> listTargetInfo) {
			// The initial target position and player euler angles are sent as raw floats, unlike
			// the scaled shoot-info vectors.
			CCVector3 target_init_ccpos = CCVector3.CreateBuilder().SetX(target_init_pos.x)
				                             .SetY(target_init_pos.y).SetZ(target_init_pos.z).Build();
			CCVector3 player_init_cceuler = CCVector3.CreateBuilder().SetX(player_init_euler.x)
				                             .SetY(player_init_euler.y).SetZ(player_init_euler.z).Build();
			CCPVPSceneDataRequest.Builder builder = CCPVPSceneDataRequest.CreateBuilder();
			builder.SetTargetInitPos(target_init_ccpos).SetPlayerInitEuler(player_init_cceuler).SetSceneMaxVerticalDis(maxVerticalDis);
			// listData elements are appended as they are, while each TargetInfo is first converted
			// by ConstructPropertity. An empty list leaves its repeated field empty, and a null
			// list throws at Count.
			for (int i = 0; i < listData.Count; i++) {
				builder.AddTargetConstructObjects(listData[i]);
			}
			for (int i = 0; i < listTargetInfo.Count; i++) {
				builder.AddTargetProperties(ConstructPropertity(listTargetInfo[i]));
			}
			CCPVPSceneDataRequest request = builder.Build();
			// A timeout on scene verification is resent only while GameMgr.Instance exists.
			m_NetMgr.Request(Msg.MSG_SCENE_VERIFICATION_DATA_REQUEST, request.ToByteArray(), 1);
		}
		
		/// <summary>
		/// Each AddRange call appends every element of info.radius, info.ringIndex and
		/// info.ringNumber to the matching repeated field. The center is copied as raw floats.
		/// </summary>
		private CCTargetProperties ConstructPropertity(TargetProperties.TargetInfo info) {
			CCTargetProperties.Builder builder = CCTargetProperties.CreateBuilder();
			builder.AddRangeRadius(info.radius);
			builder.AddRangeRingIndex(info.ringIndex);
			builder.AddRangeRingNumber(info.ringNumber);
			CCVector3 target_init_ccpos = CCVector3.CreateBuilder().SetX(info.center.x)
				.SetY(info.center.y).SetZ(info.center.z).Build();
			builder.SetCenter(target_init_ccpos);
			return builder.Build();
		}
		
		/// <summary> 发送关卡数据 </summary>
		public void SendUpdateSingleLevelRequest(List<Sniper.FileType.UserItem.SingleLevelItem> listItem) {
			CCUpdateSingleLevelItemRequest.Builder builder = CCUpdateSingleLevelItemRequest.CreateBuilder();
			builder.SetId(playerId);
			// Each SingleLevelItem becomes one CCLevelItemData with its level id and star count,
			// in list order. An empty list sends only the player id.
			for (int i = 0; i < listItem.Count; i++) {
				var item = listItem[i];
				builder.AddItemDatas(CCLevelItemData.CreateBuilder().SetLevelId(item.m_LevelId).SetStarCnt(item.m_StarCnt).Build());
			}
			CCUpdateSingleLevelItemRequest  request = builder.Build();
			// Timeouts on this request are always resent.
			m_NetMgr.Request(Msg.MSG_UPDATE_SINGLE_LEVEL_ITEM_REQUEST, request.ToByteArray(), 1);
		}

		/// <summary> 发送刷新玩家状态请求 </summary>
		public void SendPlayerStateRequest() {
			CCPlayerStateRequest request = CCPlayerStateRequest.CreateBuilder().SetId(playerId).Build();
			m_NetMgr.Request(Msg.MSG_PLAYER_STATE_REQUEST, request.ToByteArray(), -1);
		}
		
		/// <summary> 发送设置状态请求 </summary>
		public void SendUpdateSettingStatus() {
			SettingData setingData = GameData.Instance().SettingData;
			Debug.Log("Send UpdateSetting Status");
			// complete_tutorial_equip_upgrade feeds both TutorialUpgrade and TutorialEquip, so
			// those two flags always go out equal.
			CCSettingStatus setting_sta = CCSettingStatus.CreateBuilder().SetAlterAvatarBehaviour(setingData.alterAvatarBehaviour)
				                                                          .SetAlterName(setingData.complete_tutorial_alter_name)
				                                                          .SetTutorialOpenBox(setingData.complete_tutorial_open_box)
				                                                          .SetTutorialUpgrade(setingData.complete_tutorial_equip_upgrade)
				                                                          .SetTutorialEquip(setingData.complete_tutorial_equip_upgrade)
				                                                          .SetTutorialBuySpecialoffer(setingData.complete_tutorial_buy_specialoffer)
				                                                          .SetTutorialMatch(setingData.complete_tutorial_match)
				                                                          .SetTutorialShoot(setingData.complete_tutorial_shoot)
				                                                          .Build();
			CCUpdateSettingRequest request = CCUpdateSettingRequest.CreateBuilder().SetId(playerId).SetSettingStatus(setting_sta).Build();
			m_NetMgr.Request(Msg.MSG_UPDATE_SETTING_REQUEST, request.ToByteArray(), 3);
		}
		
		/// <summary> 发送获取随机的玩家请求 </summary>
		public void SendGetRandomSocialIdsRequest() {
			Debug.Log("Send GetRandom SocialIds Request");
			CCGetRandomSocialIdsRequest request = CCGetRandomSocialIdsRequest.CreateBuilder().SetId(playerId).Build();
			// Carries only the player id and passes 3.
			m_NetMgr.Request(Msg.MSG_GET_RANDOM_SOCIAL_IDS_REQUEST, request.ToByteArray(), 3);
		}
		
		/// <summary> 发送设置签到积分请求 </summary>
		public void SendSetAttendScore(int attendScore) {
			CCSetAttendScore request = CCSetAttendScore.CreateBuilder().SetId(playerId).SetAttendScore(attendScore).Build();
			// attendScore is sent as given, with 5 as the third argument.
			m_NetMgr.Request(Msg.MSG_SET_ATTEND_SCORE, request.ToByteArray(), 5);
		}

		/// <summary>
		/// Public, so code outside OnTimeOut can force a resend. A null msg is ignored.
		/// </summary>
		public void HandleTimeOut_ReSend(WaittingResponseMessage msg) {
			if (null != msg) {
				msg.ReSend();
			}
		}
		
		/// <summary>
		/// Does nothing unless both msg and UIWaitResponse.Instance exist. Otherwise the waiting UI
		/// receives the timed-out message's code.
		/// </summary>
		public void HandleTimeOut_CallWait(WaittingResponseMessage msg) {
			if (null != msg && null != UIWaitResponse.Instance) {
				UIWaitResponse.Instance.RequestTimeOut(msg.message.msgCode);
			}
		}
		
}
