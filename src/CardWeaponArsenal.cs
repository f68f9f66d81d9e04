/*
 * Extends the collection card for the arsenal grid with a click handler, a selected marker and a
 * red-point badge. Each SetArsenalCollectionInfo override runs the base refresh, then sets the
 * selected marker by comparing the config id with the player's equipped item for that slot, then
 * refreshes the red point. These last two steps run even when the base call returned early. A
 * click records the selection in shared interaction data, opens the matching popover panel, and
 * marks an owned or unlocked item as looked at.
 */
using UnityEngine;
using Sniper.Mgr;
using Sniper.FileType.ConfigItem;
using Sniper.FileType.UserItem;
using Sniper.Util;

public class CardWeaponArsenal : CardWeapon
{
    public enum SelectedStatus
    {
        Selected = 1,
        Normal = 2,
    }
    /// <summary>
    /// Starts as Selected. A first non-forced SetSelectedStatus(Selected) therefore returns early
    /// and leaves the marker as the prefab has it.
    /// </summary>
    protected SelectedStatus SELECTED_STATUS = SelectedStatus.Selected;

    /// <summary>
    /// Must be assigned before Init, which subscribes OnClickCard to its OnClick.
    /// </summary>
    public ButtonBase buttonBase;

    public GameObject gArsebalCollection;

    #region Wedget
    private Transform tranSelected;
    private UISprite sprRedPoint;
    #endregion

    protected override void Init()
    {
        // base.Init runs first so the shared widgets and mode panels exist before this class adds
        // its own.
        base.Init();

        buttonBase.OnClick += new ButtonBase.OperateButtonDelegate(OnClickCard);

        // Same card root the base class uses for its widgets.
        Transform tranBaseCard = base.transform.GetChild(0).GetChild(0);
        sprRedPoint = tranBaseCard.Find("RedPoint").GetComponent<UISprite>();
        tranSelected = tranBaseCard.Find("Selected");
    }

    private void OnClickCard(ButtonBase btnBase)
    {
        // Clicks are ignored while the second weapon popover is open, so one cannot be stacked on
        // top of it.
        if (UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIWeaponPopover2))
        {
            return;
        }

        // Stays false for bullets and for part types outside the four handled slots. Such
        // accessories therefore go to the non-equipped popover.
        bool isEquiped = false;

