/*
 * Numbered ID groups: FlurryTitleID lists ten categories, and the other enums list name or value
 * IDs inside single categories. Every member has an explicit value, so adding or reordering
 * members leaves existing numbers unchanged.
 */
namespace Sniper.Flurry
{
    public enum FlurryTitleID
    {
        Arena = 0,
        OfflineGame = 1,
        Attribute = 2,
        Arsenal = 3,
        Box = 4,
        Store = 5,
        SuperSale = 6,
        Achievement = 7,
        Guide = 8,
        Video = 9,
    }

    public enum FlurryArenaNameID
    {
        Unlock = 0,
        FullCup = 1,
        /// <summary>
        /// Values 2 to 4 and 5 to 7 form parallel enter, complete and win counts for the two
        /// opponent kinds.
        /// </summary>
        With_AI_EnterGame_Times = 2,
        With_AI_CompleteGame_Times = 3,
        With_AI_WinGame_Times = 4,
        With_RealPeason_EnterGame_Times = 5,
        With_RealPeason_CompleteGame_Times = 6,
        With_RealPeason_WinTimes_Times = 7,
        Target_Pos_SingleScore = 8,
        Target_Pos_TotalScore = 9,
        Wind_Exceed = 10,
        Range_Exceed = 11,
        EquipmentInfo = 12,
    }

    public enum FlurryOfflineGameNameID
    {
        FirstEnterTimes = 0,
        FirstWinTimes = 1,
        EnterTimes = 2,
        WinTimes = 3,
        EquipmentInfo = 4,
    }

    public enum FlurryAttributeNameID
    {
        Range = 0,
        Accuracy = 1,
        Speed = 2,
        ZoomIn = 3,
        Stamina = 4,
        Stability = 5,
    }

    public enum FlurryArsenalNameID
    {
        Unlock = 0,
    }

    /// <summary>
    /// Unlike the other groups here, these values start at 1, so 0 matches no member.
    /// </summary>
    public enum FlurryArsenalValueID
    {
        Gun = 1,
        Sight = 2,
        SupportPlate = 3,
        Handle = 4,
        Muzzle = 5,
        Bullet = 6,
    }

    public enum FlurryBoxNameID
    {
        VsBox_GetCount = 0,
        VsBox_Open_Normal = 1,
        VsBox_Open_Video = 2,
        VsBox_Open_Imm = 3,
        StoreBox_Purchase = 4,
    }

    public enum FlurryStoreNameID
    {
        /// <summary>
        /// Members come in pairs: each Click has an even value and its Purchase the next odd one,
        /// for example StoreGold_Click 2 and StoreGold_Purchase 3.
        /// </summary>
        StoreDaily_Click = 0,
        StoreDaily_Purchase = 1,
        StoreGold_Click = 2,
        StoreGold_Purchase = 3,
        StoreDiamond_Click = 4,
        StoreDiamond_Purchase = 5,
        StoreBullet_Click = 6,
        StoreBullet_Purchase = 7,
    }

    public enum FlurrySuperSaleNameID
    {
        Pop_Show = 0,
        Pop_Purchase = 1,
        Store_Purchase = 2,
    }

    public enum FlurryAchievementNameID
    {
        GetReward = 0,
    }

    /// <summary>
    /// The same pairing holds here: each Click is even and its Success is one higher, for example
    /// GetChest_Click 4 and GetChest_Success 5.
    /// </summary>
    public enum FlurryVideoValueID
    {
        GetGold_Click = 0,
        GetGold_Success = 1,
        GetDiamind_Click = 2,
        GetDiamind_Success = 3,
        GetChest_Click = 4,
        GetChest_Success = 5,
        Daily_Click = 6,
        Daily_Success = 7,
        ReduceTime_Click = 8,
        ReduceTime_Success = 9,
        EnterArena_Click = 10,
        EnterArena_Success = 11,
    }
}
