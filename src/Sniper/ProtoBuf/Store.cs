// Purchases, store offers, crates, weapon equip and upgrade, promotions.
// The game's protobuf messages, in the protobuf-csharp-port shape their callers use.
// Each message declares its fields once, in its table (number, .proto name, kind); its properties and its
// builder's methods are one-liners over the bases in stubs/ProtocolBuffers, naming a field by its position.
using System.Collections.Generic;
using Google.ProtocolBuffers;

namespace Sniper.ProtoBuf
{
    public sealed class CCBillData : GeneratedMessage<CCBillData, CCBillData.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "package_name"), Field.String(2, "product_id"), Field.String(3, "token"),
            Field.String(4, "payload"));
        public CCBillData() : base(Fields) { }

        public string PackageName { get { return Get<string>(0); } }
        public string ProductId { get { return Get<string>(1); } }
        public string Token { get { return Get<string>(2); } }

        public sealed class Builder : GeneratedBuilder<CCBillData, Builder>
        {
            public Builder SetPackageName(string value) { return Set(0, value); }
            public Builder SetProductId(string value) { return Set(1, value); }
            public Builder SetToken(string value) { return Set(2, value); }
            public Builder SetPayload(string value) { return Set(3, value); }
        }
    }

    public sealed class CCBuyItemRequest : GeneratedMessage<CCBuyItemRequest, CCBuyItemRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Message<CCItem>(2, "item"), Field.Message<CCBillData>(3, "bill_data"),
            Field.Int32(4, "reason"));
        public CCBuyItemRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public CCItem Item { get { return Get<CCItem>(1); } } public bool HasItem { get { return Has(1); } }
        public CCBillData BillData { get { return Get<CCBillData>(2); } }
        public int Reason { get { return Get<int>(3); } }

        public sealed class Builder : GeneratedBuilder<CCBuyItemRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetItem(CCItem value) { return Set(1, value); }
            public Builder SetBillData(CCBillData value) { return Set(2, value); }
            public Builder SetReason(int value) { return Set(3, value); }
        }
    }

    public sealed class CCBuyItemResponse : GeneratedMessage<CCBuyItemResponse, CCBuyItemResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCUserData>(2, "user_data"),
            Field.Message<CCRewardItem>(3, "ritems").Repeated(), Field.Message<CCBillData>(4, "bill_data"));
        public CCBuyItemResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCUserData UserData { get { return Get<CCUserData>(1); } } public bool HasUserData { get { return Has(1); } }
        public IList<CCRewardItem> RitemsList { get { return GetList<CCRewardItem>(2); } } public int RitemsCount { get { return GetCount(2); } }
        public CCBillData BillData { get { return Get<CCBillData>(3); } }

        public sealed class Builder : GeneratedBuilder<CCBuyItemResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetUserData(CCUserData value) { return Set(1, value); }
            public Builder AddRitems(CCRewardItem value) { return Add(2, value); } public Builder AddRangeRitems(IEnumerable<CCRewardItem> values) { return AddRange(2, values); }
            public Builder SetBillData(CCBillData value) { return Set(3, value); }
        }
    }

    public sealed class CCRefreshStoreSpeicalOfferRequest : GeneratedMessage<CCRefreshStoreSpeicalOfferRequest, CCRefreshStoreSpeicalOfferRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCRefreshStoreSpeicalOfferRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCRefreshStoreSpeicalOfferRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCRefreshStoreSpeicalOfferResponse : GeneratedMessage<CCRefreshStoreSpeicalOfferResponse, CCRefreshStoreSpeicalOfferResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCStoreSpecialStatus>(2, "store_special_status"));
        public CCRefreshStoreSpeicalOfferResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCStoreSpecialStatus StoreSpecialStatus { get { return Get<CCStoreSpecialStatus>(1); } }

        public sealed class Builder : GeneratedBuilder<CCRefreshStoreSpeicalOfferResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetStoreSpecialStatus(CCStoreSpecialStatus value) { return Set(1, value); }
        }
    }

    public sealed class CCOpenBoxRequest : GeneratedMessage<CCOpenBoxRequest, CCOpenBoxRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Message<CCItem>(2, "item"));
        public CCOpenBoxRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public CCItem Item { get { return Get<CCItem>(1); } } public bool HasItem { get { return Has(1); } }

        public sealed class Builder : GeneratedBuilder<CCOpenBoxRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetItem(CCItem value) { return Set(1, value); }
        }
    }

    public sealed class CCOpenBoxResponse : GeneratedMessage<CCOpenBoxResponse, CCOpenBoxResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCRewardItem>(2, "ritems").Repeated(),
            Field.Message<CCUserData>(3, "user_data"));
        public CCOpenBoxResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public IList<CCRewardItem> RitemsList { get { return GetList<CCRewardItem>(1); } } public int RitemsCount { get { return GetCount(1); } }
        public CCUserData UserData { get { return Get<CCUserData>(2); } } public bool HasUserData { get { return Has(2); } }

        public sealed class Builder : GeneratedBuilder<CCOpenBoxResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder AddRitems(CCRewardItem value) { return Add(1, value); } public Builder AddRangeRitems(IEnumerable<CCRewardItem> values) { return AddRange(1, values); }
            public Builder SetUserData(CCUserData value) { return Set(2, value); }
        }
    }

    public sealed class CCHandleTimeBoxRequest : GeneratedMessage<CCHandleTimeBoxRequest, CCHandleTimeBoxRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Message<CCItem>(2, "item"), Field.Int32(3, "op_type"), Field.Int32(4, "loc_id"));
        public CCHandleTimeBoxRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public CCItem Item { get { return Get<CCItem>(1); } } public bool HasItem { get { return Has(1); } }
        public int OpType { get { return Get<int>(2); } }
        public int LocId { get { return Get<int>(3); } } public bool HasLocId { get { return Has(3); } }

        public sealed class Builder : GeneratedBuilder<CCHandleTimeBoxRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetItem(CCItem value) { return Set(1, value); }
            public Builder SetOpType(int value) { return Set(2, value); }
            public Builder SetLocId(int value) { return Set(3, value); }
        }
    }

    public sealed class CCHandleTimeBoxResponse : GeneratedMessage<CCHandleTimeBoxResponse, CCHandleTimeBoxResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Int32(2, "op_type"), Field.Message<CCTimeBoxItem>(3, "time_box_item"),
            Field.Message<CCRewardItem>(4, "ritems").Repeated(), Field.Message<CCUserData>(5, "user_data"));
        public CCHandleTimeBoxResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public int OpType { get { return Get<int>(1); } }
        public CCTimeBoxItem TimeBoxItem { get { return Get<CCTimeBoxItem>(2); } }
        public IList<CCRewardItem> RitemsList { get { return GetList<CCRewardItem>(3); } } public int RitemsCount { get { return GetCount(3); } }
        public CCUserData UserData { get { return Get<CCUserData>(4); } } public bool HasUserData { get { return Has(4); } }

        public sealed class Builder : GeneratedBuilder<CCHandleTimeBoxResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetOpType(int value) { return Set(1, value); }
            public Builder SetTimeBoxItem(CCTimeBoxItem value) { return Set(2, value); }
            public Builder AddRitems(CCRewardItem value) { return Add(3, value); } public Builder AddRangeRitems(IEnumerable<CCRewardItem> values) { return AddRange(3, values); }
            public Builder SetUserData(CCUserData value) { return Set(4, value); }
        }
    }

    public sealed class CCEquipWeaponRequest : GeneratedMessage<CCEquipWeaponRequest, CCEquipWeaponRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Message<CCItem>(2, "item"));
        public CCEquipWeaponRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public CCItem Item { get { return Get<CCItem>(1); } } public bool HasItem { get { return Has(1); } }

        public sealed class Builder : GeneratedBuilder<CCEquipWeaponRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetItem(CCItem value) { return Set(1, value); }
        }
    }

    public sealed class CCEquipWeaponResponse : GeneratedMessage<CCEquipWeaponResponse, CCEquipWeaponResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCItem>(2, "item"), Field.Message<CCBaseData>(3, "base_data"));
        public CCEquipWeaponResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCItem Item { get { return Get<CCItem>(1); } } public bool HasItem { get { return Has(1); } }
        public CCBaseData BaseData { get { return Get<CCBaseData>(2); } }

        public sealed class Builder : GeneratedBuilder<CCEquipWeaponResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetItem(CCItem value) { return Set(1, value); }
            public Builder SetBaseData(CCBaseData value) { return Set(2, value); }
        }
    }

    public sealed class CCUpgradeWeaponRequest : GeneratedMessage<CCUpgradeWeaponRequest, CCUpgradeWeaponRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Message<CCItem>(2, "item"));
        public CCUpgradeWeaponRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public CCItem Item { get { return Get<CCItem>(1); } } public bool HasItem { get { return Has(1); } }

        public sealed class Builder : GeneratedBuilder<CCUpgradeWeaponRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetItem(CCItem value) { return Set(1, value); }
        }
    }

    public sealed class CCUpgradeWeaponResponse : GeneratedMessage<CCUpgradeWeaponResponse, CCUpgradeWeaponResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCItem>(2, "item"), Field.Message<CCUserData>(3, "user_data"));
        public CCUpgradeWeaponResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCItem Item { get { return Get<CCItem>(1); } } public bool HasItem { get { return Has(1); } }
        public CCUserData UserData { get { return Get<CCUserData>(2); } } public bool HasUserData { get { return Has(2); } }

        public sealed class Builder : GeneratedBuilder<CCUpgradeWeaponResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetItem(CCItem value) { return Set(1, value); }
            public Builder SetUserData(CCUserData value) { return Set(2, value); }
        }
    }

    public sealed class CCPromotionItem : GeneratedMessage<CCPromotionItem, CCPromotionItem.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "type"), Field.Int32(2, "id"), Field.Int64(3, "start_time"), Field.Int64(4, "end_time"),
            Field.Int32(5, "client_show_cnt"));
        public CCPromotionItem() : base(Fields) { }

        public int Type { get { return Get<int>(0); } } public bool HasType { get { return Has(0); } }
        public int Id { get { return Get<int>(1); } } public bool HasId { get { return Has(1); } }
        public long StartTime { get { return Get<long>(2); } }
        public long EndTime { get { return Get<long>(3); } }
        public int ClientShowCnt { get { return Get<int>(4); } }

        public sealed class Builder : GeneratedBuilder<CCPromotionItem, Builder>
        {
            public Builder SetType(int value) { return Set(0, value); }
            public Builder SetId(int value) { return Set(1, value); }
            public Builder SetStartTime(long value) { return Set(2, value); }
            public Builder SetEndTime(long value) { return Set(3, value); }
            public Builder SetClientShowCnt(int value) { return Set(4, value); }
        }
    }

    public sealed class CCGetPromotionRequest : GeneratedMessage<CCGetPromotionRequest, CCGetPromotionRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCGetPromotionRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCGetPromotionRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCGetPromotionResponse : GeneratedMessage<CCGetPromotionResponse, CCGetPromotionResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Bool(2, "server_push"),
            Field.Message<CCPromotionItem>(3, "items").Repeated());
        public CCGetPromotionResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public bool ServerPush { get { return Get<bool>(1); } }
        public IList<CCPromotionItem> ItemsList { get { return GetList<CCPromotionItem>(2); } } public int ItemsCount { get { return GetCount(2); } }

        public sealed class Builder : GeneratedBuilder<CCGetPromotionResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetServerPush(bool value) { return Set(1, value); }
            public Builder AddRangeItems(IEnumerable<CCPromotionItem> values) { return AddRange(2, values); }
        }
    }

    public sealed class CCUpdatePromotionItemRequest : GeneratedMessage<CCUpdatePromotionItemRequest, CCUpdatePromotionItemRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Message<CCPromotionItem>(2, "item"));
        public CCUpdatePromotionItemRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public CCPromotionItem Item { get { return Get<CCPromotionItem>(1); } } public bool HasItem { get { return Has(1); } }

        public sealed class Builder : GeneratedBuilder<CCUpdatePromotionItemRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetItem(CCPromotionItem value) { return Set(1, value); }
        }
    }
}
