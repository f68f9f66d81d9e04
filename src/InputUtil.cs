/*
 * Validates user-entered text for forms: email addresses, numeric phone numbers, six-digit codes
 * and candidate player names. Each method is a stateless static check that builds its Regex on
 * every call. IsPermitName runs its checks in a fixed order and returns the first failing state.
 * It reads the swear-word table from the game's config manager and reports any matched word
 * through the ref parameter.
 */
using System;
using UnityEngine;
using System.Text.RegularExpressions;


/// <summary>
/// Tools_Input输入框匹配类
/// </summary>
public class InputUtil
{
    /// <summary>
    /// 匹配邮箱合法性正则表达式
    /// </summary>
    public static bool IsEmail(string input)
    {
        string MatchEmailPat = @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
        Regex re = new Regex(MatchEmailPat);
        return re.IsMatch(input);
    }

    /// <summary>
    /// 匹配手机合法性正则表达式
    /// </summary>
    public static bool IsMobilePhone(string input)
    {
        if (string.IsNullOrEmpty(input))
        {
            return false;
        }

        // The bounds are inclusive, so "12345" passes this check and "1234" fails.
        if (input.Length < 5 || input.Length > 12)
        {
            return false;
        }

        // Because "*" also matches an empty string, the empty-input rejection above is what keeps
        // "" out.
        Regex re = new Regex("^[0-9]*$");
        return re.IsMatch(input);
    }

    /// <summary>
    /// 匹配code合法性正则表达式
    /// </summary>
    public static bool IsCode(string input)
    {
        if (string.IsNullOrEmpty(input))
        {
            return false;
        }

        if (input.Length != 6)
        {
            return false;
        }

        // Together with the length check, this accepts exactly six digits: "012345" returns true
        // and "12a456" returns false.
        Regex re = new Regex("^[0-9]*$");
        return re.IsMatch(input);
    }

    /// <summary>
    /// 函数接口 - 改名字 - 判定名字是否合法
    /// </summary>
    public static State.AlterNameState IsPermitName(string input,string originName,ref string swearWord)
    {
        // 逻辑层判定 - 用户输入名称长度合法性
        if (string.IsNullOrEmpty(input))
	    {
            return State.AlterNameState.Null;
	    }
	    // Length is counted in UTF-16 chars.
	    if (input.Length > 16) {
	        return State.AlterNameState.TooLong;
	    }

        // 逻辑层判定 - 用户输入名称是否与原名相同
	    if (input.Equals (originName)) {
	        return State.AlterNameState.NoChange;
	    }

        // 逻辑层判定 - 用户输入名称是否符合规范 - 不能包含特殊字符 - 只能包含数字或英文
        string MatchPat = @"^[0-9a-zA-Z]+$";
        Regex re = new Regex(MatchPat);
        if (!re.IsMatch(input))
        {
            return State.AlterNameState.NonFormat;
        }

        // 逻辑层判定 - 用户输入名称是否包含脏词汇
        System.Collections.Generic.Dictionary<int, Sniper.FileType.ConfigItem.SwearWordCfgItem> swearWordLib = GameData.Instance().ConfigFileMgr.SwearWordCfg.Dict;
        // Words are checked in dictionary enumeration order. The first contained word is written
        // to swearWord, and swearWord is left untouched when nothing matches.
        foreach (Sniper.FileType.ConfigItem.SwearWordCfgItem item in swearWordLib.Values)
        {
            if (input.Contains(item.m_Des))
            {
                swearWord = item.m_Des;
                return State.AlterNameState.ContainSwearWord;
            }
        }

        // 都不包含 - 返回 Ok
        return State.AlterNameState.Ok;
    }
}
