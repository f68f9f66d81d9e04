using UnityEngine;
using MStateMachine;

/// <summary>
/// 登录状态机: 连接 -> 资源与版本检查 -> 下载并读入资源 -> (没有账号时) 创建账号 -> 登录 -> 获取必备数据 -> 进入主界面,
/// 同时推进加载界面 UILoadingLogic 的 LoadStep. 已成功的步骤在重连时跳过 (重新载入游戏时 UILoadingLogic 把它们清为 NONE),
/// 登录每次连接都要重做. NetMgr 每帧 (主线程) 调用 Update.
/// </summary>
public class NetSM
{
    /// <summary> 等待服务器回复的最长时间 (秒), 超过算失败 </summary>
    public const float WAIT_TIME_OUT = 15f;

    public static ConnectNetState connectState = new ConnectNetState();
    public static CheckRsNetState checkRsState = new CheckRsNetState();
    public static DlFileNetState dlFileState = new DlFileNetState();
    public static CAccountNetState cAccountState = new CAccountNetState();
    public static LoginNetState loginState = new LoginNetState();
    public static CheckRequireNetState checkRequireState = new CheckRequireNetState();

    private NetMgr m_NetMgr;
    private NetState m_CurState;

    public NetSM(NetMgr netMgr)
    {
        m_NetMgr = netMgr;
    }

    public NetMgr M_NetMgr
    {
        get { return m_NetMgr; }
    }

    public NetState CurState
    {
        get { return m_CurState; }
    }

    public void ChangeState(NetState newState)
    {
        if (null != m_CurState)
        {
            m_CurState.Exit();
        }
        m_CurState = newState;
        if (null != m_CurState)
        {
            Debug.Log("[NetSM] " + m_CurState.GetType().Name);
            m_CurState.m_NetSM = this;
            m_CurState.Enter();
        }
    }

    public void Update()
    {
        if (null == m_CurState)
        {
            return;
        }
        // 选择了离线游戏: 停下
        if (GameData.Instance().InteractData.EnterGameMode == State.EnterGameMode.OfflineMode)
        {
            ChangeState(null);
            return;
        }
        m_CurState.Execute();
    }

    /// <summary>
    /// 进入第一个还没成功的步骤; 都成功了就结束 (在加载界面上时进入主界面)
    /// </summary>
    public void NextState()
    {
        if (checkRsState.state != _State.SUCCESS)
        {
            ChangeState(checkRsState);
        }
        else if (dlFileState.state != _State.SUCCESS)
        {
            ChangeState(dlFileState);
        }
        else if (string.IsNullOrEmpty(GameData.Instance().PlayerData.Account.m_Id) && cAccountState.state != _State.SUCCESS)
        {
            ChangeState(cAccountState);
        }
        else if (loginState.state != _State.SUCCESS)
        {
            ChangeState(loginState);
        }
        else if (checkRequireState.state != _State.SUCCESS)
        {
            ChangeState(checkRequireState);
        }
        else
        {
            ChangeState(null);
            if (null != UILoadingLogic.Instance)
            {
                UILoadingLogic.LoadToMainScene();
            }
        }
    }

    /// <summary> 一步失败: 断开并提示 (UINetWorkError / UIReconnect) </summary>
    public void OnStateFailed(NetState failedState)
    {
        Debug.LogWarning("[NetSM] failed " + failedState.GetType().Name);
        ChangeState(null);
        m_NetMgr.OnLostConnect();
    }

    private static void SetLoadStep(LoadStep loadStep)
    {
        if (null != UILoadingLogic.Instance)
        {
            UILoadingLogic.Instance.SetLoadStep(loadStep);
        }
    }

    #region 状态
    public abstract class NetState
    {
        public _State state = _State.NONE;
        public NetSM m_NetSM;
        protected float enterTime;

        protected NetMgr m_NetMgr
        {
            get { return m_NetSM.M_NetMgr; }
        }

        public virtual void Enter()
        {
            enterTime = Time.realtimeSinceStartup;
            state = _State.RUNNING;
        }

        public virtual void Execute()
        {
            switch (state)
            {
                case _State.SUCCESS:
                    m_NetSM.NextState();
                    break;
                case _State.FAILED:
                    m_NetSM.OnStateFailed(this);
                    break;
                case _State.RUNNING:
                    if (IsWaitting && Time.realtimeSinceStartup - enterTime > WAIT_TIME_OUT)
                    {
                        state = _State.FAILED;
                    }
                    break;
            }
        }

