/*
 * Side-by-side comparison panel: the left card shows the equipped gun or part, and the right card
 * the item selected in Game_InteractData, each with a WeaponInfo stat block. After start,
 * SetPopoverInfo picks the two ids for the current ARSENAL_MODE; for accessories it also records
 * the part type in a static field. UpdateVal then builds two weapon items from the equipped weapon
 * with those ids swapped in, and fills both stat blocks. Card events close the panel, open the
 * store or clear isFadeOut. Tutorial steps block Escape and layer highlighted buttons against a
 * mask.
 */
using UnityEngine;
using Sniper;
using Sniper.FileType.ConfigItem;
using Sniper.FileType.UserItem;
using Sniper.Tutorial;

public class UIWeaponPopover2 : PanelBase
{
    public static UIArsenal.ArsenalMode ARSENAL_MODE = UIArsenal.ArsenalMode.Gun;
    /// <summary>
    /// Static, and rewritten by each SetPopoverInfo in accessory mode. UpdatePopoverInfo switches
    /// on it to decide which slot the two ids belong to.
    /// </summary>
    static State.PartType ARSENALPARTMODE = State.PartType.Sight;

    /// <summary>
    /// Ids of the equipped (left) and selected (right) gun or part. Both stay -1 until
    /// SetPopoverInfo runs, and UpdatePopoverInfo uses them directly.
    /// </summary>
    int leftWeaponId = -1;
    int rightWeaponId = -1;

    CardWeaponPopover cardWeaponPopover1;
    CardWeaponPopover cardWeaponPopover2;

    public UILabel labTitleName;
    Transform tUpgrade;

    WeaponInfo weaponInfo1;
    WeaponInfo weaponInfo2;

    BubbleMgr bubbleMgr;

    protected override void Init()
    {
        InitPopoverInfo();
        InitAllButtons();
    }

    public override float FadeIn()
    {
        // Delays are set once, on the first FadeIn: bubble 0 starts at once and bubble i waits 0.2
        // + 0.02·i seconds, e.g. 0.26 s for the third.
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
            // The returned duration is the bubble fade plus 0.2 s; the DestroySelf delay is
            // negated when dontDestroy is true.
            float bubbleMove = bubbleMgr.FadeOut() + 0.2f;
            
            int num = dontDestroy ? -1 : 1;
            DestroySelf(bubbleMove * num);

            return bubbleMove;
        }
        
        DestroySelf(dontDestroy ? UnFadeOutTime : 0f);
        
