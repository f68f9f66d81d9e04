/*
 * Lists the player's Facebook, email and phone links, and lets the player add any that are
 * missing. Init runs once: it builds the buttons, then greys out each one whose account is already
 * bound and sets the title's linked or unlinked icon. Facebook goes through a platform call. Email
 * and phone open their own sub-panels, after first setting the shared
 * Game_InteractData.SecuredMode to Add so those panels show their "add" title. Fading in and out
 * is driven by a BubbleMgr on the same object.
 */
using UnityEngine;

public class UISecuredAccount : PanelBase
{

    #region 私有成员
    private ButtonBase btnAddYourFacebook;
    private ButtonBase btnAddYourEmail;
    private ButtonBase btnAddYourPhone;
    private BubbleMgr bubbleMgr;
    #endregion

    /// <summary>
    /// The isInit guard stops a second call from registering click handlers again. Buttons must
    /// exist before SetSecuredAccountInfo styles them.
    /// </summary>
    protected override void Init()
    {
        if (isInit) return;
        isInit = true;
        InitSecuredAccountInfo();
        InitGenerateButtons();
        SetSecuredAccountInfo();
    }

    public override float FadeIn()
    {
        // The BubbleMgr is fetched once. Its delays are staggered as i × 0.02 + 0.2, so bubble 1
        // starts at 0.22 s and bubble 3 at 0.26 s, while bubble 0 starts at once.
        if (bubbleMgr == null)
        {
            bubbleMgr = transform.GetComponent<BubbleMgr>();

            bubbleMgr.bubbleList[0].delayTime = 0.0f;
            for (int i = 1; i < bubbleMgr.bubbleList.Count; i++)
            {
                bubbleMgr.bubbleList[i].delayTime = i * 0.02f + 0.2f;
            }
        }
        return bubbleMgr.FadeIn();
    }

    public override float FadeOut(bool dontDestroy)
    {
        if (isFadeOut)
        {
            // The returned delay is the bubble fade time plus 0.2 s. When dontDestroy is set,
            // DestroySelf is given the same amount negated, but the positive value is still
            // returned.
            float dl = bubbleMgr.FadeOut() + 0.2f;
            int flag = dontDestroy ? -1 : 1;
            DestroySelf(dl * flag);
            return dl;
        }
        else
        {
            DestroySelf(dontDestroy ? UnFadeOutTime : 0.0f);
            return 0.0f;
        }
    }

    #region 私有函数
    private void InitSecuredAccountInfo()
    {

    }

    private void InitGenerateButtons()
    {
        Transform container = transform.Find("Adapte_S/Container");
        ButtonBase.SetClickEvent(container.Find("Title Anchor/CrossBtn"), OnClickCross);
        btnAddYourFacebook = ButtonBase.SetClickEvent(container.Find("LinkArea/FacebookCell/BtnAddYourFacebook"), OnClickAddYourFacebook);
        btnAddYourEmail = ButtonBase.SetClickEvent(container.Find("LinkArea/EmailCell/BtnAddYourEmail"), OnClickAddYourEmail);
        btnAddYourPhone = ButtonBase.SetClickEvent(container.Find("LinkArea/PhoneCell/BtnAddYourPhone"), OnClickAddYourPhone);
    }

    private void SetSecuredAccountInfo()
    {
        // A bound account disables its button, so it can't be added twice.
        SetButtonStatus(btnAddYourFacebook, Game_PlayerData.Account.IsBindFackbook());
        SetButtonStatus(btnAddYourEmail, Game_PlayerData.Account.IsBindEmail());
        SetButtonStatus(btnAddYourPhone, Game_PlayerData.Account.IsBindPhone());

        Transform container = transform.Find("Adapte_S/Container");
        UISprite biaotikuangDuigouIcon = container.Find("Title Anchor/biaotikuang/Icon_Linked").GetComponent<UISprite>();
        UISprite biaotikuangQuxiaoIcon = container.Find("Title Anchor/biaotikuang/Icon_Unlinked").GetComponent<UISprite>();
        // The two title icons are always set to opposite states. "Linked" shows once any
        // third-party account is bound.
        biaotikuangDuigouIcon.enabled = !Game_PlayerData.Account.IsNotBindAnyThirdAct();
        biaotikuangQuxiaoIcon.enabled = Game_PlayerData.Account.IsNotBindAnyThirdAct();
    }

    private void SetButtonStatus(ButtonBase buttonBase, bool isBind)
    {
        // Skips a button that was not found, so a missing cell does not stop the others from being
        // styled.
        if (null == buttonBase) return;
        UISprite icon = buttonBase.transform.Find("BtnIcon").GetComponent<UISprite>();
        UISprite choise = buttonBase.transform.Find("BtnIcon/choise").GetComponent<UISprite>();
        UILabel btnInfo = buttonBase.transform.Find("BtnIcon/BtnInfo").GetComponent<UILabel>();
        
        buttonBase.enabled = !isBind;
        // The icon is darkened only when bound. When unbound, the icon's current color is kept
        // rather than restored.
        icon.color = isBind ? Color.black : icon.color;
        choise.enabled = isBind;
        Sniper.Util.TextColorUtil.SetTextColor(btnInfo, isBind ? Sniper.Util.TextColorUtil.IconColorType.disable : Sniper.Util.TextColorUtil.IconColorType.normal);
    }

    #endregion

    #region 事件函数
    private void OnClickCross(ButtonBase button)
    {
        OnEscapeKeyPressed();
    }

    /// <summary>
    /// 添加facebook按钮回调
    /// </summary>
    private void OnClickAddYourFacebook(ButtonBase button)
    {
        Platform.FacebookLink(ThirdAccountMgr.Instance.OnCallbackFacebookLink);
    }
    /// <summary>
    /// 添加email按钮回调
    /// </summary>
    private void OnClickAddYourEmail(ButtonBase button)
    {
        // The panel opens only if it is not already open, which stops double taps from stacking
        // panels. SecuredMode is set before opening, because the opened panel reads it when
        // building its title.
        if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UISecuredEmail))
        {
            Game_InteractData.SecuredMode = State.SecuredMode.Add;
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UISecuredEmail, UIMgr.UIPanelMode.SubPanel_Cache);
        }
    }
    /// <summary>
    /// 添加电话按钮回调
    /// </summary>
    private void OnClickAddYourPhone(ButtonBase button)
    {
        if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UISecuredPhone))
        {
            Game_InteractData.SecuredMode = State.SecuredMode.Add;
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UISecuredPhone, UIMgr.UIPanelMode.SubPanel_Cache);
        }
    }
    #endregion

    #region 多语言接口
    /// <summary>
    /// Uses the button fields assigned in InitGenerateButtons, so it depends on Init having run
    /// first.
    /// </summary>
    public override void UpdateLanguage()
    {
        Transform container = transform.Find("Adapte_S/Container");
        SetText(container.Find("Title Anchor/biaotikuang/wenzi"), "Title_SecuredAccount");

        SetText(container.Find("LinkArea/LinkInfoCell/LinkInfo"), "Info_Add_Account_To_Secured");
        SetText(btnAddYourFacebook.transform.Find("BtnIcon/BtnInfo"), "BT_Add_Your_Facebook");
        SetText(btnAddYourEmail.transform.Find("BtnIcon/BtnInfo"), "BT_Add_Your_Email");
        SetText(btnAddYourPhone.transform.Find("BtnIcon/BtnInfo"), "BT_Add_Your_Phone");
    }
    #endregion

}
