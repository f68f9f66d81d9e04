/*
 * Drives one arsenal card that shows a gun, bullet or accessory, and on tap flips between a Normal
 * face and a Select face that carries one action button. Init finds the child widgets and forces
 * Normal. SetArsenalMode picks which widgets the item kind uses, and UpdateVal and UpdateNotify
 * route the stored config item to the matching SetArsenalCollectionInfo and SetRedPoint overloads.
 * The gun and accessory button-mode methods derive collentionArsenalState from player data, and
 * OnClickBtn1 later reads that state to either open a popover or send an equip request. A global
 * click callback, registered while the card is enabled, folds a selected card back to Normal
 * unless the short post-tap lock is active.
 */
using UnityEngine;
using System.Collections;
using Sniper.Util;
using Sniper;
using Sniper.FileType.UserItem;
using Sniper.FileType.ConfigItem;
using Sniper.Mgr;

/// <summary>
/// Extends CardWeapon and reads its ARSENAL_MODE, m_GunInfo, m_BulletInfo, m_PartsInfo and card
/// widgets; every ShowMode change is skipped while IsActive is false, so the collection object must
/// be active before the face can change.
/// </summary>
public class CardWeaponEquiped : CardWeapon
{
    /// <summary>
    /// Whole-card button; Init subscribes OnClickCard to it, and the IsActive setter passes its
    /// value to this button's isActive together with gArsebalCollection.
    /// </summary>
    public ButtonBase buttonBase;
    /// <summary>
    /// Its active state is what IsActive reports, so SetShowMode refuses to change anything while
    /// this object is inactive.
    /// </summary>
    public GameObject gArsebalCollection;
    private Transform tTabTitle;
    private UISprite sprTabTitleIcon;
    private UILabel labTabTitleDes;
    private UISprite sprRedPoint;

    /// <summary>
    /// Select face holding the action button; Init fills it and the three button fields only when a
    /// child named Select exists.
    /// </summary>
    private Transform tranSelect;
    private Transform tranBtn1;
    private UISprite spr_Btn1Icon;
    private UILabel lab_Btn1Info;
    /// <summary>
    /// Starts as Select so that the forced Normal refresh in Init differs from it; SetShowMode
    /// skips unforced calls that repeat the current value.
    /// </summary>
    protected ShowMode SHOW_MODE = ShowMode.Select;
    /// <summary>
    /// Derived by SetGunBtnMode or SetAccessoryBtnMode and read by OnClickBtn1; while it stays
    /// NULL, as for bullets, a button click falls to the default branch and does nothing.
    /// </summary>
    private CollentionArsenalState collentionArsenalState = CollentionArsenalState.NULL;
    /// <summary>
    /// Starts true, so OnAllClick ignores every global click until the first card tap has run
    /// Unlock; each tap re-locks it for 0.1 seconds.
    /// </summary>
    private bool locked = true;
    /// <summary>
    /// Clears locked after the given delay in seconds; OnClickCard starts it with 0.1, so a global
    /// click callback arriving inside that window cannot undo the tap's mode toggle.
    /// </summary>
    IEnumerator Unlock(float delay)
    {
        yield return new WaitForSeconds(delay);
        locked = false;
    }

    // 在该脚本的对应GameObject被设为active是调用     
    void OnEnable()
    {
        // Registering here and removing in OnDisable keeps OnAllClick subscribed only while the
        // card is active, so a hidden card receives no global clicks.
        UIMgr.Instance.Do_OnAllClick(this.OnAllClick, true);
    }
    // 在该脚本的对应GameObject被设为deactive是调用    
    void OnDisable()
    {
        UIMgr.Instance.Do_OnAllClick(this.OnAllClick, false);
    }

