using UnityEngine;

/// <summary>
/// 二阶贝塞尔曲线
/// </summary>
public static class SecondOrderBezzier
{
    /// <summary>
    /// 起点 p0, 控制点 p1, 终点 p2, t 属于 [0,1]
    /// </summary>
    public static Vector3 BezzierLerp_V3(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        float u = 1f - t;
        return u * u * p0 + 2f * u * t * p1 + t * t * p2;
    }
}