        WeaponItem wpItem = null;
        switch (ARSENAL_MODE)
        {
            case UIArsenal.ArsenalMode.Gun:
                wpItem = Game_PlayerAssetData.GetGunInfoItem(m_GunInfo.m_Id);
                // Records the clicked gun as the current selection in Game_InteractData before any
                // panel opens.
                Game_InteractData.m_SelectedWeaponItem.m_Gun.m_Id = m_GunInfo.m_Id;

                isEquiped = m_GunInfo.m_Id == Game_PlayerData.m_EquippedWeaponItem.m_Gun.m_Id;
                break;
            case UIArsenal.ArsenalMode.Bullet:
                wpItem = Game_PlayerAssetData.GetBulletInfoItem(m_BulletInfo.m_Id);
                Game_InteractData.m_SelectedWeaponItem.m_Bullet.m_Id = m_BulletInfo.m_Id;

                // Access 1 opens the purchase popover in arsenal mode with this bullet id. Any
                // other access value opens the bullet info popover. Either panel is enabled only
                // if it is not already present.
                if (m_BulletInfo.m_Access == 1)
                {
                    Game_InteractData.Purchase_BulletId = m_BulletInfo.m_Id;
                    UIBulletPurchaseCom.POPOVERMODE = UIBulletPurchaseCom.PopoverMode.Arsenal;
                    if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIBulletPurchaseCom))
                    {
                        UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIBulletPurchaseCom, UIMgr.UIPanelMode.SubPanel_Cache);
                    }
                }
                else
                {
                    UIBulletBase.POPOVER_MODE = UIBulletBase.PopoverMode.Info;
                    if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIBulletBase))
                    {
                        UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIBulletBase, UIMgr.UIPanelMode.SubPanel_Cache);
                    }

                }

                break;
            case UIArsenal.ArsenalMode.Accessory:
                wpItem = Game_PlayerAssetData.GetPartInfoItem(m_PartsInfo.m_Id);
                Game_InteractData.m_SelectedWeaponItem.m_Part.m_Id = m_PartsInfo.m_Id;

                // A part is written both to the generic part slot and to its type-specific slot.
                // The equipped check uses the type-specific slot.
                switch ((State.PartType)m_PartsInfo.m_PartType)
                {
                    case State.PartType.Sight:
                        Game_InteractData.m_SelectedWeaponItem.m_Sight.m_Id = m_PartsInfo.m_Id;

                        isEquiped = m_PartsInfo.m_Id == Game_PlayerData.m_EquippedWeaponItem.m_Sight.m_Id;
                        break;
                    case State.PartType.SupportPlate:
                        Game_InteractData.m_SelectedWeaponItem.m_Supportplate.m_Id = m_PartsInfo.m_Id;

                        isEquiped = m_PartsInfo.m_Id == Game_PlayerData.m_EquippedWeaponItem.m_Supportplate.m_Id;
                        break;
                    case State.PartType.Handle:
                        Game_InteractData.m_SelectedWeaponItem.m_Handle.m_Id = m_PartsInfo.m_Id;

                        isEquiped = m_PartsInfo.m_Id == Game_PlayerData.m_EquippedWeaponItem.m_Handle.m_Id;
                        break;
                    case State.PartType.Muzzle:
                        Game_InteractData.m_SelectedWeaponItem.m_Muzzle.m_Id = m_PartsInfo.m_Id;

                        isEquiped = m_PartsInfo.m_Id == Game_PlayerData.m_EquippedWeaponItem.m_Muzzle.m_Id;
                        break;
                }

                break;
            case UIArsenal.ArsenalMode.NULL:

                break;
        }

        // Bullets are excluded here because they already opened their own panel above.
        if (ARSENAL_MODE == UIArsenal.ArsenalMode.Gun || 
			ARSENAL_MODE == UIArsenal.ArsenalMode.Accessory)
        {
            // An equipped item opens the first popover in info mode. Anything else opens the
            // second popover, which then blocks further clicks through the check at the top.
            if (isEquiped)
            {
                UIWeaponPopover1.POPOVERMODE = UIWeaponPopover1.PopoverMode.Info;
                UIWeaponPopover1.ARSENALMODE = ARSENAL_MODE;
                UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIWeaponPopover1, UIMgr.UIPanelMode.SubPanel_Cache);
            }
            else
            {
                UIWeaponPopover2.ARSENAL_MODE = ARSENAL_MODE;
                UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIWeaponPopover2, UIMgr.UIPanelMode.SubPanel_Cache);
            }
        }
        // Marks the item as looked at only once. This happens only if it has not been looked at
        // yet and is either unlocked or owned with a count above zero; UIMgr is then asked to
        // refresh notifications.
        if (wpItem != null && !BaseMgr<ArsenalMgr>.Instance.m_ArsenalData.GetWeapon_LookState(wpItem.m_Id))
        {
            if ((wpItem.m_Unlock != 0 || wpItem.m_Num > 0))
            {
                BaseMgr<ArsenalMgr>.Instance.m_ArsenalData.SetWeapon_LookState(wpItem.m_Id, 1);
                UIMgr.Instance.UpdateUINotify();
            }
        }
    }

    /// <summary>
    /// Re-runs the overload for the current mode with its cached config. The base short-circuit
    /// skips widget work when the record is unchanged, but selection and red point still refresh.
    /// </summary>
    public override void UpdateVal()
    {
        switch (ARSENAL_MODE)
        {
            case UIArsenal.ArsenalMode.Gun:
                SetArsenalCollectionInfo(m_GunInfo);
                break;
            case UIArsenal.ArsenalMode.Bullet:
                SetArsenalCollectionInfo(m_BulletInfo);
                break;
            case UIArsenal.ArsenalMode.Accessory:
                SetArsenalCollectionInfo(m_PartsInfo);
                break;
        }
    }

    /// <summary>
    /// Refreshes only the red point for the current mode; NULL mode does nothing.
    /// </summary>
    public override void UpdateNotify()
    {
        switch (ARSENAL_MODE)
        {
            case UIArsenal.ArsenalMode.Gun:
                SetRedPoint(m_GunInfo);
                break;
            case UIArsenal.ArsenalMode.Bullet:
                SetRedPoint(m_BulletInfo);
                break;
            case UIArsenal.ArsenalMode.Accessory:
                SetRedPoint(m_PartsInfo);
                break;
        }
    }

    public void SetSelectedStatus(SelectedStatus selectedStatus, bool isForce = false)
    {
        // A non-forced call with the current status returns without touching the marker.
        if (SELECTED_STATUS == selectedStatus && !isForce)
        {
            return;
        }

        SELECTED_STATUS = selectedStatus;

        switch (SELECTED_STATUS)
        {
            case SelectedStatus.Normal:
                // Normal hides the marker and leaves it rotated 90 degrees on Y. Selected resets
                // the rotation to zero and shows it.
                tranSelected.localEulerAngles = new Vector3(0, 90, 0);
                NGUITools.SetActive(tranSelected.gameObject, false);
                break;
            case SelectedStatus.Selected:
                tranSelected.localEulerAngles = Vector3.zero;
                NGUITools.SetActive(tranSelected.gameObject, true);
                break;
        }
    }

    public override void SetArsenalCollectionInfo(GunCfgItem _gunInfo)
    {
        base.SetArsenalCollectionInfo(_gunInfo);
        // Selected when this gun's id equals the equipped gun's id; otherwise Normal.
        SetSelectedStatus(_gunInfo.m_Id == Game_PlayerData.m_EquippedWeaponItem.m_Gun.m_Id ? SelectedStatus.Selected : SelectedStatus.Normal);
        SetRedPoint(_gunInfo);
    }

    public override void SetArsenalCollectionInfo(BulletCfgItem _bulletInfo)
    {
        base.SetArsenalCollectionInfo(_bulletInfo);
        // Compares against the equipped bullet's id.
        SetSelectedStatus(_bulletInfo.m_Id == Game_PlayerData.m_EquippedWeaponItem.m_Bullet.m_Id ? SelectedStatus.Selected : SelectedStatus.Normal);
        SetRedPoint(_bulletInfo);
    }

    public override void SetArsenalCollectionInfo(PartCfgItem _partsInfo)
    {
        base.SetArsenalCollectionInfo(_partsInfo);
        // Each part type checks its own equipped slot. Other part types leave the selected status
        // unchanged.
        switch ((State.PartType)_partsInfo.m_PartType)
        {
            case State.PartType.Sight:
                SetSelectedStatus(_partsInfo.m_Id == Game_PlayerData.m_EquippedWeaponItem.m_Sight.m_Id ? SelectedStatus.Selected : SelectedStatus.Normal);
                break;
            case State.PartType.SupportPlate:
                SetSelectedStatus(_partsInfo.m_Id == Game_PlayerData.m_EquippedWeaponItem.m_Supportplate.m_Id ? SelectedStatus.Selected : SelectedStatus.Normal);
                break;
            case State.PartType.Handle:
                SetSelectedStatus(_partsInfo.m_Id == Game_PlayerData.m_EquippedWeaponItem.m_Handle.m_Id ? SelectedStatus.Selected : SelectedStatus.Normal);
                break;
            case State.PartType.Muzzle:
                SetSelectedStatus(_partsInfo.m_Id == Game_PlayerData.m_EquippedWeaponItem.m_Muzzle.m_Id ? SelectedStatus.Selected : SelectedStatus.Normal);
                break;
        }
        // The red point refreshes after selection, whatever the part type.
        SetRedPoint(_partsInfo);
    }

    public override void SetRedPoint(GunCfgItem _gunInfo)
    {
        // Null before Init runs, so calls made earlier are ignored.
        if (null != sprRedPoint)
        {
            // Badge visibility comes from ArsenalMgr's per-item check, using the gun item type.
            sprRedPoint.enabled = BaseMgr<ArsenalMgr>.Instance.GetWeapon_NewCardNolook_Single(Item.ItemType.Gun, _gunInfo);
        }
    }

    public override void SetRedPoint(BulletCfgItem _bulletInfo)
    {
        if (null != sprRedPoint)
        {
            // Same check as for guns, using the bullet item type.
            sprRedPoint.enabled = BaseMgr<ArsenalMgr>.Instance.GetWeapon_NewCardNolook_Single(Item.ItemType.Bullet, _bulletInfo);
        }
    }

    public override void SetRedPoint(PartCfgItem _partsInfo)
    {
        if (null != sprRedPoint)
        {
            // Each part type maps to its own item type. Other types leave the badge as it was.
            switch ((State.PartType)_partsInfo.m_PartType)
            {
                case State.PartType.Sight:
                    sprRedPoint.enabled = BaseMgr<ArsenalMgr>.Instance.GetWeapon_NewCardNolook_Single(Item.ItemType.Sight, _partsInfo);
                    break;
                case State.PartType.SupportPlate:
                    sprRedPoint.enabled = BaseMgr<ArsenalMgr>.Instance.GetWeapon_NewCardNolook_Single(Item.ItemType.SupportPlate, _partsInfo);
                    break;
                case State.PartType.Handle:
                    sprRedPoint.enabled = BaseMgr<ArsenalMgr>.Instance.GetWeapon_NewCardNolook_Single(Item.ItemType.Handle, _partsInfo);
                    break;
                case State.PartType.Muzzle:
                    sprRedPoint.enabled = BaseMgr<ArsenalMgr>.Instance.GetWeapon_NewCardNolook_Single(Item.ItemType.Muzzle, _partsInfo);
                    break;
            } 
        }
    }
}
