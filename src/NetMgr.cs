using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using RenvoRa;
using Sniper.ProtoBuf;

/// <summary>
/// 游戏的网络管理: 连接 GameSetting 指定的服务器, 发送请求并等待回复 (超时交给各回调的 OnTimeOut),
/// 每帧 (SniperNetWork.Update, 主线程) 分发收到的消息, 推进登录状态机 NetSM, 发送心跳.
/// 收发线程只经 NetSocketMgr 的两个加锁队列与主线程交换消息; 连接结果 (线程池回调) 只记为标志, 由主线程读取.
/// </summary>
public class NetMgr : BaseNetMgr
{
    /// <summary> 等待类别 -1 / 0 (默认) 的超时秒数; 大于 0 的类别就是超时秒数 </summary>
    public const float DEFAULT_TIME_OUT = 5f;

    private SendMsgHandle m_SendMsgHandle;
    private RecMsgHandler_Global m_RecMsgHandler_Global;
    private RecMsgHandler_PlayScene m_RecMsgHandler_PlayScene;

    private NetSM m_NetSM;
    private NetQualityMgr m_NetQualityMgr;

    private List<WaittingResponseMessage> m_WaittingMessages = new List<WaittingResponseMessage>();

    // 连接结果, 由连接回调线程写入
    private int m_ConnectResult = (int)ConnectState.NONE;
    private bool m_IsLostConnectHandled;

    public NetMgr() : base()
    {
        m_SendMsgHandle = new SendMsgHandle(this);
        m_RecMsgHandler_Global = new RecMsgHandler_Global(this);
        m_RecMsgHandler_PlayScene = new RecMsgHandler_PlayScene(this);
        RegisterMsgCallBack(m_SendMsgHandle);
        RegisterMsgCallBack(m_RecMsgHandler_Global);
        RegisterMsgCallBack(m_RecMsgHandler_PlayScene);

        m_NetSM = new NetSM(this);
        m_NetQualityMgr = new NetQualityMgr();
    }

    #region 属性
    public NetSM M_NetSM
    {
        get { return m_NetSM; }
    }

    public NetQualityMgr M_NetQualityMgr
    {
        get { return m_NetQualityMgr; }
    }

    public ConnectState M_ConnectState
    {
        get { return (ConnectState)Interlocked.CompareExchange(ref m_ConnectResult, 0, 0); }
    }

    private static bool IsOffline
    {
        get { return GameData.Instance().InteractData.EnterGameMode == State.EnterGameMode.OfflineMode; }
    }
    #endregion

    #region 连接
    /// <summary>
    /// 连接 GameSetting 指定的服务器, 结果见 M_ConnectState
    /// </summary>
    public void ConnectServer()
    {
        Close();
        m_WaittingMessages.Clear();
        m_IsLostConnectHandled = false;
        Interlocked.Exchange(ref m_ConnectResult, (int)ConnectState.CONNNECTING);
        Debug.Log("[NetMgr] connect " + GameSetting.ServerHost + ":" + GameSetting.ServerPort);
        if (!Connect(GameSetting.ServerHost, GameSetting.ServerPort, ProtocolType.Tcp))
        {
            Interlocked.Exchange(ref m_ConnectResult, (int)ConnectState.CONNECTEDFAILED);
        }
    }

    /// <summary> 连接回调线程调用 </summary>
    public override void ConnectSuccess()
    {
        Interlocked.Exchange(ref m_ConnectResult, (int)ConnectState.CONNECTEDSUCESS);
    }

    /// <summary> 连接回调线程调用 </summary>
    public override void ConnectFailed()
    {
        Interlocked.Exchange(ref m_ConnectResult, (int)ConnectState.CONNECTEDFAILED);
    }

    /// <summary>
    /// 是否连着服务器. reconnectTip > 0 时, 登录过的连接断了就提示重连 (OnLostConnect)
    /// </summary>
    public bool CheckNetConnect(int reconnectTip)
    {
        if (_IsConnected())
        {
            return true;
        }
        if (reconnectTip > 0 && NetSM.loginState.state == MStateMachine._State.SUCCESS)
        {
            OnLostConnect();
        }
        return false;
    }

