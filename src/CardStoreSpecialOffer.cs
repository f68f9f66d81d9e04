/*
 * Drives one special offer card in the store, built from the player's StoreSpecialOfferItem plus
 * the StoreSpecialOfferCfgItem it points to. SetStoreSpecialOfferID uses the purchase limit to
 * choose between the buy button and the bought marker, fills the price button, and hands the goods
 * to SetGoldID, SetGunID, SetPartID or SetBulletID. Those setters pick the icon atlas, texts,
 * quality frames, and either a Free/New label or upgrade progress. OnClickBuy either sends a buy
 * request directly or opens a purchase popover. OnClickPurchase checks the balance, reports to
 * OnPurchase, then requests the buy or shows the shortage panel. Both handlers read the entries
 * stored by SetStoreSpecialOfferID, so it must run first.
 */
using UnityEngine;
using static State;
using Sniper;
using Sniper.Mgr;
using Sniper.FileType.UserItem;
using Sniper.FileType.ConfigItem;
using static Item;

public class CardStoreSpecialOffer : CardItem
{
    public Transform m_tBtnPurchase;
    public Transform m_tBtnBuy;
    /// <summary>
    /// Marker shown in place of the buy button once the offer's buy limit is reached.
    /// </summary>
    public Transform m_tBought;

    private Transform tCardGrade;
    private UISprite sprMoneyGoldID;
    private UISprite sprMooeyDiamondID;
    private UILabel labMoneyNum;
    private UILabel labBuy;
    private UILabel labFreeAndNew;
    private UILabel labGradeNum;
    private UILabel labCardRate;
    private UISlider sldCard;
    private UISprite sprAtlStore;
    private UISprite sprAtlGun;
    /// <summary>
    /// Atlases captured in Init from two template sprites, so the goods icon can switch between the
    /// store atlas and the gun atlas to suit the goods type.
    /// </summary>
    private UIAtlas atlStore;
    private UIAtlas atlGun;


    /// <summary>
    /// The config entry is looked up from the user entry's m_ComItem id. The user entry supplies
    /// the price, buy count, local id and, for coin goods, the amount.
    /// </summary>
    private StoreSpecialOfferCfgItem m_StoreSpecialOfferInfo;
    private StoreSpecialOfferItem m_UserStoreSpecialOfferInfo;

    public System.Action<CardStoreSpecialOffer, ConsumeResult> OnPurchase;

    /// <summary>
    /// Channel values are divided by 255 to get Unity's 0–1 range. freeColor tints the Free label
    /// of coin offers; newColor tints the New label of locked weapons and bullets.
    /// </summary>
    Color freeColor = new Color(242, 200, 22, 255) / 255;
    Color newColor = new Color(5, 255, 20, 255) / 255;
    float maxIconWidth = 134;

    protected override void Init()
    {
        base.Init();

        tCardGrade = transform.Find("CardGrade");
        labGoodsNum = transform.Find("GoodsNum").GetComponent<UILabel>();
        labFreeAndNew = transform.Find("FreeAndNew").GetComponent<UILabel>();

        labGradeNum = tCardGrade.Find("GradeFloor/Grade").GetComponent<UILabel>();
        labCardRate = tCardGrade.Find("CardFloor/CardRate").GetComponent<UILabel>();
        sldCard = tCardGrade.Find("CardFloor").GetComponent<UISlider>();

        sprAtlStore = transform.Find("AtlStore").GetComponent<UISprite>();
        sprAtlGun = transform.Find("AtlGun").GetComponent<UISprite>();
        // The template sprites are hidden; only their atlases are used.
        sprAtlStore.enabled = sprAtlGun.enabled = false;
        atlStore = sprAtlStore.atlas;
        atlGun = sprAtlGun.atlas;

        if (null != m_tBtnBuy)
        {
            // The buy button's label is kept so the goods setters can switch it between the
            // collect text and the buy text.
            labBuy = m_tBtnBuy.Find("BuyFloor/Buy").GetComponent<UILabel>();
            ButtonBase.SetClickEvent(m_tBtnBuy.gameObject, OnClickBuy, ButtonBase.TweenType.TweenScale);
        }
        if (null != m_tBtnPurchase)
        {
            sprMoneyGoldID = m_tBtnPurchase.GetChild(0).Find("MoneyID/Gold").GetComponent<UISprite>();
            sprMooeyDiamondID = m_tBtnPurchase.GetChild(0).Find("MoneyID/Diamond").GetComponent<UISprite>();
            labMoneyNum = m_tBtnPurchase.GetChild(0).Find("MoneyNum").GetComponent<UILabel>();
            ButtonBase.SetClickEvent(m_tBtnPurchase.gameObject, OnClickPurchase, ButtonBase.TweenType.TweenScale);
        }
    }

