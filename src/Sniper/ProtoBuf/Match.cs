// Matching, the room, shots, turns, chat and the game result.
// The game's protobuf messages, in the protobuf-csharp-port shape their callers use.
// Each message declares its fields once, in its table (number, .proto name, kind); its properties and its
// builder's methods are one-liners over the bases in stubs/ProtocolBuffers, naming a field by its position.
using System.Collections.Generic;
using Google.ProtocolBuffers;

namespace Sniper.ProtoBuf
{
    public sealed class CCMatchRequest : GeneratedMessage<CCMatchRequest, CCMatchRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "room_type"), Field.Int32(2, "arena_id"));
        public CCMatchRequest() : base(Fields) { }

        public int RoomType { get { return Get<int>(0); } }
        public int ArenaId { get { return Get<int>(1); } }

        public sealed class Builder : GeneratedBuilder<CCMatchRequest, Builder>
        {
            public Builder SetRoomType(int value) { return Set(0, value); }
            public Builder SetArenaId(int value) { return Set(1, value); }
        }
    }

    public sealed class CCMatchResponse : GeneratedMessage<CCMatchResponse, CCMatchResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Int32(2, "arena_id"), Field.Int32(3, "room_type"),
            Field.Message<CCRoomStatus>(4, "room_status"), Field.Message<CCPVPStartData>(5, "pvp_start_data"));
        public CCMatchResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public int ArenaId { get { return Get<int>(1); } }
        public int RoomType { get { return Get<int>(2); } }
        public CCRoomStatus RoomStatus { get { return Get<CCRoomStatus>(3); } }
        public CCPVPStartData PvpStartData { get { return Get<CCPVPStartData>(4); } }

        public sealed class Builder : GeneratedBuilder<CCMatchResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetArenaId(int value) { return Set(1, value); }
            public Builder SetRoomType(int value) { return Set(2, value); }
            public Builder SetRoomStatus(CCRoomStatus value) { return Set(3, value); }
            public Builder SetPvpStartData(CCPVPStartData value) { return Set(4, value); }
        }
    }

    public sealed class CCMatchActive : GeneratedMessage<CCMatchActive, CCMatchActive.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Int32(2, "room_type"), Field.Int32(3, "arena_id"));
        public CCMatchActive() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public int RoomType { get { return Get<int>(1); } }
        public int ArenaId { get { return Get<int>(2); } }

        public sealed class Builder : GeneratedBuilder<CCMatchActive, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetRoomType(int value) { return Set(1, value); }
            public Builder SetArenaId(int value) { return Set(2, value); }
        }
    }

    public sealed class CCMatchConfirm : GeneratedMessage<CCMatchConfirm, CCMatchConfirm.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Int32(2, "room_type"), Field.Int32(3, "arena_id"));
        public CCMatchConfirm() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public int RoomType { get { return Get<int>(1); } }
        public int ArenaId { get { return Get<int>(2); } }

        public sealed class Builder : GeneratedBuilder<CCMatchConfirm, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetRoomType(int value) { return Set(1, value); }
            public Builder SetArenaId(int value) { return Set(2, value); }
        }
    }

    public sealed class CCMatchCancelRequest : GeneratedMessage<CCMatchCancelRequest, CCMatchCancelRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Int32(2, "room_type"), Field.Int32(3, "arena_id"));
        public CCMatchCancelRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public int RoomType { get { return Get<int>(1); } }
        public int ArenaId { get { return Get<int>(2); } }

        public sealed class Builder : GeneratedBuilder<CCMatchCancelRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetRoomType(int value) { return Set(1, value); }
            public Builder SetArenaId(int value) { return Set(2, value); }
        }
    }

    public sealed class CCMatchCancelResponse : GeneratedMessage<CCMatchCancelResponse, CCMatchCancelResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"));
        public CCMatchCancelResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }

        public sealed class Builder : GeneratedBuilder<CCMatchCancelResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
        }
    }

    public sealed class CCRematchRequest : GeneratedMessage<CCRematchRequest, CCRematchRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Int32(2, "state"), Field.Int64(3, "msg_valid_time"));
        public CCRematchRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public int State { get { return Get<int>(1); } } public bool HasState { get { return Has(1); } }
        public long MsgValidTime { get { return Get<long>(2); } }

        public sealed class Builder : GeneratedBuilder<CCRematchRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetState(int value) { return Set(1, value); }
            public Builder SetMsgValidTime(long value) { return Set(2, value); }
        }
    }

    public sealed class CCRematchResponse : GeneratedMessage<CCRematchResponse, CCRematchResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Int32(2, "state"), Field.Message<CCRoomStatus>(3, "room_status"),
            Field.Message<CCPVPStartData>(4, "pvp_start_data"));
        public CCRematchResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public int State { get { return Get<int>(1); } } public bool HasState { get { return Has(1); } }
        public CCRoomStatus RoomStatus { get { return Get<CCRoomStatus>(2); } }
        public CCPVPStartData PvpStartData { get { return Get<CCPVPStartData>(3); } }

        public sealed class Builder : GeneratedBuilder<CCRematchResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetState(int value) { return Set(1, value); }
            public Builder SetRoomStatus(CCRoomStatus value) { return Set(2, value); }
            public Builder SetPvpStartData(CCPVPStartData value) { return Set(3, value); }
        }
    }

    public sealed class CCRecoverRequest : GeneratedMessage<CCRecoverRequest, CCRecoverRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCRecoverRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCRecoverRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCRecoverResponse : GeneratedMessage<CCRecoverResponse, CCRecoverResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Int32(2, "room_type"), Field.Int32(3, "arena_id"),
            Field.Message<CCRoomStatus>(4, "room_status"), Field.Message<CCPVPStartData>(5, "pvp_start_data"));
        public CCRecoverResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public int RoomType { get { return Get<int>(1); } }
        public int ArenaId { get { return Get<int>(2); } }
        public CCRoomStatus RoomStatus { get { return Get<CCRoomStatus>(3); } }
        public CCPVPStartData PvpStartData { get { return Get<CCPVPStartData>(4); } }

        public sealed class Builder : GeneratedBuilder<CCRecoverResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetRoomType(int value) { return Set(1, value); }
            public Builder SetArenaId(int value) { return Set(2, value); }
            public Builder SetRoomStatus(CCRoomStatus value) { return Set(3, value); }
            public Builder SetPvpStartData(CCPVPStartData value) { return Set(4, value); }
        }
    }

    public sealed class CCPVPStartData : GeneratedMessage<CCPVPStartData, CCPVPStartData.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int64(1, "wait_start_time_stamp"), Field.Float(2, "expand_sight_fov_buff"),
            Field.Float(3, "fov_scale_speed_factor"), Field.Float(4, "slide_screen_speed_factor"),
            Field.Int32(5, "ai_send_data_internal"), Field.Int32(6, "init_pos_off"), Field.Int32(7, "target_id"),
            Field.Int32(8, "carrier_id"), Field.Float(9, "move_speed"), Field.Int32(10, "move_dir"));
        public CCPVPStartData() : base(Fields) { }

        public long WaitStartTimeStamp { get { return Get<long>(0); } } public bool HasWaitStartTimeStamp { get { return Has(0); } }
        public float ExpandSightFovBuff { get { return Get<float>(1); } } public bool HasExpandSightFovBuff { get { return Has(1); } }
        public float FovScaleSpeedFactor { get { return Get<float>(2); } } public bool HasFovScaleSpeedFactor { get { return Has(2); } }
        public float SlideScreenSpeedFactor { get { return Get<float>(3); } } public bool HasSlideScreenSpeedFactor { get { return Has(3); } }
        public int AiSendDataInternal { get { return Get<int>(4); } }
        public int InitPosOff { get { return Get<int>(5); } }
        public int TargetId { get { return Get<int>(6); } }
        public int CarrierId { get { return Get<int>(7); } }
        public float MoveSpeed { get { return Get<float>(8); } }
        public int MoveDir { get { return Get<int>(9); } }

        public sealed class Builder : GeneratedBuilder<CCPVPStartData, Builder>
        {
            public Builder SetAiSendDataInternal(int value) { return Set(4, value); }
            public Builder SetInitPosOff(int value) { return Set(5, value); }
            public Builder SetTargetId(int value) { return Set(6, value); }
            public Builder SetCarrierId(int value) { return Set(7, value); }
            public Builder SetMoveSpeed(float value) { return Set(8, value); }
            public Builder SetMoveDir(int value) { return Set(9, value); }
        }
    }

    public sealed class CCRoomStatus : GeneratedMessage<CCRoomStatus, CCRoomStatus.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "running_state"), Field.Int32(2, "turn"), Field.Float(3, "wind"),
            Field.Message<CCVector3>(4, "wind_dir"), Field.Int64(5, "round_end_timestamp"),
            Field.Int32(6, "round_total_time"), Field.Int32(7, "extra_game_cnt"),
            Field.Message<CCRoomUserData>(8, "p1_data"), Field.Message<CCRoomUserData>(9, "p2_data"));
        public CCRoomStatus() : base(Fields) { }

        public int RunningState { get { return Get<int>(0); } }
        public int Turn { get { return Get<int>(1); } }
        public float Wind { get { return Get<float>(2); } }
        public CCVector3 WindDir { get { return Get<CCVector3>(3); } }
        public long RoundEndTimestamp { get { return Get<long>(4); } }
        public int RoundTotalTime { get { return Get<int>(5); } }
        public int ExtraGameCnt { get { return Get<int>(6); } }
        public CCRoomUserData P1Data { get { return Get<CCRoomUserData>(7); } }
        public CCRoomUserData P2Data { get { return Get<CCRoomUserData>(8); } }

        public sealed class Builder : GeneratedBuilder<CCRoomStatus, Builder>
        {
            public Builder SetRunningState(int value) { return Set(0, value); }
            public Builder SetTurn(int value) { return Set(1, value); }
            public Builder SetWind(float value) { return Set(2, value); }
            public Builder SetWindDir(CCVector3 value) { return Set(3, value); }
            public Builder SetRoundEndTimestamp(long value) { return Set(4, value); }
            public Builder SetRoundTotalTime(int value) { return Set(5, value); }
            public Builder SetExtraGameCnt(int value) { return Set(6, value); }
            public Builder SetP1Data(CCRoomUserData value) { return Set(7, value); }
            public Builder SetP2Data(CCRoomUserData value) { return Set(8, value); }
        }
    }

    public sealed class CCRoomUserData : GeneratedMessage<CCRoomUserData, CCRoomUserData.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Message<CCBaseData>(1, "base_data"), Field.Int32(2, "position"), Field.Int32(3, "round_cnt"),
            Field.Int32(4, "score_list").Repeated(), Field.Float(5, "extra_shoot_dis"), Field.Bool(6, "is_online"));
        public CCRoomUserData() : base(Fields) { }

        public CCBaseData BaseData { get { return Get<CCBaseData>(0); } }
        public int Position { get { return Get<int>(1); } }
        public int RoundCnt { get { return Get<int>(2); } }
        public IList<int> ScoreListList { get { return GetList<int>(3); } } public int ScoreListCount { get { return GetCount(3); } }
        public int GetScoreList(int index) { return GetAt<int>(3, index); }
        public float ExtraShootDis { get { return Get<float>(4); } }
        public bool IsOnline { get { return Get<bool>(5); } } public bool HasIsOnline { get { return Has(5); } }

        public sealed class Builder : GeneratedBuilder<CCRoomUserData, Builder>
        {
            public Builder SetBaseData(CCBaseData value) { return Set(0, value); }
            public Builder SetPosition(int value) { return Set(1, value); }
            public Builder SetRoundCnt(int value) { return Set(2, value); }
            public Builder AddRangeScoreList(IEnumerable<int> values) { return AddRange(3, values); }
            public Builder SetExtraShootDis(float value) { return Set(4, value); }
            public Builder SetIsOnline(bool value) { return Set(5, value); }
        }
    }

    public sealed class CCReadyToPlayRequest : GeneratedMessage<CCReadyToPlayRequest, CCReadyToPlayRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCReadyToPlayRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCReadyToPlayRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCStartPlayResponse : GeneratedMessage<CCStartPlayResponse, CCStartPlayResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCRoomStatus>(2, "room_status"));
        public CCStartPlayResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCRoomStatus RoomStatus { get { return Get<CCRoomStatus>(1); } }

        public sealed class Builder : GeneratedBuilder<CCStartPlayResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetRoomStatus(CCRoomStatus value) { return Set(1, value); }
        }
    }

    public sealed class CCRoomStatusRequest : GeneratedMessage<CCRoomStatusRequest, CCRoomStatusRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCRoomStatusRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCRoomStatusRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCRoomStatusResponse : GeneratedMessage<CCRoomStatusResponse, CCRoomStatusResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCRoomStatus>(2, "room_status"));
        public CCRoomStatusResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCRoomStatus RoomStatus { get { return Get<CCRoomStatus>(1); } }

        public sealed class Builder : GeneratedBuilder<CCRoomStatusResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetRoomStatus(CCRoomStatus value) { return Set(1, value); }
        }
    }

    public sealed class CCTargetSubObject : GeneratedMessage<CCTargetSubObject, CCTargetSubObject.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "name"), Field.Message<CCVector3>(2, "local_pos"),
            Field.Message<CCVector3>(3, "local_euler"), Field.Int32(4, "move_style"), Field.String(5, "move_params"));
        public CCTargetSubObject() : base(Fields) { }

        public string Name { get { return Get<string>(0); } } public bool HasName { get { return Has(0); } }
        public CCVector3 LocalPos { get { return Get<CCVector3>(1); } }
        public int MoveStyle { get { return Get<int>(3); } } public bool HasMoveStyle { get { return Has(3); } }
        public string MoveParams { get { return Get<string>(4); } }

        public sealed class Builder : GeneratedBuilder<CCTargetSubObject, Builder>
        {
            public Builder SetName(string value) { return Set(0, value); }
            public Builder SetLocalPos(CCVector3 value) { return Set(1, value); }
            public Builder SetLocalEuler(CCVector3 value) { return Set(2, value); }
            public Builder SetMoveStyle(int value) { return Set(3, value); }
            public Builder SetMoveParams(string value) { return Set(4, value); }
        }
    }

    public sealed class CCTargetProperties : GeneratedMessage<CCTargetProperties, CCTargetProperties.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Float(1, "radius").Repeated(), Field.Int32(2, "ring_index").Repeated(),
            Field.Int32(3, "ring_number").Repeated(), Field.Message<CCVector3>(4, "center"));
        public CCTargetProperties() : base(Fields) { }

        public IList<float> RadiusList { get { return GetList<float>(0); } } public int RadiusCount { get { return GetCount(0); } }
        public float GetRadius(int index) { return GetAt<float>(0, index); }
        public int RingIndexCount { get { return GetCount(1); } }
        public int GetRingIndex(int index) { return GetAt<int>(1, index); }
        public IList<int> RingNumberList { get { return GetList<int>(2); } } public int RingNumberCount { get { return GetCount(2); } }
        public int GetRingNumber(int index) { return GetAt<int>(2, index); }
        public CCVector3 Center { get { return Get<CCVector3>(3); } }

        public sealed class Builder : GeneratedBuilder<CCTargetProperties, Builder>
        {
            public Builder AddRangeRadius(IEnumerable<float> values) { return AddRange(0, values); }
            public Builder AddRangeRingIndex(IEnumerable<int> values) { return AddRange(1, values); }
            public Builder SetRingIndex(int index, int value) { return SetAt(1, index, value); }
            public Builder AddRangeRingNumber(IEnumerable<int> values) { return AddRange(2, values); }
            public Builder SetRingNumber(int index, int value) { return SetAt(2, index, value); }
            public Builder SetCenter(CCVector3 value) { return Set(3, value); }
        }
    }

    public sealed class CCPVPSceneDataRequest : GeneratedMessage<CCPVPSceneDataRequest, CCPVPSceneDataRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Message<CCVector3>(1, "target_init_pos"), Field.Message<CCVector3>(2, "player_init_euler"),
            Field.Int32(3, "scene_max_vertical_dis"),
            Field.Message<CCTargetSubObject>(4, "target_construct_objects").Repeated(),
            Field.Message<CCTargetProperties>(5, "target_properties").Repeated());
        public CCPVPSceneDataRequest() : base(Fields) { }

        public CCVector3 TargetInitPos { get { return Get<CCVector3>(0); } }
        public CCVector3 PlayerInitEuler { get { return Get<CCVector3>(1); } } public bool HasPlayerInitEuler { get { return Has(1); } }
        public int SceneMaxVerticalDis { get { return Get<int>(2); } }
        public int TargetConstructObjectsCount { get { return GetCount(3); } }
        public CCTargetSubObject GetTargetConstructObjects(int index) { return GetAt<CCTargetSubObject>(3, index); }
        public IList<CCTargetProperties> TargetPropertiesList { get { return GetList<CCTargetProperties>(4); } } public int TargetPropertiesCount { get { return GetCount(4); } }
        public CCTargetProperties GetTargetProperties(int index) { return GetAt<CCTargetProperties>(4, index); }

        public sealed class Builder : GeneratedBuilder<CCPVPSceneDataRequest, Builder>
        {
            public Builder SetTargetInitPos(CCVector3 value) { return Set(0, value); }
            public Builder SetPlayerInitEuler(CCVector3 value) { return Set(1, value); }
            public Builder SetSceneMaxVerticalDis(int value) { return Set(2, value); }
            public Builder AddTargetConstructObjects(CCTargetSubObject value) { return Add(3, value); }
            public Builder AddTargetProperties(CCTargetProperties value) { return Add(4, value); }
        }
    }

    public sealed class CCPVPSceneDataResponse : GeneratedMessage<CCPVPSceneDataResponse, CCPVPSceneDataResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"));
        public CCPVPSceneDataResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }

        public sealed class Builder : GeneratedBuilder<CCPVPSceneDataResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
        }
    }

    public sealed class CCPlayerDirRequest : GeneratedMessage<CCPlayerDirRequest, CCPlayerDirRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Message<CCVector3>(1, "dir"), Field.Int32(2, "shoot_num"));
        public CCPlayerDirRequest() : base(Fields) { }

        public CCVector3 Dir { get { return Get<CCVector3>(0); } }
        public int ShootNum { get { return Get<int>(1); } }

        public sealed class Builder : GeneratedBuilder<CCPlayerDirRequest, Builder>
        {
            public Builder SetDir(CCVector3 value) { return Set(0, value); }
            public Builder SetShootNum(int value) { return Set(1, value); }
        }
    }

    public sealed class CCShootResultRequest : GeneratedMessage<CCShootResultRequest, CCShootResultRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Message<CCVector3>(1, "cam_pos"), Field.Int32(2, "round_num"), Field.Int32(3, "shoot_num"),
            Field.Message<CCVector3>(4, "aim_dir"), Field.Int32(5, "duration_time"));
        public CCShootResultRequest() : base(Fields) { }

        public CCVector3 CamPos { get { return Get<CCVector3>(0); } }
        public int RoundNum { get { return Get<int>(1); } }
        public int ShootNum { get { return Get<int>(2); } }
        public CCVector3 AimDir { get { return Get<CCVector3>(3); } }
        public int DurationTime { get { return Get<int>(4); } }

        public sealed class Builder : GeneratedBuilder<CCShootResultRequest, Builder>
        {
            public Builder SetCamPos(CCVector3 value) { return Set(0, value); }
            public Builder SetRoundNum(int value) { return Set(1, value); }
            public Builder SetShootNum(int value) { return Set(2, value); }
            public Builder SetAimDir(CCVector3 value) { return Set(3, value); }
            public Builder SetDurationTime(int value) { return Set(4, value); }
        }
    }

    public sealed class CCShootInfo : GeneratedMessage<CCShootInfo, CCShootInfo.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Bool(1, "can_hit"), Field.Message<CCVector3>(2, "hit_pos"), Field.Int32(3, "ring_number"),
            Field.Int32(4, "ring_index"), Field.Float(5, "shoot_dis"));
        public CCShootInfo() : base(Fields) { }

        public bool CanHit { get { return Get<bool>(0); } }
        public CCVector3 HitPos { get { return Get<CCVector3>(1); } }
        public int RingNumber { get { return Get<int>(2); } }
        public int RingIndex { get { return Get<int>(3); } }
        public float ShootDis { get { return Get<float>(4); } }

        public sealed class Builder : GeneratedBuilder<CCShootInfo, Builder>
        {
            public Builder SetCanHit(bool value) { return Set(0, value); }
            public Builder SetHitPos(CCVector3 value) { return Set(1, value); }
            public Builder SetRingNumber(int value) { return Set(2, value); }
            public Builder SetRingIndex(int value) { return Set(3, value); }
            public Builder SetShootDis(float value) { return Set(4, value); }
        }
    }

    public sealed class CCShootResultResponse : GeneratedMessage<CCShootResultResponse, CCShootResultResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.String(2, "id"), Field.Int32(3, "round_num"), Field.Int32(4, "shoot_num"),
            Field.Int32(5, "pre_shoot_score_sum"), Field.Message<CCShootInfo>(6, "shoot_info"));
        public CCShootResultResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public string Id { get { return Get<string>(1); } } public bool HasId { get { return Has(1); } }
        public int RoundNum { get { return Get<int>(2); } }
        public int ShootNum { get { return Get<int>(3); } }
        public int PreShootScoreSum { get { return Get<int>(4); } }
        public CCShootInfo ShootInfo { get { return Get<CCShootInfo>(5); } }

        public sealed class Builder : GeneratedBuilder<CCShootResultResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetId(string value) { return Set(1, value); }
            public Builder SetRoundNum(int value) { return Set(2, value); }
            public Builder SetShootNum(int value) { return Set(3, value); }
            public Builder SetPreShootScoreSum(int value) { return Set(4, value); }
            public Builder SetShootInfo(CCShootInfo value) { return Set(5, value); }
        }
    }

    public sealed class CCChangeTurnRequest : GeneratedMessage<CCChangeTurnRequest, CCChangeTurnRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Int32(2, "reason"), Field.Int32(3, "round_num"));
        public CCChangeTurnRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public int Reason { get { return Get<int>(1); } }
        public int RoundNum { get { return Get<int>(2); } }

        public sealed class Builder : GeneratedBuilder<CCChangeTurnRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetReason(int value) { return Set(1, value); }
            public Builder SetRoundNum(int value) { return Set(2, value); }
        }
    }

    public sealed class CCChangeTurnResponse : GeneratedMessage<CCChangeTurnResponse, CCChangeTurnResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCRoomStatus>(2, "room_status"));
        public CCChangeTurnResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCRoomStatus RoomStatus { get { return Get<CCRoomStatus>(1); } }

        public sealed class Builder : GeneratedBuilder<CCChangeTurnResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetRoomStatus(CCRoomStatus value) { return Set(1, value); }
        }
    }

    public sealed class CCChatInfo : GeneratedMessage<CCChatInfo, CCChatInfo.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Int64(2, "time"), Field.Int32(3, "msg_type"), Field.Int32(4, "msg_id"));
        public CCChatInfo() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public long Time { get { return Get<long>(1); } }
        public int MsgType { get { return Get<int>(2); } }
        public int MsgId { get { return Get<int>(3); } }

        public sealed class Builder : GeneratedBuilder<CCChatInfo, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetTime(long value) { return Set(1, value); }
            public Builder SetMsgType(int value) { return Set(2, value); }
            public Builder SetMsgId(int value) { return Set(3, value); }
        }
    }

    public sealed class CCChatRequest : GeneratedMessage<CCChatRequest, CCChatRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Message<CCChatInfo>(1, "chat_info"));
        public CCChatRequest() : base(Fields) { }

        public CCChatInfo ChatInfo { get { return Get<CCChatInfo>(0); } }

        public sealed class Builder : GeneratedBuilder<CCChatRequest, Builder>
        {
            public Builder SetChatInfo(CCChatInfo value) { return Set(0, value); }
        }
    }

    public sealed class CCChatResponse : GeneratedMessage<CCChatResponse, CCChatResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"));
        public CCChatResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }

        public sealed class Builder : GeneratedBuilder<CCChatResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
        }
    }

    public sealed class CCGameResultRequest : GeneratedMessage<CCGameResultRequest, CCGameResultRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCGameResultRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCGameResultRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCGameResultStatus : GeneratedMessage<CCGameResultStatus, CCGameResultStatus.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "state"), Field.Int32(2, "reason"), Field.String(3, "author_id"),
            Field.Message<CCItem>(4, "reward_items").Repeated(), Field.Int32(5, "player_arena_total_cup"),
            Field.Int32(6, "player_arena_cur_gain_cup"), Field.Int32(7, "oppon_arena_total_cup"),
            Field.Int32(8, "oppon_arena_cur_gain_cup"), Field.Int32(9, "next_box_qua_ge1_win_times"),
            Field.Message<CCUserData>(10, "user_data"), Field.Message<CCArenaStatus>(11, "arena_status"));
        public CCGameResultStatus() : base(Fields) { }

        public int State { get { return Get<int>(0); } } public bool HasState { get { return Has(0); } }
        public int Reason { get { return Get<int>(1); } }
        public string AuthorId { get { return Get<string>(2); } }
        public int RewardItemsCount { get { return GetCount(3); } }
        public CCItem GetRewardItems(int index) { return GetAt<CCItem>(3, index); }
        public int PlayerArenaTotalCup { get { return Get<int>(4); } }
        public int PlayerArenaCurGainCup { get { return Get<int>(5); } }
        public int OpponArenaTotalCup { get { return Get<int>(6); } }
        public int OpponArenaCurGainCup { get { return Get<int>(7); } }
        public int NextBoxQuaGe1WinTimes { get { return Get<int>(8); } }
        public CCUserData UserData { get { return Get<CCUserData>(9); } } public bool HasUserData { get { return Has(9); } }
        public CCArenaStatus ArenaStatus { get { return Get<CCArenaStatus>(10); } }

        public sealed class Builder : GeneratedBuilder<CCGameResultStatus, Builder>
        {
            public Builder SetState(int value) { return Set(0, value); }
            public Builder SetReason(int value) { return Set(1, value); }
            public Builder SetAuthorId(string value) { return Set(2, value); }
            public Builder AddRangeRewardItems(IEnumerable<CCItem> values) { return AddRange(3, values); }
            public Builder SetPlayerArenaTotalCup(int value) { return Set(4, value); }
            public Builder SetPlayerArenaCurGainCup(int value) { return Set(5, value); }
            public Builder SetOpponArenaTotalCup(int value) { return Set(6, value); }
            public Builder SetOpponArenaCurGainCup(int value) { return Set(7, value); }
            public Builder SetUserData(CCUserData value) { return Set(9, value); }
            public Builder SetArenaStatus(CCArenaStatus value) { return Set(10, value); }
        }
    }

    public sealed class CCGameResultResponse : GeneratedMessage<CCGameResultResponse, CCGameResultResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Message<CCGameResultStatus>(2, "game_result_status"));
        public CCGameResultResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public CCGameResultStatus GameResultStatus { get { return Get<CCGameResultStatus>(1); } }

        public sealed class Builder : GeneratedBuilder<CCGameResultResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetGameResultStatus(CCGameResultStatus value) { return Set(1, value); }
        }
    }

    public sealed class CCGameResultShowRequest : GeneratedMessage<CCGameResultShowRequest, CCGameResultShowRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCGameResultShowRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCGameResultShowRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCLeaveRoomRequest : GeneratedMessage<CCLeaveRoomRequest, CCLeaveRoomRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCLeaveRoomRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCLeaveRoomRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCLeaveRoomResponse : GeneratedMessage<CCLeaveRoomResponse, CCLeaveRoomResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"));
        public CCLeaveRoomResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }

        public sealed class Builder : GeneratedBuilder<CCLeaveRoomResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
        }
    }
}
