// Win-streak, timed, daily login, achievement and video rewards.
// The game's protobuf messages, in the protobuf-csharp-port shape their callers use.
// Each message declares its fields once, in its table (number, .proto name, kind); its properties and its
// builder's methods are one-liners over the bases in stubs/ProtocolBuffers, naming a field by its position.
using System.Collections.Generic;
using Google.ProtocolBuffers;

namespace Sniper.ProtoBuf
{
    public sealed class CCAccWinStatus : GeneratedMessage<CCAccWinStatus, CCAccWinStatus.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Bool(1, "active"), Field.Int32(2, "progress"), Field.Int64(3, "refresh_time"));
        public CCAccWinStatus() : base(Fields) { }

        public bool Active { get { return Get<bool>(0); } }
        public int Progress { get { return Get<int>(1); } }
        public long RefreshTime { get { return Get<long>(2); } } public bool HasRefreshTime { get { return Has(2); } }

        public sealed class Builder : GeneratedBuilder<CCAccWinStatus, Builder>
        {
            public Builder SetActive(bool value) { return Set(0, value); }
            public Builder SetProgress(int value) { return Set(1, value); }
            public Builder SetRefreshTime(long value) { return Set(2, value); }
        }
    }

    public sealed class CCGetAccWinRewardStatusRequest : GeneratedMessage<CCGetAccWinRewardStatusRequest, CCGetAccWinRewardStatusRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCGetAccWinRewardStatusRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCGetAccWinRewardStatusRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCGetAccWinRewardStatusResponse : GeneratedMessage<CCGetAccWinRewardStatusResponse, CCGetAccWinRewardStatusResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCAccWinStatus>(2, "acc_win_status"));
        public CCGetAccWinRewardStatusResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCAccWinStatus AccWinStatus { get { return Get<CCAccWinStatus>(1); } }

        public sealed class Builder : GeneratedBuilder<CCGetAccWinRewardStatusResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetAccWinStatus(CCAccWinStatus value) { return Set(1, value); }
        }
    }

    public sealed class CCGetAccWinRewardRequest : GeneratedMessage<CCGetAccWinRewardRequest, CCGetAccWinRewardRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCGetAccWinRewardRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCGetAccWinRewardRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCGetAccWinRewardResponse : GeneratedMessage<CCGetAccWinRewardResponse, CCGetAccWinRewardResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCAccWinStatus>(2, "acc_win_status"),
            Field.Message<CCUserData>(3, "user_data"), Field.Message<CCRewardItem>(4, "ritems").Repeated());
        public CCGetAccWinRewardResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCAccWinStatus AccWinStatus { get { return Get<CCAccWinStatus>(1); } }
        public CCUserData UserData { get { return Get<CCUserData>(2); } } public bool HasUserData { get { return Has(2); } }
        public IList<CCRewardItem> RitemsList { get { return GetList<CCRewardItem>(3); } } public int RitemsCount { get { return GetCount(3); } }

        public sealed class Builder : GeneratedBuilder<CCGetAccWinRewardResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetAccWinStatus(CCAccWinStatus value) { return Set(1, value); }
            public Builder SetUserData(CCUserData value) { return Set(2, value); }
            public Builder AddRitems(CCRewardItem value) { return Add(3, value); } public Builder AddRangeRitems(IEnumerable<CCRewardItem> values) { return AddRange(3, values); }
        }
    }

    public sealed class CCCycleTimeRewardStatus : GeneratedMessage<CCCycleTimeRewardStatus, CCCycleTimeRewardStatus.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "own_cnt"), Field.Int64(2, "refresh_time"));
        public CCCycleTimeRewardStatus() : base(Fields) { }

        public int OwnCnt { get { return Get<int>(0); } }
        public long RefreshTime { get { return Get<long>(1); } } public bool HasRefreshTime { get { return Has(1); } }

        public sealed class Builder : GeneratedBuilder<CCCycleTimeRewardStatus, Builder>
        {
            public Builder SetOwnCnt(int value) { return Set(0, value); }
            public Builder SetRefreshTime(long value) { return Set(1, value); }
        }
    }

    public sealed class CCGetCycleTimeRewardStatusRequest : GeneratedMessage<CCGetCycleTimeRewardStatusRequest, CCGetCycleTimeRewardStatusRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCGetCycleTimeRewardStatusRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCGetCycleTimeRewardStatusRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCGetCycleTimeRewardStatusResponse : GeneratedMessage<CCGetCycleTimeRewardStatusResponse, CCGetCycleTimeRewardStatusResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCCycleTimeRewardStatus>(2, "cycle_time_reward_status"));
        public CCGetCycleTimeRewardStatusResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCCycleTimeRewardStatus CycleTimeRewardStatus { get { return Get<CCCycleTimeRewardStatus>(1); } }

        public sealed class Builder : GeneratedBuilder<CCGetCycleTimeRewardStatusResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetCycleTimeRewardStatus(CCCycleTimeRewardStatus value) { return Set(1, value); }
        }
    }

    public sealed class CCGetCycleTimeRewardRequest : GeneratedMessage<CCGetCycleTimeRewardRequest, CCGetCycleTimeRewardRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCGetCycleTimeRewardRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCGetCycleTimeRewardRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCGetCycleTimeRewardResponse : GeneratedMessage<CCGetCycleTimeRewardResponse, CCGetCycleTimeRewardResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCCycleTimeRewardStatus>(2, "cycle_time_reward_status"),
            Field.Message<CCUserData>(3, "user_data"), Field.Message<CCRewardItem>(4, "ritems").Repeated());
        public CCGetCycleTimeRewardResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCCycleTimeRewardStatus CycleTimeRewardStatus { get { return Get<CCCycleTimeRewardStatus>(1); } }
        public CCUserData UserData { get { return Get<CCUserData>(2); } } public bool HasUserData { get { return Has(2); } }
        public IList<CCRewardItem> RitemsList { get { return GetList<CCRewardItem>(3); } } public int RitemsCount { get { return GetCount(3); } }

        public sealed class Builder : GeneratedBuilder<CCGetCycleTimeRewardResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetCycleTimeRewardStatus(CCCycleTimeRewardStatus value) { return Set(1, value); }
            public Builder SetUserData(CCUserData value) { return Set(2, value); }
            public Builder AddRitems(CCRewardItem value) { return Add(3, value); } public Builder AddRangeRitems(IEnumerable<CCRewardItem> values) { return AddRange(3, values); }
        }
    }

    public sealed class CCDailyLoginRewardStatus : GeneratedMessage<CCDailyLoginRewardStatus, CCDailyLoginRewardStatus.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "week_cnt"), Field.Int32(2, "nth_day"), Field.Bool(3, "rewarded"),
            Field.Int32(4, "tiers").Repeated());
        public CCDailyLoginRewardStatus() : base(Fields) { }

        public int WeekCnt { get { return Get<int>(0); } }
        public int NthDay { get { return Get<int>(1); } }
        public bool Rewarded { get { return Get<bool>(2); } }
        public IList<int> TiersList { get { return GetList<int>(3); } }

        public sealed class Builder : GeneratedBuilder<CCDailyLoginRewardStatus, Builder>
        {
            public Builder SetWeekCnt(int value) { return Set(0, value); }
            public Builder SetNthDay(int value) { return Set(1, value); }
            public Builder SetRewarded(bool value) { return Set(2, value); }
            public Builder AddRangeTiers(IEnumerable<int> values) { return AddRange(3, values); }
        }
    }

    public sealed class CCGetDailyLoginRewardRequest : GeneratedMessage<CCGetDailyLoginRewardRequest, CCGetDailyLoginRewardRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCGetDailyLoginRewardRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCGetDailyLoginRewardRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCGetDailyLoginRewardResponse : GeneratedMessage<CCGetDailyLoginRewardResponse, CCGetDailyLoginRewardResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCDailyLoginRewardStatus>(2, "daily_login_reward_status"),
            Field.Message<CCRewardItem>(3, "ritems").Repeated(), Field.Message<CCUserData>(4, "user_data"));
        public CCGetDailyLoginRewardResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCDailyLoginRewardStatus DailyLoginRewardStatus { get { return Get<CCDailyLoginRewardStatus>(1); } } public bool HasDailyLoginRewardStatus { get { return Has(1); } }
        public IList<CCRewardItem> RitemsList { get { return GetList<CCRewardItem>(2); } } public int RitemsCount { get { return GetCount(2); } }
        public CCUserData UserData { get { return Get<CCUserData>(3); } } public bool HasUserData { get { return Has(3); } }

        public sealed class Builder : GeneratedBuilder<CCGetDailyLoginRewardResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetDailyLoginRewardStatus(CCDailyLoginRewardStatus value) { return Set(1, value); }
            public Builder AddRitems(CCRewardItem value) { return Add(2, value); } public Builder AddRangeRitems(IEnumerable<CCRewardItem> values) { return AddRange(2, values); }
            public Builder SetUserData(CCUserData value) { return Set(3, value); }
        }
    }

    public sealed class CCAchState : GeneratedMessage<CCAchState, CCAchState.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "id"), Field.Int64(2, "progress"), Field.Bool(3, "completed"), Field.Bool(4, "rewarded"),
            Field.Int32(5, "state"));
        public CCAchState() : base(Fields) { }

        public int Id { get { return Get<int>(0); } } public bool HasId { get { return Has(0); } }
        public long Progress { get { return Get<long>(1); } }
        public bool Completed { get { return Get<bool>(2); } }
        public bool Rewarded { get { return Get<bool>(3); } }
        public int State { get { return Get<int>(4); } } public bool HasState { get { return Has(4); } }

        public sealed class Builder : GeneratedBuilder<CCAchState, Builder>
        {
            public Builder SetId(int value) { return Set(0, value); }
            public Builder SetProgress(long value) { return Set(1, value); }
            public Builder SetCompleted(bool value) { return Set(2, value); }
            public Builder SetRewarded(bool value) { return Set(3, value); }
            public Builder SetState(int value) { return Set(4, value); }
        }
    }

    public sealed class CCGetAchStatusRequest : GeneratedMessage<CCGetAchStatusRequest, CCGetAchStatusRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCGetAchStatusRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCGetAchStatusRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCGetAchStatusResponse : GeneratedMessage<CCGetAchStatusResponse, CCGetAchStatusResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Bool(2, "server_push"),
            Field.Message<CCAchState>(3, "ach_states").Repeated());
        public CCGetAchStatusResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public bool ServerPush { get { return Get<bool>(1); } }
        public IList<CCAchState> AchStatesList { get { return GetList<CCAchState>(2); } } public int AchStatesCount { get { return GetCount(2); } }

        public sealed class Builder : GeneratedBuilder<CCGetAchStatusResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetServerPush(bool value) { return Set(1, value); }
            public Builder AddAchStates(CCAchState value) { return Add(2, value); } public Builder AddRangeAchStates(IEnumerable<CCAchState> values) { return AddRange(2, values); }
        }
    }

    public sealed class CCGetAchRewardRequest : GeneratedMessage<CCGetAchRewardRequest, CCGetAchRewardRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Int32(2, "ach_id"));
        public CCGetAchRewardRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public int AchId { get { return Get<int>(1); } }

        public sealed class Builder : GeneratedBuilder<CCGetAchRewardRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetAchId(int value) { return Set(1, value); }
        }
    }

    public sealed class CCGetAchRewardResponse : GeneratedMessage<CCGetAchRewardResponse, CCGetAchRewardResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCAchState>(2, "ach_state"),
            Field.Message<CCRewardItem>(3, "ritems").Repeated(), Field.Message<CCUserData>(4, "user_data"));
        public CCGetAchRewardResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCAchState AchState { get { return Get<CCAchState>(1); } } public bool HasAchState { get { return Has(1); } }
        public IList<CCRewardItem> RitemsList { get { return GetList<CCRewardItem>(2); } } public int RitemsCount { get { return GetCount(2); } }
        public CCUserData UserData { get { return Get<CCUserData>(3); } } public bool HasUserData { get { return Has(3); } }

        public sealed class Builder : GeneratedBuilder<CCGetAchRewardResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetAchState(CCAchState value) { return Set(1, value); }
            public Builder AddRitems(CCRewardItem value) { return Add(2, value); } public Builder AddRangeRitems(IEnumerable<CCRewardItem> values) { return AddRange(2, values); }
            public Builder SetUserData(CCUserData value) { return Set(3, value); }
        }
    }

    public sealed class CCVideoRewardItem : GeneratedMessage<CCVideoRewardItem, CCVideoRewardItem.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "type"), Field.Int32(2, "watched_cnt"));
        public CCVideoRewardItem() : base(Fields) { }

        public int Type { get { return Get<int>(0); } } public bool HasType { get { return Has(0); } }
        public int WatchedCnt { get { return Get<int>(1); } }

        public sealed class Builder : GeneratedBuilder<CCVideoRewardItem, Builder>
        {
            public Builder SetType(int value) { return Set(0, value); }
            public Builder SetWatchedCnt(int value) { return Set(1, value); }
        }
    }

    public sealed class CCVideoRewardStatus : GeneratedMessage<CCVideoRewardStatus, CCVideoRewardStatus.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Message<CCVideoRewardItem>(1, "items").Repeated());
        public CCVideoRewardStatus() : base(Fields) { }

        public IList<CCVideoRewardItem> ItemsList { get { return GetList<CCVideoRewardItem>(0); } } public int ItemsCount { get { return GetCount(0); } }

        public sealed class Builder : GeneratedBuilder<CCVideoRewardStatus, Builder>
        {
            public Builder AddRangeItems(IEnumerable<CCVideoRewardItem> values) { return AddRange(0, values); }
        }
    }

    public sealed class CCGetVideoRewardRequest : GeneratedMessage<CCGetVideoRewardRequest, CCGetVideoRewardRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Int32(2, "reward_id"), Field.String(3, "video_code"));
        public CCGetVideoRewardRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public int RewardId { get { return Get<int>(1); } }
        public string VideoCode { get { return Get<string>(2); } }

        public sealed class Builder : GeneratedBuilder<CCGetVideoRewardRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetRewardId(int value) { return Set(1, value); }
            public Builder SetVideoCode(string value) { return Set(2, value); }
        }
    }

    public sealed class CCGetVideoRewardResponse : GeneratedMessage<CCGetVideoRewardResponse, CCGetVideoRewardResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.String(2, "video_code"),
            Field.Message<CCVideoRewardStatus>(3, "video_reward_status"), Field.Message<CCUserData>(4, "user_data"));
        public CCGetVideoRewardResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public string VideoCode { get { return Get<string>(1); } }
        public CCVideoRewardStatus VideoRewardStatus { get { return Get<CCVideoRewardStatus>(2); } } public bool HasVideoRewardStatus { get { return Has(2); } }
        public CCUserData UserData { get { return Get<CCUserData>(3); } } public bool HasUserData { get { return Has(3); } }

        public sealed class Builder : GeneratedBuilder<CCGetVideoRewardResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetVideoCode(string value) { return Set(1, value); }
            public Builder SetVideoRewardStatus(CCVideoRewardStatus value) { return Set(2, value); }
            public Builder SetUserData(CCUserData value) { return Set(3, value); }
        }
    }

    public sealed class CCIncentiveRewardItem : GeneratedMessage<CCIncentiveRewardItem, CCIncentiveRewardItem.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "type"), Field.Int32(2, "watched_cnt"), Field.Int64(3, "time_reset_cd"));
        public CCIncentiveRewardItem() : base(Fields) { }

        public int Type { get { return Get<int>(0); } } public bool HasType { get { return Has(0); } }
        public int WatchedCnt { get { return Get<int>(1); } }
        public long TimeResetCd { get { return Get<long>(2); } }

        public sealed class Builder : GeneratedBuilder<CCIncentiveRewardItem, Builder>
        {
            public Builder SetType(int value) { return Set(0, value); }
            public Builder SetWatchedCnt(int value) { return Set(1, value); }
            public Builder SetTimeResetCd(long value) { return Set(2, value); }
        }
    }

    public sealed class CCGetVideoIncentiveRewardRequest : GeneratedMessage<CCGetVideoIncentiveRewardRequest, CCGetVideoIncentiveRewardRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Int32(2, "incentive_id"), Field.Message<CCItem>(3, "item"),
            Field.String(4, "video_code"));
        public CCGetVideoIncentiveRewardRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public int IncentiveId { get { return Get<int>(1); } }
        public CCItem Item { get { return Get<CCItem>(2); } } public bool HasItem { get { return Has(2); } }
        public string VideoCode { get { return Get<string>(3); } }

        public sealed class Builder : GeneratedBuilder<CCGetVideoIncentiveRewardRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetIncentiveId(int value) { return Set(1, value); }
            public Builder SetItem(CCItem value) { return Set(2, value); }
            public Builder SetVideoCode(string value) { return Set(3, value); }
        }
    }

    public sealed class CCGetVideoIncentiveRewardResponse : GeneratedMessage<CCGetVideoIncentiveRewardResponse, CCGetVideoIncentiveRewardResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.String(2, "video_code"),
            Field.Message<CCIncentiveRewardItem>(3, "incentive_reward_status").Repeated(),
            Field.Message<CCDailyLoginRewardStatus>(4, "daily_login_reward_status"),
            Field.Message<CCRewardItem>(5, "ritems").Repeated(), Field.Message<CCUserData>(6, "user_data"));
        public CCGetVideoIncentiveRewardResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public string VideoCode { get { return Get<string>(1); } }
        public IList<CCIncentiveRewardItem> IncentiveRewardStatusList { get { return GetList<CCIncentiveRewardItem>(2); } }
        public CCDailyLoginRewardStatus DailyLoginRewardStatus { get { return Get<CCDailyLoginRewardStatus>(3); } } public bool HasDailyLoginRewardStatus { get { return Has(3); } }
        public IList<CCRewardItem> RitemsList { get { return GetList<CCRewardItem>(4); } } public int RitemsCount { get { return GetCount(4); } }
        public CCUserData UserData { get { return Get<CCUserData>(5); } } public bool HasUserData { get { return Has(5); } }

        public sealed class Builder : GeneratedBuilder<CCGetVideoIncentiveRewardResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetVideoCode(string value) { return Set(1, value); }
            public Builder AddRangeIncentiveRewardStatus(IEnumerable<CCIncentiveRewardItem> values) { return AddRange(2, values); }
            public Builder SetDailyLoginRewardStatus(CCDailyLoginRewardStatus value) { return Set(3, value); }
            public Builder AddRitems(CCRewardItem value) { return Add(4, value); } public Builder AddRangeRitems(IEnumerable<CCRewardItem> values) { return AddRange(4, values); }
            public Builder SetUserData(CCUserData value) { return Set(5, value); }
        }
    }
}