    public override void SetStoreSpecialOfferID(StoreSpecialOfferItem user_StoreSpecialOfferInfo)
    {
        // A null entry is logged and ignored, leaving the card as it was.
        if (user_StoreSpecialOfferInfo == null)
        {
            Debug.LogError("userStoreSpecialOfferInfo is null!!!");
            return;
        }
        m_UserStoreSpecialOfferInfo = user_StoreSpecialOfferInfo;

        m_StoreSpecialOfferInfo = Game_ConfigFileMgr.StoreSpecialOfferCfg[user_StoreSpecialOfferInfo.m_ComItem.m_Id];

        // The offer is sold out when the buy count reaches the limit. With a limit of 1 and one
        // purchase, the buy button hides and the bought marker shows.
        if (m_UserStoreSpecialOfferInfo.m_BuyCount >= m_StoreSpecialOfferInfo.m_LimitBuyCnt)
        {
            if (null != m_tBtnBuy)
            {
                NGUITools.SetActive(m_tBtnBuy.gameObject, false);
            }
            if (null != m_tBought)
            {
                NGUITools.SetActive(m_tBought.gameObject, true);
            }
        }
        else
        {
            if (null != m_tBtnBuy)
            {
                NGUITools.SetActive(m_tBtnBuy.gameObject, true);
            }
            if (null != m_tBought)
            {
                NGUITools.SetActive(m_tBought.gameObject, false);
            }
        }

        // The price comes from the user entry, not the config. A currency id other than coin or
        // gem leaves the icons unchanged, but the amount is still set.
        if (null != m_tBtnPurchase && m_UserStoreSpecialOfferInfo.m_PricesItem.m_Type == (int)Item.ItemType.Currency)
        {
            if (m_UserStoreSpecialOfferInfo.m_PricesItem.m_Id == (int)ItemId.Currency.Coin)
            {
                sprMoneyGoldID.enabled = true;
                sprMooeyDiamondID.enabled = false;   
            }
            if (m_UserStoreSpecialOfferInfo.m_PricesItem.m_Id == (int)ItemId.Currency.Gem)
            {
                sprMoneyGoldID.enabled = false;
                sprMooeyDiamondID.enabled = true;
            }
            labMoneyNum.text = m_UserStoreSpecialOfferInfo.m_PricesItem.m_Num.ToString();
        }

        // For coin goods, SetGoldID later replaces this config count with the user entry's amount.
        labGoodsNum.text = "x" + m_StoreSpecialOfferInfo.m_GoodsItem.m_Num;
        // The icon name is set before the type-specific setter swaps the atlas. SetGoldID then
        // overrides the name, while gun, part and bullet goods keep it on the gun atlas.
        sprGoodsIcon.spriteName = Game_ConfigFileMgr.PictureCfg[m_StoreSpecialOfferInfo.m_IconId].m_Name;
        switch ((Item.ItemType)m_StoreSpecialOfferInfo.m_GoodsItem.m_Type)
        {
            case Item.ItemType.Currency:
                // Only coin currency goods get a dedicated layout. Other currency ids keep just
                // the generic fields set above.
                if (m_StoreSpecialOfferInfo.m_GoodsItem.m_Id == (int)ItemId.Currency.Coin)
                {
                    SetGoldID(user_StoreSpecialOfferInfo);
                }
                break;
            case Item.ItemType.Gun:
                SetGunID(Game_ConfigFileMgr.GunCfg[m_StoreSpecialOfferInfo.m_GoodsItem.m_Id]);
                break;
            case Item.ItemType.Sight:
            case Item.ItemType.SupportPlate:
            case Item.ItemType.Handle:
            case Item.ItemType.Muzzle:
                SetPartID(Game_ConfigFileMgr.PartCfg[m_StoreSpecialOfferInfo.m_GoodsItem.m_Id]);
                break;
            case Item.ItemType.Bullet:
                SetBulletID(Game_ConfigFileMgr.BulletCfg[m_StoreSpecialOfferInfo.m_GoodsItem.m_Id]);
                break;
            default:
                break;
        }
        // Currency icons are sized only inside SetGoldID. Other goods are resized here, after
        // their setter has chosen the atlas and angle.
        if (m_StoreSpecialOfferInfo.m_GoodsItem.m_Type != (int)Item.ItemType.Currency)
        {
            sprGoodsIcon.MakePixelPerfect();
        }
    }

