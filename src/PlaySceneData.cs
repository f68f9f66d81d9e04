/*
 * Holds the live state of a PVP room and relays incoming room, turn, shot, aim, timeout and result
 * messages to the single listener registered for each. The network side calls the On methods. They
 * update the stored CCRoomStatus and room state where relevant, invoke the listener if one is set,
 * and for start, room-state, change-turn and result messages ask UIMgr to redraw. Setting
 * RoomStatus also writes the local player's base data into PlayerData and the opponent's equipped
 * weapon into GameStateMgr, so every room update refreshes both sides.
 */
using System.Collections.Generic;
using UnityEngine;
using Sniper.ProtoBuf;
using Sniper;
public class PlaySceneData
{
    public delegate void OnGetStartPlayDel();
    public delegate void OnGetRoomStateDel(CCRoomStatus status);
    public delegate void OnGetGameResultDel(CCGameResultStatus status);
    public delegate void OnGetTimeOutDel();
    public delegate void OnGetPlayerDirDel(Vector3 dir,int shootNum);
    public delegate void OnGetChangeTurnDel(CCChangeTurnResponse response);
    public delegate void OnGetShootResponseDel(CCShootResultResponse response);

    /// <summary>
    /// Register assigns rather than adds, so each slot holds only the last listener registered.
    /// Unregister leaves the slot null whichever delegate is passed.
    /// </summary>
    public OnGetStartPlayDel onGetStartPlayListener;
	public OnGetRoomStateDel onGetRoomStateListener;
    private OnGetGameResultDel onGetGameResultListener;
    private OnGetTimeOutDel onGetTimeOutListener;
    private OnGetPlayerDirDel onGetPlayerDirListener;
    private OnGetChangeTurnDel onGetChangeTurnListener;
    private OnGetShootResponseDel onGetShootResponseListener;


    //-------------------------------------------
    private PlayerData Game_PlayerData { get{ return GameData.Instance ().PlayerData; }  }
    private GameStateMgr Game_GameStateMgr {
        get{ return GameData.Instance().GameStateManager; }
    }
    private PlayerAssetData Game_PlayerAssetData {
        get {
            return GameData.Instance ().PlayerAssetData;
        }
    }

    /// <summary>
    /// Holds the RunningState of the last room status cast to State.RoomState. It is RunningNone
    /// until the first status arrives.
    /// </summary>
    State.RoomState curRoomState;
    private CCGameResultStatus gameResult;

    private CCRoomStatus roomStatus;
    private CCPVPStartData pvpStartData;
    private Queue<CCChatInfo> chatQueue;
	public State.RoomState CurRoomState
	{
		get
		{
			return curRoomState;
		}
		set
		{
			curRoomState = value;
		}
	}
	public CCGameResultStatus GameResult
	{
		get
		{
			return gameResult;
		}
		set
		{
			gameResult = value;
		}
	}
    public CCRoomStatus RoomStatus
    {
        get
        {
            return roomStatus;
        }
        // Needs a status with P1Data and P2Data. P1 is applied as the local player's base data,
        // and P2 is read only for the opponent's equipped weapon.
        set
        {
            roomStatus = value;
            curRoomState = (State.RoomState)roomStatus.RunningState;
            Game_PlayerData.UpdatePlayerInfoBaseData(roomStatus.P1Data.BaseData);

            //更新对方装备的武器信息
            Sniper.FileType.UserItem.UserBaseItem opItem = new Sniper.FileType.UserItem.UserBaseItem(roomStatus.P2Data.BaseData);
            Game_GameStateMgr.SetOpponentEquippedData(opItem.m_EquippedWeaponItem);
        }
    }
    public CCPVPStartData PVPStartData
    {
        get { 
            return pvpStartData; 
        }
        set { pvpStartData = value; }
    }
    public Queue<CCChatInfo> ChatQueue
    {
        get
        {
            return chatQueue;
        }
    }

    public PlaySceneData()
    {
        curRoomState = State.RoomState.RunningNone;
        // The queue is created once, and ChatQueue returns this same instance; nothing in this
        // class adds to or removes from it.
        chatQueue = new Queue<Sniper.ProtoBuf.CCChatInfo>();
    }

