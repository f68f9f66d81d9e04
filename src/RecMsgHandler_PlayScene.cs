/*
 * Decodes in-battle server messages and routes each one either to the play scene state held by
 * GameData or to shared network error handling. HandleMessage first closes the battle wait dialog
 * for a few codes, then switches on the message code to a handler that parses the protobuf body
 * with ParseFrom. Most handlers act only when the result is State_Succeed and otherwise pass the
 * result to DealNetworkCommonError, which forwards to the NetMgr owned by SniperNetWork. Scene
 * updates go through GameData.Instance().playSceneData, which may be null, so several handlers
 * check it before use.
 */
using System.Net.Sockets;
using System.Xml.Serialization;
using RenvoRa;
using Sniper;
using Sniper.ProtoBuf;
using static State;

/// <summary>
/// Accept returns true for every code, so all messages reach HandleMessage, and codes without a
/// case in its switch are ignored.
/// </summary>
public class RecMsgHandler_PlayScene : INetMessageCallback
{
	public RecMsgHandler_PlayScene(NetMgr netMgr)
	{
	}

	public bool Accept(int msgCode)
	{
		return true;
	}

	public void OnTimeOut(WaittingResponseMessage msg)
	{
	}
	
	private NetData netData;
	
	/// <summary>
	/// Reads NetData from GameData on first access and returns that cached reference on every later
	/// read.
	/// </summary>
	NetData Game_NetData
	{
		get
		{
			if(netData == null)
			{
				netData = GameData.Instance().NetData;
			}
			return netData;
		}
	}

	public void HandleMessage(NetMessage msg)
	{
		//关闭正在等待界面
		if(msg.msgCode == (int)Msg.MSG_APP_FOCUS_REQUEST ||
			msg.msgCode == (int)Msg.MSG_CHANGE_TURN_RESPONSE ||
			msg.msgCode == (int)Msg.MSG_GAME_RESULT_RESPONSE)
		{
			// MSG_APP_FOCUS_REQUEST has no case in the switch below, so dismissing the wait dialog
			// is its only effect.
			if(UIBattleSceneWaitResponse.Instance != null)
			{
				UIBattleSceneWaitResponse.Instance.ResponseMsg();
			}
		}

		switch ((Msg)msg.msgCode)
		{
			case Msg.MSG_SHOOT_INFO_RESPONSE:
				HandleShootInfoResponse(msg);
				break;

			case Msg.MSG_PLAYER_DIR:
				HandlePlayerDir(msg);
				break;

			case Msg.MSG_PLAYER_CHAT_REQUEST:
				HandlePlayerChatRequest(msg);
				break;
			case Msg.MSG_PLAYER_CHAT_RESPONSE:
				HandlePlayerChatResponse(msg);
				break;

			case Msg.MSG_START_PLAY_STATE:
				HandleStartToPlay(msg);
				break;

			case Msg.MSG_GAME_RESULT_RESPONSE:
				HandleGameResult(msg);
				break;

			case Msg.MSG_CHANGE_TURN_RESPONSE:
				HandleChangeTurnResponse(msg);
				break;

			case Msg.MSG_ROOM_STATUS_RESPONSE:
				HandleRoomStatus(msg);
				break;

			case Msg.MSG_SCENE_VERIFICATION_DATA_RESPONSE:
				HandleSceneVerificationDataResponse(msg);
				break;

			case Msg.MSG_LEAVE_ROOM_RESPONSE:
				HandleLeaveRoomResponse(msg);
				break;
		}
	}

	void HandleChangeTurnResponse(NetMessage msg)
	{
		CCChangeTurnResponse response = CCChangeTurnResponse.ParseFrom(msg.content);
		ResponseResult result = (ResponseResult)response.Result;
		if (result == ResponseResult.State_Succeed)
		{
			// A successful turn change is applied only when a play scene exists; otherwise the
			// fallback below runs.
			if(GameData.Instance().playSceneData != null)
			{
				GameData.Instance().playSceneData.OnGetChangeTurn(response);
			}
			else
			{
				//异常保护，跳回主界面
				if(GameMgr.Instance != null)
				{
					// When GameMgr.Instance is null this load is skipped and the message has no
					// effect.
					UILoadingLogic.LoadToMainScene();
				}
			}
		}
		else //处理通用错误码
		{
			DealNetworkCommonError(result);
		}
	}
	
	void HandlePlayerDir(NetMessage msg)
	{
		CCPlayerDirRequest request = CCPlayerDirRequest.ParseFrom(msg.content);
		// The player direction message carries no result code; it is applied only when a play
		// scene exists and is otherwise dropped.
		if(GameData.Instance().playSceneData != null)
		{
			GameData.Instance().playSceneData.OnGetPlayerDir(request);
		}
	}

	void HandleShootInfoResponse(NetMessage msg)
	{
		CCShootResultResponse response = CCShootResultResponse.ParseFrom(msg.content);
		ResponseResult result = (ResponseResult)response.Result;
		if (result == ResponseResult.State_Succeed)
		{
			// A successful shot result with no play scene is dropped without any error report.
			if(GameData.Instance().playSceneData != null)
			{
				GameData.Instance().playSceneData.OnGetShootResponse(response);
			}
		}
		else //处理通用错误码
		{
			DealNetworkCommonError(result);
		}
	}

