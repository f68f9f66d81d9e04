/*
 * First step of securing an account by email: it reads an address, checks it, and asks the server
 * to send a token. Init pre-fills the field from Game_InteractData.Input_Email and finds the
 * UISecuredEmail ancestor. A click validates the address. In Recovery mode it shows a hint if the
 * address is already the account's bound one; otherwise it registers a success callback and sends
 * the token request. On success the ancestor's Input_To_Check moves on to the check step, and
 * OnDisable unregisters the callback.
 */
using System;
using static State;
using UnityEngine;

public class EmailInput : PanelBase
{
    UIInput inputEmailAddress;

    UISecuredEmail m_UISecuredEmail;

    private void OnDisable()
    {
        ThirdAccountMgr.Instance.UnRegisterOnSuccess_GetThirdTokenResponse(OnSuccess_GetThirdTokenResponse);
    }

    protected override void Init()
    {
        Transform trans = this.transform;

        ButtonBase.SetClickEvent(trans.Find("BtnSendEmail"), OnClickSendEmail, ButtonBase.TweenType.TweenScale);

        inputEmailAddress = trans.Find("EmailAddress/Input_EmialAddress").GetComponent<UIInput>();
        // Pre-filling from shared data keeps the last typed address when the panel is shown again.
        inputEmailAddress.value = Game_InteractData.Input_Email;

        Transform tras = this.transform;
        // Searches this object and then each parent for UISecuredEmail; a null result is logged,
        // and OnSuccess_GetThirdTokenResponse checks for it again.
        do
        {
            m_UISecuredEmail = tras.gameObject.GetComponent<UISecuredEmail>();
            if (null != m_UISecuredEmail)
            {
                break;
            }
            tras = tras.parent;
        } while (null != tras);

        if(null == m_UISecuredEmail)
        {
            UnityEngine.Debug.LogError("UISecuredEmail is null !!!");
        }
    }

    public void OnClickSendEmail(ButtonBase buttonBase)
    {
        // The typed address is stored before validation, so even an invalid entry is kept for
        // pre-filling and for later steps.
        Game_InteractData.Input_Email = inputEmailAddress.value;
        if (InputUtil.IsEmail(Game_InteractData.Input_Email))
        {
            // Recovering onto the address already bound to this account makes no request; the
            // player only sees a hint.
            if (Game_InteractData.SecuredMode == State.SecuredMode.Recovery &&
                Game_PlayerData.Account.IsBindEmail() &&
                Game_PlayerData.Account.m_MailAddr.Equals(Game_InteractData.Input_Email))
            {
                if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIHintSingle))
                {
                    UIHint.strHintInfo_1 = LanguageUtil.GetValue("Info_Email_Bind_Load_ToRecovey_Bind");
                    UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIHintSingle, UIMgr.UIPanelMode.SubPanel_Cache);
                }
            }
            else
            {
                // The callback is registered before the request is sent, so the reply can reach
                // it.
                ThirdAccountMgr.Instance.RegisterOnSuccess_GetThirdTokenResponse(OnSuccess_GetThirdTokenResponse);
                // The last argument tells the server whether this is the Add flow (true) or the
                // Recovery flow (false).
                m_NetMgr.SendGetThirdTokenRequest(EuThirdAccountType.eu_third_type_mail, EuSocialType.eu_nil, Game_InteractData.Input_Email,
                    State.SecuredMode.Add == Game_InteractData.SecuredMode);
            }
        }
        else
        {
            Debug.Log("Input Email is error !!! " + inputEmailAddress.value);
            // The hint is skipped if one is already open; its second line echoes the rejected
            // input.
            if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIHintSingle))
            {
                UIHint.strHintInfo_1 = LanguageUtil.GetValue("Info_Email_Input_Format_Account_Error");
                UIHint.strHintInfo_2 = inputEmailAddress.value;
                UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIHintSingle, UIMgr.UIPanelMode.SubPanel_Cache);
            }
        }
    }

    void OnSuccess_GetThirdTokenResponse()
    {
        if(null != m_UISecuredEmail)
        {
            m_UISecuredEmail.Input_To_Check();
        }
        else
        {
            Debug.LogError("m_UISecuredEmail is null !!!");
        }
    }

    public override void UpdateLanguage()
    {
        Transform trans = this.transform;

        // The statement text depends on whether the flow is Add or Recovery.
        if (State.SecuredMode.Add == Game_InteractData.SecuredMode)
        {
            SetText(trans.Find("Info_Statement"), "Info_SecuredEmail_Add_Enter_Your_Email");
        }
        else
        {
            SetText(trans.Find("Info_Statement"), "Info_SecuredEmail_Recovery_Enter_Your_Email");
        }

        SetText(trans.Find("EmailAddress/Topic_EmailAddress"), "Topic_EmailAddress");
        SetText(trans.Find("Info_Tips"), "Info_Secured_NeverMarketing_Add_NeverSell");
        SetText(trans.Find("BtnSendEmail/BtnIcon/BtnInfo"), "BT_Send_Email");
    }
}
