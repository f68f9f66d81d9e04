/*
 * Second step of securing an account by email: it counts down until a new code may be requested,
 * then sends the entered verification code. StartTiming writes an end time into Game_InteractData,
 * and LateUpdate turns it into whole seconds on the "SEND AGAIN" button until FinishTiming
 * re-enables it. A confirm click validates the code, registers a success callback with
 * ThirdAccountMgr and sends a link request in Add mode or a restore request otherwise. OnDisable
 * unregisters both callbacks so replies that arrive after the panel closes are not handled here.
 */
using static State;
using Sniper.Util;
using UnityEngine;

public class EmailCheck : PanelBase
{
    static float SEND_AGAIN_TIME = 90f;

    ButtonBase btnSendAgain;
    UILabel labSendAgain;
    UILabel labSendTo_Info;
    UIInput inputVertCode;

    string strSendAgain = "SEND AGAIN";
    Color colSendAgain = new Color(246, 222, 222, 255) / 255;// 彩色背景色

    UISecuredEmail m_UISecuredEmail;

    private void OnDisable()
    {
        ThirdAccountMgr.Instance.UnRegisterOnSuccess_LinkThirdAccountResponse(OnSuccess_LinkThirdAccountResponse);
        ThirdAccountMgr.Instance.UnRegisterOnSuccess_RestoreAccountResponse(OnSuccess_RestoreAccountResponse);
    }

    /// <summary>
    /// remainingTime is in milliseconds, and IntRemainingTime holds the last whole-second value
    /// shown; TimingEnd stops the countdown work.
    /// </summary>
    private float remainingTime;
    private int IntRemainingTime;
    private bool TimingEnd;
    private void LateUpdate()
    {
        if (!TimingEnd)
        {
            // Because the end time lives in shared Game_InteractData and is read against server
            // time, the countdown stays correct while the panel is hidden.
            remainingTime = Game_InteractData.Token_Valid_EndTime - TimeUtil.CurrentTimeMills_Server();
            // The label is rewritten only when the rounded second changes. For example, 45,400 ms
            // rounds to 45 and shows "SEND AGAIN (45s)", and frames until 44,500 ms leave it
            // alone.
            if (IntRemainingTime != Mathf.RoundToInt(remainingTime / 1000f))
            {
                IntRemainingTime = Mathf.RoundToInt(remainingTime / 1000f);

                // Rounding means the button re-enables once less than half a second remains.
                if (IntRemainingTime <= 0)
                {
                    FinishTiming();
                }
                else
                {
                    labSendAgain.text = strSendAgain + " (" + IntRemainingTime + "s)";
                }
            }
        }
    }

    protected override void Init()
    {
        // The isInit guard lets StartTiming call Init safely every time.
        if (isInit) return;
        isInit = true;

        Transform trans = this.transform;
        ButtonBase.SetClickEvent(trans.Find("BtnSecureYourAccount"), OnClickSecureYourAccount, ButtonBase.TweenType.TweenScale);
        btnSendAgain = ButtonBase.SetClickEvent(trans.Find("BtnSendAgain"), OnClickSendAgain, ButtonBase.TweenType.TweenScale);

        labSendAgain = btnSendAgain.transform.Find("BtnIcon/BtnInfo").GetComponent<UILabel>();
        inputVertCode = trans.Find("VertCode/Input_VertCode").GetComponent<UIInput>();
        labSendTo_Info = trans.Find("SendTo_Info").GetComponent<UILabel>();


        // The countdown starts idle; only StartTiming turns it on.
        TimingEnd = true;

        Transform tras = this.transform;
        // Walks up from this object through its parents to find the owning UISecuredEmail; the
        // result stays null if no ancestor has one.
        do
        {
            m_UISecuredEmail = tras.gameObject.GetComponent<UISecuredEmail>();
            if (null != m_UISecuredEmail)
            {
                break;
            }
            tras = tras.parent;
        } while (null != tras);
    }