        return 0f;
    }

    /// <summary>
    /// Fills the cards after start; UpdatePopoverInfo relies on the ids and part type set here.
    /// </summary>
    protected override void UpdateAfterStart()
    {
        SetPopoverInfo();
    }

    public override void UpdateVal()
    {
        UpdatePopoverInfo();
    }

    public override void OnEscapeKeyPressed()
    {
        if(TutorialInfoMgr.GetTutorialStep() == TutorialStep.tutorial_equip_upgrade)
        {
            return;
        }

        // Escape is also blocked while the equip-upgrade sub-step is upgrade, whatever the main
        // tutorial step.
        if(TutorialInfoMgr.GetTutorialEquipUpgradeStep() == TutorialEquipUpgradeStep.upgrade)
        {
            return;
        }

        base.OnEscapeKeyPressed();
    }

    /// <summary>
    /// The base call skips the tutorial checks above, so the close button and card events can still
    /// close the panel.
    /// </summary>
    void OnDisablePanel()
    {
        base.OnEscapeKeyPressed();
    }

    void InitPopoverInfo()
    {
        Transform mContainer = transform.Find("Adapte_S/Container");

        tUpgrade = mContainer.Find("Upgrade");

        cardWeaponPopover1 = mContainer.Find("Cell 1/CardWeaponPopover").GetComponent<CardWeaponPopover>();
        cardWeaponPopover2 = mContainer.Find("Cell 2/CardWeaponPopover").GetComponent<CardWeaponPopover>();

        weaponInfo1 = mContainer.Find("WeaponInfo/WeaponInfo 1").GetComponent<WeaponInfo>();
        weaponInfo2 = mContainer.Find("WeaponInfo/WeaponInfo 2").GetComponent<WeaponInfo>();
    }

    void InitAllButtons()
    {
        Transform mContainer = transform.Find("Adapte_S/Container");

        ButtonBase.SetClickEvent(mContainer.Find("Title Anchor/CrossBtn").gameObject,OnCrossBtnClick,ButtonBase.TweenType.TweenScale);

        cardWeaponPopover1.onSelect += OnClickSelect;
        cardWeaponPopover2.onSelect += OnClickSelect;

        cardWeaponPopover1.onUpgrade += OnClickUpdate;
        cardWeaponPopover2.onUpgrade += OnClickUpdate;

        cardWeaponPopover1.onGetFromChest += OnClickGetFromChest;
        cardWeaponPopover2.onGetFromChest += OnClickGetFromChest;
    }

    void SetPopoverInfo()
    {
        switch(ARSENAL_MODE)
        {
            case UIArsenal.ArsenalMode.Gun:
                {
                    leftWeaponId = Game_PlayerData.m_EquippedWeaponItem.m_Gun.m_Id;
                    rightWeaponId = Game_InteractData.m_SelectedWeaponItem.m_Gun.m_Id;

                    cardWeaponPopover1.SetArsenalCollectionInfo(Game_ConfigFileMgr.GunCfg[Game_PlayerData.m_EquippedWeaponItem.m_Gun.m_Id]);
                    cardWeaponPopover2.SetArsenalCollectionInfo(Game_ConfigFileMgr.GunCfg[Game_InteractData.m_SelectedWeaponItem.m_Gun.m_Id]);

                    break;
                }

            case UIArsenal.ArsenalMode.Accessory:
                {
                    PartCfgItem cfgItem = Game_ConfigFileMgr.PartCfg[Game_InteractData.m_SelectedWeaponItem.m_Part.m_Id];
                    // The selected part's configured type decides which equipped slot supplies the
                    // left id. A type outside the four cases leaves leftWeaponId at its earlier
                    // value.
                    ARSENALPARTMODE = (State.PartType)cfgItem.m_PartType;

                    rightWeaponId = Game_InteractData.m_SelectedWeaponItem.m_Part.m_Id;

                    switch(ARSENALPARTMODE)
                    {
                        case State.PartType.Sight:
                            leftWeaponId = Game_PlayerData.m_EquippedWeaponItem.m_Sight.m_Id;
                            break;

                        case State.PartType.SupportPlate:
                            leftWeaponId = Game_PlayerData.m_EquippedWeaponItem.m_Supportplate.m_Id;
                            break;

                        case State.PartType.Handle:
                            leftWeaponId = Game_PlayerData.m_EquippedWeaponItem.m_Handle.m_Id;
                            break;

                        case State.PartType.Muzzle:
                            leftWeaponId = Game_PlayerData.m_EquippedWeaponItem.m_Muzzle.m_Id;
                            break;
                    }

                    cardWeaponPopover1.SetArsenalCollectionInfo(Game_ConfigFileMgr.PartCfg[leftWeaponId]);
                    cardWeaponPopover2.SetArsenalCollectionInfo(Game_ConfigFileMgr.PartCfg[rightWeaponId]);

                    break;
                }
        }

        LanguageUtil.SetText(labTitleName,"Title_WeaponPopover1_Info");
    }

    void UpdatePopoverInfo()
    {
        bool isBuy = true;
        bool isLook = false;

        WeaponInfo.InfoEffectType infoEffectType = WeaponInfo.InfoEffectType.Null;

        // Two items are built from the equipped weapon and only the compared slot is changed on
        // each. All other slots match, so the stat difference comes from that one item.
        UserWeaponItem userWeaponItem1 = new UserWeaponItem(Game_PlayerData.m_EquippedWeaponItem);
        UserWeaponItem userWeaponItem2 = new UserWeaponItem(Game_PlayerData.m_EquippedWeaponItem);
        switch(ARSENAL_MODE)
        {
            case UIArsenal.ArsenalMode.Gun:
                {
                    // isLook is true when the selected item's m_Unlock is non-zero. For example, a
                    // gun with m_Unlock 0 gets SetWeaponInfo on the right instead of
                    // SetWeaponInfoExtra.
                    isLook = !(0 == Game_PlayerAssetData.GetGunInfoItem(rightWeaponId).m_Unlock);
                    infoEffectType = WeaponInfo.InfoEffectType.Gun;

                    userWeaponItem1.m_Gun.m_Id = leftWeaponId;
                    userWeaponItem2.m_Gun.m_Id = rightWeaponId;

                    break;
                }
            case UIArsenal.ArsenalMode.Accessory:
                {
                    isLook = !(0 == Game_PlayerAssetData.GetPartInfoItem(rightWeaponId).m_Unlock);
                    switch(ARSENALPARTMODE)
                    {
                        case State.PartType.Sight:
                            userWeaponItem1.m_Sight.m_Id = leftWeaponId;
                            userWeaponItem2.m_Sight.m_Id = rightWeaponId;
                            infoEffectType = WeaponInfo.InfoEffectType.Sight;
                            break;

                        case State.PartType.SupportPlate:
                            userWeaponItem1.m_Supportplate.m_Id = leftWeaponId;
                            userWeaponItem2.m_Supportplate.m_Id = rightWeaponId;
                            infoEffectType = WeaponInfo.InfoEffectType.SupportPlate;
                            break;

                        case State.PartType.Handle:
                            userWeaponItem1.m_Handle.m_Id = leftWeaponId;
                            userWeaponItem2.m_Handle.m_Id = rightWeaponId;
                            infoEffectType = WeaponInfo.InfoEffectType.Handle;
                            break;

                        case State.PartType.Muzzle:
                            userWeaponItem1.m_Muzzle.m_Id = leftWeaponId;
                            userWeaponItem2.m_Muzzle.m_Id = rightWeaponId;
                            infoEffectType = WeaponInfo.InfoEffectType.Muzzle;
                            break;
                    }
                    break;
                }
        }

        // Both cards refresh before the stat blocks are filled.
        cardWeaponPopover1.UpdateVal();
        cardWeaponPopover2.UpdateVal();

        // With isBuy set true above, the equipped item on the left goes through
        // SetWeaponInfoExtra.
        if(isBuy)
        {
            weaponInfo1.SetWeaponInfoExtra(userWeaponItem1,infoEffectType);
        }
        else
        {
            weaponInfo1.SetWeaponInfo(userWeaponItem1,infoEffectType);
        }

        if(isLook)
        {
            weaponInfo2.SetWeaponInfoExtra(userWeaponItem2,infoEffectType);
        }
        else
        {
            weaponInfo2.SetWeaponInfo(userWeaponItem2,infoEffectType);
        }
    }

    void OnCrossBtnClick(ButtonBase btnBase)
    {
        OnDisablePanel();
    }

    void OnClickUpdate(CardWeaponPopover cardWeaponPopover, State.ConsumeResult consumeResult)
    {
        switch(consumeResult)
        {
            case State.ConsumeResult.OK:            //可以
                break;

            case State.ConsumeResult.ShortageDiamond:   //没有足够钻石
            case State.ConsumeResult.ShortageGold:      //没有足够金币
                // A failed upgrade clears isFadeOut, so FadeOut skips the bubble animation and
                // passes UnFadeOutTime or 0 to DestroySelf.
                isFadeOut = false;
                break;

            case State.ConsumeResult.Error:               //出现其他错误
                break;
        }
    }

    void OnClickSelect()
    {
        // Select closes the panel only when SceneNameUtil.IsMianUI returns false; otherwise the
        // panel stays open.
        if(!SceneNameUtil.IsMianUI())
        {
            OnDisablePanel();
        }
    }

    void OnClickGetFromChest()
    {
        // Sets the store to its Battle item type before the main menu opens the store. Clearing
        // isFadeOut makes this panel's FadeOut skip its bubble animation.
        UIStore.current_ItemUIType = UIStore.ItemUIType.Battle;
        UIMainMenu.Instance.OnStorePurchaseClick();
        isFadeOut = false;
    }

    public override void UpdateTutorial()
    {
        Transform mainContainer = transform.Find("Adapte_F");
        UIWidget widget = mainContainer.Find("TutorialMask").GetComponent<UIWidget>();        

        bool enable = false;
        // In the equip sub-step, Select2's depth is set against the mask. In the upgrade sub-step,
        // Select2 is reset and Upgrade2 is set instead, which moves the highlight from select to
        // upgrade.
        if(TutorialInfoMgr.GetTutorialEquipUpgradeStep() == TutorialEquipUpgradeStep.equip)
        {
            enable = true;
            mainContainer = transform.Find("Adapte_S/Container");
            MaskUtil.SetWidgetDepth(mainContainer.Find("Select/Select2").transform,widget.depth,true,true);
        }
        else if(TutorialInfoMgr.GetTutorialEquipUpgradeStep() == TutorialEquipUpgradeStep.upgrade)
        {
            enable = true;
            mainContainer = transform.Find("Adapte_S/Container");

            Transform temp = mainContainer.Find("Select/Select2");
            MaskUtil.ResetWidgetDepth(temp.transform,widget.depth,true,true);
            MaskUtil.SetWidgetDepth(mainContainer.Find("Upgrade/Upgrade2").transform,widget.depth,true,true);
        }

        // Changes the mask's active state only when it differs from the wanted value.
        if(enable != NGUITools.GetActive(widget.gameObject))
        {
            NGUITools.SetActive(widget.gameObject,enable);
        }
    }
}