    /// <summary>
    /// 连接失败或断线: 加载界面上弹出 UINetWorkError (重试 / 离线游戏), 游戏中弹出 UIReconnect (重连 / 重新载入)
    /// </summary>
    public void OnLostConnect()
    {
        if (m_IsLostConnectHandled || IsOffline)
        {
            return;
        }
        m_IsLostConnectHandled = true;
        Debug.LogWarning("[NetMgr] lost connect");
        Close();
        m_WaittingMessages.Clear();
        Interlocked.Exchange(ref m_ConnectResult, (int)ConnectState.CONNECTEDFAILED);
        NetSM.loginState.state = MStateMachine._State.FAILED;
        if (null == UIMgr.Instance)
        {
            return;
        }
        // 每次重连都先关掉提示, 所以还在的提示是正在关闭的那个
        UIMgr.UIPanelType panelType = null != UILoadingLogic.Instance ? UIMgr.UIPanelType.UINetWorkError : UIMgr.UIPanelType.UIReconnect;
        UIMgr.Instance.EnablePanel(panelType, UIMgr.UIPanelMode.SubPanel_NoCache);
    }

    public bool IsInTestServer()
    {
        return GameSetting.IsTestServer;
    }
    #endregion

    #region 每帧
    public override void Update()
    {
        base.Update();
        CheckTimeOut();
        m_NetSM.Update();
        UpdateHeartbeat();
        // 断线已处理时关掉 UIConnecting (重连在它显示之前就失败时, 等它显示后)
        if (m_IsLostConnectHandled && null != UIMgr.Instance && UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIConnecting))
        {
            UIMgr.Instance.DisablePanel(UIMgr.UIPanelType.UIConnecting, false);
        }
    }

    private void UpdateHeartbeat()
    {
        if (IsOffline || NetSM.loginState.state != MStateMachine._State.SUCCESS || m_IsLostConnectHandled)
        {
            return;
        }
        if (m_NetQualityMgr.IsHeartbeatLost())
        {
            OnLostConnect();
            return;
        }
        if (m_NetQualityMgr.IsTimeToHeartbeat())
        {
            m_NetQualityMgr.OnSendHeartbeat();
            m_SendMsgHandle.HeartbeatRequest();
        }
    }

    /// <summary> 登录成功后心跳从头计时 </summary>
    public void OnLoginSuccess()
    {
        m_IsLostConnectHandled = false;
        m_NetQualityMgr.Reset();
    }
    #endregion

    #region 请求与回复
    /// <summary>
    /// 发送请求并等待回复. waitType: 等待/超时类别 (-1 与 0 等 DEFAULT_TIME_OUT 秒, 0 同时有 UIWaitResponse 等待界面, n > 0 等 n 秒);
    /// 超时后由各回调的 OnTimeOut 处理 (SendMsgHandle: 重发, 或关闭等待界面)
    /// </summary>
    public void Request(Msg msg, byte[] content, int waitType = -1)
    {
        if (!_IsConnected())
        {
            Debug.LogWarning("[NetMgr] not connected, request not sent: " + msg);
            return;
        }
        NetMessage netMsg = new NetMessage((int)msg, content);
        m_NetSocketMgr.Send(netMsg);
        float timeOut = waitType > 0 ? waitType : DEFAULT_TIME_OUT;
        m_WaittingMessages.Add(new WaittingResponseMessage(this, netMsg, waitType, timeOut, Time.realtimeSinceStartup));
    }

    /// <summary> 重发超时的请求, 重新等待 </summary>
    public void ReSend(WaittingResponseMessage msg)
    {
        if (!_IsConnected())
        {
            Debug.LogWarning("[NetMgr] not connected, resend dropped: " + (Msg)msg.message.msgCode);
            return;
        }
        m_NetSocketMgr.Send(msg.message);
        msg.sendTime = Time.realtimeSinceStartup;
        msg.sendCount++;
        if (!m_WaittingMessages.Contains(msg))
        {
            m_WaittingMessages.Add(msg);
        }
    }

    private void CheckTimeOut()
    {
        if (m_WaittingMessages.Count == 0)
        {
            return;
        }
        float now = Time.realtimeSinceStartup;
        List<WaittingResponseMessage> timeOuts = null;
        for (int i = m_WaittingMessages.Count - 1; i >= 0; i--)
        {
            if (m_WaittingMessages[i].IsTimeOut(now))
            {
                if (timeOuts == null)
                {
                    timeOuts = new List<WaittingResponseMessage>();
                }
                timeOuts.Insert(0, m_WaittingMessages[i]);
                m_WaittingMessages.RemoveAt(i);
            }
        }
        if (timeOuts == null)
        {
            return;
        }
        for (int i = 0; i < timeOuts.Count; i++)
        {
            WaittingResponseMessage msg = timeOuts[i];
            Debug.LogWarning("[NetMgr] time out: " + (Msg)msg.message.msgCode);
            for (int j = 0; j < m_MsgCallbacks.Count; j++)
            {
                if (m_MsgCallbacks[j].Accept(msg.message.msgCode))
                {
                    m_MsgCallbacks[j].OnTimeOut(msg);
                }
            }
            if (m_MsgCallback != null && m_MsgCallback.Accept(msg.message.msgCode))
            {
                m_MsgCallback.OnTimeOut(msg);
            }
        }
    }

    /// <summary>
    /// 收到消息 (RecMsgHandler_Global 先于处理调用): 结束对应请求 (请求号 + 1000) 的等待
    /// </summary>
    public void OnRecResponseMessage(NetMessage msg)
    {
        int requestCode = msg.msgCode - 1000;
        for (int i = 0; i < m_WaittingMessages.Count; i++)
        {
            if (m_WaittingMessages[i].message.msgCode == requestCode)
            {
                m_WaittingMessages.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary> 收到等待界面在等的回复: 关闭 UIWaitResponse </summary>
    public void HandleRec_CallWait(NetMessage msg)
    {
        if (null != UIWaitResponse.Instance)
        {
            UIWaitResponse.Instance.ResponseMsg(msg.msgCode);
        }
    }

    /// <summary>
    /// 通用错误码: 服务器不认这个玩家 (ErrPlayerPidNull) 时重新登录, 其余记入日志
    /// </summary>
    public void DealNetworkCommonError(State.ResponseResult euState)
    {
        switch (euState)
        {
            case State.ResponseResult.Ok:
                break;
            case State.ResponseResult.ErrPlayerPidNull:
                Debug.LogWarning("[NetMgr] ErrPlayerPidNull, login again");
                m_NetSM.ChangeState(NetSM.loginState);
                break;
            default:
                Debug.LogWarning("[NetMgr] response error " + euState);
                break;
        }
    }
    #endregion

    #region 登录过程
    public void Login()
    {
        m_SendMsgHandle.Login();
    }

    public void CreateAccount()
    {
        m_SendMsgHandle.CreateAccount();
    }

    public void SendCheckRsRequest()
    {
        m_SendMsgHandle.SendCheckRsRequest();
    }

    public void GetRequireDataRequest()
    {
        m_SendMsgHandle.GetRequireDataRequest();
    }

    public void SendPlayerStateRequest()
    {
        m_SendMsgHandle.SendPlayerStateRequest();
    }

    public void SendSyncUserAccountRequest()
    {
        m_SendMsgHandle.SendSyncUserAccountRequest();
    }

    public void SendQuitGameRequest()
    {
        m_SendMsgHandle.SendQuitGameRequest();
    }

    public void SendAppFocusRequest(bool focus)
    {
        m_SendMsgHandle.SendAppFocusRequest(focus);
    }
    #endregion

    #region 匹配与房间
    /// <summary> 开始匹配 (客户端进入 Matching) </summary>
    public void SendMatchEnterRequest(int roomType, int arenaId)
    {
        if (!CheckNetConnect(0))
        {
            return;
        }
        GameData.Instance().GameStateManager.g_euMatchState = State.MatchState.Matching;
        m_SendMsgHandle.SendMatchRequest(roomType, arenaId);
    }

    public void SendMatchActive()
    {
        m_SendMsgHandle.SendMatchActive();
    }

    /// <summary> 确认匹配 (客户端进入 MatchConfirm) </summary>
    public void SendMatchConfirm(int roomType, int arenaId)
    {
        GameData.Instance().GameStateManager.g_euMatchState = State.MatchState.MatchConfirm;
        m_SendMsgHandle.SendMatchConfirm(roomType, arenaId);
    }

    /// <summary> 取消当前的匹配 (客户端回到 MatchNone) </summary>
    public void SendMatchCancel()
    {
        GameStateMgr gameStateMgr = GameData.Instance().GameStateManager;
        gameStateMgr.g_euMatchState = State.MatchState.MatchNone;
        m_SendMsgHandle.SendMatchCancel(gameStateMgr.RoomType, gameStateMgr.ArenaId);
    }

    public void SendRematchRequest(State.RematchState state)
    {
        m_SendMsgHandle.SendRematchRequest((int)state);
    }

    public void SendRecoverRequest()
    {
        m_SendMsgHandle.SendRecoverRequest();
    }

    public void ReadyToPlay()
    {
        m_SendMsgHandle.SendReadyToPlay();
    }

    public void SendRoomStatusRequest()
    {
        m_SendMsgHandle.SendRoomStatusRequest();
    }

    public void SendSceneDataRequest(Vector3 target_init_pos, Vector3 player_init_euler, int maxVerticalDis, List<CCTargetSubObject> listData, List<TargetProperties.TargetInfo> listTargetInfo)
    {
        m_SendMsgHandle.SendSceneDataRequest(target_init_pos, player_init_euler, maxVerticalDis, listData, listTargetInfo);
    }

    public void SendShootInfoRequest(Vector3 camPos, int roundNum, Vector3 aim_dir, int duration, int shootNum)
    {
        m_SendMsgHandle.SendShootInfoRequest(camPos, roundNum, aim_dir, duration, shootNum);
    }

    public void SendPlayerDir(Vector3 dir, int shootNum)
    {
        m_SendMsgHandle.SendPlayerDir(dir, shootNum);
    }

    public void SendPlayerChatRequest(long sendTime, int msgType, int msgId)
    {
        m_SendMsgHandle.SendPlayerChatRequest(sendTime, msgType, msgId);
    }

    public void SendChangeTurn(State.ChangeTurnReason reason, int roundNum)
    {
        m_SendMsgHandle.SendChangeTurnRequest(reason, roundNum);
    }

    public void SendGameResultRequest()
    {
        m_SendMsgHandle.SendGameResultRequest();
    }

    public void SeneGameResultShowRequest()
    {
        m_SendMsgHandle.SendGameResultViewRequest();
    }

    /// <summary> 离开房间 </summary>
    public void LeaveRoom()
    {
        m_SendMsgHandle.SendLeaveRoomRequest();
    }

    public void SendUpdateSingleLevelRequest(List<Sniper.FileType.UserItem.SingleLevelItem> listItem)
    {
        m_SendMsgHandle.SendUpdateSingleLevelRequest(listItem);
    }

    public void SendGetRandomSocialIdsRequest()
    {
        m_SendMsgHandle.SendGetRandomSocialIdsRequest();
    }
    #endregion

    #region 设置
    public void SendUpdateSettingStatus()
    {
        m_SendMsgHandle.SendUpdateSettingStatus();
    }
    #endregion

    #region 玩家, 商店, 箱子, 奖励
    public void SendGetUserInfoRequest(string targetId)
    {
        m_SendMsgHandle.SendGetUserInfoRequest(targetId);
    }

    public void SendMulMatchInfoRequest()
    {
        m_SendMsgHandle.SendMulMatchInfoRequest();
    }

    public void SendUpdateBaseInfoRequest(string name, int avatarId, int opFlag)
    {
        m_SendMsgHandle.SendUpdateBaseInfoRequest(name, avatarId, opFlag);
    }

    public void SendBuyItemRequest(int itemType, int itemId, int itemCount, string package_id, string package_name, string token, string payLoad, int reason)
    {
        m_SendMsgHandle.SendBuyItemRequest(itemType, itemId, itemCount, package_id, package_name, token, payLoad, reason);
    }

    public void SendRefreshStoreSpeicalOfferRequest()
    {
        m_SendMsgHandle.SendRefreshStoreSpeicalOfferRequest();
    }

    public void SendPromotionRequest()
    {
        m_SendMsgHandle.SendPromotionRequest();
    }

    public void SendUpdatePromotionItemRequest(int type, int id, int clientShowCnt)
    {
        m_SendMsgHandle.SendUpdatePromotionItemRequest(type, id, clientShowCnt);
    }

    public void SendOpenBoxRequest(int itemType, int itemId, int itemNum)
    {
        m_SendMsgHandle.SendOpenBoxRequest(itemType, itemId, itemNum);
    }

    public void SendHandleTimeBoxRequest(int itemType, int itemId, int itemNum, int openType, int localId)
    {
        m_SendMsgHandle.SendHandleTimeBoxRequest(itemType, itemId, itemNum, openType, localId);
    }

    public void SendEquipWeaponRequest(int itemType, int itemId, int itemNum)
    {
        m_SendMsgHandle.SendEquipWeaponRequest(itemType, itemId, itemNum);
    }

    public void SendEquipWeaponRequest(uint itemType, int itemId, int itemNum)
    {
        m_SendMsgHandle.SendEquipWeaponRequest((int)itemType, itemId, itemNum);
    }

    public void SendUpgradeWeaponRequest(int itemType, int itemId, int itemNum)
    {
        m_SendMsgHandle.SendUpgradeWeaponRequest(itemType, itemId, itemNum);
    }

    public void SendGetAccWinRewardStatusRequest()
    {
        m_SendMsgHandle.SendGetAccWinRewardStatusRequest();
    }

    public void SendGetAccWinRewardRequest()
    {
        m_SendMsgHandle.SendGetAccWinRewardRequest();
    }

    public void SendGetCycleTimeRewardStatusRequest()
    {
        m_SendMsgHandle.SendGetCycleTimeRewardStatusRequest();
    }

    public void SendGetCycleTimeRewardRequest()
    {
        m_SendMsgHandle.SendGetCycleTimeRewardRequest();
    }

    public void SendGetLeaderboardRequest()
    {
        m_SendMsgHandle.SendGetLeaderboardRequest();
    }

    public void SendGetWorldLeaderboardRewardRequest()
    {
        m_SendMsgHandle.SendGetWorldLeaderboardRewardRequest();
    }

    public void SendShowWorldLeaderboardResultRequest()
    {
        m_SendMsgHandle.SendShowWorldLeaderboardResultRequest();
    }

    public void SendGetDailyLoginRewardRequest()
    {
        m_SendMsgHandle.SendGetDailyLoginRewardRequest();
    }

    public void SendGetAchStatusRequest()
    {
        m_SendMsgHandle.SendGetAchStatusRequest();
    }

    public void SendGetAchRewardRequest(int achId)
    {
        m_SendMsgHandle.SendGetAchRewardRequest(achId);
    }

    public void SendVideoRewardRequest(int rewardId, string videoCode)
    {
        m_SendMsgHandle.SendVideoRewardRequest(rewardId, videoCode);
    }

    public void SendVideoIncentiveRewardRequest(int incentiveId, string videoCode, int itemType = -1, int itemId = -1, int itemNum = -1)
    {
        m_SendMsgHandle.SendIncentiveRewardRequest(incentiveId, videoCode, itemType, itemId, itemNum);
    }

    public void SendGetMailsRequest()
    {
        m_SendMsgHandle.SendGetMailsRequest();
    }

    public void SendHandleMailsRequest(State.MailHandleType handleType, State.MailType mailType, List<long> mailIds)
    {
        m_SendMsgHandle.SendHandleMailsRequest((int)handleType, (int)mailType, mailIds);
    }
    #endregion

    #region 第三方账号
    public void SendLinkThirdAccountRequest(State.EuThirdAccountType thirdType, State.EuSocialType socialType, string thirdAccountId, string token)
    {
        m_SendMsgHandle.SendLinkThirdAccountRequest(thirdType, socialType, thirdAccountId, token);
    }

    public void SendRestoreAccountRequest(State.EuThirdAccountType thirdType, State.EuSocialType socialType, string thirdAccountId, string token)
    {
        m_SendMsgHandle.SendRestoreAccountRequest(thirdType, socialType, thirdAccountId, token);
    }

    public void SendGetThirdTokenRequest(State.EuThirdAccountType thirdType, State.EuSocialType socialType, string thirdAccountId, bool is_link)
    {
        m_SendMsgHandle.SendGetThirdTokenRequest(thirdType, socialType, thirdAccountId, is_link);
    }

    public void SendLinkThirdAccountRewardRequest()
    {
        m_SendMsgHandle.SendLinkThirdAccountRewardRequest();
    }
    #endregion
}
