/*
 * Runs the verification-code step of securing an account by phone. StartTiming records a
 * server-time deadline, and LateUpdate counts down to it on the "send again" label until
 * FinishTiming re-enables the button. Submitting a well-formed code registers a one-shot success
 * callback on ThirdAccountMgr, then sends either a link request (Add mode) or a restore request.
 * Either success closes the cached UISecuredPhone panel. OnDisable removes both callbacks, and the
 * phone number and code pass through the shared Game_InteractData fields.
 */
using UnityEngine;

using static State;
using Sniper.Util;

public class PhoneCheck : PanelBase
{
    private static float SEND_AGAIN_TIME = 90.0f;

    private ButtonBase btnSendAgain;
    private UILabel labSendAgain;
    private UILabel labSendTo_Info;
    private UIInput inputVertCode;

    private UISecuredPhone m_UISecuredPhone;

    private string strSendAgain = "SEND AGAIN";
    /// <summary>
    /// Channel values are given on a 0–255 scale and divided by 255 to get Unity's 0–1 range, so
    /// 246/255 ≈ 0.965 and the alpha is 1.
    /// </summary>
    private Color colSendAgain = new Color(246.0f, 222.0f, 222.0f, 255.0f) / 255.0f;

    private float remainingTime;
    private int IntRemainingTime;
    /// <summary>
    /// True while no countdown is running, so LateUpdate skips all work. Init sets it and
    /// StartTiming clears it.
    /// </summary>
    private bool TimingEnd;

    void OnDisable()
    {
        ThirdAccountMgr.Instance.UnRegisterOnSuccess_LinkThirdAccountResponse(OnSuccess_LinkThirdAccountResponse);
        ThirdAccountMgr.Instance.UnRegisterOnSuccess_RestoreAccountResponse(OnSuccess_RestoreAccountResponse);
    }

    void LateUpdate()
    {
        // Recomputes the remaining milliseconds from the server clock every frame. The label is
        // only rewritten when the rounded whole-second value changes. For example, 59,400 ms
        // rounds to 59 s and keeps that text until the value rounds to 58.
        if (!TimingEnd)
        {
            remainingTime = Game_InteractData.Token_Valid_EndTime - TimeUtil.CurrentTimeMills_Server();

            if (IntRemainingTime != Mathf.RoundToInt(remainingTime / 1000))
            {
                IntRemainingTime = Mathf.RoundToInt(remainingTime / 1000);

                // Reaching zero or below (a rounded value of 0 covers anything under 500 ms) ends
                // the countdown and restores the plain label.
                if (IntRemainingTime <= 0)
                {
                    FinishTiming();
                }
                else
                {
                    // Label Text (s)
                    labSendAgain.text = strSendAgain + " (" + IntRemainingTime + "s)";
                }
            }
       }
    }
    protected override void Init()
    {
        // Guards against repeated setup, because StartTiming also calls Init and may run before
        // the panel base does.
        if (isInit)
        {
            return;
        }

        isInit = true;


        Transform trans = this.transform;

        ButtonBase.SetClickEvent(trans.Find("BtnSecureYourAccount"), OnClickSecureYourAccount);

        btnSendAgain = ButtonBase.SetClickEvent(trans.Find("BtnSendAgain"), OnClickSendAgain);

        labSendAgain = btnSendAgain.transform.Find("BtnIcon/BtnInfo").GetComponent<UILabel>();

        inputVertCode = trans.Find("VertCode/Input_VertCode").GetComponent<UIInput>();
        labSendTo_Info = trans.Find("SendTo_Info").GetComponent<UILabel>();

        // No countdown runs until StartTiming is called.
        TimingEnd = true;


        Transform transTemp = this.transform;
        // Walks from this transform up through its parents to the nearest UISecuredPhone
        // component. The loop stops at the root, where the field stays null if none was found.
        while (true)
        {
            m_UISecuredPhone = transTemp.GetComponent<UISecuredPhone>();

            if (null != m_UISecuredPhone)
            {
                break;
            }

            transTemp = transTemp.parent;

            if (null == transTemp)
            {
                break;
            }
        }
 
    }

