/*
 * Shows one store crate offer. SetStoreBoxID resolves the offer to its box config, fills the name,
 * icon, quality frames and tier label, shows the buy button and hides the bought marker. Clicking
 * buy records the offer's local id in the shared interaction data, sets the crate-info screen to
 * purchase mode, and opens it unless it is already open.
 */
using UnityEngine;
using Sniper;
using Sniper.FileType.ConfigItem;
using Sniper.FileType.UserItem;

public class CardStoreBox : CardItem
{
    //buy
    public  Transform m_tBtnBuy;            // button Buy
    public  Transform m_tBought;            // button Bought

    UILabel labTierNum;

    //== my config data
    private Sniper.FileType.ConfigItem.StoreBoxCfgItem m_StoreBoxCfgInfo;
    private StoreSpecialOfferItem m_UserStoreBoxInfo;

    protected override void Init()
    {
        base.Init();

        labTierNum = transform.Find("TierNum").GetComponent<UILabel>();

        if (null != m_tBtnBuy)
        {
            // OnClickBuy reads m_UserStoreBoxInfo, so SetStoreBoxID must run before the first
            // click.
            ButtonBase.SetClickEvent(m_tBtnBuy.gameObject, OnClickBuy, ButtonBase.TweenType.TweenScale);
        }
    }

    static string Text_Topic_Tour = string.Empty;
    private void OnClickBuy(ButtonBase button)
    {
        Game_InteractData.Purchase_UserStoreBoxId = m_UserStoreBoxInfo.m_LocalId;
        UICrateInfo.BOXINFO_MODE = UICrateInfo.BoxInfoMode.Purchase;
        if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UICrateInfo))
        {
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UICrateInfo, UIMgr.UIPanelMode.SubPanel_Cache);
        }
    }

    public override void SetStoreBoxID(StoreSpecialOfferItem user_StoreBoxInfo)
    {
        if (user_StoreBoxInfo == null)
        {
            Debug.Log("StoreSpecialOfferItem is null");
            return;
        }
        m_UserStoreBoxInfo = user_StoreBoxInfo;
        m_StoreBoxCfgInfo = CardItem.Game_ConfigFileMgr.StoreBoxCfg[m_UserStoreBoxInfo.m_ComItem.m_Id];
        // Two-step lookup: the offer's item id selects a StoreBoxCfg entry, and its goods id
        // selects the BoxCfg row.
        BoxCfgItem boxCfgInfo = CardItem.Game_ConfigFileMgr.BoxCfg[m_StoreBoxCfgInfo.m_GoodsItem.m_Id];
        labName.text = boxCfgInfo.m_Name;
        sprGoodsIcon.spriteName = CardItem.Game_ConfigFileMgr.PictureCfg[boxCfgInfo.m_IconId].m_Name;
        sprQualityFloor.spriteName = strQualityName[boxCfgInfo.m_Quality];
        sprNameFloor.spriteName = strQualityNameFloor[boxCfgInfo.m_Quality];
        if (string.IsNullOrEmpty(Text_Topic_Tour))
        {
            Text_Topic_Tour = LanguageUtil.GetValue("Topic_Tour");
        }
        // Tier is stored zero-based and shown one-based: m_Tier 2 shows the localized topic
        // followed by " 3". That text is fetched once and shared by all cards.
        labTierNum.text = Text_Topic_Tour + " " + (boxCfgInfo.m_Tier + 1);

        if (null != m_tBought)
        {
            NGUITools.SetActive(m_tBought.gameObject, false);
        }

        if (null != m_tBtnBuy)
        {
            NGUITools.SetActive(m_tBtnBuy.gameObject, true);
        }
    }
}
