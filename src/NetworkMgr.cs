using RenvoRa;
using UnityEngine;
#pragma warning disable
public enum NetDataState
{
    /// <summary>
    /// NONE is -1, so an unset value defaults to 0, which is SUCCESS.
    /// </summary>
    NONE = -1,
    SUCCESS,
    FAILED,
    RUNNING,
    EXPIRED,
    /// <summary>
    /// These four names all equal SUCCESS (0), so ToString on 0 may print any of them.
    /// </summary>
    INIT = SUCCESS, INITED = SUCCESS, REAL = SUCCESS, RESPONSE_OK = SUCCESS    // 其他版本的叫法: 数据已到
}
#pragma warning restore

/// <summary>
/// 网络质量等级
/// </summary>
public enum NetQualityState
{
    //非法值
    NONE,
    //worst
    WORST,
    //bad
    BAD,
    //good
    GOOD,
    //best
    BEST,
}
#pragma warning restore
