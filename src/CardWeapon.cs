/*
 * Fills an NGUI collection card for one of three arsenal kinds (gun, bullet or accessory) from a
 * config entry plus the player's owned-item record. Init looks up every widget by fixed child
 * paths, then forces SetArsenalMode so the grade or bullet panel matches the starting mode. Each
 * SetArsenalCollectionInfo overload switches the mode, caches its config and the looked-up
 * WeaponItem, and toggles the lock, mask, grade and progress widgets. The cached fields let a
 * repeat call return early when the config id and the record's id, count, level and unlock flag
 * are unchanged. The SetRedPoint overloads are empty hooks that subclasses fill in.
 */
using UnityEngine;
using Sniper.Mgr;
using Sniper.FileType.ConfigItem;
using Sniper.FileType.UserItem;
using Sniper.Util;

public class CardWeapon : CardItem
{
    public delegate void DelegateClickCard(ButtonBase a, UIArsenal.ArsenalMode b, GunCfgItem c, BulletCfgItem d, PartCfgItem e);
    public DelegateClickCard OnDeleClickCard;

    /// <summary>
    /// Current display mode. SetArsenalMode compares against it to skip redundant work, and
    /// subclasses read it to decide which cached config is live.
    /// </summary>
    public UIArsenal.ArsenalMode ARSENAL_MODE = UIArsenal.ArsenalMode.Gun;

    #region Label
    /// <summary>
    /// Prefix for the lock label, which shows it followed by the required tier plus one.
    /// </summary>
    public static string Text_Tour = "Tour";
    /// <summary>
    /// Suffix for the extra-magazine label in bullet mode.
    /// </summary>
    public static string Text_Magazine = "Magazine";
    #endregion

    #region Widget
    private UILabel labGrade;
    private UILabel labCardBulletRate;
    private UILabel labMagazineNum;
    private UILabel labUnlimited;
    private UILabel labLuckNum;
    private UISprite sprGradeFloor;
    private UISlider sldCardBullet;
    private Transform tranCardFloor;
    private Transform tranGradeFloor;
    private Transform tranLock;
    private Transform tranNotFound;
    #endregion

    #region UI

    /// <summary>
    /// Dim overlay, shown when a gun or part is not unlocked or when no bullets are owned.
    /// </summary>
    protected Transform tranNullMask;
    protected UILabel labCardRate;
    protected UISlider sldCardGrade;
    protected Transform tranUpgrade;
    protected Transform tranCardGrade;
    protected Transform tranCardBullet;
    #endregion

    #region Data
    /// <summary>
    /// Last config shown for each kind. The fields for other kinds keep their old values after a
    /// mode switch, so check ARSENAL_MODE before reading one.
    /// </summary>
    protected GunCfgItem m_GunInfo;
    protected BulletCfgItem m_BulletInfo;
    protected PartCfgItem m_PartsInfo;
    /// <summary>
    /// Player record for whichever config was last shown, shared by all three kinds. The
    /// early-return checks compare it with a fresh lookup.
    /// </summary>
    protected WeaponItem m_weaponItem;
    #endregion

    protected override void Init()
    {
        // All widgets live under the first grandchild of this transform. If a child is renamed or
        // moved, Find returns null and the following GetComponent call throws.
        Transform tranBaseCard = base.transform.GetChild(0).GetChild(0);
        sprNameFloor = tranBaseCard.Find("NameFloor").GetComponent<UISprite>();
        labName = tranBaseCard.Find("NameFloor/Name").GetComponent<UILabel>();
        sprGoodsIcon = tranBaseCard.Find("GoodsIcon").GetComponent<UISprite>();
        sprQualityFloor = tranBaseCard.GetComponent<UISprite>();
        tranCardGrade = tranBaseCard.Find("CardGrade");
        tranCardBullet = tranBaseCard.Find("CardBullet");

        #region Grade
        tranCardFloor = tranCardGrade.Find("CardFloor");
        tranGradeFloor = tranCardGrade.Find("GradeFloor");
        tranUpgrade = tranCardGrade.Find("Upgrade");
        tranNotFound = tranCardGrade.Find("NotFound");
        sprGradeFloor = tranCardGrade.Find("GradeFloor").GetComponent<UISprite>();
        labCardRate = tranCardGrade.Find("CardFloor/CardRate").GetComponent<UILabel>();
        labGrade = tranCardGrade.Find("GradeFloor/Grade").GetComponent<UILabel>();
        // CardFloor also carries the grade slider, so hiding CardFloor hides the progress bar too.
        sldCardGrade = tranCardGrade.Find("CardFloor").GetComponent<UISlider>();
        #endregion

        #region Bullet
        labCardBulletRate = tranCardBullet.Find("CardFloor/CardRate").GetComponent<UILabel>();
        labMagazineNum = tranCardBullet.Find("MagazineNum").GetComponent<UILabel>();
        labUnlimited = tranCardBullet.Find("Unlimited").GetComponent<UILabel>();
        sldCardBullet = tranCardBullet.Find("CardFloor").GetComponent<UISlider>();
        #endregion

        #region Lock
        tranLock = tranBaseCard.Find("Lock");

        labLuckNum = tranLock.Find("LockFloor/LockNum").GetComponent<UILabel>();
        #endregion

        tranNullMask = tranBaseCard.Find("NullMask");

        // Forced because ARSENAL_MODE already equals the requested value. Without the force, the
        // early return would leave both panels in their prefab state.
        SetArsenalMode(ARSENAL_MODE, true);
    }