        public virtual void Exit()
        {
        }

        /// <summary> 是否在等服务器 (计超时) </summary>
        protected virtual bool IsWaitting
        {
            get { return true; }
        }
    }

    /// <summary> 连接服务器 </summary>
    public class ConnectNetState : NetState
    {
        public override void Enter()
        {
            base.Enter();
            // 新的连接要重新登录
            loginState.state = _State.NONE;
            SetLoadStep(LoadStep.Connect);
            m_NetMgr.ConnectServer();
        }

        public override void Execute()
        {
            if (state == _State.RUNNING)
            {
                switch (m_NetMgr.M_ConnectState)
                {
                    case RenvoRa.ConnectState.CONNECTEDSUCESS:
                        state = _State.SUCCESS;
                        break;
                    case RenvoRa.ConnectState.CONNECTEDFAILED:
                        state = _State.FAILED;
                        break;
                }
            }
            base.Execute();
        }
    }

    /// <summary>
    /// 资源与版本检查: 回复由 CheckRsUtil / VersionMgr 处理; 有新版本时等玩家在 UIVersionUpdate 上选择
    /// </summary>
    public class CheckRsNetState : NetState
    {
        public enum Step
        {
            WaitResponse,
            UpgradeTip,
            Finish,
        }

        private Step step = Step.WaitResponse;

        public override void Enter()
        {
            base.Enter();
            step = Step.WaitResponse;
            SetLoadStep(LoadStep.CheckRsAndVersion);
            m_NetMgr.SendCheckRsRequest();
        }

        protected override bool IsWaitting
        {
            get { return step == Step.WaitResponse; }
        }

        /// <summary> 版本提示中 </summary>
        public void SetIn_UpgradeTip()
        {
            step = Step.UpgradeTip;
        }

        /// <summary> 检查结束 </summary>
        public void SetIn_Finish()
        {
            step = Step.Finish;
            if (state == _State.RUNNING)
            {
                state = _State.SUCCESS;
            }
        }
    }

    /// <summary> 下载需要的资源 (DownLoadRs), 读入配置表 (LoadRs) </summary>
    public class DlFileNetState : NetState
    {
        private bool isDownloaded;

        public override void Enter()
        {
            base.Enter();
            isDownloaded = false;
            SetLoadStep(LoadStep.DownLoadRs);
            ResourcesMgr.DownloadRs_Priority_0_1(OnDownloaded);
        }

        protected override bool IsWaitting
        {
            get { return false; }
        }

        private void OnDownloaded()
        {
            isDownloaded = true;
        }

        public override void Execute()
        {
            if (state == _State.RUNNING && isDownloaded)
            {
                SetLoadStep(LoadStep.LoadRs);
                LoadFileUtil.LoadFiles();
                state = _State.SUCCESS;
            }
            base.Execute();
        }
    }

    /// <summary> 第一次启动: 创建游客账号 (回复由 RecMsgHandler_Global.HandleCreateAccount 处理) </summary>
    public class CAccountNetState : NetState
    {
        public override void Enter()
        {
            base.Enter();
            SetLoadStep(LoadStep.CreateAccount);
            m_NetMgr.CreateAccount();
        }
    }

    /// <summary> 用 PlayerPrefs 里的账号登录 (回复由 RecMsgHandler_Global.HandleLogin 处理, 它接着请求玩家状态) </summary>
    public class LoginNetState : NetState
    {
        public override void Enter()
        {
            base.Enter();
            SetLoadStep(LoadStep.Login);
            m_NetMgr.Login();
        }

        public override void Execute()
        {
            if (state == _State.SUCCESS)
            {
                m_NetMgr.OnLoginSuccess();
            }
            base.Execute();
        }
    }

    /// <summary> 获取必备数据 (回复由 RecMsgHandler_Global.HandleGetRequireData 处理) </summary>
    public class CheckRequireNetState : NetState
    {
        public override void Enter()
        {
            base.Enter();
            SetLoadStep(LoadStep.CheckRequire);
            m_NetMgr.GetRequireDataRequest();
        }
    }
    #endregion
}
