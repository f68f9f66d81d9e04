using UnityEngine;

/// <summary>
/// 客户端与服务器计算一致所用的数值格式化: 浮点保留到小数点后三位(毫米)
/// </summary>
public static class NetHelper
{
    const float PRECISION = 1000f;

    public static float FormatFloat(float val)
    {
        return Round(val * PRECISION) / PRECISION;
    }

    public static Vector3 FormatVector3(Vector3 vt)
    {
        return new Vector3(FormatFloat(vt.x), FormatFloat(vt.y), FormatFloat(vt.z));
    }

    public static int Round(float val)
    {
        return (int)System.Math.Round(val, System.MidpointRounding.AwayFromZero);
    }

    public static float VectorMagnitudeSquare(Vector3 vt)
    {
        return vt.x * vt.x + vt.y * vt.y + vt.z * vt.z;
    }
}
