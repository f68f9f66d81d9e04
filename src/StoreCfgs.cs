using UnityEngine;
using System.Collections.Generic;
using Sniper.FileType;
using Sniper.FileType.ConfigItem;

/// <summary>
/// 商店宝箱
/// </summary>
public class StoreBoxCfg : ConfigTable<StoreBoxCfgItem>
{
}

/// <summary>
/// 商店子弹
/// </summary>
public class StoreBulletCfg : ConfigTable<StoreBulletCfgItem>
{
}

/// <summary>
/// 商店金币 (用钻石买)
/// </summary>
public class StoreCoinCfg : ConfigTable<StoreCoinCfgItem>
{
}

/// <summary>
/// 商店钻石 (用美元买, 价格是 DollarCfg 的条目)
/// </summary>
public class StoreGemCfg : ConfigTable<StoreGemCfgItem>
{
}

/// <summary>
/// 每日特惠
/// </summary>
public class StoreSpecialOfferCfg : ConfigTable<StoreSpecialOfferCfgItem>
{
}

/// <summary>
/// 美元价格: 第三方商店的 sku 与它买到的商品
/// </summary>
public class DollarCfg : ConfigTable<DollarCfgItem>
{
    /// <summary>
    /// 所有使用中的 sku, 逗号分隔 (初始化计费用)
    /// </summary>
    public string GetSkuArray()
    {
        List<string> skus = new List<string>();
        foreach (DollarCfgItem item in dict.Values)
        {
            if (item.m_Used == 1 && !string.IsNullOrEmpty(item.m_Sku))
            {
                skus.Add(item.m_Sku);
            }
        }
        return string.Join(ConfigItem.valComma, skus.ToArray());
    }

    /// <summary>
    /// 商品对应的 sku; 不是美元商品时为空串
    /// </summary>
    public string GetSkuByPurchaseItem(ComItem purchaseItem)
    {
        if (purchaseItem == null)
        {
            return string.Empty;
        }
        foreach (DollarCfgItem item in dict.Values)
        {
            if (item.m_Used == 1 && item.m_PurchaseItems_Com != null
                && item.m_PurchaseItems_Com.m_Type == purchaseItem.m_Type
                && item.m_PurchaseItems_Com.m_Id == purchaseItem.m_Id)
            {
                return item.m_Sku;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// sku 买到的商品; 没有时为 null
    /// </summary>
    public ComItem GetPurchaseItemBySku(string sku)
    {
        foreach (DollarCfgItem item in dict.Values)
        {
            if (item.m_Sku == sku)
            {
                return item.m_PurchaseItems_Com;
            }
        }
        return null;
    }
}

/// <summary>
/// 常驻促销礼包
/// </summary>
public class ComPmtGiftPkgCfg : ConfigTable<GiftPkgCfgItem>
{
}

/// <summary>
/// 触发促销礼包
/// </summary>
public class TriggerGiftPkgCfg : ConfigTable<GiftPkgCfgItem>
{
}

/// <summary>
/// 全部促销礼包 (常驻与触发两表的合集, id 各不相同)
/// </summary>
public class GiftPkgCfg : ConfigTable<GiftPkgCfgItem>
{
}
