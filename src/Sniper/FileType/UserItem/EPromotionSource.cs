namespace Sniper.FileType.UserItem
{
    /// <summary>
    /// 促销礼包的来源 (PromotionItem.m_Type, 即 Item.ItemType.Store*PmtPkg)
    /// </summary>
    public enum EPromotionSource
    {
        EPS_AimShop = 150       // 商店常驻的促销礼包, 排在最前
    }
}
