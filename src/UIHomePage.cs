/*
 * Runs the home page: the player's name, cup count and avatar, a sale button that is shown only
 * while store promotions exist, and red points for achievements, mail and the daily bonus. Init
 * runs once and caches the labels, avatar and sale objects, then binds the buttons. The buttons
 * either open a sub-panel, unless one already exists, or hand off to UIMainMenu. FadeIn also
 * enables the crates page and keeps the sale particle hidden for 0.4 s. FadeOut waits 0.25 s
 * before the bubble animation and the destroy call. UpdateVal refreshes the player info and
 * UpdateNotify refreshes the red points.
 */
using Sniper;
using Sniper.Avatar;
using Sniper.Mgr;
using UnityEngine;

public class UIHomePage : PanelBase
{
    private BubbleMgr bubbleMgr;

    private UILabel playerNameLabel;
    private UILabel playerScoreLabel;
    private AvatarNodeSc avatarNodeSc;

    private GameObject gSalePartical;
    private GameObject gSaleBtn;

    private UISprite sprRedPointPlayerInfo;
    private UISprite sprRedPointDaily;
    private UISprite sprRedPointSocial;

    protected override void Init()
    {
        if (isInit)
        {
            return;
        }

        isInit = true;
        bubbleMgr = transform.GetComponent<BubbleMgr>();
        InitHomePageInfo();
        InitAllButtons();
    }

    public override float FadeIn()
    {
        Init();
        // Every home page fade-in also brings up the crates page as a panel.
        UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UICratesPage, UIMgr.UIPanelMode.Panel);
        // The sale particle stays hidden until DelayFadeIn turns it on, so it does not show while
        // the bubbles are still animating in.
        NGUITools.SetActive(gSalePartical, false);

        bubbleMgr.FadeIn();
        StartCoroutine(DelayFadeIn(0.4f));

