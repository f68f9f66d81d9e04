using UnityEngine;

/// <summary>
/// 手机振动: 按设置中的振动开关, 以不同强度振动
/// </summary>
public class VibratorCtrl
{
    public enum VibratorMode
    {
        Degree_1 = 1,   //轻
        Degree_2 = 2,   //中
        Degree_3 = 3,   //重
    }

    static VibratorCtrl _instance;

    public static VibratorCtrl Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = new VibratorCtrl();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 振动. 设置中关闭振动时不振动. (系统振动没有强度与时长之分)
    /// </summary>
    public void PlayVibrator(VibratorMode mode, float duration = 0.1f)
    {
        if (!GameData.Instance().SettingData.Vibrator)
        {
            return;
        }
        Handheld.Vibrate();
    }
}
