/*
 * Drives one bullet card in the store. SetStoreBulletID fills the price button, goods count, name,
 * icon and quality frames from a StoreBulletCfgItem, and keeps that entry for the two click
 * handlers. Init wires two buttons. The buy button opens the bullet purchase panel. The purchase
 * button checks the player's coin or gem balance against the price. The purchase result goes first
 * to the OnPurchase callback, and then decides between sending a buy request and showing a
 * shortage message. SetStoreBulletID must run before either button is clicked, because both
 * handlers read the stored config entry.
 */
using System;
using static State;
using UnityEngine;
using Sniper;
using Sniper.FileType.UserItem;
using Sniper.FileType.ConfigItem;
using Sniper.Mgr;
using static Item;

public class CardStoreBullet : CardItem
{
    public Transform m_tBtnBuy;
    public Transform m_tBtnPurchase;

    /// <summary>
    /// Coin and gem price icons under the purchase button's first child. A coin price enables the
    /// first and hides the second; a gem price does the reverse.
    /// </summary>
    private UISprite sprMoneyGoldID;
    private UISprite sprMooeyDiamondID;
    private UILabel labMoneyNum;

    private StoreBulletCfgItem m_storeBulletInfo;

    public Action OnBuy;
    public Action<CardStoreBullet, ConsumeResult> OnPurchase;

    protected override void Init()
    {
        base.Init();

        if (null != m_tBtnBuy)
        {
            ButtonBase.SetClickEvent((m_tBtnBuy).gameObject, OnClickBuy, ButtonBase.TweenType.TweenScale);
        }
        if (null != m_tBtnPurchase)
        {
            // These widgets are looked up only when the purchase button exists, and
            // SetStoreBulletID touches them only under the same null check.
            sprMoneyGoldID = m_tBtnPurchase.GetChild(0).Find("MoneyID/Gold").GetComponent<UISprite>();
            sprMooeyDiamondID = m_tBtnPurchase.GetChild(0).Find("MoneyID/Diamond").GetComponent<UISprite>();
            labMoneyNum = m_tBtnPurchase.GetChild(0).Find("MoneyNum").GetComponent<UILabel>();
            ButtonBase.SetClickEvent((m_tBtnPurchase).gameObject, OnClickPurchase, ButtonBase.TweenType.TweenScale);
        }
    }

    public override void SetStoreBulletID(StoreBulletCfgItem storeBulletInfo)
    {
        if (storeBulletInfo == null) return;

        m_storeBulletInfo = storeBulletInfo;

        // The price widgets change only for a currency price. A currency id that is neither coin
        // nor gem leaves both icons as they were, but the amount is still written.
        if (null != m_tBtnPurchase && storeBulletInfo.m_PricesItem.m_Type == (int)Item.ItemType.Currency)
        {
            if (storeBulletInfo.m_PricesItem.m_Id == (int)ItemId.Currency.Coin)
            {
                sprMoneyGoldID.enabled = true;
                sprMooeyDiamondID.enabled = false;
            }
            if (storeBulletInfo.m_PricesItem.m_Id == (int)ItemId.Currency.Gem)
            {
                sprMoneyGoldID.enabled = false;
                sprMooeyDiamondID.enabled = true;
            }
            labMoneyNum.text = storeBulletInfo.m_PricesItem.m_Num.ToString();
        }
        if (null != labGoodsNum)
        {
            // A goods count of 50 shows as "x50".
            labGoodsNum.text = "x" + m_storeBulletInfo.m_GoodsItem.m_Num;
        }

        // The bullet's name, icon and quality come from the bullet config keyed by the goods id,
        // not by the store entry's own id.
        Sniper.FileType.ConfigItem.BulletCfgItem bulletInfo = Game_ConfigFileMgr.BulletCfg[m_storeBulletInfo.m_GoodsItem.m_Id];
        if (bulletInfo != null)
        {
            labName.text = bulletInfo.m_Name;
            sprGoodsIcon.spriteName = Game_ConfigFileMgr.PictureCfg.Dict[bulletInfo.m_IconId].m_Name;
            sprGoodsIcon.transform.localEulerAngles = CardItemUtil.Offset_Angle_Asset_Bullet;
            sprGoodsIcon.MakePixelPerfect();
            // Quality is clamped into the bounds of the sprite-name array. With five names,
            // quality 7 uses index 4 and a negative quality uses index 0.
            sprQualityFloor.spriteName = strQualityName[Mathf.Clamp(bulletInfo.m_Quality, 0, strQualityName.Length - 1)];
            sprNameFloor.spriteName = strQualityNameFloor[Mathf.Clamp(bulletInfo.m_Quality, 0, strQualityNameFloor.Length - 1)];
        }
    }