    // 初始化数据
    protected override void Init()
    {
        base.Init();

        // Widgets sit under the first child of the first child; GetChild throws if either level
        // has no children.
        Transform tran = this.transform.GetChild(0).GetChild(0);
        this.tranSelect = tran.Find("Select");
        if (null != this.tranSelect)
        {
            this.tranBtn1 = this.tranSelect.Find("BtnCtrl1");
            this.spr_Btn1Icon = this.tranBtn1.Find("BtnIcon").GetComponent<UISprite>();
            this.lab_Btn1Info = this.tranBtn1.Find("BtnIcon/BtnInfo").GetComponent<UILabel>();
        }
        this.tTabTitle = tran.Find("TabTitle");
        if (null != this.tTabTitle)
        {
            this.sprTabTitleIcon = this.tTabTitle.Find("TitleIcon").GetComponent<UISprite>();
            this.labTabTitleDes = this.tTabTitle.Find("TitleDes").GetComponent<UILabel>();
            this.sprRedPoint = this.tTabTitle.Find("RedPoint").GetComponent<UISprite>();
        }

        ButtonBase.SetClickEvent(this.tranBtn1.gameObject, OnClickBtn1, ButtonBase.TweenType.TweenScale);
        buttonBase.OnClick += this.OnClickCard;

        // Forced so the Normal rotation is applied even though Normal differs from the Select
        // default; like any SetShowMode call it has no effect while IsActive is false.
        this.SetShowMode(ShowMode.Normal, true);
    }
    public void SetShowMode(ShowMode newShowMode, bool isForceRefresh = false)
    {
        // Returns early when the collection is hidden, or when the mode is unchanged and no
        // refresh is forced; for example, Normal requested while already Normal with
        // isForceRefresh false does nothing.
        if (!this.IsActive || (!isForceRefresh && SHOW_MODE == newShowMode))
        {
            return;
        }

        SHOW_MODE = newShowMode;

        switch (this.SHOW_MODE)
        {
            case ShowMode.Normal:
                // Rotating the Select face 90 degrees about Y turns it edge-on rather than
                // deactivating it, so the button inside keeps its own active state; Select resets
                // the angle to zero.
                this.tranSelect.transform.localEulerAngles = new Vector3(0, 90, 0);
                break;
            case ShowMode.Select:
                this.tranSelect.transform.localEulerAngles = Vector3.zero;
                // Bullets have no action button, so entering Select hides it again even if
                // something re-enabled it.
                if (ARSENAL_MODE == UIArsenal.ArsenalMode.Bullet) { NGUITools.SetActive(this.tranBtn1.gameObject, false); }
                break;
            default:
                break;
        }
    }
    private void OnAllClick(GameObject selectObject)
    {
        // Only a visible, unlocked, selected card collapses; because each card tap sets locked,
        // the tap that selected this card does not also fold it back within 0.1 seconds.
        if (this.gameObject.activeInHierarchy && !locked && SHOW_MODE == ShowMode.Select)
        {
            SetShowMode(ShowMode.Normal, false);
        }
    }
    private void OnClickCard(ButtonBase btnBase)
    {
        // Toggles between the two faces first; the lock is taken afterwards, so OnAllClick cannot
        // revert this change during the next 0.1 seconds.
        switch (SHOW_MODE)
        {
            case ShowMode.Normal:
                SetShowMode(ShowMode.Select, false);
                break;
            case ShowMode.Select:
                SetShowMode(ShowMode.Normal, false);
                break;
        }
        
        locked = true;
        StartCoroutine(this.Unlock(0.1f));

        // Records the tapped item's id in the shared interaction data slot for the current item
        // kind, so later readers of m_SelectedWeaponItem see this card's choice.
        switch (this.ARSENAL_MODE)
        {
            case UIArsenal.ArsenalMode.Gun:
                CardItem.Game_InteractData.m_SelectedWeaponItem.m_Gun.m_Id = m_GunInfo.m_Id;
                break;
            case UIArsenal.ArsenalMode.Bullet:
                CardItem.Game_InteractData.m_SelectedWeaponItem.m_Bullet.m_Id = m_BulletInfo.m_Id;
                break;
            case UIArsenal.ArsenalMode.Accessory:
                // Accessories write the id both to the generic m_Part slot and, below, to the slot
                // of their own part type; a part type outside the four cases updates only m_Part.
                CardItem.Game_InteractData.m_SelectedWeaponItem.m_Part.m_Id = m_PartsInfo.m_Id;

                switch ((State.PartType)m_PartsInfo.m_PartType)
                {
                    case State.PartType.Sight:
                        CardItem.Game_InteractData.m_SelectedWeaponItem.m_Sight.m_Id = m_PartsInfo.m_Id;
                        break;
                    case State.PartType.SupportPlate:
                        CardItem.Game_InteractData.m_SelectedWeaponItem.m_Supportplate.m_Id = m_PartsInfo.m_Id;
                        break;
                    case State.PartType.Handle:
                        CardItem.Game_InteractData.m_SelectedWeaponItem.m_Handle.m_Id = m_PartsInfo.m_Id;
                        break;
                    case State.PartType.Muzzle:
                        CardItem.Game_InteractData.m_SelectedWeaponItem.m_Muzzle.m_Id = m_PartsInfo.m_Id;
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }

        // Listeners receive all three info objects; only the one matching ARSENAL_MODE was used
        // above.
        if (OnDeleClickCard != null) { OnDeleClickCard(btnBase, ARSENAL_MODE, m_GunInfo, m_BulletInfo, m_PartsInfo); }
    }
    private void OnClickBtn1(ButtonBase btnBase)
    {
        // Acts on the state computed by the last button-mode call, not on fresh player data.
        switch (this.collentionArsenalState)
        {
            //已装备，可以升级
            case CollentionArsenalState.EquippedCanUpdate:
                // Skips if the info popover already exists, so repeated taps do not open it twice;
                // the static fields are set before EnablePanel so they are in place when the panel
                // opens.
                if (UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIWeaponPopover1)) { return; }
                UIWeaponPopover1.ARSENALMODE = this.ARSENAL_MODE;
                UIWeaponPopover1.POPOVERMODE = UIWeaponPopover1.PopoverMode.Info;
                UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIWeaponPopover1, UIMgr.UIPanelMode.SubPanel_Cache);
                break;
            //已装备，不可以升级
            case CollentionArsenalState.EquippedNoUpdate:
                // Same action as the upgradable case: both equipped states open the info popover,
                // whatever the upgrade ability.
                if (UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIWeaponPopover1)) { return; }
                UIWeaponPopover1.ARSENALMODE = this.ARSENAL_MODE;
                UIWeaponPopover1.POPOVERMODE = UIWeaponPopover1.PopoverMode.Info;
                UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIWeaponPopover1, UIMgr.UIPanelMode.SubPanel_Cache);
                break;
            //已解锁，未装备，可以升级
            //已解锁，未装备，不可以升级
            case CollentionArsenalState.UnlockUnEquipCanUpdate:
            case CollentionArsenalState.UnlockUnEquipNoUpdate:
                // Looks up the owned asset for the card's id and sends its m_Id and m_Num with the
                // item type of the current kind; for accessories the part type picks the item
                // type, and an unknown part type sends nothing.
                WeaponItem weaponItem = null;
                switch (ARSENAL_MODE)
                {
                    case UIArsenal.ArsenalMode.Gun:
                        weaponItem = CardItem.Game_PlayerAssetData.GetGunInfoItem(m_GunInfo.m_Id);
                        CardItem.m_NetMgr.SendEquipWeaponRequest((uint)Item.ItemType.Gun, weaponItem.m_Id, weaponItem.m_Num);
                        break;
                    case UIArsenal.ArsenalMode.Bullet:
                        weaponItem = CardItem.Game_PlayerAssetData.GetBulletInfoItem(m_BulletInfo.m_Id);
                        CardItem.m_NetMgr.SendEquipWeaponRequest((uint)Item.ItemType.Bullet, weaponItem.m_Id, weaponItem.m_Num);
                        break;
                    case UIArsenal.ArsenalMode.Accessory:
                        weaponItem = CardItem.Game_PlayerAssetData.GetPartInfoItem(m_PartsInfo.m_Id);
                        switch ((State.PartType)m_PartsInfo.m_PartType)
                        {
                            case State.PartType.Sight:
                                CardItem.m_NetMgr.SendEquipWeaponRequest((uint)Item.ItemType.Sight, weaponItem.m_Id, weaponItem.m_Num);
                                break;
                            case State.PartType.SupportPlate:
                                CardItem.m_NetMgr.SendEquipWeaponRequest((uint)Item.ItemType.SupportPlate, weaponItem.m_Id, weaponItem.m_Num);
                                break;
                            case State.PartType.Handle:
                                CardItem.m_NetMgr.SendEquipWeaponRequest((uint)Item.ItemType.Handle, weaponItem.m_Id, weaponItem.m_Num);
                                break;
                            case State.PartType.Muzzle:
                                CardItem.m_NetMgr.SendEquipWeaponRequest((uint)Item.ItemType.Muzzle, weaponItem.m_Id, weaponItem.m_Num);
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }

                break;
            //不拥有，可能解锁（可能）
            //不拥有，可能解锁（不可能）
            case CollentionArsenalState.NoPossess:
            case CollentionArsenalState.Lock:
                // Items not owned, whether their tier is reachable or not, open the second
                // popover, which is given only the arsenal mode.
                if (UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIWeaponPopover2)) { return; }
                UIWeaponPopover2.ARSENAL_MODE = this.ARSENAL_MODE;
                UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIWeaponPopover2, UIMgr.UIPanelMode.SubPanel_Cache);
                break;
            default:
                break;
        }
    }
    private void SetGunBtnMode(GunCfgItem gunInfo)
    {
        if (gunInfo==null) { return; }

        // The state rests on three facts: whether this gun is the equipped one, whether its level
        // is capped, and whether the owned pieces cover the upgrade cost.
        WeaponItem _gunItem = CardItem.Game_PlayerAssetData.GetGunInfoItem(gunInfo.m_Id);
        // The next level reaching the cap counts as maxed: with m_Lv 4 and m_LvToplimit 5, 4 + 1
        // >= 5 holds, so the gun is treated as unable to upgrade even with enough pieces.
        bool isLvMax = _gunItem.m_Lv + 1 >= gunInfo.m_LvToplimit;//是否已经最大等级
        // Compares the owned count with the card cost for the current level; for example, 30 owned
        // against a cost of 20 allows upgrade unless isLvMax already holds.
        bool canUpgrade = _gunItem.m_Num >= gunInfo.UpgradeCostsCard(_gunItem.m_Lv).m_Num;//满足碎片数量

        // Equipped is checked first, so an equipped gun never gets an unlocked-unequipped state; a
        // nonzero m_Unlock marks it owned, and otherwise the tier decides.
        if (gunInfo.m_Id == CardItem.Game_PlayerData.m_EquippedWeaponItem.m_Gun.m_Id)
        {
            collentionArsenalState = isLvMax ? CollentionArsenalState.EquippedNoUpdate : canUpgrade ? CollentionArsenalState.EquippedCanUpdate : CollentionArsenalState.EquippedNoUpdate;
        }
        else if (_gunItem.m_Unlock != 0)
        {
            collentionArsenalState = isLvMax ? CollentionArsenalState.UnlockUnEquipNoUpdate : canUpgrade ? CollentionArsenalState.UnlockUnEquipCanUpdate : CollentionArsenalState.UnlockUnEquipNoUpdate;
        }
        else
        {
            // A tier at or below the arena tier gives NoPossess, above it gives Lock; with
            // ArenaTier 5, tier 3 yields NoPossess and tier 6 yields Lock.
            collentionArsenalState = gunInfo.m_Tier <= CardItem.Game_PlayerComData.ArenaTier ? CollentionArsenalState.NoPossess : CollentionArsenalState.Lock;
        }

        // Only the equipped-and-upgradable state gets the upgrade key; unlocked states get the
        // select key and the rest the info key, and every listed state shows the button.
        switch (this.collentionArsenalState)
        {
            case CollentionArsenalState.EquippedCanUpdate:
                LanguageUtil.SetText(this.lab_Btn1Info, "BT_Upgrade");
                NGUITools.SetActive(this.tranBtn1.gameObject, true);
                break;
            case CollentionArsenalState.EquippedNoUpdate:
                LanguageUtil.SetText(this.lab_Btn1Info, "BT_Info");
                NGUITools.SetActive(this.tranBtn1.gameObject, true);
                break;
            case CollentionArsenalState.UnlockUnEquipCanUpdate:
                LanguageUtil.SetText(this.lab_Btn1Info, "BT_Select");
                NGUITools.SetActive(this.tranBtn1.gameObject, true);
                break;
            case CollentionArsenalState.UnlockUnEquipNoUpdate:
                LanguageUtil.SetText(this.lab_Btn1Info, "BT_Select");
                NGUITools.SetActive(this.tranBtn1.gameObject, true);
                break;
            case CollentionArsenalState.NoPossess:
            case CollentionArsenalState.Lock:
                LanguageUtil.SetText(this.lab_Btn1Info, "BT_Info");
                NGUITools.SetActive(this.tranBtn1.gameObject, true);
                break;
            default:
                break;
        }
        // Restyles from the label text, so it must run after the text has been set.
        SetBtnIcon(this.lab_Btn1Info);
    }
    private void SetAccessoryBtnMode(PartCfgItem partsInfo)
    {
        if (partsInfo == null) { return; }

        WeaponItem partsItem = CardItem.Game_PlayerAssetData.GetPartInfoItem(partsInfo.m_Id);
        bool isLvMax = partsItem.m_Lv + 1 >= partsInfo.m_LvToplimit;//是否已经最大等级
        bool canUpgrade = partsItem.m_Num >= partsInfo.UpgradeCostsCard(partsItem.m_Lv).m_Num;//满足碎片数量
        // Starts from the sight slot, so a part type outside the four cases is compared with the
        // equipped sight's id.
        int hasEquipedId = CardItem.Game_PlayerData.m_EquippedWeaponItem.m_Sight.m_Id;

        switch ((State.PartType)partsInfo.m_PartType)
        {
            case State.PartType.Sight:
                hasEquipedId = CardItem.Game_PlayerData.m_EquippedWeaponItem.m_Sight.m_Id;
                break;
            case State.PartType.SupportPlate:
                hasEquipedId = CardItem.Game_PlayerData.m_EquippedWeaponItem.m_Supportplate.m_Id;
                break;
            case State.PartType.Handle:
                hasEquipedId = CardItem.Game_PlayerData.m_EquippedWeaponItem.m_Handle.m_Id;
                break;
            case State.PartType.Muzzle:
                hasEquipedId = CardItem.Game_PlayerData.m_EquippedWeaponItem.m_Muzzle.m_Id;
                break;
            default:
                break;
        }

        // Same decision order as for guns, except that equipped means equal to the equipped id of
        // this part's own slot.
        if (partsInfo.m_Id == hasEquipedId)
        {
            collentionArsenalState = isLvMax ? CollentionArsenalState.EquippedNoUpdate : canUpgrade ? CollentionArsenalState.EquippedCanUpdate : CollentionArsenalState.EquippedNoUpdate;
        }
        else if (partsItem.m_Unlock != 0)
        {
            collentionArsenalState = isLvMax ? CollentionArsenalState.UnlockUnEquipNoUpdate : canUpgrade ? CollentionArsenalState.UnlockUnEquipCanUpdate : CollentionArsenalState.UnlockUnEquipNoUpdate;
        }
        else
        {
            collentionArsenalState = partsInfo.m_Tier <= CardItem.Game_PlayerComData.ArenaTier ? CollentionArsenalState.NoPossess : CollentionArsenalState.Lock;
        }

        switch (this.collentionArsenalState)
        {
            case CollentionArsenalState.EquippedCanUpdate:
                LanguageUtil.SetText(this.lab_Btn1Info, "BT_Upgrade");
                NGUITools.SetActive(this.tranBtn1.gameObject, true);
                break;
            case CollentionArsenalState.EquippedNoUpdate:
                LanguageUtil.SetText(this.lab_Btn1Info, "BT_Info");
                NGUITools.SetActive(this.tranBtn1.gameObject, true);
                break;
            case CollentionArsenalState.UnlockUnEquipCanUpdate:
                LanguageUtil.SetText(this.lab_Btn1Info, "BT_Select");
                NGUITools.SetActive(this.tranBtn1.gameObject, true);
                break;
            case CollentionArsenalState.UnlockUnEquipNoUpdate:
                LanguageUtil.SetText(this.lab_Btn1Info, "BT_Select");
                NGUITools.SetActive(this.tranBtn1.gameObject, true);
                break;
            case CollentionArsenalState.NoPossess:
            case CollentionArsenalState.Lock:
                LanguageUtil.SetText(this.lab_Btn1Info, "BT_Info");
                NGUITools.SetActive(this.tranBtn1.gameObject, true);
                break;
            default:
                break;
        }
        // When the label reads exactly UPGRADE and IsMianUI is false, the text becomes the info
        // key; collentionArsenalState is left as it was, so the click action still follows the
        // computed state.
        if (this.lab_Btn1Info.text.Equals("UPGRADE") && !SceneNameUtil.IsMianUI())
        {
            LanguageUtil.SetText(this.lab_Btn1Info, "BT_Info");
        }
        SetBtnIcon(this.lab_Btn1Info);
    }
    private static string strSpriteNameUpgradeBtn = "BT_btGreen";
    private static string strSpriteNameOtherBtn = "BT_btYellow";
    private static TextColorUtil.IconColorType IconColorType_Upgrade = TextColorUtil.IconColorType.Green;
    private static TextColorUtil.IconColorType IconColorType_Info;
    private void SetBtnIcon(UILabel labBtnInfo)
    {
        if (null == labBtnInfo) { return; }

        // The label's parent is the BtnIcon sprite found in Init, so this styles the button
        // background.
        UISprite sprIcon = labBtnInfo.transform.parent.GetComponent<UISprite>();
        // Text equal to UPGRADE gets the green sprite and IconColorType_Upgrade; any other text
        // gets the yellow sprite and IconColorType_Info.
        if (labBtnInfo.text.Equals("UPGRADE"))
        {
            TextColorUtil.SetTextColor(labBtnInfo, IconColorType_Upgrade);
            if (null != sprIcon) { sprIcon.spriteName = strSpriteNameUpgradeBtn; }
        }
        else
        {
            TextColorUtil.SetTextColor(labBtnInfo, IconColorType_Info);
            if (null != sprIcon) { sprIcon.spriteName = strSpriteNameOtherBtn; }
        }
    }

    public override void SetArsenalMode(UIArsenal.ArsenalMode newArsenalMode, bool isForceRefresh = false)
    {
        // Same skip rule as SetShowMode but without the IsActive check, so the kind can change
        // while the card is hidden.
        if (!isForceRefresh && ARSENAL_MODE == newArsenalMode)
        {
            return;
        }

        ARSENAL_MODE = newArsenalMode;

        switch (this.ARSENAL_MODE)
        {
            // Guns and accessories show the grade widget and the button, and bullets show the
            // bullet widget and hide the button; only guns and bullets set the icon angle, so
            // accessories keep the icon's current angle.
            case UIArsenal.ArsenalMode.Gun:
                NGUITools.SetActive(this.tranCardGrade.gameObject, true);
                NGUITools.SetActive(this.tranCardBullet.gameObject, false);
                this.sprGoodsIcon.transform.localEulerAngles = CardItemUtil.Offset_Angle_Asset_Gun;
                if (null != this.tranBtn1) { NGUITools.SetActive(this.tranBtn1.gameObject, true); }
                break;
            case UIArsenal.ArsenalMode.Bullet:
                NGUITools.SetActive(this.tranCardGrade.gameObject, false);
                NGUITools.SetActive(this.tranCardBullet.gameObject, true);
                this.sprGoodsIcon.transform.localEulerAngles = CardItemUtil.Offset_Angle_Asset_Bullet;
                if (null != this.tranBtn1) { NGUITools.SetActive(this.tranBtn1.gameObject, false); }
                break;
            case UIArsenal.ArsenalMode.Accessory:
                NGUITools.SetActive(this.tranCardGrade.gameObject, true);
                NGUITools.SetActive(this.tranCardBullet.gameObject, false);
                if (null != this.tranBtn1) { NGUITools.SetActive(this.tranBtn1.gameObject, true); }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// SetShowMode reads this as its gate; the setter keeps the collection object and the card
    /// button's isActive in step.
    /// </summary>
    public bool IsActive
    {
        get
        {
            return NGUITools.GetActive(this.gArsebalCollection);
        }

        set
        {
            NGUITools.SetActive(this.gArsebalCollection, value);
            this.buttonBase.isActive = value;
        }
    }
    public void EquipedShow()
    {
        BubbleTools.SetActive(this.transform.GetChild(0).gameObject, true, true, false);
    }
    public override void UpdateVal()
    {
        // Re-applies the stored info of the current kind; a mode outside the three does nothing.
        switch (this.ARSENAL_MODE)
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
            default:
                break;
        }
    }
    public override void UpdateNotify()
    {
        // Refreshes only the red point, leaving labels and button state untouched.
        switch (this.ARSENAL_MODE)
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
            default:
                break;
        }
    }
    /// <summary>
    /// 设置枪械信息
    /// </summary>
    /// <param name="_gunInfo"></param>
    public override void SetArsenalCollectionInfo(GunCfgItem _gunInfo)
    {
        base.SetArsenalCollectionInfo(_gunInfo);

        if (null != this.tTabTitle)
        {
            this.labTabTitleDes.text = LanguageUtil.GetValue("Topic_Weapon_Gun");
            // m_Quality indexes strQualityTabName directly, so it must lie within that array's
            // range.
            this.sprTabTitleIcon.spriteName = CardItem.strQualityTabName[_gunInfo.m_Quality];
        }
        // Gun cards recompute button state here; the bullet overload does not, so
        // collentionArsenalState keeps its previous value for bullets.
        SetGunBtnMode(_gunInfo);
        SetRedPoint(_gunInfo);
    }
    /// <summary>
    /// 设置子弹信息
    /// </summary>
    /// <param name="_bulletInfo"></param>
    public override void SetArsenalCollectionInfo(BulletCfgItem _bulletInfo)
    {
        base.SetArsenalCollectionInfo(_bulletInfo);

        if (null != this.tTabTitle)
        {
            this.labTabTitleDes.text = LanguageUtil.GetValue("Topic_Weapon_Bullet");
            this.sprTabTitleIcon.spriteName = CardItem.strQualityTabName[_bulletInfo.m_Quality];
        }
        SetRedPoint(_bulletInfo);
    }
    /// <summary>
    /// 设置配件信息
    /// </summary>
    /// <param name="_partsInfo"></param>
    public override void SetArsenalCollectionInfo(PartCfgItem _partsInfo)
    {
        base.SetArsenalCollectionInfo(_partsInfo);

        if (null != this.tTabTitle)
        {
            // A part type outside the four cases leaves the previous title text in place, while
            // the quality icon below is still updated.
            switch ((State.PartType)_partsInfo.m_PartType)
            {
                case State.PartType.Sight:
                    labTabTitleDes.text = LanguageUtil.GetValue("Topic_Weapon_Sight");
                    break;
                case State.PartType.SupportPlate:
                    labTabTitleDes.text = LanguageUtil.GetValue("Topic_Weapon_SupportPlate");
                    break;
                case State.PartType.Handle:
                    labTabTitleDes.text = LanguageUtil.GetValue("Topic_Weapon_Handle");
                    break;
                case State.PartType.Muzzle:
                    labTabTitleDes.text = LanguageUtil.GetValue("Topic_Weapon_Muzzle");
                    break;
            }
            this.sprTabTitleIcon.spriteName = CardItem.strQualityTabName[_partsInfo.m_Quality];
        }
        SetAccessoryBtnMode(_partsInfo);
        SetRedPoint(_partsInfo);
    }

    public override void SetRedPoint(GunCfgItem _gunInfo)
    {
        if (null != sprRedPoint)
        {
            // The red point reflects ArsenalMgr's answer for the whole item type, not for this
            // particular gun.
            this.sprRedPoint.enabled = BaseMgr<ArsenalMgr>.Instance.GetWeapon_CanUpdate_Equipped_ItemType(Item.ItemType.Gun);
        }
    }
    public override void SetRedPoint(BulletCfgItem _bulletInfo)
    {
        if (null != sprRedPoint)
        {
            this.sprRedPoint.enabled = BaseMgr<ArsenalMgr>.Instance.GetWeapon_CanUpdate_Equipped_ItemType(Item.ItemType.Bullet);
        }
    }
    public override void SetRedPoint(PartCfgItem _partsInfo)
    {
        if (null != sprRedPoint)
        {
            // Only the part type matters; a type outside the four cases leaves the red point as it
            // was.
            switch ((State.PartType)_partsInfo.m_PartType)
            {
                case State.PartType.Sight:
                    this.sprRedPoint.enabled = BaseMgr<ArsenalMgr>.Instance.GetWeapon_CanUpdate_Equipped_ItemType(Item.ItemType.Sight);
                    break;
                case State.PartType.SupportPlate:
                    this.sprRedPoint.enabled = BaseMgr<ArsenalMgr>.Instance.GetWeapon_CanUpdate_Equipped_ItemType(Item.ItemType.SupportPlate);
                    break;
                case State.PartType.Handle:
                    this.sprRedPoint.enabled = BaseMgr<ArsenalMgr>.Instance.GetWeapon_CanUpdate_Equipped_ItemType(Item.ItemType.Handle);
                    break;
                case State.PartType.Muzzle:
                    this.sprRedPoint.enabled = BaseMgr<ArsenalMgr>.Instance.GetWeapon_CanUpdate_Equipped_ItemType(Item.ItemType.Muzzle);
                    break;
                default:
                    break;
            }
        }
    }
    // ========================================
    // > TypeDefine
    // 模式枚举
    public enum ShowMode
    {
        /// <summary>
        /// Select is 1 and Normal 2; Select is the field default that Init replaces with Normal.
        /// </summary>
        Select = 1,	//选中
        Normal,	//未选中       
    }

    // 数量内容枚举
    public enum CollentionArsenalState
    {
        /// <summary>
        /// Values start at 1, and NULL is last, serving as the field's value before any button-mode
        /// call.
        /// </summary>
        EquippedCanUpdate = 1,  // already_equipped, can_update
        EquippedNoUpdate,       // already_equipped, can't_update
        UnlockUnEquipCanUpdate, // already_unlock, can_update
        UnlockUnEquipNoUpdate,  // already_unlock, can't_update
        NoPossess,              // not have, can unlock
        Lock,                   // not have, not unlock
        NULL,
    }

}