    public virtual void SetArsenalMode(UIArsenal.ArsenalMode newArsenalMode, bool isForceRefresh = false)
    {
        // Skipping an unchanged mode avoids re-toggling panels and resetting the icon rotation on
        // every refresh.
        if (!isForceRefresh && ARSENAL_MODE == newArsenalMode)
        {
            return;
        }

        ARSENAL_MODE = newArsenalMode;

        switch (ARSENAL_MODE)
        {
            case UIArsenal.ArsenalMode.Gun:
                NGUITools.SetActive(tranCardGrade.gameObject, true);
                NGUITools.SetActive(tranCardBullet.gameObject, false);

                sprGoodsIcon.transform.localEulerAngles = CardItemUtil.Offset_Angle_Asset_Gun;
                break;
            case UIArsenal.ArsenalMode.Bullet:
                NGUITools.SetActive(tranCardGrade.gameObject, false);
                NGUITools.SetActive(tranCardBullet.gameObject, true);

                sprGoodsIcon.transform.localEulerAngles = CardItemUtil.Offset_Angle_Asset_Bullet;
                break;
            // Accessory mode leaves the icon rotation alone. The part overload sets it per part
            // type through CardItemUtil.
            case UIArsenal.ArsenalMode.Accessory:
                NGUITools.SetActive(tranCardGrade.gameObject, true);
                NGUITools.SetActive(tranCardBullet.gameObject, false);
                break;
        }
    }