    private void OnClickBuy(ButtonBase buttonBase)
    {
        // The bullet id and popover mode are set before the panel is enabled, so they are in place
        // when it opens. If the panel already exists it is not enabled again, but these values are
        // still updated.
        GameData.Instance().InteractData.Purchase_BulletId = m_storeBulletInfo.m_GoodsItem.m_Id;
        UIBulletPurchaseCom.POPOVERMODE = UIBulletPurchaseCom.PopoverMode.Store;
        if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIBulletPurchaseCom))
        {
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIBulletPurchaseCom, UIMgr.UIPanelMode.SubPanel_Cache);
        }
        // OnBuy fires after the panel request, whether or not the panel was already open.
        if (OnBuy != null)
        {
            OnBuy();
        }
    }
    private void OnClickPurchase(ButtonBase buttonBase)
    {
        if (m_storeBulletInfo == null) return;

        // The result stays Error when the price is not a currency, or when its id is neither gem
        // nor coin.
        ConsumeResult result = ConsumeResult.Error;
        if (m_storeBulletInfo.m_PricesItem.m_Type == (int)Item.ItemType.Currency)
        {
            switch (m_storeBulletInfo.m_PricesItem.m_Id)
            {
                case (int)ItemId.Currency.Gem:
                    {
                        // An equal balance is enough: 100 gems against a price of 100 gives OK,
                        // while 80 gives ShortageDiamond.
                        if (Game_PlayerData.gem >= m_storeBulletInfo.m_PricesItem.m_Num)
                        {
                            result = ConsumeResult.OK;
                        }
                        else
                        {
                            result = ConsumeResult.ShortageDiamond;
                        }
                    }
                    break;
                case (int)ItemId.Currency.Coin:
                    {
                        if (Game_PlayerData.coin >= m_storeBulletInfo.m_PricesItem.m_Num)
                        {
                            result = ConsumeResult.OK;
                        }
                        else
                        {
                            result = ConsumeResult.ShortageGold;
                        }
                    }
                    break;
                default:
                    {
                        result = ConsumeResult.Error;
                    }
                    break;
            }
        }
        // Listeners see every result, Error included, before any request or message is issued.
        if (OnPurchase != null)
        {
            OnPurchase(this, result);
        }

        switch (result)
        {
            case ConsumeResult.OK:
                {
                    // The request names the store entry id, not the bullet id, with a count of
                    // one.
                    DealMgr.PrepareBuyItemRequest((int)Item.ItemType.StoreBullet, m_storeBulletInfo.m_Id, 1);
                }
                break;
            case ConsumeResult.ShortageDiamond:
            case ConsumeResult.ShortageGold:
                {
                    // In the main UI, the full currency-shortage panel opens with the bullet
                    // purchase reason. Elsewhere only the UINotify message is shown, and only if
                    // that notifier exists.
                    if (SceneNameUtil.IsMianUI())
                    {
                        UICurrencyNotEnough.SetInfo(result, PayReasone.pay_reason_buy_bullet);
                        if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UICurrencyNotEnough))
                        {
                            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UICurrencyNotEnough, UIMgr.UIPanelMode.SubPanel_NoCache);
                        }
                    }
                    else if (null != UINotify.Instance)
                    {
                        UINotify.Instance.EnableConsumeResult(result);
                    }
                }
                break;
            case ConsumeResult.Error:
                {
                }
                break;
        }

        // The store manager is told of the click for every result, including shortages and Error.
        if (BaseMgr<StoreMgr>.Instance != null)
        {
            BaseMgr<StoreMgr>.Instance.OnClickBullet(m_storeBulletInfo.m_Id);
        }
    }
}
