/*
 * Popover panel that shows one weapon or one store offer with its stats, in a mode chosen through
 * static fields set before the panel opens. Init reads POPOVERMODE and ARSENALMODE. It shows
 * either the info card with the upgrade button or the offer card with the purchase button, then
 * fills WeaponInfo. In Info mode that uses the selected gun or part's effect type; in Purchase
 * mode it uses the equipped weapon with the offered item swapped in. The chosen effect type is
 * kept in m_InfoEffectType for UpdateVal. Card events close the panel or clear isFadeOut, and
 * tutorial steps block Escape and show a mask.
 */
using UnityEngine;
using Sniper;
using Sniper.FileType.ConfigItem;
using Sniper.FileType.UserItem;
using Sniper.Tutorial;

public class UIWeaponPopover1 : PanelBase
{
    public enum PopoverMode
    {
        Info = 1,
        Purchase = 2
    };
    
    /// <summary>
    /// Static, so shared by every instance. ARSENALMODE is read only in InitPopoverInfo.
    /// POPOVERMODE is read there and again in UpdateVal and the card handlers.
    /// </summary>
    public static UIArsenal.ArsenalMode ARSENALMODE = UIArsenal.ArsenalMode.Gun;
    public static PopoverMode POPOVERMODE = PopoverMode.Info;

    public UILabel labTitle;

    CardStoreSpecialOffer cardStoreSpecialOffer;
    CardWeaponPopover cardWeaponPopover;

    WeaponInfo weaponInfo;
    Transform tUpgrade;
    Transform tBtnPurchase;

    BubbleMgr bubbleMgr;

    /// <summary>
    /// Set in InitPopoverInfo through the assignment inside the call arguments, then passed again
    /// by UpdateVal on each refresh.
    /// </summary>
    public WeaponInfo.InfoEffectType m_InfoEffectType;

    /// <summary>
    /// InitPopoverInfo has to run first, because InitAllButtons subscribes to the card components
    /// it looks up.
    /// </summary>
    protected override void Init()
    {
        InitPopoverInfo();
        InitAllButtons();
    }

    public override void UpdateVal()
    {
        if(PopoverMode.Info == POPOVERMODE)
        {
            cardWeaponPopover.UpdateVal();
            // The refresh passes a third argument of true; the first fill in InitPopoverInfo
            // leaves it out.
            weaponInfo.SetWeaponInfoExtra(Game_PlayerData.m_EquippedWeaponItem,m_InfoEffectType,true);
        }
        else
        {
            cardStoreSpecialOffer.UpdateVal();
        }
    }

    public override float FadeIn()
    {
        // Delays are set once, on the first FadeIn. The first bubble starts at once and bubble i
        // waits 0.2 + 0.02·i seconds, e.g. 0.22 s for the second and 0.24 s for the third.
        if(null == bubbleMgr)
        {
            bubbleMgr = transform.GetComponent<BubbleMgr>();
            bubbleMgr.bubbleList[0].delayTime = 0f;
            for(int i = 1;i < bubbleMgr.bubbleList.Count;++i)
            {
                bubbleMgr.bubbleList[i].delayTime = (float)(i * 0.02f) + 0.2f;
            }
        }

        return bubbleMgr.FadeIn();
    }

    public override float FadeOut(bool dontDestroy)
    {
        if (isFadeOut)
        {
            // The returned duration is the bubble fade plus 0.2 s. The delay passed to DestroySelf
            // has the same size, negated when dontDestroy is true.
            float bubbleMove = bubbleMgr.FadeOut() + 0.2f;

            int num = dontDestroy ? -1 : 1;
            DestroySelf(bubbleMove * num);

            return bubbleMove;
        }

        // Reached when a handler cleared isFadeOut: no bubble animation plays and 0 is returned.
        DestroySelf(dontDestroy ? UnFadeOutTime : 0f);

        return 0f;
    }

    public override void OnEscapeKeyPressed()
    {
        // Escape is ignored during the special-offer and equip-upgrade tutorial steps.
        if(TutorialInfoMgr.GetTutorialStep() == TutorialStep.tutorial_buy_specialoffer)
        {
            return;
        }

        if(TutorialInfoMgr.GetTutorialStep() == TutorialStep.tutorial_equip_upgrade)
        {
            return;
        }

        base.OnEscapeKeyPressed();
    }

    /// <summary>
    /// Calls the base handler directly, so the close button and card events still close the panel
    /// during the tutorial steps that block Escape.
    /// </summary>
    protected void OnDisablePanel()
    {
        base.OnEscapeKeyPressed();
    }