    public virtual void SetArsenalCollectionInfo(GunCfgItem _gunInfo)
    {
        // If the same gun is shown and the player's record (id, count, level, unlock flag) matches
        // a fresh lookup, the method returns before touching anything, including the mode.
        if (m_GunInfo != null && m_weaponItem != null)
        {
            WeaponItem wpItem = Game_PlayerAssetData.GetGunInfoItem(_gunInfo.m_Id);
            if (m_GunInfo.m_Id == _gunInfo.m_Id
                && m_weaponItem.m_Id == wpItem.m_Id
                && m_weaponItem.m_Num == wpItem.m_Num
                && m_weaponItem.m_Lv == wpItem.m_Lv
                && m_weaponItem.m_Unlock == wpItem.m_Unlock)
            {
                return;
            }
        }

        // The mode is switched before the null check, so a null config still flips the card to the
        // gun panels.
        SetArsenalMode(UIArsenal.ArsenalMode.Gun);

        if (null == _gunInfo)
        {
            return;
        }

        m_GunInfo = _gunInfo;
        labName.text = m_GunInfo.m_Name;
        // Quality is clamped into each array's range. For example, quality 7 with a five-entry
        // array picks index 4, and negative quality picks 0.
        sprQualityFloor.spriteName = strQualityName[Mathf.Clamp(m_GunInfo.m_Quality, 0, strQualityName.Length - 1)];
        sprNameFloor.spriteName = strQualityNameFloor[Mathf.Clamp(m_GunInfo.m_Quality, 0, strQualityNameFloor.Length - 1)];
        sprGradeFloor.spriteName = strArsenalGradeFloor[Mathf.Clamp(m_GunInfo.m_Quality, 0, strArsenalGradeFloor.Length - 1)];

        TextColorUtil.SetTextColor(labGrade, textColorArsenalGradeNum[Mathf.Clamp(m_GunInfo.m_Quality, 0, textColorArsenalGradeNum.Length - 1)]);

        // The sprite name comes from the picture config keyed by the icon id. MakePixelPerfect
        // then resizes the widget to the sprite's native size.
        sprGoodsIcon.spriteName = Game_ConfigFileMgr.PictureCfg[m_GunInfo.m_IconId].m_Name;
        sprGoodsIcon.MakePixelPerfect();

        // Stored so the cache check on the next call compares against this record.
        m_weaponItem = Game_PlayerAssetData.GetGunInfoItem(m_GunInfo.m_Id);
        // The mask is shown exactly when the gun's unlock flag is zero.
        NGUITools.SetActive(tranNullMask.gameObject, 0 == m_weaponItem.m_Unlock);
        if (m_weaponItem.m_Unlock != 0)
        {
            NGUITools.SetActive(tranLock.gameObject, false);
            NGUITools.SetActive(tranCardGrade.gameObject, true);
            NGUITools.SetActive(tranGradeFloor.gameObject, true);
            NGUITools.SetActive(tranCardFloor.gameObject, true);
            NGUITools.SetActive(tranNotFound.gameObject, false);

            //满级
            if (m_weaponItem.m_Lv + 1 >= m_GunInfo.m_LvToplimit)
            {
                // At max level the cost lookup steps back one level. With LvToplimit 10 and Lv 9,
                // 9+1>=10 selects this branch and reads the cost at index 8, so the bar measures
                // against the last upgrade cost.
                long CardNum = m_GunInfo.UpgradeCostsCard(Mathf.Clamp(m_weaponItem.m_Lv - 1, 0, m_GunInfo.m_LvToplimit)).m_Num;

                // Max level uses the localized max text in font size 24 instead of a number.
                labGrade.fontSize = 24;
                LanguageUtil.SetText(labGrade, "BT_Upgrade_Max");
                labCardRate.text = m_weaponItem.m_Num + "/" + CardNum;
                // Float division then Clamp01 keeps the bar within 0..1 even when cards exceed the
                // cost. For example, 30 owned against 20 gives 1.
                sldCardGrade.value = Mathf.Clamp01((float)m_weaponItem.m_Num / (float)CardNum);

                //当升级进度满的时候提示玩家是否升级
                NGUITools.SetActive(tranUpgrade.gameObject, false);
            }
            else
            {
                // Below max, the cost is read at the current level. Lv 3 reads index 3, and the
                // label shows Lv+1, here 4.
                long CardNum = m_GunInfo.UpgradeCostsCard(Mathf.Clamp(m_weaponItem.m_Lv, 0, m_GunInfo.m_LvToplimit)).m_Num;
                labGrade.fontSize = 42;
                labGrade.text = (m_weaponItem.m_Lv + 1).ToString();
                labCardRate.text = m_weaponItem.m_Num + "/" + CardNum;
                // For example, 15 cards against a cost of 20 gives 0.75 and keeps the upgrade
                // marker hidden. At 20 or more the marker appears.
                sldCardGrade.value = Mathf.Clamp01((float)m_weaponItem.m_Num / (float)CardNum);

                //当升级进度满的时候提示玩家是否升级
                NGUITools.SetActive(tranUpgrade.gameObject, m_weaponItem.m_Num >= CardNum);
            }
        }
        else if (m_weaponItem.m_Unlock == 0
            && m_GunInfo.m_Tier <= Game_PlayerComData.ArenaTier)
        {
            //解锁 - 未获取
            NGUITools.SetActive(tranLock.gameObject, false);
            // Tier reached but item not owned: keep the grade panel only for its NotFound marker,
            // and hide the level floor and progress bar.
            NGUITools.SetActive(tranCardGrade.gameObject, true);
            NGUITools.SetActive(tranGradeFloor.gameObject, false);
            NGUITools.SetActive(tranCardFloor.gameObject, false);
            NGUITools.SetActive(tranNotFound.gameObject, true);
            NGUITools.SetActive(tranUpgrade.gameObject, false);
        }
        else
        {
            //未解锁 - 未获取
            NGUITools.SetActive(tranLock.gameObject, true);
            // Locked by tier: the whole grade panel is hidden and the lock overlay takes its
            // place.
            NGUITools.SetActive(tranCardGrade.gameObject, false);
            // Shows the tier plus one. For example, m_Tier 2 gives "Tour 3".
            labLuckNum.text = Text_Tour + " " + (m_GunInfo.m_Tier + 1);
        }
    }

