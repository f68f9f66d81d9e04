using UnityEngine;

/// <summary>
/// 网络的宿主: 跨场景保留 (DontDestroyOnLoad) 的 NetMgr, 每帧在主线程上推进它.
/// 游戏启动时 (加载场景) 放置并读入本地资源, 然后开始连接与登录 (NetSM.connectState).
/// </summary>
public class SniperNetWork : SingletonDontDestroy<SniperNetWork>
{
    private NetMgr netMgr;

    public NetMgr NetMgr
    {
        get { return netMgr; }
    }

    protected override void InitAwake()
    {
        netMgr = new NetMgr();
    }

    void Start()
    {
        if (Instance != this)
        {
            return;
        }
        if (null != UILoadingLogic.Instance)
        {
            UILoadingLogic.Instance.SetLoadStep(LoadStep.UnpackLocalRs);
        }
        LoadFileUtil.UnpackLocalRs();
        // 本地表格先读入 (连接, 版本检查, 网络错误界面的文字); 资源检查之后 LoadRs 再读一次
        LoadFileUtil.LoadFiles();
        netMgr.M_NetSM.ChangeState(NetSM.connectState);
    }

    void Update()
    {
        if (null != netMgr)
        {
            netMgr.Update();
        }
    }

    /// <summary> 切到后台: 告诉服务器, 并按当前数据设好本地推送 (NotificationMgr) </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            SetNotification();
        }
        if (null != netMgr && NetSM.loginState.state == MStateMachine._State.SUCCESS && netMgr.CheckNetConnect(0))
        {
            netMgr.SendAppFocusRequest(!pause);
        }
    }

    /// <summary> 退出: 设好本地推送, 告诉服务器 </summary>
    void OnApplicationQuit()
    {
        SetNotification();
        if (null != netMgr && NetSM.loginState.state == MStateMachine._State.SUCCESS && netMgr.CheckNetConnect(0))
        {
            netMgr.SendQuitGameRequest();
        }
    }

    /// <summary> 登录过 (玩家数据已到) 才有可推送的内容 </summary>
    private void SetNotification()
    {
        if (Instance == this && NetSM.loginState.state == MStateMachine._State.SUCCESS)
        {
            Sniper.Mgr.NotificationMgr.Instance.SetNotification();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (null != netMgr)
        {
            netMgr.Dispose();
            netMgr = null;
        }
    }
}
