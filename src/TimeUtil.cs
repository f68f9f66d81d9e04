using System;

/// <summary>
/// 时间工具: 本机时间与服务器时间 (毫秒/秒, 自 1970-01-01 UTC 起), 跨天判断, 倒计时与日期的显示格式
/// </summary>
public class TimeUtil
{
    /// <summary> 1 秒的 tick 数 (CheckNewDay 的参数为 秒 * Seconds2Tick) </summary>
    public const long Seconds2Tick = TimeSpan.TicksPerSecond;

    /// <summary> 本次登录开始时的本机时间 (毫秒) </summary>
    public static long startTime;

    private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary> 服务器时间 - 本机时间 (毫秒) </summary>
    private static long timeGapMills;

    public static long CurrentTimeMills()
    {
        return (DateTime.UtcNow.Ticks - UnixEpoch.Ticks) / TimeSpan.TicksPerMillisecond;
    }

    public static long CurrentTimeSeconds()
    {
        return CurrentTimeMills() / 1000;
    }

    public static long CurrentTimeMills_Server()
    {
        return CurrentTimeMills() + timeGapMills;
    }

    public static long CurrentTimeSeconds_Server()
    {
        return CurrentTimeMills_Server() / 1000;
    }

    /// <summary> 登录以来的秒数 </summary>
    public static long GameTimeSeconds()
    {
        return (CurrentTimeMills() - startTime) / 1000;
    }

    /// <summary> 按服务器发来的当前时间 (毫秒) 校正服务器时间 </summary>
    public static void UpdateTimeGapMills(long serverTimeMills)
    {
        timeGapMills = serverTimeMills - CurrentTimeMills();
    }

    /// <summary>
    /// 时间 tick 所在的 (本地) 日期是否晚于 lastTick 所在的日期, 即是否已跨天
    /// </summary>
    public static bool CheckNewDay(long tick, long lastTick)
    {
        return TickToLocalTime(tick).Date > TickToLocalTime(lastTick).Date;
    }

    /// <summary> 剩余秒数 -> "时:分:秒" </summary>
    public static string GetTimeString_hms(long seconds)
    {
        seconds = Math.Max(0, seconds);
        return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
    }

    /// <summary> 剩余秒数 -> "分:秒" </summary>
    public static string GetTimeString_ms(long seconds)
    {
        seconds = Math.Max(0, seconds);
        return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }

    /// <summary> 剩余秒数 -> "天 时 分" </summary>
    public static string GetTimeString_dhm(long seconds)
    {
        seconds = Math.Max(0, seconds);
        return string.Format("{0}d {1:00}h {2:00}m", seconds / 86400, seconds % 86400 / 3600, seconds % 3600 / 60);
    }

    /// <summary> 时刻 (秒) -> 本地的 "年-月-日 时:分:秒" </summary>
    public static string GetTimeString_ymdhms(long seconds)
    {
        return TickToLocalTime(seconds * Seconds2Tick).ToString("yyyy-MM-dd HH:mm:ss");
    }

    private static DateTime TickToLocalTime(long tick)
    {
        return new DateTime(UnixEpoch.Ticks + tick, DateTimeKind.Utc).ToLocalTime();
    }
}
