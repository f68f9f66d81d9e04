using UnityEngine;

/// <summary>
/// 本机缓存的小标记 (存于 PlayerPrefs)
/// </summary>
public class GlobalData
{
    public static void SetData(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static bool HasData(string key)
    {
        return PlayerPrefs.HasKey(key);
    }
}