    /// <summary>
    /// Send vert code ok --> send again timing
    /// </summary>
    public void StartTiming()
    {
        Init();

        // The deadline is the token validity span added to the current server time. LateUpdate
        // measures against this shared value.
        Game_InteractData.Token_Valid_EndTime = Game_PlayerComData.Token_Valid_Time + TimeUtil.CurrentTimeMills_Server();

        TimingEnd = false;

        remainingTime = 0;

        // Marks the button inactive and darkens its icon for the length of the countdown.
        btnSendAgain.isActive = false;
        btnSendAgain.transform.Find("BtnIcon").GetComponent<UISprite>().color = Color.black;

        TextColorUtil.SetTextColor(labSendAgain, TextColorUtil.IconColorType.Yellow_Gray);

        labSendTo_Info.text = Game_InteractData.Input_Phone.ToString();
    }

    /// <summary>
    /// Finish Count Down Timing
    /// </summary>
    public void FinishTiming()
    {
        TimingEnd = true;

        labSendAgain.text = strSendAgain;
        btnSendAgain.isActive = true;
        btnSendAgain.transform.Find("BtnIcon").GetComponent<UISprite>().color = colSendAgain;

        TextColorUtil.SetTextColor(labSendAgain, TextColorUtil.IconColorType.Yellow);
    }
    
    void OnClickSecureYourAccount(ButtonBase button)
    {
        if (InputUtil.IsCode(inputVertCode.value))
        {
            // The code is stored in shared data because both the link and restore requests read it
            // from there, along with Input_Phone.
            Game_InteractData.Input_VertCode = inputVertCode.value;

            if (SecuredMode.Add == Game_InteractData.SecuredMode)
            {
                // The success callback is registered before the request is sent so that a response
                // cannot arrive unobserved. OnDisable removes it again.
                ThirdAccountMgr.Instance.RegisterOnSuccess_LinkThirdAccountResponse(OnSuccess_LinkThirdAccountResponse);

                m_NetMgr.SendLinkThirdAccountRequest(EuThirdAccountType.eu_third_type_phone, State.EuSocialType.eu_nil, Game_InteractData.Input_Phone, Game_InteractData.Input_VertCode);
            }
            else
            {
                ThirdAccountMgr.Instance.RegisterOnSuccess_RestoreAccountResponse(OnSuccess_RestoreAccountResponse);

                m_NetMgr.SendRestoreAccountRequest(EuThirdAccountType.eu_third_type_phone, State.EuSocialType.eu_nil, Game_InteractData.Input_Phone, Game_InteractData.Input_VertCode);
            }
        }
        else
        {
            Debug.LogWarning("Input Vert Code Error!!! ");

            // A hint is shown only if none is already open, so repeated clicks do not stack
            // popups.
            if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIHintSingle))
            {
                UISecuredPhone.IsInputStatus = false;

                UIHint.strHintInfo_1 = LanguageUtil.GetValue("Info_Phone_Input_Format_Code_Error");

                UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIHintSingle, UIMgr.UIPanelMode.SubPanel_Cache);
            }
        }
    }

    private void OnClickSendAgain(ButtonBase button)
    {
        // The request's last argument is true only in Add mode, matching the flag PhoneInput
        // sends.
        m_NetMgr.SendGetThirdTokenRequest(EuThirdAccountType.eu_third_type_phone, State.EuSocialType.eu_nil, Game_InteractData.Input_Phone, SecuredMode.Add == Game_InteractData.SecuredMode);

        StartTiming();
    }

    private void OnSuccess_LinkThirdAccountResponse()
    {
        // Both link and restore success close the same cached phone panel.
        UIMgr.Instance.DisableCachePanel(UIMgr.UIPanelType.UISecuredPhone);
    }

    private void OnSuccess_RestoreAccountResponse()
    {
        UIMgr.Instance.DisableCachePanel(UIMgr.UIPanelType.UISecuredPhone);
    }

    public override void UpdateLanguage()
    {
        Transform transform = this.transform;

        SetText(transform.Find("SendTo_Topic"), "Topic_PhoneSendTo");
        SetText(transform.Find("VertCode/Topic_VertCode"), "Topic_EnterVertCode");
        SetText(transform.Find("Info_Tips"), "Info_Secured_NeverMarketing_Add_NeverSell");
        SetText(transform.Find("BtnSecureYourAccount/BtnIcon/BtnInfo"), "BT_Secure_Your_Account");
    }
}