        // Returns 0 although the bubble and delayed particle animations keep running, so callers
        // are not told to wait.
        return 0f;
    }

    public override float FadeOut(bool dontDestroy)
    {
        // Unity cannot start a coroutine on an inactive object, so an inactive page skips the
        // fade-out and the DestroySelf call.
        if (gameObject.activeSelf)
        {
            StartCoroutine(DelayToFadeOut(0.25f, dontDestroy));
        }

        return 0f;
    }

    public override void UpdateVal()
    {
        SetHomePageInfo();
    }

    System.Collections.IEnumerator DelayFadeIn(float delay = 0.1f)
    {
        yield return new WaitForSeconds(delay);

        Transform containerTrans = transform.Find("Adapte_S/Anchor_Top/Container");
        UISprite sprSale = containerTrans.Find("SaleBtn/SaleBtn").GetComponent<UISprite>();

        NGUITools.SetActive(gSalePartical, true);
        // Matches the particle's render queue to the sale sprite so the effect draws in the right
        // order relative to it.
        UiUtil.SetRenderQueue(sprSale, gSalePartical.transform.GetChild(0).GetComponent<ParticleSystem>());
    }

    System.Collections.IEnumerator DelayToFadeOut(float time, bool dontDestroy)
    {
        yield return new WaitForSeconds(time);
        NGUITools.SetActive(gSalePartical, false);
        // The destroy delay is the bubble fade-out time plus 0.3 s, and the sign carries
        // dontDestroy as in the other panels.
        float delay = bubbleMgr.FadeOut() + 0.3f;
        int i = dontDestroy ? -1 : 1;
        DestroySelf(delay * i);
    }

    private void InitHomePageInfo()
    {
        Transform tempTransform;
        tempTransform = transform.Find("Adapte_S/Anchor_Top/Container/PlayerInfo");
        playerNameLabel = tempTransform.Find("PlayerName").GetComponent<UILabel>();
        avatarNodeSc = tempTransform.Find("PlayerInfoBtn/AvatarNodeSc").GetComponent<AvatarNodeSc>();
        playerScoreLabel = tempTransform.Find("PlayerScore").GetComponent<UILabel>();

        tempTransform = transform.Find("Adapte_S/Anchor_Top/Container");
        gSaleBtn = tempTransform.Find("SaleBtn").gameObject;
        gSalePartical = tempTransform.Find("SaleBtn/SalePartical").gameObject;
    }

    private void InitAllButtons()
    {
        Transform tempTransform = transform.Find("Adapte_S/Anchor_Top/Container");
        ButtonBase.SetClickEvent(tempTransform.Find("Social/SocialBtn"), OnSocialBtnClick, ButtonBase.TweenType.TweenColor);
        ButtonBase.SetClickEvent(tempTransform.Find("PlayerInfo/InfoBtn"), OnPlayerInfoBtnClick, ButtonBase.TweenType.TweenColor);
        ButtonBase.SetClickEvent(tempTransform.Find("DailyBonusBtn"), OnDailyBonusBtnClick, ButtonBase.TweenType.TweenColor);
        ButtonBase.SetClickEvent(tempTransform.Find("SaleBtn"), OnClickSale, ButtonBase.TweenType.TweenColor);
        ButtonBase.SetClickEvent(transform.Find("Adapte_S/Anchor_Center/BattleBtn"), OnBattleBtnClick, ButtonBase.TweenType.TweenScale);
    }

    private void OnBattleBtnClick(ButtonBase btnBase)
    {
        UIMainMenu.Instance.OnMatchFieldClick();
    }

    private void SetHomePageInfo()
    {
        playerNameLabel.text = Game_PlayerData.name;
        playerScoreLabel.text = Game_PlayerData.Cup.ToString();
        avatarNodeSc.UpdateInfo(Game_PlayerData.BaseItem, true);

        // A null or empty promotion list hides the sale button. Scale zero is set together with
        // deactivation, and scale one is restored when the button is shown.
        if (!(null == Game_PlayerComData.StorePromotionItems) && Game_PlayerComData.StorePromotionItems.Count > 0)
        {
            gSaleBtn.transform.localScale = Vector3.one;
            NGUITools.SetActive(gSaleBtn.gameObject, true);
        }
        else
        {
            gSaleBtn.transform.localScale = Vector3.zero;
            NGUITools.SetActive(gSaleBtn.gameObject, false);
        }
    }

    private void OnPlayerInfoBtnClick(ButtonBase btnBase)
    {
        // Points the info panel at the local player's own id before opening it.
        Game_InteractData.PlayerInfoTargetId = Game_PlayerData.BaseItem.m_Id;
        // If the panel already exists, nothing is opened, which also avoids stacking duplicates
        // from repeated clicks.
        if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIPlayerInfo))
        {
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIPlayerInfo, UIMgr.UIPanelMode.SubPanel_Cache);
        }
    }

    private void OnSocialBtnClick(ButtonBase btnBase)
    {
        if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UISocialContact))
        {
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UISocialContact, UIMgr.UIPanelMode.SubPanel_Cache);
        }
    }

    private void OnDailyBonusBtnClick(ButtonBase btnBase)
    {
        if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIFreeBonus))
        {
            // The bonus panel opens in the "over" mode when today's login reward has already been
            // claimed, and in the "available" mode otherwise.
            UIFreeBonus.FREE_BONUS_MODE = Game_PlayerComData.DailyLoginRewardStatus.m_Rewarded ? UIFreeBonus.FreeBonusMode.FreeBonusMode_Over : UIFreeBonus.FreeBonusMode.FreeBonusMode_Available;
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIFreeBonus, UIMgr.UIPanelMode.SubPanel_Cache);
        }
    }

    private void OnClickSale(ButtonBase buttonBase)
    {
        // Selects the super-sale tab before the store opens, so the store shows the promotions.
        UIStore.current_ItemUIType = UIStore.ItemUIType.SuperSale;
        UIMainMenu.Instance.OnStorePurchaseClick();
    }

    public override void UpdateNotify()
    {
        SetRedPoint();
    }

    public void SetRedPoint()
    {
        Transform tempTransform = transform.Find("Adapte_S/Anchor_Top/Container");

        // Each red-point sprite is looked up on the first call and cached in its field.
        if (null == sprRedPointPlayerInfo)
        {
            sprRedPointPlayerInfo = tempTransform.Find("PlayerInfo/PlayerInfoBtn/RedPoint").GetComponent<UISprite>();
        }
        // Lit while any achievement is completed but not yet rewarded.
        sprRedPointPlayerInfo.enabled = AchMgr.Instance.GetCompletedAndNoRewarded() > 0;

        if (null == sprRedPointSocial)
        {
            sprRedPointSocial = tempTransform.Find("Social/SocialBtn/BtnIcon/RedPoint").GetComponent<UISprite>();
        }
        // Lit for unread mail, mail with attachments, or an FbRewardState of 1.
        sprRedPointSocial.enabled = MailMgr.Instance.GetMail_UnRead() > 0 || MailMgr.Instance.GetMail_HasAttachment() > 0 || Game_PlayerComData.LinkThirdRewardStatus.m_FbRewardState == 1;

        if (null == sprRedPointDaily)
        {
            sprRedPointDaily = tempTransform.Find("DailyBonusBtn/BtnIcon/RedPoint").GetComponent<UISprite>();
        }
        sprRedPointDaily.enabled = !Game_PlayerComData.DailyLoginRewardStatus.m_Rewarded;
    }
}
