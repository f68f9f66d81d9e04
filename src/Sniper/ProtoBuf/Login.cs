// Connection, version check, login and account creation, required data, settings.
// The game's protobuf messages, in the protobuf-csharp-port shape their callers use.
// Each message declares its fields once, in its table (number, .proto name, kind); its properties and its
// builder's methods are one-liners over the bases in stubs/ProtocolBuffers, naming a field by its position.
using System.Collections.Generic;
using Google.ProtocolBuffers;

namespace Sniper.ProtoBuf
{
    public sealed class CCHeartbeatRequest : GeneratedMessage<CCHeartbeatRequest, CCHeartbeatRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int64(1, "request_time"));
        public CCHeartbeatRequest() : base(Fields) { }

        public long RequestTime { get { return Get<long>(0); } }

        public sealed class Builder : GeneratedBuilder<CCHeartbeatRequest, Builder>
        {
            public Builder SetRequestTime(long value) { return Set(0, value); }
        }
    }

    public sealed class CCHeartbeatResponse : GeneratedMessage<CCHeartbeatResponse, CCHeartbeatResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int64(1, "request_time"));
        public CCHeartbeatResponse() : base(Fields) { }

        public long RequestTime { get { return Get<long>(0); } }

        public sealed class Builder : GeneratedBuilder<CCHeartbeatResponse, Builder>
        {
            public Builder SetRequestTime(long value) { return Set(0, value); }
        }
    }

    public sealed class CCCheckRsAndVersionRequest : GeneratedMessage<CCCheckRsAndVersionRequest, CCCheckRsAndVersionRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "client_version"));
        public CCCheckRsAndVersionRequest() : base(Fields) { }

        public string ClientVersion { get { return Get<string>(0); } }

        public sealed class Builder : GeneratedBuilder<CCCheckRsAndVersionRequest, Builder>
        {
            public Builder SetClientVersion(string value) { return Set(0, value); }
        }
    }

    public sealed class CCCheckRsAndVersionResponse : GeneratedMessage<CCCheckRsAndVersionResponse, CCCheckRsAndVersionResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCVersionInf>(2, "version_inf"),
            Field.Message<CCRsInfo>(3, "rs_info").Repeated());
        public CCCheckRsAndVersionResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCVersionInf VersionInf { get { return Get<CCVersionInf>(1); } }
        public IList<CCRsInfo> RsInfoList { get { return GetList<CCRsInfo>(2); } }

        public sealed class Builder : GeneratedBuilder<CCCheckRsAndVersionResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetVersionInf(CCVersionInf value) { return Set(1, value); }
        }
    }

    public sealed class CCRsInfo : GeneratedMessage<CCRsInfo, CCRsInfo.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "name"), Field.String(2, "md5"), Field.Int64(3, "size"), Field.Int32(4, "priority"));
        public CCRsInfo() : base(Fields) { }

        public string Name { get { return Get<string>(0); } } public bool HasName { get { return Has(0); } }
        public string Md5 { get { return Get<string>(1); } }
        public long Size { get { return Get<long>(2); } }
        public int Priority { get { return Get<int>(3); } }

        public sealed class Builder : GeneratedBuilder<CCRsInfo, Builder>
        {
            public Builder SetName(string value) { return Set(0, value); }
        }
    }

    public sealed class CCVersionInf : GeneratedMessage<CCVersionInf, CCVersionInf.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "server_version"), Field.Int32(2, "client_upgrade_state"));
        public CCVersionInf() : base(Fields) { }

        public string ServerVersion { get { return Get<string>(0); } }
        public int ClientUpgradeState { get { return Get<int>(1); } }

        public sealed class Builder : GeneratedBuilder<CCVersionInf, Builder>
        {
            public Builder SetServerVersion(string value) { return Set(0, value); }
            public Builder SetClientUpgradeState(int value) { return Set(1, value); }
        }
    }

    public sealed class CCServerTimeRequest : GeneratedMessage<CCServerTimeRequest, CCServerTimeRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCServerTimeRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCServerTimeRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCServerTimeResponse : GeneratedMessage<CCServerTimeResponse, CCServerTimeResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Int64(2, "server_time"));
        public CCServerTimeResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public long ServerTime { get { return Get<long>(1); } }

        public sealed class Builder : GeneratedBuilder<CCServerTimeResponse, Builder> { }
    }

    public sealed class CCQuitGameRequest : GeneratedMessage<CCQuitGameRequest, CCQuitGameRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCQuitGameRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCQuitGameRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCApplicationFocusRequest : GeneratedMessage<CCApplicationFocusRequest, CCApplicationFocusRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Bool(2, "focus"));
        public CCApplicationFocusRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCApplicationFocusRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetFocus(bool value) { return Set(1, value); }
        }
    }

    public sealed class CCApplicationFocusResponse : GeneratedMessage<CCApplicationFocusResponse, CCApplicationFocusResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"));
        public CCApplicationFocusResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }

        public sealed class Builder : GeneratedBuilder<CCApplicationFocusResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
        }
    }

    public sealed class CCLoginRequest : GeneratedMessage<CCLoginRequest, CCLoginRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.String(2, "token"), Field.String(3, "client_version"),
            Field.Message<CCLoginExtraData>(4, "extra_data"));
        public CCLoginRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public string Token { get { return Get<string>(1); } }
        public string ClientVersion { get { return Get<string>(2); } }

        public sealed class Builder : GeneratedBuilder<CCLoginRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetToken(string value) { return Set(1, value); }
            public Builder SetClientVersion(string value) { return Set(2, value); }
            public Builder SetExtraData(CCLoginExtraData value) { return Set(3, value); }
        }
    }

    public sealed class CCLoginExtraData : GeneratedMessage<CCLoginExtraData, CCLoginExtraData.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "version_sdk_int"), Field.Int32(2, "os_type"), Field.String(3, "country"),
            Field.String(4, "cpu"), Field.String(5, "phone_name"));
        public CCLoginExtraData() : base(Fields) { }


        public sealed class Builder : GeneratedBuilder<CCLoginExtraData, Builder>
        {
            public Builder SetVersionSdkInt(int value) { return Set(0, value); }
            public Builder SetOsType(int value) { return Set(1, value); }
            public Builder SetCountry(string value) { return Set(2, value); }
            public Builder SetCpu(string value) { return Set(3, value); }
            public Builder SetPhoneName(string value) { return Set(4, value); }
        }
    }

    public sealed class CCLoginResponse : GeneratedMessage<CCLoginResponse, CCLoginResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Int64(2, "server_time"), Field.Message<CCUserData>(3, "user_data"),
            Field.Message<CCAccWinStatus>(4, "acc_win_status"),
            Field.Message<CCCycleTimeRewardStatus>(5, "cycle_time_reward_status"),
            Field.Message<CCDailyLoginRewardStatus>(6, "daily_login_reward_status"),
            Field.Message<CCSettingStatus>(7, "setting_status"));
        public CCLoginResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public long ServerTime { get { return Get<long>(1); } }
        public CCUserData UserData { get { return Get<CCUserData>(2); } } public bool HasUserData { get { return Has(2); } }
        public CCAccWinStatus AccWinStatus { get { return Get<CCAccWinStatus>(3); } }
        public CCCycleTimeRewardStatus CycleTimeRewardStatus { get { return Get<CCCycleTimeRewardStatus>(4); } }
        public CCDailyLoginRewardStatus DailyLoginRewardStatus { get { return Get<CCDailyLoginRewardStatus>(5); } } public bool HasDailyLoginRewardStatus { get { return Has(5); } }
        public CCSettingStatus SettingStatus { get { return Get<CCSettingStatus>(6); } }

        public sealed class Builder : GeneratedBuilder<CCLoginResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetServerTime(long value) { return Set(1, value); }
            public Builder SetUserData(CCUserData value) { return Set(2, value); }
            public Builder SetAccWinStatus(CCAccWinStatus value) { return Set(3, value); }
            public Builder SetCycleTimeRewardStatus(CCCycleTimeRewardStatus value) { return Set(4, value); }
            public Builder SetDailyLoginRewardStatus(CCDailyLoginRewardStatus value) { return Set(5, value); }
            public Builder SetSettingStatus(CCSettingStatus value) { return Set(6, value); }
        }
    }

    public sealed class CCCreateAccountRequest : GeneratedMessage<CCCreateAccountRequest, CCCreateAccountRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable();
        public CCCreateAccountRequest() : base(Fields) { }

        public sealed class Builder : GeneratedBuilder<CCCreateAccountRequest, Builder>
        {
        }
    }

    public sealed class CCCreateAccountResponse : GeneratedMessage<CCCreateAccountResponse, CCCreateAccountResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCUserAccount>(2, "user_account"));
        public CCCreateAccountResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCUserAccount UserAccount { get { return Get<CCUserAccount>(1); } }

        public sealed class Builder : GeneratedBuilder<CCCreateAccountResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetUserAccount(CCUserAccount value) { return Set(1, value); }
        }
    }

    public sealed class CCRequireDataRequest : GeneratedMessage<CCRequireDataRequest, CCRequireDataRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCRequireDataRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCRequireDataRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCRequireDataResponse : GeneratedMessage<CCRequireDataResponse, CCRequireDataResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCArenaStatus>(2, "arena_status"),
            Field.Message<CCLeaderboardStatus>(3, "ldbd_status"),
            Field.Message<CCLevelItemData>(4, "single_level_status").Repeated(),
            Field.Message<CCPromotionItem>(5, "promotion_items").Repeated(),
            Field.Message<CCIncentiveRewardItem>(6, "incentive_reward_status").Repeated(),
            Field.Message<CCVideoRewardStatus>(7, "video_reward_status"),
            Field.Message<CCLinkThirdRewardStatus>(8, "link_third_reward_status"));
        public CCRequireDataResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCArenaStatus ArenaStatus { get { return Get<CCArenaStatus>(1); } }
        public CCLeaderboardStatus LdbdStatus { get { return Get<CCLeaderboardStatus>(2); } }
        public IList<CCLevelItemData> SingleLevelStatusList { get { return GetList<CCLevelItemData>(3); } }
        public IList<CCPromotionItem> PromotionItemsList { get { return GetList<CCPromotionItem>(4); } }
        public IList<CCIncentiveRewardItem> IncentiveRewardStatusList { get { return GetList<CCIncentiveRewardItem>(5); } }
        public CCVideoRewardStatus VideoRewardStatus { get { return Get<CCVideoRewardStatus>(6); } } public bool HasVideoRewardStatus { get { return Has(6); } }
        public CCLinkThirdRewardStatus LinkThirdRewardStatus { get { return Get<CCLinkThirdRewardStatus>(7); } }

        public sealed class Builder : GeneratedBuilder<CCRequireDataResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetArenaStatus(CCArenaStatus value) { return Set(1, value); }
            public Builder SetLdbdStatus(CCLeaderboardStatus value) { return Set(2, value); }
            public Builder AddRangeSingleLevelStatus(IEnumerable<CCLevelItemData> values) { return AddRange(3, values); }
            public Builder AddRangePromotionItems(IEnumerable<CCPromotionItem> values) { return AddRange(4, values); }
            public Builder AddRangeIncentiveRewardStatus(IEnumerable<CCIncentiveRewardItem> values) { return AddRange(5, values); }
            public Builder SetVideoRewardStatus(CCVideoRewardStatus value) { return Set(6, value); }
            public Builder SetLinkThirdRewardStatus(CCLinkThirdRewardStatus value) { return Set(7, value); }
        }
    }

    public sealed class CCUserDataRequest : GeneratedMessage<CCUserDataRequest, CCUserDataRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCUserDataRequest() : base(Fields) { }

        public sealed class Builder : GeneratedBuilder<CCUserDataRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCUserDataResponse : GeneratedMessage<CCUserDataResponse, CCUserDataResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCUserData>(2, "user_data"));
        public CCUserDataResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCUserData UserData { get { return Get<CCUserData>(1); } } public bool HasUserData { get { return Has(1); } }

        public sealed class Builder : GeneratedBuilder<CCUserDataResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetUserData(CCUserData value) { return Set(1, value); }
        }
    }

    public sealed class CCAssetDataRequest : GeneratedMessage<CCAssetDataRequest, CCAssetDataRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCAssetDataRequest() : base(Fields) { }

        public sealed class Builder : GeneratedBuilder<CCAssetDataRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCPlayerStateRequest : GeneratedMessage<CCPlayerStateRequest, CCPlayerStateRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCPlayerStateRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCPlayerStateRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCPlayerStateResponse : GeneratedMessage<CCPlayerStateResponse, CCPlayerStateResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Int32(2, "state"), Field.Int32(3, "match_state"));
        public CCPlayerStateResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public int State { get { return Get<int>(1); } } public bool HasState { get { return Has(1); } }
        public int MatchState { get { return Get<int>(2); } }

        public sealed class Builder : GeneratedBuilder<CCPlayerStateResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetState(int value) { return Set(1, value); }
            public Builder SetMatchState(int value) { return Set(2, value); }
        }
    }

    public sealed class CCManualChangePlayDataResponse : GeneratedMessage<CCManualChangePlayDataResponse, CCManualChangePlayDataResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.String(2, "content"));
        public CCManualChangePlayDataResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public string Content { get { return Get<string>(1); } }

        public sealed class Builder : GeneratedBuilder<CCManualChangePlayDataResponse, Builder> { }
    }

    public sealed class CCNoticeResponse : GeneratedMessage<CCNoticeResponse, CCNoticeResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCNoticeItem>(2, "item"));
        public CCNoticeResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCNoticeItem Item { get { return Get<CCNoticeItem>(1); } } public bool HasItem { get { return Has(1); } }

        public sealed class Builder : GeneratedBuilder<CCNoticeResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetItem(CCNoticeItem value) { return Set(1, value); }
        }
    }

    public sealed class CCNoticeItem : GeneratedMessage<CCNoticeItem, CCNoticeItem.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "content"));
        public CCNoticeItem() : base(Fields) { }

        public string Content { get { return Get<string>(0); } }

        public sealed class Builder : GeneratedBuilder<CCNoticeItem, Builder>
        {
            public Builder SetContent(string value) { return Set(0, value); }
        }
    }

    public sealed class CCSettingStatus : GeneratedMessage<CCSettingStatus, CCSettingStatus.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "alter_avatar_behaviour"), Field.Bool(2, "alter_name"), Field.Bool(3, "tutorial_open_box"),
            Field.Bool(4, "tutorial_upgrade"), Field.Bool(5, "tutorial_equip"),
            Field.Bool(6, "tutorial_buy_specialoffer"), Field.Bool(7, "tutorial_match"), Field.Bool(8, "tutorial_shoot"));
        public CCSettingStatus() : base(Fields) { }

        public int AlterAvatarBehaviour { get { return Get<int>(0); } } public bool HasAlterAvatarBehaviour { get { return Has(0); } }
        public bool AlterName { get { return Get<bool>(1); } } public bool HasAlterName { get { return Has(1); } }
        public bool TutorialOpenBox { get { return Get<bool>(2); } } public bool HasTutorialOpenBox { get { return Has(2); } }
        public bool TutorialUpgrade { get { return Get<bool>(3); } } public bool HasTutorialUpgrade { get { return Has(3); } }
        public bool TutorialEquip { get { return Get<bool>(4); } }
        public bool TutorialBuySpecialoffer { get { return Get<bool>(5); } } public bool HasTutorialBuySpecialoffer { get { return Has(5); } }
        public bool TutorialMatch { get { return Get<bool>(6); } } public bool HasTutorialMatch { get { return Has(6); } }
        public bool TutorialShoot { get { return Get<bool>(7); } } public bool HasTutorialShoot { get { return Has(7); } }

        public sealed class Builder : GeneratedBuilder<CCSettingStatus, Builder>
        {
            public Builder SetAlterAvatarBehaviour(int value) { return Set(0, value); }
            public Builder SetAlterName(bool value) { return Set(1, value); }
            public Builder SetTutorialOpenBox(bool value) { return Set(2, value); }
            public Builder SetTutorialUpgrade(bool value) { return Set(3, value); }
            public Builder SetTutorialEquip(bool value) { return Set(4, value); }
            public Builder SetTutorialBuySpecialoffer(bool value) { return Set(5, value); }
            public Builder SetTutorialMatch(bool value) { return Set(6, value); }
            public Builder SetTutorialShoot(bool value) { return Set(7, value); }
        }
    }

    public sealed class CCUpdateSettingRequest : GeneratedMessage<CCUpdateSettingRequest, CCUpdateSettingRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Message<CCSettingStatus>(2, "setting_status"));
        public CCUpdateSettingRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public CCSettingStatus SettingStatus { get { return Get<CCSettingStatus>(1); } }

        public sealed class Builder : GeneratedBuilder<CCUpdateSettingRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetSettingStatus(CCSettingStatus value) { return Set(1, value); }
        }
    }

    public sealed class CCSetAttendScore : GeneratedMessage<CCSetAttendScore, CCSetAttendScore.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Int32(2, "attend_score"));
        public CCSetAttendScore() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCSetAttendScore, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetAttendScore(int value) { return Set(1, value); }
        }
    }

    public sealed class CCUpdateSingleLevelItemRequest : GeneratedMessage<CCUpdateSingleLevelItemRequest, CCUpdateSingleLevelItemRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Message<CCLevelItemData>(2, "item_datas").Repeated());
        public CCUpdateSingleLevelItemRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public IList<CCLevelItemData> ItemDatasList { get { return GetList<CCLevelItemData>(1); } }

        public sealed class Builder : GeneratedBuilder<CCUpdateSingleLevelItemRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder AddItemDatas(CCLevelItemData value) { return Add(1, value); }
        }
    }
}