    void InitPopoverInfo()
    {
        Transform mContainer = transform.Find("Adapte_S/Container");

        weaponInfo = mContainer.Find("WeaponInfo").GetComponent<WeaponInfo>();

        cardStoreSpecialOffer = mContainer.Find("Card/CardStoreSpecialOffer").GetComponent<CardStoreSpecialOffer>();
        cardWeaponPopover = mContainer.Find("Card/CardWeaponPopover").GetComponent<CardWeaponPopover>();
        tUpgrade = mContainer.Find("BtnCtrl/Upgrade");
        tBtnPurchase = mContainer.Find("BtnCtrl/BtnPurchase");

        switch(POPOVERMODE)
        {
            case PopoverMode.Info:
                {
                    LanguageUtil.SetText(labTitle,"Title_WeaponPopover1_Info");

                    NGUITools.SetActive(tUpgrade.gameObject,true);
                    NGUITools.SetActive(tBtnPurchase.gameObject,false);

                    NGUITools.SetActive(cardStoreSpecialOffer.gameObject,false);
                    NGUITools.SetActive(cardWeaponPopover.gameObject,true);
                    break;
                }

            case PopoverMode.Purchase:
                {
                    LanguageUtil.SetText(labTitle,"Title_WeaponPopover1_Info");

                    NGUITools.SetActive(tUpgrade.gameObject,false);
                    NGUITools.SetActive(tBtnPurchase.gameObject,true);

                    NGUITools.SetActive(cardStoreSpecialOffer.gameObject,true);
                    NGUITools.SetActive(cardWeaponPopover.gameObject,false);

                    // The offer state is looked up by
                    // Game_InteractData.Purchase_UserStoreSpecialOfferId; the same lookup runs
                    // again below to fill the stats.
                    cardStoreSpecialOffer.SetStoreSpecialOfferID(Game_PlayerAssetData.GetStoreSpecialOfferState(Game_InteractData.Purchase_UserStoreSpecialOfferId));
                    break;
                }
        }

        if(PopoverMode.Info == POPOVERMODE)
        {
            WeaponInfo.InfoEffectType infoEffectType = WeaponInfo.InfoEffectType.Null;
            switch(ARSENALMODE)
            {
                case UIArsenal.ArsenalMode.Gun:
                    {
                        int gunId = Game_InteractData.m_SelectedWeaponItem.m_Gun.m_Id;
                        cardWeaponPopover.SetArsenalCollectionInfo(Game_ConfigFileMgr.GunCfg[gunId]);

                        infoEffectType = WeaponInfo.InfoEffectType.Gun;

                        break;
                    }

                case UIArsenal.ArsenalMode.Accessory:
                    {
                        int partId = Game_InteractData.m_SelectedWeaponItem.m_Part.m_Id;
                        cardWeaponPopover.SetArsenalCollectionInfo(Game_ConfigFileMgr.PartCfg[partId]);
                        // A part type outside the four listed leaves the effect type at Null.
                        switch((State.PartType)Game_ConfigFileMgr.PartCfg[partId].m_PartType)
                        {
                            case State.PartType.Sight:
                                infoEffectType = WeaponInfo.InfoEffectType.Sight;
                                break;

                            case State.PartType.SupportPlate:
                                infoEffectType = WeaponInfo.InfoEffectType.SupportPlate;
                                break;

                            case State.PartType.Handle:
                                infoEffectType = WeaponInfo.InfoEffectType.Handle;
                                break;

                            case State.PartType.Muzzle:
                                infoEffectType = WeaponInfo.InfoEffectType.Muzzle;
                                break;
                        }

                        break;
                    }
            }

            // The assignment inside the argument also stores the effect type for UpdateVal.
            weaponInfo.SetWeaponInfoExtra(Game_PlayerData.m_EquippedWeaponItem,m_InfoEffectType = infoEffectType);
        }
        else
        {
            WeaponInfo.InfoEffectType infoEffectType = WeaponInfo.InfoEffectType.Null;

            StoreSpecialOfferItem userStoreSpecialOfferItem = Game_PlayerAssetData.GetStoreSpecialOfferState(Game_InteractData.Purchase_UserStoreSpecialOfferId);
            StoreSpecialOfferCfgItem storeSpecialOfferCfgItem = Game_ConfigFileMgr.StoreSpecialOfferCfg[userStoreSpecialOfferItem.m_ComItem.m_Id];

            UserWeaponItem userWeaponItem = GameData.Instance().PlayerData.m_EquippedWeaponItem;
            // Slot ids are edited on a new UserWeaponItem built from the equipped weapon. The
            // preview therefore shows the equipped loadout with only the offered item's slot
            // changed. Goods of any other type leave it unchanged, with effect type Null.
            UserWeaponItem userWeaponItemTemp = new UserWeaponItem(userWeaponItem);

            switch((Item.ItemType)storeSpecialOfferCfgItem.m_GoodsItem.m_Type)
            {
                case Item.ItemType.Gun:
                    userWeaponItemTemp.m_Gun.m_Id = storeSpecialOfferCfgItem.m_GoodsItem.m_Id;
                    infoEffectType = WeaponInfo.InfoEffectType.Gun;
                    break;

                case Item.ItemType.Sight:
                    userWeaponItemTemp.m_Sight.m_Id = storeSpecialOfferCfgItem.m_GoodsItem.m_Id;
                    infoEffectType = WeaponInfo.InfoEffectType.Sight;
                    break;

                case Item.ItemType.SupportPlate:
                    userWeaponItemTemp.m_Supportplate.m_Id = storeSpecialOfferCfgItem.m_GoodsItem.m_Id;
                    infoEffectType = WeaponInfo.InfoEffectType.SupportPlate;
                    break;

                case Item.ItemType.Handle:
                    userWeaponItemTemp.m_Handle.m_Id = storeSpecialOfferCfgItem.m_GoodsItem.m_Id;
                    infoEffectType = WeaponInfo.InfoEffectType.Handle;
                    break;

                case Item.ItemType.Muzzle:
                    userWeaponItemTemp.m_Muzzle.m_Id = storeSpecialOfferCfgItem.m_GoodsItem.m_Id;
                    infoEffectType = WeaponInfo.InfoEffectType.Muzzle;
                    break;
            }            

            // Purchase mode fills both the main and the top stat blocks from the same modified
            // item.
            weaponInfo.SetWeaponInfo(userWeaponItemTemp,m_InfoEffectType = infoEffectType);
            weaponInfo.SetWeaponInfoTop(userWeaponItemTemp,m_InfoEffectType = infoEffectType);
        }
    }