    private void OnClickBuy(ButtonBase button)
    {
        // The user entry's local id is stored in InteractData before any popover is opened or
        // request sent.
        GameData.Instance().InteractData.Purchase_UserStoreSpecialOfferId = m_UserStoreSpecialOfferInfo.m_LocalId;
        switch ((Item.ItemType)m_StoreSpecialOfferInfo.m_GoodsItem.m_Type)
        {
            // Currency goods skip the popover and request the offer at once: one unit, identified
            // by the config id.
            case Item.ItemType.Currency:
                Debug.Log("StoreSpecialOffer Purchase");
                DealMgr.PrepareBuyItemRequest((int)Item.ItemType.StoreSpecialOffer, m_StoreSpecialOfferInfo.m_Id, 1);
                break;
            // Guns and parts open the weapon popover in Purchase mode, and bullets open the bullet
            // popover. Any other goods type does nothing in this switch but still runs the steps
            // below.
            case Item.ItemType.Gun:
            case Item.ItemType.Sight:
            case Item.ItemType.SupportPlate:
            case Item.ItemType.Handle:
            case Item.ItemType.Muzzle:
                UIWeaponPopover1.POPOVERMODE = UIWeaponPopover1.PopoverMode.Purchase;
                if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIWeaponPopover1))
                {
                    UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIWeaponPopover1, UIMgr.UIPanelMode.SubPanel_Cache);
                }
                break;
            case Item.ItemType.Bullet:
                UIBulletBase.POPOVER_MODE = UIBulletBase.PopoverMode.Purchase;
                if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIBulletBase))
                {
                    UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIBulletBase, UIMgr.UIPanelMode.SubPanel_Cache);
                }
                break;

        }

        if (null != UINotify.Instance)
        {
            // The goods icon's transform is handed to UINotify as the currency particle origin.
            UINotify.Instance.m_TOriginCurrenryParticle = this.sprGoodsIcon.transform;
        }

        // The store manager is told of the click for every goods type.
        BaseMgr<StoreMgr>.Instance.OnDailyDaily(m_StoreSpecialOfferInfo.m_Id);
    }
    private void OnClickPurchase(ButtonBase button)
    {
        Debug.Log("StoreSpecialOffer Purchase");
        ConsumeResult result = ConsumeResult.Error;
        // Only the price id is checked, not its type. Any id other than gem or coin stays Error
        // and is logged below.
        if (m_UserStoreSpecialOfferInfo.m_PricesItem.m_Id == (int)ItemId.Currency.Gem)
        {
            // An equal balance passes: 50 coins against a price of 50 gives OK.
            if (GameData.Instance().PlayerData.gem >= m_UserStoreSpecialOfferInfo.m_PricesItem.m_Num)
            {
                result = ConsumeResult.OK;
            }
            else
            {
                result = ConsumeResult.ShortageDiamond;
            }
        }
        else if (m_UserStoreSpecialOfferInfo.m_PricesItem.m_Id == (int)ItemId.Currency.Coin)
        {
            if (GameData.Instance().PlayerData.coin >= m_UserStoreSpecialOfferInfo.m_PricesItem.m_Num)
            {
                result = ConsumeResult.OK;
            }
            else
            {
                result = ConsumeResult.ShortageGold;
            }
        }
        // OnPurchase sees every result before the request, the shortage panel or the error log.
        if (OnPurchase != null)
        {
            OnPurchase(this, result);
        }

        switch (result)
        {
            case ConsumeResult.OK:
                {
                    DealMgr.PrepareBuyItemRequest((int)Item.ItemType.StoreSpecialOffer, m_StoreSpecialOfferInfo.m_Id, 1);
                }
                break;
            case ConsumeResult.ShortageDiamond:
            case ConsumeResult.ShortageGold:
                {
                    Debug.Log(result.ToString());
                    // The shortage panel opens regardless of the current scene, using the special
                    // offer pay reason.
                    UICurrencyNotEnough.SetInfo(result,PayReasone.pay_reason_buy_coin_specialoffer);
                    if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UICurrencyNotEnough))
                    {
                        UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UICurrencyNotEnough, UIMgr.UIPanelMode.SubPanel_NoCache);
                    }
                }
                break;
            case ConsumeResult.Error:
                {
                    Debug.LogError("Purchase StoreBoxCfgItem " + m_StoreSpecialOfferInfo.m_Id + " error!!!");
                }
                break;
        }
    }
    
    /// <summary>
    /// Lays out coin goods: the grade panel is hidden, a Free label appears in freeColor, the store
    /// atlas is used, and the card gets the localized coin name, the user entry's amount, collect
    /// texts on the buttons and the coin quality frames.
    /// </summary>
    private void SetGoldID(StoreSpecialOfferItem storeSpecialOfferItem)
    {
        // Any exception is logged, such as from a missing widget, which leaves the card partly
        // updated.
        try
        {
            NGUITools.SetActive(tCardGrade.gameObject, false);
            NGUITools.SetActive(labFreeAndNew.gameObject, true);
            LanguageUtil.SetText(labFreeAndNew, "Topic_Free");
            labFreeAndNew.color = freeColor;
            sprGoodsIcon.atlas = atlStore;
            LanguageUtil.SetText(labName, "Topic_Coin");
            labGoodsNum.text = "x" + storeSpecialOfferItem.m_ComItem.m_Num;

            if (null != m_tBtnBuy)
            {
                LanguageUtil.SetText(labBuy, "Bt_Collect");
            }
            if (null != m_tBought)
            {
                LanguageUtil.SetText(m_tBought, "BT_Collected");
            }

            // The sprite is chosen from the amount by GetStrGoldName, and the icon is lifted 10
            // units above centre.
            sprGoodsIcon.spriteName = GetStrGoldName(storeSpecialOfferItem.m_ComItem.m_Num);
            sprGoodsIcon.transform.localPosition = new Vector3(0, 10, 0);
            sprGoodsIcon.transform.localEulerAngles = CardItemUtil.Offset_Angle_Currency_Gold;
            sprGoodsIcon.MakePixelPerfect();
            sprQualityFloor.spriteName = strQualityCoinName;
            sprNameFloor.spriteName = strQualityCoinNameFloor;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }
    /// <summary>
    /// Lays out a gun: gun atlas, name, angle, quality frames and buy texts. An unlocked gun then
    /// shows upgrade progress, while a locked one shows the New label. The player's copy of the gun
    /// comes from Game_PlayerAssetData.
    /// </summary>
    private void SetGunID(GunCfgItem gunInfo)
    {
        try
        {
            WeaponItem weaponItem = Game_PlayerAssetData.GetGunInfoItem(gunInfo.m_Id);
            sprGoodsIcon.atlas = atlGun;
            labName.text = gunInfo.m_Name;
            sprGoodsIcon.transform.localPosition = Vector3.zero;
            sprGoodsIcon.transform.localEulerAngles = CardItemUtil.Offset_Angle_Asset_Gun;
            sprGoodsIcon.MakePixelPerfect();
            sprQualityFloor.spriteName = strQualityName[Mathf.Clamp(gunInfo.m_Quality, 0, strQualityName.Length - 1)];
            sprNameFloor.spriteName = strQualityNameFloor[Mathf.Clamp(gunInfo.m_Quality, 0, strQualityNameFloor.Length - 1)];
            if (null != m_tBtnBuy)
            {
                LanguageUtil.SetText(labBuy, "BT_Buy");
            }
            if (null != m_tBought)
            {
                LanguageUtil.SetText(m_tBought, "BT_Bought");
            }
            // Unlocked weapons show the grade panel and progress toward the next level instead of
            // the New label.
            if (weaponItem.m_Unlock != 0)
            {
                NGUITools.SetActive(labFreeAndNew.gameObject, false);
                NGUITools.SetActive(tCardGrade.gameObject, true);
                // Levels are stored from zero, so m_Lv 0 displays as grade 1.
                labGradeNum.text = (weaponItem.m_Lv + 1).ToString();
                labCardRate.text = weaponItem.m_Num + "/" + gunInfo.UpgradeCostsCard(weaponItem.m_Lv).m_Num;
                // Both sides are cast to float so the division is not truncated. For example, 3
                // cards against an upgrade cost of 10 shows "3/10" and a slider value of 0.3.
                sldCard.value = (float)weaponItem.m_Num / (float)gunInfo.UpgradeCostsCard(weaponItem.m_Lv).m_Num;
            }
            else
            {
                NGUITools.SetActive(labFreeAndNew.gameObject, true);
                NGUITools.SetActive(tCardGrade.gameObject, false);
                LanguageUtil.SetText(labFreeAndNew, "Topic_New");
                labFreeAndNew.color = newColor;
            }
        }
        catch (System.Exception ex)
        {
            // Exceptions are logged and leave the card partly set, for example one thrown on a
            // null gun config or a missing player copy.
            Debug.LogError(ex);
        }
    }
    /// <summary>
    /// Same layout as SetGunID for sights, support plates, handles and muzzles. The differences are
    /// that the icon angle depends on the part type, and the icon is sized afterwards by
    /// SetStoreSpecialOfferID.
    /// </summary>
    private void SetPartID(PartCfgItem partInfo)
    {
        try
        {
            WeaponItem weaponItem = Game_PlayerAssetData.GetPartInfoItem(partInfo.m_Id);
            sprGoodsIcon.atlas = atlGun;
            sprGoodsIcon.transform.localPosition = Vector3.zero;
            CardItemUtil.SetGoodsIconOffsetAngle(sprGoodsIcon, (State.PartType)partInfo.m_PartType);
            labName.text = partInfo.m_Name;
            if (null != m_tBtnBuy)
            {
                LanguageUtil.SetText(labBuy, "BT_Buy");
            }
            if (null != m_tBought)
            {
                LanguageUtil.SetText(m_tBought, "BT_Bought");
            }
            sprQualityFloor.spriteName = strQualityName[Mathf.Clamp(partInfo.m_Quality, 0, strQualityName.Length - 1)];
            sprNameFloor.spriteName = strQualityNameFloor[Mathf.Clamp(partInfo.m_Quality, 0, strQualityNameFloor.Length - 1)];
            if (weaponItem.m_Unlock != 0)
            {
                NGUITools.SetActive(labFreeAndNew.gameObject, false);
                NGUITools.SetActive(tCardGrade.gameObject, true);
                labGradeNum.text = (weaponItem.m_Lv + 1).ToString();
                labCardRate.text = weaponItem.m_Num + "/" + partInfo.UpgradeCostsCard(weaponItem.m_Lv).m_Num;
                sldCard.value = (float)weaponItem.m_Num / (float)partInfo.UpgradeCostsCard(weaponItem.m_Lv).m_Num;
            }
            else
            {
                NGUITools.SetActive(labFreeAndNew.gameObject, true);
                NGUITools.SetActive(tCardGrade.gameObject, false);
                LanguageUtil.SetText(labFreeAndNew, "Topic_New");
                labFreeAndNew.color = newColor;
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// Bullets never show upgrade progress. They always get the grade panel hidden, the New label
    /// and the bullet icon angle, with sizing done by SetStoreSpecialOfferID.
    /// </summary>
    private void SetBulletID(BulletCfgItem bulletInfo)
    {
        try
        {
            NGUITools.SetActive(tCardGrade.gameObject, false);
            sprGoodsIcon.atlas = atlGun;
            labName.text = bulletInfo.m_Name;
            if (null != m_tBtnBuy)
            {
                LanguageUtil.SetText(labBuy, "BT_Buy");
            }
            if (null != m_tBought)
            {
                LanguageUtil.SetText(m_tBought, "BT_Bought");
            }
            sprGoodsIcon.transform.localPosition = Vector3.zero;
            sprGoodsIcon.transform.localEulerAngles = CardItemUtil.Offset_Angle_Asset_Bullet;
            sprQualityFloor.spriteName = strQualityName[Mathf.Clamp(bulletInfo.m_Quality, 0, strQualityName.Length - 1)];
            sprNameFloor.spriteName = strQualityNameFloor[Mathf.Clamp(bulletInfo.m_Quality, 0, strQualityNameFloor.Length - 1)];
            NGUITools.SetActive(labFreeAndNew.gameObject, true);
            LanguageUtil.SetText(labFreeAndNew, "Topic_New");
            labFreeAndNew.color = newColor;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }
}
