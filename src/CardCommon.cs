/*
 * Fills a goods card from an item's type, id and count. It looks up the item's name, icon and
 * quality in the shared config tables and sets the label and sprites inherited from CardItem. Init
 * replaces the base lookup because the widgets here sit under the card's first child. Init also
 * takes three atlases from marker sprites so the icon can switch atlas by item type. The UserItem
 * overload converts to a ConfigItem.ComItem, so both overloads reach the same dispatch.
 */
using UnityEngine;
using Sniper.Util;

public class CardCommon : CardItem
{
    /// <summary>
    /// Filled in Init from child sprites. Currencies use atlasStore; guns, bullets and parts use
    /// atlasAssert; boxes use atlasCrate.
    /// </summary>
    UIAtlas atlasAssert;
    UIAtlas atlasStore;
    UIAtlas atlasCrate;

    protected override void Init()
    {
        // Init runs from CardItem.Awake. If any of these paths other than GoodsNum is not found,
        // GetComponent is called on null and throws.
        Transform tBody = transform.GetChild(0);
        labName = tBody.Find("NameFloor/Name").GetComponent<UILabel>();
        sprGoodsIcon = tBody.Find("GoodsIcon").GetComponent<UISprite>();
        sprQualityFloor = tBody.Find("QualityFloor").GetComponent<UISprite>();
        sprNameFloor = tBody.Find("NameFloor").GetComponent<UISprite>();
        // GoodsNum is optional. Without it labGoodsNum stays null and no count is shown.
        Transform tGoodsNum = tBody.Find("GoodsNum");
        if (null != tGoodsNum)
        {
            labGoodsNum = tGoodsNum.GetComponent<UILabel>();
        }
        atlasAssert = tBody.Find("AtlasAssert").GetComponent<UISprite>().atlas;
        atlasStore = tBody.Find("AtlasStore").GetComponent<UISprite>().atlas;
        atlasCrate = tBody.Find("AtlasCrate").GetComponent<UISprite>().atlas;
    }

    #region set comItem
    public void SetComItem(Sniper.FileType.ConfigItem.ComItem comItem)
    {
        if (comItem == null)
        {
            Debug.Log("CardCommon ComItem is null !!!");
            return;
        }

        // Types not listed here, such as the other box types, change no sprites but still get the
        // count label below.
        switch ((Item.ItemType)comItem.m_Type)
        {
            case Item.ItemType.Currency:
                SetCurrency(comItem);
                break;
            case Item.ItemType.Gun:
                SetGun(comItem);
                break;
            case Item.ItemType.Bullet:
                SetBullet(comItem);
                break;
            case Item.ItemType.Sight:
            case Item.ItemType.SupportPlate:
            case Item.ItemType.Handle:
            case Item.ItemType.Muzzle:
                SetPart(comItem);
                break;
            case Item.ItemType.ComBox:
                SetBox(comItem);
                break;
        }

        if (null != labGoodsNum)
        {
            // Example: m_Num 500 shows "x500".
            labGoodsNum.text = "x" + comItem.m_Num;
        }
    }

    public void SetComItem(Sniper.FileType.UserItem.ComItem comItem)
    {
        if (comItem == null)
        {
            Debug.Log("CardCommon ComItem is null !!!");
            return;
        }
        // Copying into the config item type lets both overloads share one rendering path.
        this.SetComItem(new Sniper.FileType.ConfigItem.ComItem(comItem.m_Type, comItem.m_Id, comItem.m_Num));
    }

    private void SetCurrency(Sniper.FileType.ConfigItem.ComItem comItem)
    {
        if (comItem == null || comItem.m_Type != (int)Item.ItemType.Currency)
        {
            return;
        }
        sprGoodsIcon.atlas = atlasStore;

        // Currency ids other than these two leave the name and icon as they were, but still get
        // the coin frames below.
        if (comItem.m_Id == (int)Item.CurrencyType.EmeraldCoin)
        {
            LanguageUtil.SetText(labName, "Topic_Cash");
            sprGoodsIcon.transform.localEulerAngles = CardItemUtil.Offset_Angle_Currency_Diamond;
            sprGoodsIcon.spriteName = CardItem.GetStrDiamondName(comItem.m_Num);
            // After spriteName changes, MakePixelPerfect resizes the widget to the new sprite's
            // native size.
            sprGoodsIcon.MakePixelPerfect();
        }
        else if (comItem.m_Id == (int)Item.CurrencyType.GoldCoin)
        {
            LanguageUtil.SetText(labName, "Topic_Coin");
            sprGoodsIcon.transform.localEulerAngles = CardItemUtil.Offset_Angle_Currency_Gold;
            sprGoodsIcon.spriteName = CardItem.GetStrGoldName(comItem.m_Num);
            sprGoodsIcon.MakePixelPerfect();
        }
        sprQualityFloor.spriteName = strQualityCoinName;
        sprNameFloor.spriteName = strQualityCoinNameFloor;
    }

