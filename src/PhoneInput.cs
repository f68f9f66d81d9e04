/*
 * Runs the phone-number entry step of securing an account. It shows a collapsible, recycled list
 * of country calling codes from the IDD config and preselects the code matching the platform's
 * country. On Send SMS it builds the full number and validates the local part. It then either
 * warns that the number is already bound (in Recovery mode) or requests a token from the server.
 * When the token succeeds, the callback registered with ThirdAccountMgr hands off to the enclosing
 * UISecuredPhone, and OnDisable unregisters that callback.
 */
using UnityEngine;

using System.Collections.Generic;
using System;

using static State;
using Sniper;
using Sniper.FileType.ConfigItem;


public class PhoneInput : PanelBase
{
    public enum ListStatus { Shrink, Expand }

    private UILabel labCode;
    private UISprite sprCodeSign;
    private Transform tListCode;
    private UIScrollView scrollCode;
    private MyWrapContent myWrapContent;
    private MyScrollBar myScrollBar;

    private UIInput inputMobilePhone;

    /// <summary>
    /// Drives both whether the code list is visible and which way the arrow sprite points. It is
    /// only changed through SetCodeListStatus.
    /// </summary>
    private ListStatus CODE_LIST_STATUS;

    /// <summary>
    /// The selected calling-code entry whose prefix is prepended to the typed number. It starts
    /// from the platform country and is replaced by SetCodeItem.
    /// </summary>
    private IDDCfgItem m_IDDCfgItem;

    private List<CodeItem> list_CodeItem;
    private List<IDDCfgItem> list_IDDCfgItem;

    private UISecuredPhone m_UISecuredPhone;
    
    void OnDisable()
    {
        ThirdAccountMgr.Instance.UnRegisterOnSuccess_GetThirdTokenResponse(OnSuccess_GetThirdTokenResponse);
    }
    protected override void Init()
    {

        // The order matters: references must be found before the list setup uses labCode and
        // myWrapContent, and before the list is collapsed.
        InitPhoneInputInfo();

        InitGenerageButtons();

        InitGenerageCodeItems();

        SetCodeListStatus(ListStatus.Shrink);
    }