    public virtual void SetArsenalCollectionInfo(BulletCfgItem _bulletInfo)
    {
        // Same short-circuit as the gun overload, checked against the bullet record.
        if (m_BulletInfo != null && m_weaponItem != null)
        {
            WeaponItem wpItem = Game_PlayerAssetData.GetBulletInfoItem(_bulletInfo.m_Id);
            if (m_BulletInfo.m_Id == _bulletInfo.m_Id
                && m_weaponItem.m_Id == wpItem.m_Id
                && m_weaponItem.m_Num == wpItem.m_Num
                && m_weaponItem.m_Lv == wpItem.m_Lv
                && m_weaponItem.m_Unlock == wpItem.m_Unlock)
            {
                return;
            }
        }

        SetArsenalMode(UIArsenal.ArsenalMode.Bullet);

        if (null == _bulletInfo)
        {
            return;
        }

        m_BulletInfo = _bulletInfo;
        labName.text = m_BulletInfo.m_Name;
        sprQualityFloor.spriteName = strQualityName[Mathf.Clamp(m_BulletInfo.m_Quality, 0, strQualityName.Length - 1)];
        sprNameFloor.spriteName = strQualityNameFloor[Mathf.Clamp(m_BulletInfo.m_Quality, 0, strQualityNameFloor.Length - 1)];
        // Bullets always use the first grade-floor sprite, whatever their quality.
        sprGradeFloor.spriteName = strArsenalGradeFloor[0];
        sprGoodsIcon.spriteName = Game_ConfigFileMgr.PictureCfg[m_BulletInfo.m_IconId].m_Name;
        sprGoodsIcon.MakePixelPerfect();

        // Bullets never show the lock overlay, whatever their tier.
        NGUITools.SetActive(tranLock.gameObject, false);

        m_weaponItem = Game_PlayerAssetData.GetBulletInfoItem(m_BulletInfo.m_Id);
        // Access 0 shows the bullet as unlimited: no mask, no progress bar, and the unlimited
        // label in place of the magazine count.
        if (m_BulletInfo.m_Access == 0)
        {
            NGUITools.SetActive(tranNullMask.gameObject, false);
            NGUITools.SetActive(sldCardBullet.gameObject, false);
            labMagazineNum.enabled = false;
            labUnlimited.enabled = true;
        }
        else
        {
            // For other access values, the mask appears when none are owned.
            NGUITools.SetActive(tranNullMask.gameObject, m_weaponItem.m_Num <= 0);
            NGUITools.SetActive(sldCardBullet.gameObject, true);
            labMagazineNum.enabled = true;
            labUnlimited.enabled = false;

            // The count splits into full magazines plus a remainder. An exact non-zero multiple
            // shows as one full bar plus the rest: with Magazine 10 and 30 owned, this displays
            // 10/10, a full slider and "+2 Magazine".
            if (m_weaponItem.m_Num != 0 && m_weaponItem.m_Num % Game_PlayerComData.Magazine == 0)
            {
                labCardBulletRate.text = Game_PlayerComData.Magazine + "/" + Game_PlayerComData.Magazine;
                sldCardBullet.value = 1;
                labMagazineNum.text = "+" + (m_weaponItem.m_Num / Game_PlayerComData.Magazine - 1) + " " + Text_Magazine;
            }
            else
            {
                // Remainder case: 23 owned shows 3/10, slider 0.3 and "+2 Magazine". Zero owned
                // lands here too, showing 0/10, an empty slider and "+0 Magazine".
                labCardBulletRate.text = m_weaponItem.m_Num % Game_PlayerComData.Magazine + "/" + Game_PlayerComData.Magazine;
                sldCardBullet.value = (float)(m_weaponItem.m_Num % Game_PlayerComData.Magazine) / (float)Game_PlayerComData.Magazine;
                labMagazineNum.text = "+" + (m_weaponItem.m_Num / Game_PlayerComData.Magazine) + " " + Text_Magazine;
            }
        }
    }

