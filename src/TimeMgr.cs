using UnityEngine;

/// <summary>
/// 游戏时间的缩放 (子弹慢镜头)
/// </summary>
public class TimeMgr : Sniper.Mgr.BaseMgr<TimeMgr>
{
    public float TimeScale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }

    public void ResetTimeScale()
    {
        Time.timeScale = 1f;
    }
}