    public void StartTiming()
    {
        // Init runs first because the button and labels used below are cached there.
        Init();

        // The end time is the token lifetime added to the current server time in milliseconds,
        // matching the millisecond arithmetic in LateUpdate.
        Game_InteractData.Token_Valid_EndTime = Game_PlayerComData.Token_Valid_Time + TimeUtil.CurrentTimeMills_Server();

        TimingEnd = false;

        remainingTime = 0f;

        // The button is disabled and greyed until the countdown finishes.
        btnSendAgain.isActive = false;
        btnSendAgain.transform.Find("BtnIcon").GetComponent<UISprite>().color = Color.black;
        TextColorUtil.SetTextColor(labSendAgain, TextColorUtil.IconColorType.Yellow_Gray);

        labSendTo_Info.text = Game_InteractData.Input_Email;
    }

    public void FinishTiming()
    {
        TimingEnd = true;

        labSendAgain.text = strSendAgain;

        btnSendAgain.isActive = true;
        btnSendAgain.transform.Find("BtnIcon").GetComponent<UISprite>().color = colSendAgain;
        TextColorUtil.SetTextColor(labSendAgain, TextColorUtil.IconColorType.Yellow);
    }

    private void OnClickSecureYourAccount(ButtonBase button)
    {
        // Only input accepted by InputUtil.IsCode is stored and sent; any other value shows a hint
        // instead.
        if (InputUtil.IsCode(inputVertCode.value))
        {
            Game_InteractData.Input_VertCode = inputVertCode.value;
            if (SecuredMode.Add == Game_InteractData.SecuredMode)
            {
                // Add Linked Account
                ThirdAccountMgr.Instance.RegisterOnSuccess_LinkThirdAccountResponse(OnSuccess_LinkThirdAccountResponse);
                // The callback is registered before the request is sent, so a fast reply still
                // reaches it.
                m_NetMgr.SendLinkThirdAccountRequest(EuThirdAccountType.eu_third_type_mail, EuSocialType.eu_nil,
                    Game_InteractData.Input_Email, Game_InteractData.Input_VertCode);
            }
            else
            {
                ThirdAccountMgr.Instance.RegisterOnSuccess_RestoreAccountResponse(OnSuccess_RestoreAccountResponse);
                m_NetMgr.SendRestoreAccountRequest(EuThirdAccountType.eu_third_type_mail, EuSocialType.eu_nil,
                    Game_InteractData.Input_Email, Game_InteractData.Input_VertCode);
            }
        }
        else
        {
            Debug.Log("Input Vert Code Error!!! ");
            // The hint is opened only if one is not already showing, so repeated clicks do not
            // stack hint panels.
            if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIHintSingle))
            {
                UISecuredEmail.IsInputStatus = false;

                // Please input your vert Code.
                UIHint.strHintInfo_1 = LanguageUtil.GetValue("Info_Email_Input_Format_Code_Error");
                UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIHintSingle, UIMgr.UIPanelMode.SubPanel_Cache);
            }
        }
    }

    private void OnClickSendAgain(ButtonBase button)
    {
        // A new token is requested for the stored email, with the Add-mode flag, and the countdown
        // restarts at once.
        m_NetMgr.SendGetThirdTokenRequest(EuThirdAccountType.eu_third_type_mail, EuSocialType.eu_nil, Game_InteractData.Input_Email,
            SecuredMode.Add == Game_InteractData.SecuredMode);

        StartTiming();
    }

    void OnSuccess_LinkThirdAccountResponse()
    {
        // A successful link closes the cached secured-email panel.
        UIMgr.Instance.DisableCachePanel(UIMgr.UIPanelType.UISecuredEmail);
    }

    void OnSuccess_RestoreAccountResponse()
    {

    }

    public override void UpdateLanguage()
    {
        Transform trans = this.transform;
        SetText(trans.Find("SendTo_Topic"), "Topic_EmailSendTo");
        SetText(trans.Find("VertCode/Topic_VertCode"), "Topic_EnterVertCode");
        SetText(trans.Find("Info_Tips"), "Info_Secured_NeverMarketing_Add_NeverSell");
        SetText(trans.Find("BtnSecureYourAccount/BtnIcon/BtnInfo"), "BT_Secure_Your_Account");
    }
}