    public virtual void SetArsenalCollectionInfo(PartCfgItem _partsInfo)
    {
        // Same short-circuit as the gun overload, checked against the part record.
        if (m_PartsInfo != null && m_weaponItem != null)
        {
            WeaponItem wpItem = Game_PlayerAssetData.GetPartInfoItem(_partsInfo.m_Id);
            if (m_PartsInfo.m_Id == _partsInfo.m_Id
                && m_weaponItem.m_Id == wpItem.m_Id
                && m_weaponItem.m_Num == wpItem.m_Num
                && m_weaponItem.m_Lv == wpItem.m_Lv
                && m_weaponItem.m_Unlock == wpItem.m_Unlock)
            {
                return;
            }
        }

        SetArsenalMode(UIArsenal.ArsenalMode.Accessory);

        if (null == _partsInfo)
        {
            return;
        }

        m_PartsInfo = _partsInfo;
        labName.text = m_PartsInfo.m_Name;
        sprQualityFloor.spriteName = strQualityName[Mathf.Clamp(m_PartsInfo.m_Quality, 0, strQualityName.Length - 1)];
        sprNameFloor.spriteName = strQualityNameFloor[Mathf.Clamp(m_PartsInfo.m_Quality, 0, strQualityNameFloor.Length - 1)];
        sprGradeFloor.spriteName = strArsenalGradeFloor[Mathf.Clamp(m_PartsInfo.m_Quality, 0, strArsenalGradeFloor.Length - 1)];

        TextColorUtil.SetTextColor(labGrade, textColorArsenalGradeNum[Mathf.Clamp(m_PartsInfo.m_Quality, 0, textColorArsenalGradeNum.Length - 1)]);

        // The icon rotation depends on the part type and is set before the sprite is swapped.
        CardItemUtil.SetGoodsIconOffsetAngle(sprGoodsIcon, (State.PartType)m_PartsInfo.m_PartType);

        sprGoodsIcon.spriteName = Game_ConfigFileMgr.PictureCfg[m_PartsInfo.m_IconId].m_Name;
        sprGoodsIcon.MakePixelPerfect();

        m_weaponItem = Game_PlayerAssetData.GetPartInfoItem(m_PartsInfo.m_Id);
        // As with guns, the mask shows while the unlock flag is zero.
        NGUITools.SetActive(tranNullMask.gameObject, 0 == m_weaponItem.m_Unlock);
        if (m_weaponItem.m_Unlock != 0)
        {
            NGUITools.SetActive(tranLock.gameObject, false);
            NGUITools.SetActive(tranCardGrade.gameObject, true);
            NGUITools.SetActive(tranGradeFloor.gameObject, true);
            NGUITools.SetActive(tranCardFloor.gameObject, true);
            NGUITools.SetActive(tranNotFound.gameObject, false);

            //满级
            if (m_weaponItem.m_Lv + 1 >= m_PartsInfo.m_LvToplimit)
            {
                // Same max-level rule as guns: the cost is read one level back.
                long CardNum = m_PartsInfo.UpgradeCostsCard(Mathf.Clamp(m_weaponItem.m_Lv - 1, 0, m_PartsInfo.m_LvToplimit)).m_Num;

                labGrade.fontSize = 24;
                LanguageUtil.SetText(labGrade, "BT_Upgrade_Max");
                labCardRate.text = m_weaponItem.m_Num + "/" + CardNum;
                sldCardGrade.value = Mathf.Clamp01((float)m_weaponItem.m_Num / (float)CardNum);

                //当升级进度满的时候提示玩家是否升级
                NGUITools.SetActive(tranUpgrade.gameObject, false);
            }
            else
            {
                // Below max, the cost is read at the current level, and the label shows Lv+1.
                long CardNum = m_PartsInfo.UpgradeCostsCard(Mathf.Clamp(m_weaponItem.m_Lv, 0, m_PartsInfo.m_LvToplimit)).m_Num;
                labGrade.fontSize = 42;
                labGrade.text = (m_weaponItem.m_Lv + 1).ToString();
                labCardRate.text = m_weaponItem.m_Num + "/" + CardNum;
                sldCardGrade.value = Mathf.Clamp01((float)m_weaponItem.m_Num / (float)CardNum);

                //当升级进度满的时候提示玩家是否升级
                NGUITools.SetActive(tranUpgrade.gameObject, m_weaponItem.m_Num >= CardNum);
            }
        }
        else if (m_weaponItem.m_Unlock == 0
            && m_PartsInfo.m_Tier <= Game_PlayerComData.ArenaTier)
        {
            //解锁 - 未获取
            NGUITools.SetActive(tranLock.gameObject, false);
            // Tier reached but not owned: only the NotFound marker is shown inside the grade
            // panel.
            NGUITools.SetActive(tranCardGrade.gameObject, true);
            NGUITools.SetActive(tranGradeFloor.gameObject, false);
            NGUITools.SetActive(tranCardFloor.gameObject, false);
            NGUITools.SetActive(tranNotFound.gameObject, true);
            NGUITools.SetActive(tranUpgrade.gameObject, false);
        }
        else
        {
            //未解锁 - 未获取
            NGUITools.SetActive(tranLock.gameObject, true);
            NGUITools.SetActive(tranCardGrade.gameObject, false);
            // The lock text uses the part's tier plus one.
            labLuckNum.text = Text_Tour + " " + (m_PartsInfo.m_Tier + 1);
        }
    }
    /// <summary>
    /// Empty here; CardWeaponArsenal overrides these overloads to drive its red-point sprite.
    /// </summary>
    public virtual void SetRedPoint(GunCfgItem _gunInfo)
    { }
    public virtual void SetRedPoint(BulletCfgItem _bulletInfo)
    { }
    public virtual void SetRedPoint(PartCfgItem _partsInfo)
    { }
}