    public void InitPvpData(CCPVPStartData data)
    {
        PVPStartData = data;
    }
    public void RegisterOnGetStartPlayListener(OnGetStartPlayDel listener) {
        this.onGetStartPlayListener = listener;
    }
    public void UnRegisterOnGetStartPlayListener(OnGetStartPlayDel listener) {
        onGetStartPlayListener -= listener;
        onGetStartPlayListener = null;
    }
    /// <summary>
    /// OnGetRoomState already stores the status, notifies the room-state listener and redraws the
    /// UI. The start listener then runs, and the UI is redrawn a second time.
    /// </summary>
    public void OnGetStartPlay(CCRoomStatus status) {
        OnGetRoomState(status);
        CurRoomState = (State.RoomState)status.RunningState;
        if (onGetStartPlayListener != null) {
            onGetStartPlayListener();
        }
        if (UIMgr.Instance!=null)
        {
            UIMgr.Instance.UpdateUI();
        }
    }

	public void RegisterRoomStatusListener(OnGetRoomStateDel listener){
		onGetRoomStateListener = listener;
	}
	public void UnRegisterRoomStatusListener(OnGetRoomStateDel listener){
		onGetRoomStateListener -= listener;
		onGetRoomStateListener = null;
	}
	public void OnGetRoomState(CCRoomStatus status){
		RoomStatus = status;
		CurRoomState = (State.RoomState)status.RunningState;

		if (onGetRoomStateListener != null) {
			onGetRoomStateListener (status);
		}
        if (UIMgr.Instance != null)
        {
            UIMgr.Instance.UpdateUI();
        }
    }
    public void RegisterGameResultListener(OnGetGameResultDel listener) {
        onGetGameResultListener = listener;
    }
    public void UnRegisterGameResultListener(OnGetGameResultDel listener) {
        onGetGameResultListener -= listener;
        onGetGameResultListener = null;
    }
    /// <summary>
    /// The result is not stored in GameResult here; it is only passed to the listener before the
    /// redraw.
    /// </summary>
    public void OnGetGameResult(CCGameResultStatus status) {
        if (onGetGameResultListener != null) {
            onGetGameResultListener(status);
        }
        if (UIMgr.Instance != null)
        {
            UIMgr.Instance.UpdateUI();
        }
    }
    public void RegisterTimeOutListener(OnGetTimeOutDel listener) {
        onGetTimeOutListener = listener;
    }
    public void UnRegisterTimeOutListener(OnGetTimeOutDel listener) {
        onGetTimeOutListener -= listener;
        onGetTimeOutListener = null;
    }
    /// <summary>
    /// Unlike the result handler, a timeout triggers no UI redraw.
    /// </summary>
    public void OnGetTimeOut() {
        if (onGetTimeOutListener != null) {
            onGetTimeOutListener();
        }
    }
    public void RegisterPlayerDirListner(OnGetPlayerDirDel listner) {
        onGetPlayerDirListener = listner;
    }
    public void UnRegisterPlayerDirListner(OnGetPlayerDirDel listner) {
        onGetPlayerDirListener -= listner;
        onGetPlayerDirListener = null;
    }
    public void OnGetPlayerDir(CCPlayerDirRequest playerDir) {
        // Converts the message's X, Y and Z into a Unity Vector3 for the listener. With no
        // listener registered the message is dropped.
        Vector3 dir = new Vector3(playerDir.Dir.X, playerDir.Dir.Y, playerDir.Dir.Z);
        if (onGetPlayerDirListener != null) {
            onGetPlayerDirListener(dir, playerDir.ShootNum);
        }
    }
    public void RegisterOnGetChangeTurnListner(OnGetChangeTurnDel listner) {
        onGetChangeTurnListener = listner;
    }
    public void UnRegisterOnGetChangeTurnListner(OnGetChangeTurnDel listner) {
        onGetChangeTurnListener -= listner;
        onGetChangeTurnListener = null;
    }
    public void OnGetChangeTurn(CCChangeTurnResponse response) {
        // Runs the full room-state path first, so the room-state listener and a redraw happen
        // before the change-turn listener fires.
        OnGetRoomState(response.RoomStatus);
        curRoomState = (State.RoomState)roomStatus.RunningState;
        if (onGetChangeTurnListener != null) {
            onGetChangeTurnListener(response);
        }
        if (UIMgr.Instance != null)
        {
            UIMgr.Instance.UpdateUI();
        }
    }
    public void RegisterOnGetShootResponseListener(OnGetShootResponseDel listener) {
        onGetShootResponseListener = listener;
    }
    public void UnRegisterOnGetShootResponseListener(OnGetShootResponseDel listener) {
        onGetShootResponseListener -= listener;
        onGetShootResponseListener = null;
    }
    public void OnGetShootResponse(CCShootResultResponse response) {
        if (onGetShootResponseListener != null) {
            onGetShootResponseListener(response);
        }
    }
}
