using System;
using UnityEngine;

/// <summary>
/// 日志: the network threads and the config parsers log through here
/// </summary>
public static class DebuggerUtil
{
    public static void Log(string msg)
    {
        Debug.Log(msg);
    }

    public static void LogInfo(string msg)
    {
        Debug.Log(msg);
    }

    public static void LogError(string msg)
    {
        Debug.LogError(msg);
    }

    public static void LogException(Exception e)
    {
        Debug.LogError(e.ToString());
    }
}
