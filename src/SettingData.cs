using UnityEngine;
using Sniper.ProtoBuf;

/// <summary>
/// 玩家的设置: 音乐与音效音量, 推送, 震动, 语言, 头像行为, 各新手教程是否完成 (存于 PlayerPrefs, 教程与头像行为与服务器同步)
/// </summary>
public class SettingData : RWData
{
    public static readonly string prefsKey = "SettingData";

    public int MusicVolume = 100;       // 0~100
    public int SoundVolume = 100;       // 0~100
    public bool Notification = true;
    public bool Vibrator = true;
    public LanguageType LANGUAGE_TYPE = LanguageType.English;

    public int alterAvatarBehaviour = (int)State.AlterAvatarBehaviour.Default;

    public bool complete_tutorial_shoot;
    public bool complete_tutorial_match;
    public bool complete_tutorial_open_box;
    public bool complete_tutorial_buy_specialoffer;
    public bool complete_tutorial_equip_upgrade;
    public bool complete_tutorial_alter_name;

    public SettingData()
    {
    }

    public void SetMusicVolume(int volume)
    {
        MusicVolume = Mathf.Clamp(volume, 0, 100);
        SaveSetting();
        if (null != GameData.Instance().onChangeMusicVolume)
        {
            GameData.Instance().onChangeMusicVolume();
        }
    }

    public void SetSoundVolume(int volume)
    {
        SoundVolume = Mathf.Clamp(volume, 0, 100);
        SaveSetting();
        if (null != GameData.Instance().onChangeSoundVolume)
        {
            GameData.Instance().onChangeSoundVolume();
        }
    }

    public void SetNotification(bool isOn)
    {
        Notification = isOn;
        SaveSetting();
    }

    public void SetVibrator(bool isOn)
    {
        Vibrator = isOn;
        SaveSetting();
    }

    public void SetAlterAvatarBehaviour(State.AlterAvatarBehaviour behaviour)
    {
        alterAvatarBehaviour = (int)behaviour;
        SaveSetting();
        SyncSetting();
    }

    /// <summary>
    /// 服务器上记录的设置状态
    /// </summary>
    public void UpdateSettingStatus(CCSettingStatus ccSettingStatus)
    {
        try
        {
            if (ccSettingStatus.HasAlterAvatarBehaviour)
            {
                alterAvatarBehaviour = ccSettingStatus.AlterAvatarBehaviour;
            }
            if (ccSettingStatus.HasAlterName)
            {
                complete_tutorial_alter_name = ccSettingStatus.AlterName;
            }
            if (ccSettingStatus.HasTutorialOpenBox)
            {
                complete_tutorial_open_box = ccSettingStatus.TutorialOpenBox;
            }
            if (ccSettingStatus.HasTutorialUpgrade)
            {
                complete_tutorial_equip_upgrade = ccSettingStatus.TutorialUpgrade;
            }
            if (ccSettingStatus.HasTutorialBuySpecialoffer)
            {
                complete_tutorial_buy_specialoffer = ccSettingStatus.TutorialBuySpecialoffer;
            }
            if (ccSettingStatus.HasTutorialMatch)
            {
                complete_tutorial_match = ccSettingStatus.TutorialMatch;
            }
            if (ccSettingStatus.HasTutorialShoot)
            {
                complete_tutorial_shoot = ccSettingStatus.TutorialShoot;
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError("SettingData UpdateSettingStatus error !!! " + ex.Message);
        }
    }

    /// <summary>
    /// 完成一个新手教程: 记下并同步到服务器
    /// </summary>
    public void CompleteTutorial(Sniper.Tutorial.TutorialStep step)
    {
        switch (step)
        {
            case Sniper.Tutorial.TutorialStep.tutorial_shoot: complete_tutorial_shoot = true; break;
            case Sniper.Tutorial.TutorialStep.tutorial_match: complete_tutorial_match = true; break;
            case Sniper.Tutorial.TutorialStep.tutorial_open_box: complete_tutorial_open_box = true; break;
            case Sniper.Tutorial.TutorialStep.tutorial_buy_specialoffer: complete_tutorial_buy_specialoffer = true; break;
            case Sniper.Tutorial.TutorialStep.tutorial_equip_upgrade: complete_tutorial_equip_upgrade = true; break;
            case Sniper.Tutorial.TutorialStep.tutorial_alter_name: complete_tutorial_alter_name = true; break;
            default: return;
        }
        SaveSetting();
        SyncSetting();
    }

    private void SaveSetting()
    {
        Save(prefsKey);
        PlayerPrefs.Save();
    }

    private void SyncSetting()
    {
        if (null != SniperNetWork.Instance && null != SniperNetWork.Instance.NetMgr)
        {
            SniperNetWork.Instance.NetMgr.SendUpdateSettingStatus();
        }
    }
}
