// Shared data messages: items, weapons, crates, the player's base and asset data, store offers.
// The game's protobuf messages, in the protobuf-csharp-port shape their callers use.
// Each message declares its fields once, in its table (number, .proto name, kind); its properties and its
// builder's methods are one-liners over the bases in stubs/ProtocolBuffers, naming a field by its position.
using System.Collections.Generic;
using Google.ProtocolBuffers;

namespace Sniper.ProtoBuf
{
    public sealed class CCItem : GeneratedMessage<CCItem, CCItem.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "type"), Field.Int32(2, "id"), Field.Int64(3, "num"));
        public CCItem() : base(Fields) { }

        public int Type { get { return Get<int>(0); } } public bool HasType { get { return Has(0); } }
        public int Id { get { return Get<int>(1); } } public bool HasId { get { return Has(1); } }
        public long Num { get { return Get<long>(2); } } public bool HasNum { get { return Has(2); } }

        public sealed class Builder : GeneratedBuilder<CCItem, Builder>
        {
            public Builder SetType(int value) { return Set(0, value); }
            public Builder SetId(int value) { return Set(1, value); }
            public Builder SetNum(long value) { return Set(2, value); }
        }
    }

    public sealed class CCVector3 : GeneratedMessage<CCVector3, CCVector3.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Float(1, "x"), Field.Float(2, "y"), Field.Float(3, "z"));
        public CCVector3() : base(Fields) { }

        public float X { get { return Get<float>(0); } }
        public float Y { get { return Get<float>(1); } }
        public float Z { get { return Get<float>(2); } }

        public sealed class Builder : GeneratedBuilder<CCVector3, Builder>
        {
            public Builder SetX(float value) { return Set(0, value); }
            public Builder SetY(float value) { return Set(1, value); }
            public Builder SetZ(float value) { return Set(2, value); }
        }
    }

    public sealed class CCRewardItem : GeneratedMessage<CCRewardItem, CCRewardItem.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "state"), Field.Message<CCItem>(2, "item"), Field.Message<CCItem>(3, "rep_item"));
        public CCRewardItem() : base(Fields) { }

        public int State { get { return Get<int>(0); } } public bool HasState { get { return Has(0); } }
        public CCItem Item { get { return Get<CCItem>(1); } } public bool HasItem { get { return Has(1); } }
        public CCItem RepItem { get { return Get<CCItem>(2); } }

        public sealed class Builder : GeneratedBuilder<CCRewardItem, Builder>
        {
            public Builder SetState(int value) { return Set(0, value); }
            public Builder SetItem(CCItem value) { return Set(1, value); }
        }
    }

    public sealed class CCWeaponItem : GeneratedMessage<CCWeaponItem, CCWeaponItem.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "id"), Field.Int32(2, "lv"), Field.Int32(3, "num"));
        public CCWeaponItem() : base(Fields) { }

        public int Id { get { return Get<int>(0); } } public bool HasId { get { return Has(0); } }
        public int Lv { get { return Get<int>(1); } } public bool HasLv { get { return Has(1); } }
        public int Num { get { return Get<int>(2); } } public bool HasNum { get { return Has(2); } }

        public sealed class Builder : GeneratedBuilder<CCWeaponItem, Builder>
        {
            public Builder SetId(int value) { return Set(0, value); }
            public Builder SetLv(int value) { return Set(1, value); }
            public Builder SetNum(int value) { return Set(2, value); }
        }
    }

    public sealed class CCEquippedWeapon : GeneratedMessage<CCEquippedWeapon, CCEquippedWeapon.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Message<CCWeaponItem>(1, "gun"), Field.Message<CCWeaponItem>(2, "bullet"),
            Field.Message<CCWeaponItem>(3, "sight"), Field.Message<CCWeaponItem>(4, "support_plate"),
            Field.Message<CCWeaponItem>(5, "handle"), Field.Message<CCWeaponItem>(6, "muzzle"));
        public CCEquippedWeapon() : base(Fields) { }

        public CCWeaponItem Gun { get { return Get<CCWeaponItem>(0); } }
        public CCWeaponItem Bullet { get { return Get<CCWeaponItem>(1); } }
        public CCWeaponItem Sight { get { return Get<CCWeaponItem>(2); } }
        public CCWeaponItem SupportPlate { get { return Get<CCWeaponItem>(3); } }
        public CCWeaponItem Handle { get { return Get<CCWeaponItem>(4); } }
        public CCWeaponItem Muzzle { get { return Get<CCWeaponItem>(5); } }

        public sealed class Builder : GeneratedBuilder<CCEquippedWeapon, Builder>
        {
            public Builder SetGun(CCWeaponItem value) { return Set(0, value); }
            public Builder SetBullet(CCWeaponItem value) { return Set(1, value); }
            public Builder SetSight(CCWeaponItem value) { return Set(2, value); }
            public Builder SetSupportPlate(CCWeaponItem value) { return Set(3, value); }
            public Builder SetHandle(CCWeaponItem value) { return Set(4, value); }
            public Builder SetMuzzle(CCWeaponItem value) { return Set(5, value); }
        }
    }

    public sealed class CCComBoxItem : GeneratedMessage<CCComBoxItem, CCComBoxItem.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "type"), Field.Int32(2, "id"), Field.Int32(3, "num"));
        public CCComBoxItem() : base(Fields) { }

        public int Type { get { return Get<int>(0); } } public bool HasType { get { return Has(0); } }
        public int Id { get { return Get<int>(1); } } public bool HasId { get { return Has(1); } }
        public int Num { get { return Get<int>(2); } } public bool HasNum { get { return Has(2); } }

        public sealed class Builder : GeneratedBuilder<CCComBoxItem, Builder>
        {
            public Builder SetType(int value) { return Set(0, value); }
            public Builder SetId(int value) { return Set(1, value); }
            public Builder SetNum(int value) { return Set(2, value); }
        }
    }

    public sealed class CCTimeBoxItem : GeneratedMessage<CCTimeBoxItem, CCTimeBoxItem.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "type"), Field.Int32(2, "id"), Field.Int64(3, "ot"), Field.Int32(4, "state"),
            Field.Int32(5, "loc_id"));
        public CCTimeBoxItem() : base(Fields) { }

        public int Type { get { return Get<int>(0); } } public bool HasType { get { return Has(0); } }
        public int Id { get { return Get<int>(1); } } public bool HasId { get { return Has(1); } }
        public long Ot { get { return Get<long>(2); } } public bool HasOt { get { return Has(2); } }
        public int State { get { return Get<int>(3); } } public bool HasState { get { return Has(3); } }
        public int LocId { get { return Get<int>(4); } } public bool HasLocId { get { return Has(4); } }

        public sealed class Builder : GeneratedBuilder<CCTimeBoxItem, Builder>
        {
            public Builder SetType(int value) { return Set(0, value); }
            public Builder SetId(int value) { return Set(1, value); }
            public Builder SetOt(long value) { return Set(2, value); }
            public Builder SetState(int value) { return Set(3, value); }
            public Builder SetLocId(int value) { return Set(4, value); }
        }
    }

    public sealed class CCBaseData : GeneratedMessage<CCBaseData, CCBaseData.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.String(2, "name"), Field.Int64(3, "coin"), Field.Int64(4, "gem"),
            Field.Int64(5, "cup"), Field.Int64(6, "exp"), Field.Int32(7, "lv"), Field.Int32(8, "avatar_id"),
            Field.String(9, "social_id"), Field.Int32(10, "region_id"), Field.Int32(11, "score"),
            Field.Message<CCEquippedWeapon>(12, "equipped_weapon"), Field.Bool(13, "sync_account_flag"));
        public CCBaseData() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public string Name { get { return Get<string>(1); } } public bool HasName { get { return Has(1); } }
        public long Coin { get { return Get<long>(2); } } public bool HasCoin { get { return Has(2); } }
        public long Gem { get { return Get<long>(3); } } public bool HasGem { get { return Has(3); } }
        public long Cup { get { return Get<long>(4); } } public bool HasCup { get { return Has(4); } }
        public long Exp { get { return Get<long>(5); } } public bool HasExp { get { return Has(5); } }
        public int Lv { get { return Get<int>(6); } } public bool HasLv { get { return Has(6); } }
        public int AvatarId { get { return Get<int>(7); } } public bool HasAvatarId { get { return Has(7); } }
        public string SocialId { get { return Get<string>(8); } } public bool HasSocialId { get { return Has(8); } }
        public int RegionId { get { return Get<int>(9); } } public bool HasRegionId { get { return Has(9); } }
        public int Score { get { return Get<int>(10); } } public bool HasScore { get { return Has(10); } }
        public CCEquippedWeapon EquippedWeapon { get { return Get<CCEquippedWeapon>(11); } } public bool HasEquippedWeapon { get { return Has(11); } }
        public bool SyncAccountFlag { get { return Get<bool>(12); } } public bool HasSyncAccountFlag { get { return Has(12); } }

        public sealed class Builder : GeneratedBuilder<CCBaseData, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetName(string value) { return Set(1, value); }
            public Builder SetCoin(long value) { return Set(2, value); }
            public Builder SetGem(long value) { return Set(3, value); }
            public Builder SetCup(long value) { return Set(4, value); }
            public Builder SetExp(long value) { return Set(5, value); }
            public Builder SetLv(int value) { return Set(6, value); }
            public Builder SetAvatarId(int value) { return Set(7, value); }
            public Builder SetSocialId(string value) { return Set(8, value); }
            public Builder SetRegionId(int value) { return Set(9, value); }
            public Builder SetScore(int value) { return Set(10, value); }
            public Builder SetEquippedWeapon(CCEquippedWeapon value) { return Set(11, value); }
            public Builder SetSyncAccountFlag(bool value) { return Set(12, value); }
        }
    }

    public sealed class CCAssetData : GeneratedMessage<CCAssetData, CCAssetData.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Message<CCWeaponItem>(1, "guns").Repeated(), Field.Message<CCWeaponItem>(2, "bullets").Repeated(),
            Field.Message<CCWeaponItem>(3, "sights").Repeated(),
            Field.Message<CCWeaponItem>(4, "support_plates").Repeated(),
            Field.Message<CCWeaponItem>(5, "handles").Repeated(), Field.Message<CCWeaponItem>(6, "muzzles").Repeated(),
            Field.Message<CCItem>(7, "avatars").Repeated(), Field.Message<CCComBoxItem>(8, "com_boxes").Repeated(),
            Field.Message<CCTimeBoxItem>(9, "time_boxes").Repeated(),
            Field.Message<CCItem>(10, "free_enter_tickets").Repeated(),
            Field.Message<CCAssetRelatedData>(11, "related_data"));
        public CCAssetData() : base(Fields) { }

        public IList<CCWeaponItem> GunsList { get { return GetList<CCWeaponItem>(0); } } public int GunsCount { get { return GetCount(0); } }
        public IList<CCWeaponItem> BulletsList { get { return GetList<CCWeaponItem>(1); } } public int BulletsCount { get { return GetCount(1); } }
        public IList<CCWeaponItem> SightsList { get { return GetList<CCWeaponItem>(2); } } public int SightsCount { get { return GetCount(2); } }
        public IList<CCWeaponItem> SupportPlatesList { get { return GetList<CCWeaponItem>(3); } } public int SupportPlatesCount { get { return GetCount(3); } }
        public IList<CCWeaponItem> HandlesList { get { return GetList<CCWeaponItem>(4); } } public int HandlesCount { get { return GetCount(4); } }
        public IList<CCWeaponItem> MuzzlesList { get { return GetList<CCWeaponItem>(5); } } public int MuzzlesCount { get { return GetCount(5); } }
        public IList<CCItem> AvatarsList { get { return GetList<CCItem>(6); } } public int AvatarsCount { get { return GetCount(6); } }
        public CCItem GetAvatars(int index) { return GetAt<CCItem>(6, index); }
        public IList<CCComBoxItem> ComBoxesList { get { return GetList<CCComBoxItem>(7); } } public int ComBoxesCount { get { return GetCount(7); } }
        public IList<CCTimeBoxItem> TimeBoxesList { get { return GetList<CCTimeBoxItem>(8); } } public int TimeBoxesCount { get { return GetCount(8); } }
        public IList<CCItem> FreeEnterTicketsList { get { return GetList<CCItem>(9); } } public int FreeEnterTicketsCount { get { return GetCount(9); } }
        public CCItem GetFreeEnterTickets(int index) { return GetAt<CCItem>(9, index); }
        public CCAssetRelatedData RelatedData { get { return Get<CCAssetRelatedData>(10); } } public bool HasRelatedData { get { return Has(10); } }

        public sealed class Builder : GeneratedBuilder<CCAssetData, Builder>
        {
            public Builder AddRangeGuns(IEnumerable<CCWeaponItem> values) { return AddRange(0, values); }
            public Builder AddRangeBullets(IEnumerable<CCWeaponItem> values) { return AddRange(1, values); }
            public Builder AddRangeSights(IEnumerable<CCWeaponItem> values) { return AddRange(2, values); }
            public Builder AddRangeSupportPlates(IEnumerable<CCWeaponItem> values) { return AddRange(3, values); }
            public Builder AddRangeHandles(IEnumerable<CCWeaponItem> values) { return AddRange(4, values); }
            public Builder AddRangeMuzzles(IEnumerable<CCWeaponItem> values) { return AddRange(5, values); }
            public Builder AddRangeAvatars(IEnumerable<CCItem> values) { return AddRange(6, values); }
            public Builder AddRangeComBoxes(IEnumerable<CCComBoxItem> values) { return AddRange(7, values); }
            public Builder AddRangeTimeBoxes(IEnumerable<CCTimeBoxItem> values) { return AddRange(8, values); }
            public Builder AddRangeFreeEnterTickets(IEnumerable<CCItem> values) { return AddRange(9, values); }
            public Builder SetRelatedData(CCAssetRelatedData value) { return Set(10, value); }
        }
    }

    public sealed class CCAssetRelatedData : GeneratedMessage<CCAssetRelatedData, CCAssetRelatedData.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Message<CCStoreSpecialStatus>(1, "store_special_status"));
        public CCAssetRelatedData() : base(Fields) { }

        public CCStoreSpecialStatus StoreSpecialStatus { get { return Get<CCStoreSpecialStatus>(0); } }

        public sealed class Builder : GeneratedBuilder<CCAssetRelatedData, Builder>
        {
            public Builder SetStoreSpecialStatus(CCStoreSpecialStatus value) { return Set(0, value); }
        }
    }

    public sealed class CCUserData : GeneratedMessage<CCUserData, CCUserData.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Message<CCBaseData>(1, "base_data"), Field.Message<CCAssetData>(2, "asset_data"));
        public CCUserData() : base(Fields) { }

        public CCBaseData BaseData { get { return Get<CCBaseData>(0); } }
        public CCAssetData AssetData { get { return Get<CCAssetData>(1); } }

        public sealed class Builder : GeneratedBuilder<CCUserData, Builder>
        {
            public Builder SetBaseData(CCBaseData value) { return Set(0, value); }
            public Builder SetAssetData(CCAssetData value) { return Set(1, value); }
        }
    }

    public sealed class CCStoreSpecialStatus : GeneratedMessage<CCStoreSpecialStatus, CCStoreSpecialStatus.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Message<CCStoreSpecialOfferState>(1, "special_offer_states").Repeated(),
            Field.Message<CCStoreSpecialOfferState>(2, "box_states").Repeated(), Field.Int64(3, "refresh_time"));
        public CCStoreSpecialStatus() : base(Fields) { }

        public IList<CCStoreSpecialOfferState> SpecialOfferStatesList { get { return GetList<CCStoreSpecialOfferState>(0); } } public int SpecialOfferStatesCount { get { return GetCount(0); } }
        public IList<CCStoreSpecialOfferState> BoxStatesList { get { return GetList<CCStoreSpecialOfferState>(1); } } public int BoxStatesCount { get { return GetCount(1); } }
        public long RefreshTime { get { return Get<long>(2); } } public bool HasRefreshTime { get { return Has(2); } }

        public sealed class Builder : GeneratedBuilder<CCStoreSpecialStatus, Builder>
        {
            public Builder AddSpecialOfferStates(CCStoreSpecialOfferState value) { return Add(0, value); }
            public Builder AddBoxStates(CCStoreSpecialOfferState value) { return Add(1, value); }
            public Builder SetRefreshTime(long value) { return Set(2, value); }
        }
    }

    public sealed class CCStoreSpecialOfferState : GeneratedMessage<CCStoreSpecialOfferState, CCStoreSpecialOfferState.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Message<CCItem>(1, "item"), Field.Int32(2, "buy_cnt"), Field.Int32(3, "quality"),
            Field.Message<CCItem>(4, "prices").Repeated());
        public CCStoreSpecialOfferState() : base(Fields) { }

        public CCItem Item { get { return Get<CCItem>(0); } } public bool HasItem { get { return Has(0); } }
        public int BuyCnt { get { return Get<int>(1); } } public bool HasBuyCnt { get { return Has(1); } }
        public int Quality { get { return Get<int>(2); } } public bool HasQuality { get { return Has(2); } }
        public IList<CCItem> PricesList { get { return GetList<CCItem>(3); } } public int PricesCount { get { return GetCount(3); } }

        public sealed class Builder : GeneratedBuilder<CCStoreSpecialOfferState, Builder>
        {
            public Builder SetItem(CCItem value) { return Set(0, value); }
            public Builder SetBuyCnt(int value) { return Set(1, value); }
            public Builder SetQuality(int value) { return Set(2, value); }
            public Builder AddPrices(CCItem value) { return Add(3, value); }
        }
    }

    public sealed class CCLevelItemData : GeneratedMessage<CCLevelItemData, CCLevelItemData.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "level_id"), Field.Int32(2, "star_cnt"));
        public CCLevelItemData() : base(Fields) { }

        public int LevelId { get { return Get<int>(0); } } public bool HasLevelId { get { return Has(0); } }
        public int StarCnt { get { return Get<int>(1); } }

        public sealed class Builder : GeneratedBuilder<CCLevelItemData, Builder>
        {
            public Builder SetLevelId(int value) { return Set(0, value); }
            public Builder SetStarCnt(int value) { return Set(1, value); }
        }
    }
}