    void InitAllButtons()
    {
        Transform mContainer = transform.Find("Adapte_S/Container");

        ButtonBase.SetClickEvent(mContainer.Find("Title Anchor/CrossBtn").gameObject,OnCrossBtnClick,ButtonBase.TweenType.TweenScale);

        cardStoreSpecialOffer.OnPurchase += OnClickPurchase;

        cardWeaponPopover.onUpgrade += OnClickUpdate;
        cardWeaponPopover.onSelect += OnClickSelect;
        cardWeaponPopover.onGetFromChest += OnClickGetFromChest;
    }

    void OnCrossBtnClick(ButtonBase btnBase)
    {
        OnDisablePanel();
    }

    void OnClickPurchase(CardStoreSpecialOffer cardStoreSpecialOffer, State.ConsumeResult consumeResult)
    {
        if(PopoverMode.Purchase == POPOVERMODE)
        {
            switch(consumeResult)
            {
                // Only a successful purchase closes the panel; shortages and errors leave it open.
                case State.ConsumeResult.OK:            //可以
                    OnDisablePanel();
                    break;

                case State.ConsumeResult.ShortageDiamond:   //没有足够钻石
                case State.ConsumeResult.ShortageGold:      //没有足够金币
                    break;

                case State.ConsumeResult.Error:             //出现其他错误
                    break;
            }
        }
    }

    void OnClickUpdate(CardWeaponPopover cardWeaponPopover, State.ConsumeResult consumeResult)
    {
        if(PopoverMode.Info == POPOVERMODE)
        {
            switch(consumeResult)
            {
                case State.ConsumeResult.OK:                //可以
                    break;

                case State.ConsumeResult.ShortageDiamond:   //没有足够钻石
                case State.ConsumeResult.ShortageGold:      //没有足够金币
                    // A failed upgrade clears isFadeOut, so the later FadeOut skips the bubble
                    // animation and returns 0.
                    isFadeOut = false;
                    break;

                case State.ConsumeResult.Error:             //出现其他错误
                    break;
            }
        }
    }

    void OnClickSelect()
    {
        OnDisablePanel();
    }

    void OnClickGetFromChest()
    {
    }

    public override void UpdateTutorial()
    {
        // The mask lives under "Adapte_F", apart from the "Adapte_S/Container" hierarchy used
        // elsewhere.
        Transform mainContainer = transform.Find("Adapte_F");
        UIWidget widget = mainContainer.Find("TutorialMask").GetComponent<UIWidget>();

        bool enable = false;
        // The mask shows only during the special-offer tutorial. In its purchase sub-step, the
        // purchase button's depth is set from the mask's depth so it is layered with the mask.
        if(TutorialInfoMgr.GetTutorialStep() == TutorialStep.tutorial_buy_specialoffer)
        {
            enable = true;

            if(TutorialInfoMgr.GetTutorialSpecialOfferStep() == TutorialSpecialOfferStep.purchase)
            {
                MaskUtil.SetWidgetDepth(tBtnPurchase,widget.depth,true,true);
            }
        }

        // Toggles the mask only when its state differs from what is wanted, so repeated calls
        // change nothing.
        if(enable != NGUITools.GetActive(widget.gameObject))
        {
            NGUITools.SetActive(widget.gameObject,enable);
        }
    }
}
