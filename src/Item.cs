/// <summary>
/// 物品: ComItem (类型|id|数量) 的类型码与 id, 以及按类型的判断.
/// 其他版本的文件以 using Item / using Sniper.Item 引入, 现统一为 using static Item.
/// </summary>
public class Item
{
    /// <summary>
    /// 物品类型 (ComItem.m_Type)
    /// </summary>
    public enum ItemType
    {
        Currency = 0,               // 货币, id 见 ItemId.Currency
        Gun = 1,
        Sight = 2,                  // 配件: 瞄具
        SupportPlate = 3,           // 配件: 枪托
        Handle = 4,                 // 配件: 护木
        Muzzle = 5,                 // 配件: 枪口
        Bullet = 6,
        FreeEnterTicket = 8,        // 免费门票, id 为竞技场 id
        VsBox = 100,                // 对战箱
        AccWinBox = 101,            // 成就箱 (累计胜场)
        FreeBox = 102,              // 免费箱
        ComBox = 103,               // 普通箱
        Box_Combat = ComBox,
        StoreComPmtPkg = 150,       // 常驻促销礼包
        StoreTrigPmtPkg = 151,      // 触发促销礼包
        StoreFestPmtPkg = 152,      // 节日促销礼包
        StoreCoin = 200,            // 商店: 金币
        StoreGem = 201,             // 商店: 钻石
        StoreBullet = 202,          // 商店: 子弹
        StoreSpecialOffer = 203,    // 商店: 每日特惠
        Dollar = 300                // 真钱
    }

    /// <summary>
    /// 货币 id (类型为 ItemType.Currency)
    /// </summary>
    public enum CurrencyType
    {
        GoldCoin = 0,
        EmeraldCoin = 1
    }

    public class ItemId
    {
        public enum Currency
        {
            Coin = 0,
            Gold = Coin,
            Gem = 1,
            Diamond = Gem
        }

        /// <summary>
        /// 看视频领奖 (VideoRewardCfg 的类型)
        /// </summary>
        public enum Video
        {
            Gold = 0,
            Cash = 1,
            Diamond = Cash,
            Box = 2
        }

        /// <summary>
        /// 看视频得加成 (VideoIncentiveCfg 的类型)
        /// </summary>
        public enum VideoIncentive
        {
            DailyBonus = 0,         // 日登奖励翻倍
            ReduceVsTime = 1,       // 缩短对战箱时间
            FreeEnterTour = 2       // 免费进入竞技场
        }
    }

    public static bool IsItemCurrency(int type, int id)
    {
        return type == (int)ItemType.Currency
            && (id == (int)ItemId.Currency.Coin || id == (int)ItemId.Currency.Gem);
    }

    /// <summary>
    /// 是否为宝箱; id 小于 0 时只看类型
    /// </summary>
    public static bool IsItemBox(int type, int id)
    {
        switch ((ItemType)type)
        {
            case ItemType.VsBox:
            case ItemType.AccWinBox:
            case ItemType.FreeBox:
            case ItemType.ComBox:
                return id < 0 || GameData.Instance().ConfigFileMgr.BoxCfg[id] != null;
        }
        return false;
    }
}
