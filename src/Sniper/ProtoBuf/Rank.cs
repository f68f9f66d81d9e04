// Arenas, leaderboards and match statistics.
// The game's protobuf messages, in the protobuf-csharp-port shape their callers use.
// Each message declares its fields once, in its table (number, .proto name, kind); its properties and its
// builder's methods are one-liners over the bases in stubs/ProtocolBuffers, naming a field by its position.
using System.Collections.Generic;
using Google.ProtocolBuffers;

namespace Sniper.ProtoBuf
{
    public sealed class CCArenaState : GeneratedMessage<CCArenaState, CCArenaState.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "id"), Field.Int32(2, "cup"), Field.Int32(3, "all_cnt"), Field.Int32(4, "win_cnt"),
            Field.Bool(5, "ulck"));
        public CCArenaState() : base(Fields) { }

        public int Id { get { return Get<int>(0); } } public bool HasId { get { return Has(0); } }
        public int Cup { get { return Get<int>(1); } } public bool HasCup { get { return Has(1); } }
        public int AllCnt { get { return Get<int>(2); } }
        public int WinCnt { get { return Get<int>(3); } }
        public bool Ulck { get { return Get<bool>(4); } }

        public sealed class Builder : GeneratedBuilder<CCArenaState, Builder>
        {
            public Builder SetId(int value) { return Set(0, value); }
            public Builder SetCup(int value) { return Set(1, value); }
            public Builder SetAllCnt(int value) { return Set(2, value); }
            public Builder SetWinCnt(int value) { return Set(3, value); }
            public Builder SetUlck(bool value) { return Set(4, value); }
        }
    }

    public sealed class CCArenaStatus : GeneratedMessage<CCArenaStatus, CCArenaStatus.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Message<CCArenaState>(1, "arena_states").Repeated());
        public CCArenaStatus() : base(Fields) { }

        public IList<CCArenaState> ArenaStatesList { get { return GetList<CCArenaState>(0); } } public int ArenaStatesCount { get { return GetCount(0); } }

        public sealed class Builder : GeneratedBuilder<CCArenaStatus, Builder>
        {
            public Builder AddRangeArenaStates(IEnumerable<CCArenaState> values) { return AddRange(0, values); }
        }
    }

    public sealed class CCWorldLeaderboardItem : GeneratedMessage<CCWorldLeaderboardItem, CCWorldLeaderboardItem.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.String(2, "name"), Field.Int32(3, "region_id"), Field.Int32(4, "lv"),
            Field.Int32(5, "avatar_id"), Field.Int64(6, "score"), Field.String(7, "social_id"));
        public CCWorldLeaderboardItem() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public string Name { get { return Get<string>(1); } } public bool HasName { get { return Has(1); } }
        public int RegionId { get { return Get<int>(2); } } public bool HasRegionId { get { return Has(2); } }
        public int Lv { get { return Get<int>(3); } } public bool HasLv { get { return Has(3); } }
        public int AvatarId { get { return Get<int>(4); } } public bool HasAvatarId { get { return Has(4); } }
        public long Score { get { return Get<long>(5); } } public bool HasScore { get { return Has(5); } }
        public string SocialId { get { return Get<string>(6); } } public bool HasSocialId { get { return Has(6); } }

        public sealed class Builder : GeneratedBuilder<CCWorldLeaderboardItem, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetName(string value) { return Set(1, value); }
            public Builder SetRegionId(int value) { return Set(2, value); }
            public Builder SetLv(int value) { return Set(3, value); }
            public Builder SetAvatarId(int value) { return Set(4, value); }
            public Builder SetScore(long value) { return Set(5, value); }
            public Builder SetSocialId(string value) { return Set(6, value); }
        }
    }

    public sealed class CCWorldLeaderboardState : GeneratedMessage<CCWorldLeaderboardState, CCWorldLeaderboardState.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "week_id"), Field.Int32(2, "rank"), Field.Bool(3, "is_valid"), Field.Int64(4, "score"),
            Field.Int64(5, "user_cnt"), Field.Bool(6, "score_saved"), Field.Bool(7, "is_rewarded"),
            Field.Bool(8, "is_result_shown"));
        public CCWorldLeaderboardState() : base(Fields) { }

        public int WeekId { get { return Get<int>(0); } }
        public int Rank { get { return Get<int>(1); } }
        public bool IsValid { get { return Get<bool>(2); } }
        public long Score { get { return Get<long>(3); } } public bool HasScore { get { return Has(3); } }
        public long UserCnt { get { return Get<long>(4); } }
        public bool ScoreSaved { get { return Get<bool>(5); } }
        public bool IsRewarded { get { return Get<bool>(6); } }
        public bool IsResultShown { get { return Get<bool>(7); } }

        public sealed class Builder : GeneratedBuilder<CCWorldLeaderboardState, Builder>
        {
            public Builder SetWeekId(int value) { return Set(0, value); }
            public Builder SetRank(int value) { return Set(1, value); }
            public Builder SetIsValid(bool value) { return Set(2, value); }
            public Builder SetScore(long value) { return Set(3, value); }
            public Builder SetUserCnt(long value) { return Set(4, value); }
            public Builder SetScoreSaved(bool value) { return Set(5, value); }
            public Builder SetIsRewarded(bool value) { return Set(6, value); }
            public Builder SetIsResultShown(bool value) { return Set(7, value); }
        }
    }

    public sealed class CCLeaderboardBestState : GeneratedMessage<CCLeaderboardBestState, CCLeaderboardBestState.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "week_id"), Field.Int32(2, "rank"));
        public CCLeaderboardBestState() : base(Fields) { }

        public int WeekId { get { return Get<int>(0); } }
        public int Rank { get { return Get<int>(1); } }

        public sealed class Builder : GeneratedBuilder<CCLeaderboardBestState, Builder>
        {
            public Builder SetWeekId(int value) { return Set(0, value); }
            public Builder SetRank(int value) { return Set(1, value); }
        }
    }

    public sealed class CCLeaderboardStatus : GeneratedMessage<CCLeaderboardStatus, CCLeaderboardStatus.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int64(1, "season_end_time"), Field.Int64(2, "self_world_rank"), Field.Int64(3, "cur_season_times"),
            Field.Int64(4, "release_week_id"), Field.Message<CCWorldLeaderboardState>(5, "lw_world_state"),
            Field.Message<CCLeaderboardBestState>(6, "best_state"));
        public CCLeaderboardStatus() : base(Fields) { }

        public long SeasonEndTime { get { return Get<long>(0); } }
        public long SelfWorldRank { get { return Get<long>(1); } }
        public long CurSeasonTimes { get { return Get<long>(2); } }
        public long ReleaseWeekId { get { return Get<long>(3); } }
        public CCWorldLeaderboardState LwWorldState { get { return Get<CCWorldLeaderboardState>(4); } } public bool HasLwWorldState { get { return Has(4); } }

        public sealed class Builder : GeneratedBuilder<CCLeaderboardStatus, Builder>
        {
            public Builder SetSeasonEndTime(long value) { return Set(0, value); }
            public Builder SetSelfWorldRank(long value) { return Set(1, value); }
            public Builder SetCurSeasonTimes(long value) { return Set(2, value); }
            public Builder SetReleaseWeekId(long value) { return Set(3, value); }
            public Builder SetLwWorldState(CCWorldLeaderboardState value) { return Set(4, value); }
            public Builder SetBestState(CCLeaderboardBestState value) { return Set(5, value); }
        }
    }

    public sealed class CCGetLeaderboardRequest : GeneratedMessage<CCGetLeaderboardRequest, CCGetLeaderboardRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCGetLeaderboardRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCGetLeaderboardRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCGetLeaderboardResponse : GeneratedMessage<CCGetLeaderboardResponse, CCGetLeaderboardResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCLeaderboardStatus>(2, "status"),
            Field.Message<CCWorldLeaderboardItem>(3, "items").Repeated());
        public CCGetLeaderboardResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCLeaderboardStatus Status { get { return Get<CCLeaderboardStatus>(1); } } public bool HasStatus { get { return Has(1); } }
        public IList<CCWorldLeaderboardItem> ItemsList { get { return GetList<CCWorldLeaderboardItem>(2); } } public int ItemsCount { get { return GetCount(2); } }

        public sealed class Builder : GeneratedBuilder<CCGetLeaderboardResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetStatus(CCLeaderboardStatus value) { return Set(1, value); }
            public Builder AddRangeItems(IEnumerable<CCWorldLeaderboardItem> values) { return AddRange(2, values); }
        }
    }

    public sealed class CCGetWorldLeaderboardRewardRequest : GeneratedMessage<CCGetWorldLeaderboardRewardRequest, CCGetWorldLeaderboardRewardRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCGetWorldLeaderboardRewardRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCGetWorldLeaderboardRewardRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCGetWorldLeaderboardRewardResponse : GeneratedMessage<CCGetWorldLeaderboardRewardResponse, CCGetWorldLeaderboardRewardResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCLeaderboardStatus>(2, "status"),
            Field.Message<CCUserData>(3, "user_data"));
        public CCGetWorldLeaderboardRewardResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCLeaderboardStatus Status { get { return Get<CCLeaderboardStatus>(1); } } public bool HasStatus { get { return Has(1); } }
        public CCUserData UserData { get { return Get<CCUserData>(2); } } public bool HasUserData { get { return Has(2); } }

        public sealed class Builder : GeneratedBuilder<CCGetWorldLeaderboardRewardResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetStatus(CCLeaderboardStatus value) { return Set(1, value); }
            public Builder SetUserData(CCUserData value) { return Set(2, value); }
        }
    }

    public sealed class CCShowWorldLeaderboardResultRequest : GeneratedMessage<CCShowWorldLeaderboardResultRequest, CCShowWorldLeaderboardResultRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCShowWorldLeaderboardResultRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCShowWorldLeaderboardResultRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCMulMatchInfoRequest : GeneratedMessage<CCMulMatchInfoRequest, CCMulMatchInfoRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCMulMatchInfoRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCMulMatchInfoRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCMulMatchInfoResponse : GeneratedMessage<CCMulMatchInfoResponse, CCMulMatchInfoResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Int32(2, "round_mode_enter_total_times"),
            Field.Int32(3, "round_mode_win_total_times"), Field.Int32(4, "timing_mode_enter_total_times"),
            Field.Int32(5, "timing_mode_win_total_times"), Field.Float(6, "round_mode_hit_center_rate"),
            Field.Float(7, "round_mode_avg_ring_number"), Field.Int32(8, "pre_match_best_rank"),
            Field.Int32(9, "cur_match_rank"), Field.Int32(10, "last_match_rank"),
            Field.Int32(11, "cw_round_mode_enter_total_times"), Field.Int32(12, "cw_round_mode_win_total_times"),
            Field.Int32(13, "cw_timing_mode_enter_total_times"), Field.Int32(14, "cw_timing_mode_win_total_times"));
        public CCMulMatchInfoResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public int RoundModeEnterTotalTimes { get { return Get<int>(1); } }
        public int RoundModeWinTotalTimes { get { return Get<int>(2); } }
        public int TimingModeEnterTotalTimes { get { return Get<int>(3); } }
        public int TimingModeWinTotalTimes { get { return Get<int>(4); } }
        public float RoundModeHitCenterRate { get { return Get<float>(5); } }
        public float RoundModeAvgRingNumber { get { return Get<float>(6); } }
        public int PreMatchBestRank { get { return Get<int>(7); } }
        public int CurMatchRank { get { return Get<int>(8); } }
        public int LastMatchRank { get { return Get<int>(9); } }
        public int CwRoundModeEnterTotalTimes { get { return Get<int>(10); } }
        public int CwRoundModeWinTotalTimes { get { return Get<int>(11); } }
        public int CwTimingModeEnterTotalTimes { get { return Get<int>(12); } }
        public int CwTimingModeWinTotalTimes { get { return Get<int>(13); } }

        public sealed class Builder : GeneratedBuilder<CCMulMatchInfoResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetRoundModeEnterTotalTimes(int value) { return Set(1, value); }
            public Builder SetRoundModeWinTotalTimes(int value) { return Set(2, value); }
            public Builder SetRoundModeHitCenterRate(float value) { return Set(5, value); }
            public Builder SetPreMatchBestRank(int value) { return Set(7, value); }
            public Builder SetCurMatchRank(int value) { return Set(8, value); }
            public Builder SetLastMatchRank(int value) { return Set(9, value); }
            public Builder SetCwRoundModeEnterTotalTimes(int value) { return Set(10, value); }
            public Builder SetCwRoundModeWinTotalTimes(int value) { return Set(11, value); }
        }
    }
}
