/*
 * Shows one gem pack card in the store. Init finds the card's widgets under Card/QualityFloor and
 * the buy button's price label. SetStoreGemID fills in the name, count, discount, hot badge, icon
 * and a dollar price from a StoreGemCfgItem.
 */
using UnityEngine;
using static State;
using Sniper;
using Sniper.FileType.ConfigItem;

public class CardStoreGem : CardItem
{
    private UILabel labPrices;
    private UILabel labDiscount;
    private UISprite sprHot;

    private float maxIconWidth = 134;
    private StoreGemCfgItem m_StoreGemInfo;

    protected override void Init()
    {
        // GoodsNum is the only optional child; the other lookups are used without checks.
        Transform tCard = transform.Find("Card/QualityFloor");
        sprQualityFloor = tCard.GetComponent<UISprite>();
        labName = tCard.Find("NameFloor/Name").GetComponent<UILabel>();
        sprGoodsIcon = tCard.Find("GoodsIcon").GetComponent<UISprite>();
        Transform tGoodsNum = tCard.Find("GoodsNum");
        if (null != tGoodsNum)
        {
            labGoodsNum = tGoodsNum.GetComponent<UILabel>();
        }

        labPrices = transform.Find("btnBuy/BuyFloor/Price").GetComponent<UILabel>();
        labDiscount = tCard.Find("Discount").GetComponent<UILabel>();
        sprHot = tCard.Find("Hot").GetComponent<UISprite>();
    }

    public override void SetStoreGemID(StoreGemCfgItem storeGemInfo)
    {
        m_StoreGemInfo = storeGemInfo;

        labName.text = m_StoreGemInfo.m_Name;
        labGoodsNum.text = m_StoreGemInfo.m_GoodsItem.m_Num.ToString();
        // A non-zero discount such as 15 displays "+15%" after an NGUI color tag. Zero hides the
        // label.
        if (m_StoreGemInfo.m_Discount != 0)
        {
            labDiscount.enabled = true;
            labDiscount.text = "[0bccdd]+" + m_StoreGemInfo.m_Discount + "%";
        }
        else
        {
            labDiscount.enabled = false;
        }
        sprHot.enabled = (m_StoreGemInfo.m_Hot != 0);
        sprGoodsIcon.spriteName = Game_ConfigFileMgr.PictureCfg[m_StoreGemInfo.m_IconId].m_Name;
        sprGoodsIcon.MakePixelPerfect();

        // The price text is written only for a dollar price with a matching DollarCfg entry,
        // showing "$ " followed by its m_UISku. Otherwise the label keeps whatever text it had.
        if (m_StoreGemInfo.m_PricesItem.m_Type == (int)Item.ItemType.Dollar)
        {
            DollarCfgItem dollarCfg = Game_ConfigFileMgr.DollarCfg[m_StoreGemInfo.m_PricesItem.m_Id];
            if (dollarCfg != null)
            {
                labPrices.text = "$ " + dollarCfg.m_UISku.ToString();
            }
        }
    }
}
