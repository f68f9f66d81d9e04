// Game and third-party accounts, the player's profile and other players' public data.
// The game's protobuf messages, in the protobuf-csharp-port shape their callers use.
// Each message declares its fields once, in its table (number, .proto name, kind); its properties and its
// builder's methods are one-liners over the bases in stubs/ProtocolBuffers, naming a field by its position.
using System.Collections.Generic;
using Google.ProtocolBuffers;

namespace Sniper.ProtoBuf
{
    public sealed class CCUserAccount : GeneratedMessage<CCUserAccount, CCUserAccount.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.String(2, "token"), Field.Message<CCThirdAccountInfo>(3, "third_account"));
        public CCUserAccount() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public string Token { get { return Get<string>(1); } }
        public CCThirdAccountInfo ThirdAccount { get { return Get<CCThirdAccountInfo>(2); } } public bool HasThirdAccount { get { return Has(2); } }

        public sealed class Builder : GeneratedBuilder<CCUserAccount, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetToken(string value) { return Set(1, value); }
            public Builder SetThirdAccount(CCThirdAccountInfo value) { return Set(2, value); }
        }
    }

    public sealed class CCThirdAccountInfo : GeneratedMessage<CCThirdAccountInfo, CCThirdAccountInfo.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "social_id"), Field.String(2, "mail_addr"), Field.String(3, "phone_no"));
        public CCThirdAccountInfo() : base(Fields) { }

        public string SocialId { get { return Get<string>(0); } } public bool HasSocialId { get { return Has(0); } }
        public string MailAddr { get { return Get<string>(1); } }
        public string PhoneNo { get { return Get<string>(2); } }

        public sealed class Builder : GeneratedBuilder<CCThirdAccountInfo, Builder>
        {
            public Builder SetSocialId(string value) { return Set(0, value); }
            public Builder SetMailAddr(string value) { return Set(1, value); }
            public Builder SetPhoneNo(string value) { return Set(2, value); }
        }
    }

    public sealed class CCThirdAccountItem : GeneratedMessage<CCThirdAccountItem, CCThirdAccountItem.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Int32(2, "type"), Field.Int32(3, "sub_type"), Field.String(4, "token"));
        public CCThirdAccountItem() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public int Type { get { return Get<int>(1); } } public bool HasType { get { return Has(1); } }
        public string Token { get { return Get<string>(3); } }

        public sealed class Builder : GeneratedBuilder<CCThirdAccountItem, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetType(int value) { return Set(1, value); }
            public Builder SetSubType(int value) { return Set(2, value); }
            public Builder SetToken(string value) { return Set(3, value); }
        }
    }

    public sealed class CCLinkThirdAccountRequest : GeneratedMessage<CCLinkThirdAccountRequest, CCLinkThirdAccountRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Message<CCThirdAccountItem>(2, "item"));
        public CCLinkThirdAccountRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public CCThirdAccountItem Item { get { return Get<CCThirdAccountItem>(1); } } public bool HasItem { get { return Has(1); } }

        public sealed class Builder : GeneratedBuilder<CCLinkThirdAccountRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetItem(CCThirdAccountItem value) { return Set(1, value); }
        }
    }

    public sealed class CCLinkThirdAccountResponse : GeneratedMessage<CCLinkThirdAccountResponse, CCLinkThirdAccountResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCUserAccount>(2, "user_account"),
            Field.Message<CCLinkThirdRewardStatus>(3, "link_third_reward_status"));
        public CCLinkThirdAccountResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCUserAccount UserAccount { get { return Get<CCUserAccount>(1); } }
        public CCLinkThirdRewardStatus LinkThirdRewardStatus { get { return Get<CCLinkThirdRewardStatus>(2); } }

        public sealed class Builder : GeneratedBuilder<CCLinkThirdAccountResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetUserAccount(CCUserAccount value) { return Set(1, value); }
            public Builder SetLinkThirdRewardStatus(CCLinkThirdRewardStatus value) { return Set(2, value); }
        }
    }

    public sealed class CCRestoreAccountRequest : GeneratedMessage<CCRestoreAccountRequest, CCRestoreAccountRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Message<CCThirdAccountItem>(2, "item"));
        public CCRestoreAccountRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public CCThirdAccountItem Item { get { return Get<CCThirdAccountItem>(1); } } public bool HasItem { get { return Has(1); } }

        public sealed class Builder : GeneratedBuilder<CCRestoreAccountRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetItem(CCThirdAccountItem value) { return Set(1, value); }
        }
    }

    public sealed class CCRestoreAccountResponse : GeneratedMessage<CCRestoreAccountResponse, CCRestoreAccountResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCUserAccount>(2, "user_account"),
            Field.Message<CCBaseData>(3, "base_data"));
        public CCRestoreAccountResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCUserAccount UserAccount { get { return Get<CCUserAccount>(1); } }
        public CCBaseData BaseData { get { return Get<CCBaseData>(2); } }

        public sealed class Builder : GeneratedBuilder<CCRestoreAccountResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetUserAccount(CCUserAccount value) { return Set(1, value); }
            public Builder SetBaseData(CCBaseData value) { return Set(2, value); }
        }
    }

    public sealed class CCGetThirdTokenRequest : GeneratedMessage<CCGetThirdTokenRequest, CCGetThirdTokenRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Bool(2, "is_link"), Field.Message<CCThirdAccountItem>(3, "item"));
        public CCGetThirdTokenRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public bool IsLink { get { return Get<bool>(1); } }
        public CCThirdAccountItem Item { get { return Get<CCThirdAccountItem>(2); } } public bool HasItem { get { return Has(2); } }

        public sealed class Builder : GeneratedBuilder<CCGetThirdTokenRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetIsLink(bool value) { return Set(1, value); }
            public Builder SetItem(CCThirdAccountItem value) { return Set(2, value); }
        }
    }

    public sealed class CCGetThirdTokenResponse : GeneratedMessage<CCGetThirdTokenResponse, CCGetThirdTokenResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Int64(2, "token_valid_time"));
        public CCGetThirdTokenResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public long TokenValidTime { get { return Get<long>(1); } }

        public sealed class Builder : GeneratedBuilder<CCGetThirdTokenResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetTokenValidTime(long value) { return Set(1, value); }
        }
    }

    public sealed class CCSyncUserAccountRequest : GeneratedMessage<CCSyncUserAccountRequest, CCSyncUserAccountRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCSyncUserAccountRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCSyncUserAccountRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCSyncUserAccountResponse : GeneratedMessage<CCSyncUserAccountResponse, CCSyncUserAccountResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCUserAccount>(2, "user_account"));
        public CCSyncUserAccountResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCUserAccount UserAccount { get { return Get<CCUserAccount>(1); } }

        public sealed class Builder : GeneratedBuilder<CCSyncUserAccountResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetUserAccount(CCUserAccount value) { return Set(1, value); }
        }
    }

    public sealed class CCGainLinkThirdAccountRewardRequest : GeneratedMessage<CCGainLinkThirdAccountRewardRequest, CCGainLinkThirdAccountRewardRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCGainLinkThirdAccountRewardRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCGainLinkThirdAccountRewardRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCGainLinkThirdAccountRewardResponse : GeneratedMessage<CCGainLinkThirdAccountRewardResponse, CCGainLinkThirdAccountRewardResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"));
        public CCGainLinkThirdAccountRewardResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }

        public sealed class Builder : GeneratedBuilder<CCGainLinkThirdAccountRewardResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
        }
    }

    public sealed class CCLinkThirdRewardStatus : GeneratedMessage<CCLinkThirdRewardStatus, CCLinkThirdRewardStatus.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "fb_reward_state"));
        public CCLinkThirdRewardStatus() : base(Fields) { }

        public int FbRewardState { get { return Get<int>(0); } } public bool HasFbRewardState { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCLinkThirdRewardStatus, Builder>
        {
            public Builder SetFbRewardState(int value) { return Set(0, value); }
        }
    }

    public sealed class CCUpdateBaseInfoRequest : GeneratedMessage<CCUpdateBaseInfoRequest, CCUpdateBaseInfoRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.String(2, "name"), Field.Int32(3, "avatar_id"), Field.Int32(4, "op_flag"));
        public CCUpdateBaseInfoRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public string Name { get { return Get<string>(1); } } public bool HasName { get { return Has(1); } }
        public int AvatarId { get { return Get<int>(2); } } public bool HasAvatarId { get { return Has(2); } }
        public int OpFlag { get { return Get<int>(3); } }

        public sealed class Builder : GeneratedBuilder<CCUpdateBaseInfoRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetName(string value) { return Set(1, value); }
            public Builder SetAvatarId(int value) { return Set(2, value); }
            public Builder SetOpFlag(int value) { return Set(3, value); }
        }
    }

    public sealed class CCUpdateBaseInfoResponse : GeneratedMessage<CCUpdateBaseInfoResponse, CCUpdateBaseInfoResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCBaseData>(2, "base_data"));
        public CCUpdateBaseInfoResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCBaseData BaseData { get { return Get<CCBaseData>(1); } }

        public sealed class Builder : GeneratedBuilder<CCUpdateBaseInfoResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetBaseData(CCBaseData value) { return Set(1, value); }
        }
    }

    public sealed class CCSimpleUserData : GeneratedMessage<CCSimpleUserData, CCSimpleUserData.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.String(2, "name"), Field.Int64(3, "cup"), Field.Int32(4, "lv"),
            Field.Int64(5, "exp"), Field.Int32(6, "avatar_id"), Field.String(7, "social_id"),
            Field.Int32(8, "region_id"));
        public CCSimpleUserData() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public string Name { get { return Get<string>(1); } } public bool HasName { get { return Has(1); } }
        public long Cup { get { return Get<long>(2); } } public bool HasCup { get { return Has(2); } }
        public int Lv { get { return Get<int>(3); } } public bool HasLv { get { return Has(3); } }
        public long Exp { get { return Get<long>(4); } } public bool HasExp { get { return Has(4); } }
        public int AvatarId { get { return Get<int>(5); } } public bool HasAvatarId { get { return Has(5); } }
        public string SocialId { get { return Get<string>(6); } } public bool HasSocialId { get { return Has(6); } }
        public int RegionId { get { return Get<int>(7); } } public bool HasRegionId { get { return Has(7); } }

        public sealed class Builder : GeneratedBuilder<CCSimpleUserData, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetName(string value) { return Set(1, value); }
            public Builder SetCup(long value) { return Set(2, value); }
            public Builder SetLv(int value) { return Set(3, value); }
            public Builder SetExp(long value) { return Set(4, value); }
            public Builder SetAvatarId(int value) { return Set(5, value); }
            public Builder SetSocialId(string value) { return Set(6, value); }
            public Builder SetRegionId(int value) { return Set(7, value); }
        }
    }

    public sealed class CCGetUserInfoRequest : GeneratedMessage<CCGetUserInfoRequest, CCGetUserInfoRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.String(2, "tgt_id"));
        public CCGetUserInfoRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public string TgtId { get { return Get<string>(1); } }

        public sealed class Builder : GeneratedBuilder<CCGetUserInfoRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetTgtId(string value) { return Set(1, value); }
        }
    }

    public sealed class CCGetUserInfoResponse : GeneratedMessage<CCGetUserInfoResponse, CCGetUserInfoResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCSimpleUserData>(2, "s_user_data"),
            Field.Message<CCContestStatisStatus>(3, "c_statis_status"), Field.Int32(4, "pre_match_best_rank"),
            Field.Int32(5, "cur_match_rank"), Field.Int32(6, "last_match_rank"));
        public CCGetUserInfoResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCSimpleUserData SUserData { get { return Get<CCSimpleUserData>(1); } }
        public CCContestStatisStatus CStatisStatus { get { return Get<CCContestStatisStatus>(2); } }
        public int PreMatchBestRank { get { return Get<int>(3); } }
        public int CurMatchRank { get { return Get<int>(4); } }
        public int LastMatchRank { get { return Get<int>(5); } }

        public sealed class Builder : GeneratedBuilder<CCGetUserInfoResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetSUserData(CCSimpleUserData value) { return Set(1, value); }
            public Builder SetCStatisStatus(CCContestStatisStatus value) { return Set(2, value); }
            public Builder SetPreMatchBestRank(int value) { return Set(3, value); }
            public Builder SetCurMatchRank(int value) { return Set(4, value); }
            public Builder SetLastMatchRank(int value) { return Set(5, value); }
        }
    }

    public sealed class CCContestStatisStatus : GeneratedMessage<CCContestStatisStatus, CCContestStatisStatus.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "all_cnt"), Field.Int32(2, "win_cnt"), Field.Int32(3, "win_streak"),
            Field.Int32(4, "max_win_streak"), Field.Int32(5, "round_mode_enter_total_times"),
            Field.Int32(6, "round_mode_win_total_times"), Field.Int32(7, "timing_mode_enter_total_times"),
            Field.Int32(8, "timing_mode_win_total_times"), Field.Int32(9, "round_mode_hit_center_times"),
            Field.Int32(10, "round_mode_total_ring_number"), Field.Int32(11, "round_mode_total_shoot_times"),
            Field.Message<CCCWStatStatus>(12, "cw_stat_status"));
        public CCContestStatisStatus() : base(Fields) { }

        public int AllCnt { get { return Get<int>(0); } }
        public int WinCnt { get { return Get<int>(1); } }
        public int WinStreak { get { return Get<int>(2); } }
        public int MaxWinStreak { get { return Get<int>(3); } }
        public int RoundModeEnterTotalTimes { get { return Get<int>(4); } }
        public int RoundModeWinTotalTimes { get { return Get<int>(5); } }
        public int TimingModeEnterTotalTimes { get { return Get<int>(6); } }
        public int TimingModeWinTotalTimes { get { return Get<int>(7); } }
        public int RoundModeHitCenterTimes { get { return Get<int>(8); } }
        public int RoundModeTotalRingNumber { get { return Get<int>(9); } }
        public int RoundModeTotalShootTimes { get { return Get<int>(10); } }
        public CCCWStatStatus CwStatStatus { get { return Get<CCCWStatStatus>(11); } }

        public sealed class Builder : GeneratedBuilder<CCContestStatisStatus, Builder>
        {
            public Builder SetAllCnt(int value) { return Set(0, value); }
            public Builder SetWinCnt(int value) { return Set(1, value); }
            public Builder SetRoundModeEnterTotalTimes(int value) { return Set(4, value); }
            public Builder SetRoundModeWinTotalTimes(int value) { return Set(5, value); }
            public Builder SetRoundModeHitCenterTimes(int value) { return Set(8, value); }
            public Builder SetRoundModeTotalShootTimes(int value) { return Set(10, value); }
            public Builder SetCwStatStatus(CCCWStatStatus value) { return Set(11, value); }
        }
    }

    public sealed class CCCWStatStatus : GeneratedMessage<CCCWStatStatus, CCCWStatStatus.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "cw_round_mode_enter_total_times"), Field.Int32(2, "cw_round_mode_win_total_times"),
            Field.Int32(3, "cw_timing_mode_enter_total_times"), Field.Int32(4, "cw_timing_mode_win_total_times"));
        public CCCWStatStatus() : base(Fields) { }

        public int CwRoundModeEnterTotalTimes { get { return Get<int>(0); } }
        public int CwRoundModeWinTotalTimes { get { return Get<int>(1); } }
        public int CwTimingModeEnterTotalTimes { get { return Get<int>(2); } }
        public int CwTimingModeWinTotalTimes { get { return Get<int>(3); } }

        public sealed class Builder : GeneratedBuilder<CCCWStatStatus, Builder>
        {
            public Builder SetCwRoundModeEnterTotalTimes(int value) { return Set(0, value); }
            public Builder SetCwRoundModeWinTotalTimes(int value) { return Set(1, value); }
        }
    }

    public sealed class CCGetRandomSocialIdsRequest : GeneratedMessage<CCGetRandomSocialIdsRequest, CCGetRandomSocialIdsRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCGetRandomSocialIdsRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCGetRandomSocialIdsRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCGetRandomSocialIdsResponse : GeneratedMessage<CCGetRandomSocialIdsResponse, CCGetRandomSocialIdsResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.String(2, "social_ids").Repeated());
        public CCGetRandomSocialIdsResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public IList<string> SocialIdsList { get { return GetList<string>(1); } } public int SocialIdsCount { get { return GetCount(1); } }

        public sealed class Builder : GeneratedBuilder<CCGetRandomSocialIdsResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder AddRangeSocialIds(IEnumerable<string> values) { return AddRange(1, values); }
        }
    }
}