	void HandleStartToPlay(NetMessage msg)
	{
		UnityEngine.Debug.Log("HandleStartToPlay " + UnityEngine.Time.realtimeSinceStartup);
		CCStartPlayResponse response = CCStartPlayResponse.ParseFrom(msg.content);
		ResponseResult result = (ResponseResult)response.Result;
		switch(result)
		{
			case ResponseResult.State_Succeed:
				{
					GameData.Instance().playSceneData.OnGetStartPlay(response.RoomStatus);
				}
				break;

			default: //处理通用错误码
			{
				DealNetworkCommonError(result);
				return;
			}
		}
	}

    void HandleRoomStatus(NetMessage msg)
    {
        CCRoomStatusResponse response = CCRoomStatusResponse.ParseFrom(msg.content);
        ResponseResult result = (ResponseResult)response.Result;
        if (result == ResponseResult.State_Succeed)
        {
            // Rematch branch: taken only when the end UI is displayed and the rematch was agreed.
            if(GameData.Instance().g_euGameState == EuCameraState.eu_display_end_ui && GameData.Instance().GameStateManager.CurRematchState == RematchState.RematchAgree)//再来一局
            {
                // Example: RunningPrepare or RunningPlaying sends a recover request to re-enter
                // the game; any other state sets RematchReject and calls UIMgr.UpdateUI.
                RoomState roomState = (RoomState)response.RoomStatus.RunningState;
                if(roomState == RoomState.RunningPrepare || roomState == RoomState.RunningPlaying)
                {
					UnityEngine.Debug.Log("rematch success and enter game");
                    SniperNetWork.Instance.NetMgr.SendRecoverRequest();
                }
                else
                {
					UnityEngine.Debug.Log("rematch failed...");
                    GameData.Instance().GameStateManager.CurRematchState = RematchState.RematchReject;
                    UIMgr.Instance.UpdateUI();
                }
            }
            else
            {
                // Outside the rematch case, the room status is passed to the play scene when one
                // is loaded.
                if(GameData.Instance().playSceneData != null)
                {
                    GameData.Instance().playSceneData.OnGetRoomState(response.RoomStatus);
                }
            }
        }
        else //处理通用错误码
        {
            DealNetworkCommonError(result);
        }
    }

    /// <summary>
    /// 收到回合制数据
    /// </summary>
    /// <param name="msg"></param>
    void HandleSceneVerificationDataResponse(NetMessage msg)
	{
		CCPVPSceneDataResponse response = CCPVPSceneDataResponse.ParseFrom(msg.content);
		ResponseResult result = (ResponseResult)response.Result;
		switch(result)
		{
			// Success needs no further action here.
			case ResponseResult.State_Succeed:
				break;
				
			default: //处理通用错误码
			{
				DealNetworkCommonError(result);
				// After the failure is reported, scene info is sent again through GameMgr when one
				// exists.
				if (GameMgr.Instance != null)
				{
					GameMgr.Instance.SendSceneInfoData();
				}
				return;
			}
		}
	}

	void HandleLeaveRoomResponse(NetMessage msg)
	{
		CCLeaveRoomResponse response = CCLeaveRoomResponse.ParseFrom(msg.content);
		ResponseResult result = (ResponseResult)response.Result;
		// Every result, success included, goes to the shared error handler; nothing else is
		// changed.
		DealNetworkCommonError(result);
	}
	
	void HandlePlayerChatRequest(NetMessage msg)
	{
		CCChatRequest request = CCChatRequest.ParseFrom(msg.content);
		UnityEngine.Debug.Log("recv HandelPlayerChatRequest");
		// Chat from another player is queued on the play scene's ChatQueue.
		GameData.Instance().playSceneData.ChatQueue.Enqueue(request.ChatInfo);
	}
	
	void HandlePlayerChatResponse(NetMessage msg)
	{
		CCChatResponse response = CCChatResponse.ParseFrom(msg.content);
		UnityEngine.Debug.Log("recv HandelPlayerChatResponse");
		ResponseResult result = (ResponseResult)response.Result;
		// The chat response only reports its result.
		DealNetworkCommonError(result);
	}
	
	void HandleGameResult(NetMessage msg)
	{
		CCGameResultResponse response = CCGameResultResponse.ParseFrom(msg.content);
		UnityEngine.Debug.Log("Handle GameResult " + (ResponseResult)response.Result + " EuGameEndReason = " + (EuGameEndReason)response.GameResultStatus.Reason);
		ResponseResult result = (ResponseResult)response.Result;
		if (result == ResponseResult.State_Succeed)
		{
			// User and arena data are updated and saved before the play scene is notified.
			Game_NetData.UpdateUserData(response.GameResultStatus.UserData);
            Game_NetData.UpdateArenaStatus(response.GameResultStatus.ArenaStatus);
            
			GameData.Instance().Save();
			if(GameData.Instance().playSceneData != null)
			{
				// GameResult is stored first so that it is already set when OnGetGameResult runs.
				GameData.Instance().playSceneData.GameResult = response.GameResultStatus;
				GameData.Instance().playSceneData.OnGetGameResult(response.GameResultStatus);
			}
			else
			{
				UnityEngine.Debug.Log("play scene data is null");
			}
		}
		else //处理通用错误码
		{
			DealNetworkCommonError(result);
		}
	}

	/// <summary>
	/// 处理通用错误
	/// </summary>
	/// <param name="euState"></param>
	public void DealNetworkCommonError(ResponseResult euState)
	{
		// Delegates to the NetMgr of the SniperNetWork singleton, so all handlers share its
		// handling of error codes.
		SniperNetWork.Instance.NetMgr.DealNetworkCommonError(euState);
	}
}
