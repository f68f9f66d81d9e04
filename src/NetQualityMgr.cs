using UnityEngine;

/// <summary>
/// 网络质量: fed by the heartbeat responses (RecMsgHandler_Global.HandleHeartBeat)
/// </summary>
public class NetQualityMgr
{
    /// <summary> 心跳间隔 (秒) </summary>
    public const float HEARTBEAT_INTERVAL = 5f;
    /// <summary> 多久没有心跳回复算断线 (秒) </summary>
    public const float HEARTBEAT_LOST_TIME = 3 * HEARTBEAT_INTERVAL;

    private long delay = -1;
    private NetQualityState netQualityState = NetQualityState.NONE;
    private float lastHeartbeatSendTime = -1;
    private float lastHeartbeatReceiveTime = -1;

    /// <summary> 延迟 (毫秒) </summary>
    public long M_Delay
    {
        get { return delay; }
    }

    public void Reset()
    {
        delay = -1;
        netQualityState = NetQualityState.NONE;
        lastHeartbeatSendTime = -1;
        lastHeartbeatReceiveTime = Time.realtimeSinceStartup;
    }

    public bool IsTimeToHeartbeat()
    {
        return lastHeartbeatSendTime < 0 || Time.realtimeSinceStartup - lastHeartbeatSendTime >= HEARTBEAT_INTERVAL;
    }

    public void OnSendHeartbeat()
    {
        lastHeartbeatSendTime = Time.realtimeSinceStartup;
    }

    /// <summary> 心跳回复太久没来 </summary>
    public bool IsHeartbeatLost()
    {
        return lastHeartbeatReceiveTime >= 0 && Time.realtimeSinceStartup - lastHeartbeatReceiveTime >= HEARTBEAT_LOST_TIME;
    }

    public void OnReceiveHeartbeat(long requestTime)
    {
        lastHeartbeatReceiveTime = Time.realtimeSinceStartup;
        delay = System.Math.Max(0, TimeUtil.CurrentTimeMills() - requestTime);
        if (delay < 100)
            netQualityState = NetQualityState.BEST;
        else if (delay < 300)
            netQualityState = NetQualityState.GOOD;
        else if (delay < 800)
            netQualityState = NetQualityState.BAD;
        else
            netQualityState = NetQualityState.WORST;
    }
}
