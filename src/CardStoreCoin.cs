/*
 * Shows one coin pack card in the store. Init finds the card's labels and sprites under
 * Card/QualityFloor and the buy button's price label. SetStoreCoinID then fills them from a
 * StoreCoinCfgItem.
 */
using UnityEngine;
using static State;
using Sniper;
using Sniper.FileType.ConfigItem;

public class CardStoreCoin : CardItem
{
    private UILabel labPrices;
    private UILabel labDiscount;
    private UISprite sprAdFree;
    private UISprite sprHot;

    private float maxIconWidth = 134;
    private StoreCoinCfgItem m_StoreCoinInfo;

    protected override void Init()
    {
        // Widgets are located here directly, with no base Init call. GoodsNum is the only optional
        // child; every other lookup is used without a check.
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
        sprAdFree = tCard.Find("AdFree").GetComponent<UISprite>();
        sprHot = tCard.Find("Hot").GetComponent<UISprite>();
    }

    public override void SetStoreCoinID(StoreCoinCfgItem storeCoinInfo)
    {
        // A null entry returns early, and the card keeps its previous contents.
        if (storeCoinInfo == null) return;
        m_StoreCoinInfo = storeCoinInfo;

        labName.text = m_StoreCoinInfo.m_Name;
        labPrices.text = m_StoreCoinInfo.m_PricesItem.m_Num.ToString();
        labGoodsNum.text = m_StoreCoinInfo.m_GoodsItem.m_Num.ToString();
        // A discount of 20 shows as "+20%" after an NGUI color tag. A discount of zero hides the
        // label.
        if (m_StoreCoinInfo.m_Discount != 0)
        {
            labDiscount.enabled = true;
            labDiscount.text = "[0bccdd]+" + m_StoreCoinInfo.m_Discount + "%";
        }
        else
        {
            labDiscount.enabled = false;
        }
        // The ad-free badge is always hidden. The hot badge shows for any non-zero m_Hot.
        sprAdFree.enabled = false;
        sprHot.enabled = (m_StoreCoinInfo.m_Hot != 0);
        sprGoodsIcon.spriteName = Game_ConfigFileMgr.PictureCfg.Dict[m_StoreCoinInfo.m_IconId].m_Name;
        sprGoodsIcon.MakePixelPerfect();
    }
}