    private void InitPhoneInputInfo()
    {
        Transform TransForm = this.transform;

        labCode = TransForm.Find("Code/Input_Code").GetComponent<UILabel>();

        sprCodeSign = TransForm.Find("Code/ListStatusSign").GetComponent<UISprite>();

        tListCode = TransForm.Find("ListCode");

        scrollCode = tListCode.Find("ScrollCode").GetComponent<UIScrollView>();

        myScrollBar = transform.Find("ListCode/MyScrollBar").GetComponent<MyScrollBar>();

        myWrapContent = scrollCode.transform.Find("Grid").GetComponent<MyWrapContent>();

        inputMobilePhone = TransForm.Find("MobileNumber/Input_MobileMumber").GetComponent<UIInput>();


        Transform transTemp = this.transform;

        // Climbs the parent chain to the nearest UISecuredPhone, which receives the hand-off once
        // the token succeeds. The loop ends with null at the root if none exists.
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

    private void InitGenerageButtons()
    {
        Transform TransForm = this.transform;


        ButtonBase.SetClickEvent(TransForm.Find("BtnSendSms"), OnClickSendSMS);

        ButtonBase.SetClickEvent(TransForm.Find("Code"), OnClickCode,ButtonBase.TweenType.None);

    }



    private void InitGenerageCodeItems()
    {
        list_IDDCfgItem = new List<IDDCfgItem>();

        list_IDDCfgItem.AddRange(Game_ConfigFileMgr.IDDCfg.Dict.Values);

        // The default selection is the config entry whose description matches the platform country
        // string.
        m_IDDCfgItem = Game_ConfigFileMgr.IDDCfg.IndexOfDes(Platform.GetCountry());

        labCode.text = m_IDDCfgItem.m_Des;

        list_CodeItem = new List<CodeItem>();

        // The scene holds one template row. It and five clones form a pool of 6 rows that
        // MyWrapContent recycles while scrolling, however many codes the config contains.
        GameObject goCodeItem = myWrapContent.transform.Find("CodeItem 0").gameObject;

        CodeItem codeItem = goCodeItem.GetComponent<CodeItem>();

        codeItem.Init();

        codeItem.m_PhoneInput = this;

        // Row colours alternate by index parity: 0, 1, 0, 1, 0, 1.
        codeItem.SetColor(0);

        list_CodeItem.Add(codeItem);


        for (int i = 1; i < 6; i++)
        {
            GameObject item = GameObject.Instantiate(goCodeItem) as GameObject;

            item.gameObject.name = "CodeItem " + i;

            // The clone is reparented to the template's parent, and its local transform is reset
            // so ResetChildPositions can lay out all six rows.
            item.transform.parent = goCodeItem.transform.parent;

            item.transform.localPosition = Vector3.zero;
            item.transform.localEulerAngles = Vector3.zero;
            item.transform.localScale = Vector3.one;

            codeItem = item.GetComponent<CodeItem>();

            codeItem.Init();

            codeItem.m_PhoneInput = this;

            codeItem.SetColor(i % 2);

            list_CodeItem.Add(codeItem);
        }

        myWrapContent.ResetChildPositions();

        // The wrap content reports which pooled row (wrapIndex 0–5) now shows which config entry
        // (realIndex). maxIndex bounds realIndex by the number of entries.
        myWrapContent.onInitializeItem += SetCodeItemInfo;

        myWrapContent.maxIndex = list_IDDCfgItem.Count;

        myScrollBar.ResetScrollBar();
    }

    #region OnClick
    private void OnClickSendSMS(ButtonBase buttonBase)
    {


        Game_InteractData.Input_PhoneNumber = inputMobilePhone.value;

        // The full number is the calling-code prefix concatenated with the typed digits. For
        // example, an m_IDD of 44 and input 7000000000 give 447000000000. Validation below checks
        // only the typed digits.
        Game_InteractData.Input_Phone = m_IDDCfgItem.m_IDD + inputMobilePhone.value;


        if (InputUtil.IsMobilePhone(Game_InteractData.Input_PhoneNumber))
        {

            // In Recovery mode, entering the exact number already bound to the current account
            // shows a hint instead of requesting a token.
            if (Game_InteractData.SecuredMode == SecuredMode.Recovery && Game_PlayerData.Account.IsBindPhone() && Game_PlayerData.Account.m_PhoneMo.Equals(Game_InteractData.Input_Phone))
            {
                if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIHintSingle))
                {
                    UIHint.strHintInfo_1 = LanguageUtil.GetValue("Info_Phone_Bind_Load_ToRecovey_Bind");

                    UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIHintSingle, UIMgr.UIPanelMode.SubPanel_Cache);
                }
            }
            else
            {


                // The callback is registered before sending, and it is removed in OnDisable.
                ThirdAccountMgr.Instance.RegisterOnSuccess_GetThirdTokenResponse(OnSuccess_GetThirdTokenResponse);

                m_NetMgr.SendGetThirdTokenRequest(EuThirdAccountType.eu_third_type_phone, State.EuSocialType.eu_nil, Game_InteractData.Input_Phone, SecuredMode.Add == Game_InteractData.SecuredMode);
            }
        }
        else
        {
            Debug.Log("Input MobilePhone is error !!! " + inputMobilePhone.value);

            if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIHintSingle))
            {
                UIHint.strHintInfo_1 = LanguageUtil.GetValue("Info_Phone_Input_Format_Account_Error");

                // The second hint line echoes the rejected input back to the player.
                UIHint.strHintInfo_2 = inputMobilePhone.value;

                UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIHintSingle, UIMgr.UIPanelMode.SubPanel_Cache);
            }
        }
    }

    private void OnClickCode(ButtonBase buttonBase)
    {

        // Toggles between the two list states; CODE_LIST_STATUS holds one of them at any time.
        if (ListStatus.Shrink == CODE_LIST_STATUS)
        {
            SetCodeListStatus(ListStatus.Expand);
        }
        else if (ListStatus.Expand == CODE_LIST_STATUS)
        {
            SetCodeListStatus(ListStatus.Shrink);
        }
        
    
    }

    private void SetCodeListStatus(ListStatus listStatus)
    {
        CODE_LIST_STATUS = listStatus;

        if (ListStatus.Shrink == CODE_LIST_STATUS)
        {
            NGUITools.SetActive(tListCode.gameObject, false);

            sprCodeSign.transform.localEulerAngles = Vector3.zero;
        }
        else if (ListStatus.Expand == CODE_LIST_STATUS)
        {
            NGUITools.SetActive(tListCode.gameObject, true);

            // Flips the arrow sprite 180 degrees to show that the list is open.
            sprCodeSign.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
        }
    }


    #endregion

    private void SetCodeItemInfo(GameObject go, int wrapIndex, int realIndex)
    {
        // Fills the pooled row with the config entry at the scrolled position.
        list_CodeItem[wrapIndex].SetCodeInfo(list_IDDCfgItem[realIndex]);
    }

    /// <summary>
    /// Called with the row's chosen entry; CodeItem holds a reference to this panel through
    /// m_PhoneInput. A null entry is logged and leaves the current selection unchanged.
    /// </summary>
    public void SetCodeItem(CodeItem codeItem, IDDCfgItem iDDCfgItem)
    {
        if (iDDCfgItem == null)
        {
            Debug.LogError("IDDCfgItem is null !!!");

            return;
        }

        m_IDDCfgItem = iDDCfgItem;

        labCode.text = m_IDDCfgItem.m_Des.ToString();

        TweenScale tScale = labCode.gameObject.GetComponent<TweenScale>();

        // Restarts the label's scale tween from its beginning so the pulse replays on every
        // selection. This requires a TweenScale component on the label.
        tScale.ResetToBeginning();

        tScale.PlayForward();

    }
    private void OnSuccess_GetThirdTokenResponse()
    {
        // A successful token request advances the enclosing panel from number input to the
        // code-check step.
        m_UISecuredPhone.Input_To_Check();
    }

    public override void UpdateLanguage()
    {
        Transform transform = this.transform;

        // The statement text depends on whether the flow is adding a phone or recovering with one.
        if (Game_InteractData.SecuredMode == SecuredMode.Add)
        {
            SetText(transform.Find("Info_Statement"), "Info_SecuredPhone_Add_Enter_Your_MobilePhone");
        }
        else
        {
            SetText(transform.Find("Info_Statement"), "Info_SecuredPhone_Recovery_Enter_Your_MobilePhone");
        }
        
        SetText(transform.Find("Code/Topic_Code"), "Topic_CountryOrRegionCode");
        SetText(transform.Find("MobileNumber/Topic_MobileNumber"), "Topic_MobileNumber");

        SetText(transform.Find("Info_Tips"), "Info_Secured_NeverMarketing_Add_NeverSell");

        SetText(transform.Find("BtnSendSms/BtnIcon/BtnInfo"), "BT_Send_SMS");
    }
}
