/*
 * Resolves localized strings from the language config table and writes them into UILabel
 * components. Two lazily cached statics take the config manager and settings from GameData on
 * first use. Every lookup goes through GetValue, which picks the column matching the current
 * LANGUAGE_TYPE. The SetText overloads check their target and then delegate to GetValue, and
 * GetTipsValue collects every entry whose name id contains the load-tip prefix.
 */
using UnityEngine;
using System.Collections.Generic;
using Sniper.FileType.ConfigItem;

/// <summary>
/// 静态工具类 - 通过 key 获取语言
/// </summary>
public class LanguageUtil
{
    /// <summary>
    /// This field is cached once GameData returns a non-null manager. While GameData still returns
    /// null, the getter asks again on every call.
    /// </summary>
    static ConfigFileDataMgr configFileMgr = null;
    protected static ConfigFileDataMgr ConfigFileMgr
    {
        get
        {
            if (configFileMgr == null)
            {
                configFileMgr = GameData.Instance().ConfigFileMgr;
            }
            return configFileMgr;
        }
    }

    /// <summary>
    /// This field is cached the same way as the config manager, re-queried until GameData yields a
    /// non-null value.
    /// </summary>
    static SettingData settingData = null;
    protected static SettingData SettingData
    {
        get
        {
            if (settingData == null)
            {
                settingData = GameData.Instance().SettingData;
            }
            return settingData;
        }
    }

    /// <summary>
    /// 根据 key 获取相应语言
    /// </summary>
    public static string GetValue(string key)
    {
        // While config isn't ready this returns an empty string rather than the key, so labels
        // appear blank.
        if (ConfigFileMgr == null)
        {
            return string.Empty;    // 防止程序未启用\未开启游戏时获取相应规则
        }
        if (ConfigFileMgr.LanguageCfg == null)
        {
            return string.Empty;    // 防止正在开启游戏时获取相应规则
        }

        // If the lookup yields null, or LANGUAGE_TYPE matches none of the three cases, control
        // falls through and the key itself is returned.
        LanguageCfgItem languageItem = ConfigFileMgr.LanguageCfg[key];
        if (languageItem != null)
        {
            switch (SettingData.LANGUAGE_TYPE)
            {
                case LanguageType.English: return languageItem.m_English;
                case LanguageType.Chinese: return languageItem.m_Chinese;
                case LanguageType.Japanese: return languageItem.m_Japanese;
            }
        }
        // For example, a key "Btn_Ok" with no entry displays as "Btn_Ok".
        return key;
    }

    /// <summary>
    /// 根据 key 获取相应语言
    /// </summary>
    public static string GetValue(int keyId)
    {
        if (ConfigFileMgr == null)
        {
            return string.Empty;    // 防止程序未启用\未开启游戏时获取相应规则
        }
        if (ConfigFileMgr.LanguageCfg == null)
        {
            return string.Empty;    // 防止正在开启游戏时获取相应规则
        }

        LanguageCfgItem languageItem = ConfigFileMgr.LanguageCfg[keyId];
        if (languageItem != null)
        {
            switch (SettingData.LANGUAGE_TYPE)
            {
                case LanguageType.English: return languageItem.m_English;
                case LanguageType.Chinese: return languageItem.m_Chinese;
                case LanguageType.Japanese: return languageItem.m_Japanese;
            }
        }
        // The fallback is the id as text, so 42 with no entry becomes "42".
        return keyId.ToString();
    }


    /// <summary>
    /// 根据 key 设置相应 label.UILabel 语言    -    自动获取 label 对象
    /// </summary>
    public static void SetText(Transform tInfo, string textKey)
    {
        // On bad input this logs an error and leaves the label's text unchanged.
        if (null == tInfo || string.IsNullOrEmpty(textKey))
        {
            Debug.LogError("Language tInfo = " + tInfo + " textKey = " + textKey);
            return;
        }
        
        // GetComponent looks only at tInfo's own GameObject, not its children. If no UILabel is
        // found, nothing happens.
        UILabel l = tInfo.gameObject.GetComponent<UILabel>();
        if (null != l)
            l.text = GetValue(textKey);
    }
    /// <summary>
    /// 根据 key 设置相应 label.UILabel 语言
    /// </summary>
    public static void SetText(Transform tInfo, int textKeyId)
    {
        // Negative ids are rejected, but zero is allowed through.
        if (null == tInfo || textKeyId < 0)
        {
            Debug.LogError("Language tInfo = " + tInfo + " textKey = " + textKeyId);
            return;
        }

        UILabel l = tInfo.gameObject.GetComponent<UILabel>();
        if (null != l)
            l.text = GetValue(textKeyId);
    }

    /// <summary>
    /// 根据 key 设置相应 label.UILabel 语言
    /// </summary>
    public static void SetText(UILabel labInfo, string textKey)
    {
        // Only the label is checked here. A null or empty key is still passed to GetValue.
        if (null == labInfo)
        {
            Debug.Log("Language labInfo is null  Key = " + textKey);
            return;
        }
        labInfo.text = GetValue(textKey);
    }
    /// <summary>
    /// 根据 key 设置相应 label.UILabel 语言
    /// </summary>
    public static void SetText(UILabel labInfo, int textKeyId)
    {
        if (null == labInfo)
        {
            Debug.Log("Language labInfo is null  textKeyId = " + textKeyId);
            return;
        }
        labInfo.text = GetValue(textKeyId);
    }

    /// <summary>
    /// 获取加载界面Tips字符串列表
    /// </summary>
    public static List<string> GetTipsValue()
    {
        List<string> tipsStrList = new List<string>();

        // Call this only after the language config is loaded, because ConfigFileMgr and
        // LanguageCfg are dereferenced directly here.
        foreach (var item in ConfigFileMgr.LanguageCfg.Dict.Values)
        {
            // The prefix may appear anywhere in the name id. Tips follow dictionary enumeration
            // order, and an unrecognized language type adds nothing, leaving the list empty.
            if (item.m_NameId.Contains("Info_Load_Tip_"))
            {
                switch (SettingData.LANGUAGE_TYPE)
                {
                    case LanguageType.English: tipsStrList.Add(item.m_English); break;
                    case LanguageType.Chinese: tipsStrList.Add(item.m_Chinese); break;
                    case LanguageType.Japanese: tipsStrList.Add(item.m_Japanese); break;
                }
            }
        }

        return tipsStrList;
    }
}