    private void SetGun(Sniper.FileType.ConfigItem.ComItem comItem)
    {
        if (comItem == null || comItem.m_Type != (int)Item.ItemType.Gun)
        {
            return;
        }
        sprGoodsIcon.atlas = atlasAssert;
        sprGoodsIcon.transform.localEulerAngles = CardItemUtil.Offset_Angle_Asset_Gun;
        // The item id selects the config row. Its m_IconId then selects the PictureCfg row whose
        // m_Name is the sprite name.
        Sniper.FileType.ConfigItem.GunCfgItem itemGunCfg = CardItem.Game_ConfigFileMgr.GunCfg[comItem.m_Id];
        labName.text = itemGunCfg.m_Name;
        sprGoodsIcon.spriteName = CardItem.Game_ConfigFileMgr.PictureCfg[itemGunCfg.m_IconId].m_Name;
        sprGoodsIcon.MakePixelPerfect();
        // Quality is clamped to the table range: with five entries, quality 7 uses the last entry
        // and a negative quality uses the first.
        sprQualityFloor.spriteName = strQualityName[Mathf.Clamp(itemGunCfg.m_Quality, 0, strQualityName.Length - 1)];
        sprNameFloor.spriteName = strQualityNameFloor[Mathf.Clamp(itemGunCfg.m_Quality, 0, strQualityNameFloor.Length - 1)];
    }

    private void SetBullet(Sniper.FileType.ConfigItem.ComItem comItem)
    {
        if (comItem == null || comItem.m_Type != (int)Item.ItemType.Bullet)
        {
            return;
        }
        sprGoodsIcon.atlas = atlasAssert;
        sprGoodsIcon.transform.localEulerAngles = CardItemUtil.Offset_Angle_Asset_Bullet;
        Sniper.FileType.ConfigItem.BulletCfgItem itemBulletCfg = CardItem.Game_ConfigFileMgr.BulletCfg[comItem.m_Id];
        labName.text = itemBulletCfg.m_Name;
        sprGoodsIcon.spriteName = CardItem.Game_ConfigFileMgr.PictureCfg[itemBulletCfg.m_IconId].m_Name;
        sprGoodsIcon.MakePixelPerfect();
        sprQualityFloor.spriteName = strQualityName[Mathf.Clamp(itemBulletCfg.m_Quality, 0, strQualityName.Length - 1)];
        sprNameFloor.spriteName = strQualityNameFloor[Mathf.Clamp(itemBulletCfg.m_Quality, 0, strQualityNameFloor.Length - 1)];
    }

    private void SetPart(Sniper.FileType.ConfigItem.ComItem comItem)
    {
        if (comItem == null ||
            (comItem.m_Type != (int)Item.ItemType.Sight &&
            comItem.m_Type != (int)Item.ItemType.Muzzle &&
            comItem.m_Type != (int)Item.ItemType.SupportPlate &&
            comItem.m_Type != (int)Item.ItemType.Handle))
        {
            return;
        }

        sprGoodsIcon.atlas = atlasAssert;
        // Part icons get their rotation by type: Sight and Muzzle are turned 55 degrees about z,
        // while SupportPlate and Handle get zero.
        CardItemUtil.SetGoodsIconOffsetAngle(sprGoodsIcon, (Item.ItemType)comItem.m_Type);

        Sniper.FileType.ConfigItem.PartCfgItem itemPartCfg = CardItem.Game_ConfigFileMgr.PartCfg[comItem.m_Id];
        labName.text = itemPartCfg.m_Name;
        sprGoodsIcon.spriteName = CardItem.Game_ConfigFileMgr.PictureCfg[itemPartCfg.m_IconId].m_Name;
        sprGoodsIcon.MakePixelPerfect();
        sprQualityFloor.spriteName = strQualityName[Mathf.Clamp(itemPartCfg.m_Quality, 0, strQualityName.Length - 1)];
        sprNameFloor.spriteName = strQualityNameFloor[Mathf.Clamp(itemPartCfg.m_Quality, 0, strQualityNameFloor.Length - 1)];
    }

    private void SetBox(Sniper.FileType.ConfigItem.ComItem comItem)
    {
        if (comItem == null || comItem.m_Type != (int)Item.ItemType.ComBox)
        {
            return;
        }
        sprGoodsIcon.atlas = atlasCrate;
        // The icon's rotation is set on every fill, so a card refilled as a box loses the
        // 55-degree turn left by a gun or part.
        sprGoodsIcon.transform.localEulerAngles = Vector3.zero;
        Sniper.FileType.ConfigItem.BoxCfgItem itemBoxCfg = CardItem.Game_ConfigFileMgr.BoxCfg[comItem.m_Id];
        labName.text = itemBoxCfg.m_Name;
        sprGoodsIcon.spriteName = CardItem.Game_ConfigFileMgr.PictureCfg[itemBoxCfg.m_IconId].m_Name;
        sprGoodsIcon.MakePixelPerfect();
        sprQualityFloor.spriteName = strQualityName[Mathf.Clamp(itemBoxCfg.m_Quality, 0, strQualityName.Length - 1)];
        sprNameFloor.spriteName = strQualityNameFloor[Mathf.Clamp(itemBoxCfg.m_Quality, 0, strQualityNameFloor.Length - 1)];
    }
    #endregion
}
