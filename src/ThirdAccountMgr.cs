using Sniper.FileType.UserItem;
using Sniper.ProtoBuf;
using UnityEngine;

/// <summary>
/// 第三方账号 (Facebook, 邮箱, 手机): 绑定到当前账号, 或用它找回绑定过的账号.
/// 账号数据由 RecMsgHandler_Global 更新 (PlayerData.UpdateUserAccount), 这里处理之后的界面与事件:
/// 成功时打开 UISecuredSuccess (继续 = 重新载入游戏), 通知注册的界面; 失败时提示原因.
/// </summary>
public class ThirdAccountMgr : Sniper.Mgr.BaseMgr<ThirdAccountMgr>
{
    private System.Action onSuccess_GetThirdTokenResponse;
    private System.Action onSuccess_LinkThirdAccountResponse;
    private System.Action onSuccess_RestoreAccountResponse;

    /// <summary> Facebook 登录后发出、服务器尚未回复的绑定 (重新登录后再发) </summary>
    private string facebookLinkId;
    private string facebookLinkToken;

    #region 服务器回复
    public void HandleGetThirdTokenResponse(CCGetThirdTokenResponse response)
    {
        State.ResponseResult result = (State.ResponseResult)response.Result;
        if (State.ResponseResult.Ok == result)
        {
            if (null != onSuccess_GetThirdTokenResponse)
            {
                onSuccess_GetThirdTokenResponse();
            }
        }
        else
        {
            ShowFailHint(result, true);
        }
    }

    public void HandleLinkThirdAccountResponse(CCLinkThirdAccountResponse response)
    {
        facebookLinkId = null;
        facebookLinkToken = null;

        State.ResponseResult result = (State.ResponseResult)response.Result;
        if (State.ResponseResult.Ok == result)
        {
            Debug.Log("Link third account success: " + response.UserAccount.Id);
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UISecuredSuccess, UIMgr.UIPanelMode.SubPanel_Cache);
            if (null != onSuccess_LinkThirdAccountResponse)
            {
                onSuccess_LinkThirdAccountResponse();
            }
        }
        else
        {
            ShowFailHint(result, false);
        }
    }

    public void HandleRestoreAccountResponse(CCRestoreAccountResponse response)
    {
        State.ResponseResult result = (State.ResponseResult)response.Result;
        if (State.ResponseResult.Ok == result)
        {
            // 找回的账号已存下, UISecuredSuccess 的继续按钮用它重新载入游戏
            Debug.Log("Restore account success: " + response.UserAccount.Id);
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UISecuredSuccess, UIMgr.UIPanelMode.SubPanel_Cache);
            if (null != onSuccess_RestoreAccountResponse)
            {
                onSuccess_RestoreAccountResponse();
            }
        }
        else
        {
            ShowFailHint(result, false);
        }
    }
    #endregion

    #region Facebook
    /// <summary> Platform.FacebookLink 的回调: 登录成功则把此 Facebook 账号绑定到当前账号 </summary>
    public void OnCallbackFacebookLink(bool isLogin, string socialId, string token)
    {
        if (!isLogin)
        {
            Debug.LogWarning("Facebook link: not signed in");
            if (!Game_PlayerData.Account.IsBindFackbook())
            {
                ShowHint(LanguageVar.Info_FB_Unbind_Unload_ToBind_Unbind);
            }
            return;
        }

        facebookLinkId = socialId;
        facebookLinkToken = token;
        SendFacebookLink();
    }

    /// <summary> Platform.FacebookLink 的回调: 登录成功则找回此 Facebook 账号绑定的账号 </summary>
    public void OnCallbackFacebookRestore(bool isLogin, string socialId, string token)
    {
        UserAccountItem account = Game_PlayerData.Account;
        if (!isLogin)
        {
            Debug.LogWarning("Facebook restore: not signed in");
            ShowHint(account.IsBindFackbook() ? LanguageVar.Info_FB_Bind_Unload_ToRecovey_Unbind : LanguageVar.Info_FB_Unbind_Unload_ToRecovey_Unbind);
            return;
        }

        if (account.IsBindFackbook() && account.GetRealSocialId().Equals(socialId))
        {
            ShowHint(LanguageVar.Info_FB_Bind_Load_ToRecovey_Bind);
            return;
        }

        m_NetMgr.SendRestoreAccountRequest(State.EuThirdAccountType.eu_third_type_social, State.EuSocialType.eu_social_type_facebook, socialId, token);
    }

    /// <summary> 登录成功后: 重发服务器还没回复的 Facebook 绑定 </summary>
    public void CheckHasFacebookLink()
    {
        if (!string.IsNullOrEmpty(facebookLinkId))
        {
            SendFacebookLink();
        }
    }

    private void SendFacebookLink()
    {
        m_NetMgr.SendLinkThirdAccountRequest(State.EuThirdAccountType.eu_third_type_social, State.EuSocialType.eu_social_type_facebook, facebookLinkId, facebookLinkToken);
    }
    #endregion

    #region 提示
    private static PlayerData Game_PlayerData
    {
        get { return GameData.Instance().PlayerData; }
    }

    /// <summary> 请求来自打开着的邮箱或手机界面, 否则是 Facebook </summary>
    private static State.EuThirdAccountType CurThirdType
    {
        get
        {
            if (UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UISecuredPhone))
            {
                return State.EuThirdAccountType.eu_third_type_phone;
            }
            if (UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UISecuredEmail))
            {
                return State.EuThirdAccountType.eu_third_type_mail;
            }
            return State.EuThirdAccountType.eu_third_type_social;
        }
    }

    private void ShowFailHint(State.ResponseResult result, bool isGetToken)
    {
        State.EuThirdAccountType thirdType = CurThirdType;
        UserAccountItem account = Game_PlayerData.Account;
        string kind = "FB";
        bool isBind = account.IsBindFackbook();
        if (State.EuThirdAccountType.eu_third_type_mail == thirdType)
        {
            kind = "Email";
            isBind = account.IsBindEmail();
        }
        else if (State.EuThirdAccountType.eu_third_type_phone == thirdType)
        {
            kind = "Phone";
            isBind = account.IsBindPhone();
        }

        switch (result)
        {
            case State.ResponseResult.ErrThirdAccountLinkedToAnother:
                ShowHint("Info_" + kind + "_Unbind_Unload_ToBind_Bind");
                break;
            case State.ResponseResult.ErrThirdAccountNotLinked:
                ShowHint("Info_" + kind + (isBind ? "_Bind" : "_Unbind") + "_Unload_ToRecovey_Unbind");
                break;
            case State.ResponseResult.ErrThirdAccountTokenInvalid:
                // 验证码不对: 提示后回到输入验证码
                if (State.EuThirdAccountType.eu_third_type_mail == thirdType)
                {
                    UISecuredEmail.IsInputStatus = false;
                    ShowHint(LanguageVar.Info_Email_Input_Format_Code_Error);
                }
                else if (State.EuThirdAccountType.eu_third_type_phone == thirdType)
                {
                    UISecuredPhone.IsInputStatus = false;
                    ShowHint(LanguageVar.Info_Phone_Input_Format_Code_Error);
                }
                break;
            default:
                if (isGetToken)
                {
                    ShowHint(State.EuThirdAccountType.eu_third_type_phone == thirdType ? LanguageVar.Info_Phone_Code_Error : LanguageVar.Info_Email_Code_Error);
                }
                break;
        }
    }

    private static void ShowHint(string key)
    {
        if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIHintSingle))
        {
            UIHint.strHintInfo_1 = LanguageUtil.GetValue(key);
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIHintSingle, UIMgr.UIPanelMode.SubPanel_Cache);
        }
    }
    #endregion

    #region 事件监听
    public bool RegisterOnSuccess_GetThirdTokenResponse(System.Action listener)
    {
        if (null == listener)
        {
            return false;
        }
        // 同一界面再次发送时不重复注册
        onSuccess_GetThirdTokenResponse -= listener;
        onSuccess_GetThirdTokenResponse += listener;
        return true;
    }

    public bool UnRegisterOnSuccess_GetThirdTokenResponse(System.Action listener)
    {
        if (null == listener)
        {
            return false;
        }
        onSuccess_GetThirdTokenResponse -= listener;
        return true;
    }

    public bool RegisterOnSuccess_LinkThirdAccountResponse(System.Action listener)
    {
        if (null == listener)
        {
            return false;
        }
        onSuccess_LinkThirdAccountResponse -= listener;
        onSuccess_LinkThirdAccountResponse += listener;
        return true;
    }

    public bool UnRegisterOnSuccess_LinkThirdAccountResponse(System.Action listener)
    {
        if (null == listener)
        {
            return false;
        }
        onSuccess_LinkThirdAccountResponse -= listener;
        return true;
    }

    public bool RegisterOnSuccess_RestoreAccountResponse(System.Action listener)
    {
        if (null == listener)
        {
            return false;
        }
        onSuccess_RestoreAccountResponse -= listener;
        onSuccess_RestoreAccountResponse += listener;
        return true;
    }

    public bool UnRegisterOnSuccess_RestoreAccountResponse(System.Action listener)
    {
        if (null == listener)
        {
            return false;
        }
        onSuccess_RestoreAccountResponse -= listener;
        return true;
    }
    #endregion
}
