// The game-server stand-in (not the real game server): the arenas and the match side. For now the match
// requests get plain answers so that the client never waits on them: no opponent is found (the match request
// is answered ErrorInvalid, which closes UIMatching), a room-bound request is answered ErrRoomPidNull, the
// rest are acknowledged. The match module (a room with a bot opponent) replaces these handlers in this file.
using System.Linq;
using Sniper.ProtoBuf;

namespace GameServer
{
    public static class Match
    {
        internal static void Register(Server server)
        {
            server.On(Msg.MSG_MATCH_REQUEST, (s, b) =>
                s.Send(Msg.MSG_MATCH_RESPONSE, CCMatchResponse.CreateBuilder().SetResult((int)State.ResponseResult.ErrorInvalid).Build()));
            server.On(Msg.MSG_MATCH_CONFIRM, (s, b) => Account.Ack(s, Msg.MSG_MATCH_CONFIRM));
            server.On(Msg.MSG_MATCH_ACTIVE, (s, b) => Account.Ack(s, Msg.MSG_MATCH_ACTIVE));
            server.On(Msg.MSG_MATCH_CANCEL_REQUEST, (s, b) => Account.Result(s, Msg.MSG_MATCH_CANCEL_RESPONSE, State.ResponseResult.Ok));
            server.On(Msg.MSG_REMATCH_REQUEST, (s, b) => Account.Result(s, Msg.MSG_REMATCH_RESPONSE, State.ResponseResult.ErrRoomPidNull));
            server.On(Msg.MSG_RECOVER_REQUEST, (s, b) => Account.Result(s, Msg.MSG_RECOVER_RESPONSE, State.ResponseResult.ErrRoomPidNull));
            server.On(Msg.MSG_SHOOT_INFO_REQUEST, (s, b) => Account.Result(s, Msg.MSG_SHOOT_INFO_RESPONSE, State.ResponseResult.ErrRoomPidNull));
            server.On(Msg.MSG_PLAYER_DIR, (s, b) => Account.Ack(s, Msg.MSG_PLAYER_DIR));
            server.On(Msg.MSG_PLAYER_CHAT_REQUEST, (s, b) => Account.Result(s, Msg.MSG_PLAYER_CHAT_RESPONSE, State.ResponseResult.Ok));
            server.On(Msg.MSG_CHANGE_TURN_REQUEST, (s, b) => Account.Result(s, Msg.MSG_CHANGE_TURN_RESPONSE, State.ResponseResult.ErrRoomPidNull));
            server.On(Msg.MSG_READY_TO_PLAY, (s, b) => Account.Result(s, Msg.MSG_START_PLAY_STATE, State.ResponseResult.ErrRoomPidNull));
            server.On(Msg.MSG_ROOM_STATUS_REQUEST, (s, b) => Account.Result(s, Msg.MSG_ROOM_STATUS_RESPONSE, State.ResponseResult.ErrRoomPidNull));
            server.On(Msg.MSG_GAME_RESULT_REQUEST, (s, b) => Account.Result(s, Msg.MSG_GAME_RESULT_RESPONSE, State.ResponseResult.ErrRoomPidNull));
            server.On(Msg.MSG_GAME_RESULT_SHOW_REQUEST, (s, b) => Account.Ack(s, Msg.MSG_GAME_RESULT_SHOW_REQUEST));
            server.On(Msg.MSG_LEAVE_ROOM_REQUEST, (s, b) => Account.Result(s, Msg.MSG_LEAVE_ROOM_RESPONSE, State.ResponseResult.Ok));
            server.On(Msg.MSG_SCENE_VERIFICATION_DATA_REQUEST, (s, b) =>
                Account.Result(s, Msg.MSG_SCENE_VERIFICATION_DATA_RESPONSE, State.ResponseResult.Ok));
            server.On(Msg.MSG_UPDATE_SINGLE_LEVEL_ITEM_REQUEST, UpdateSingleLevel);
        }

        /// <summary>512: the stars of single-player stages (the best kept); the client re-sends it until answered.</summary>
        private static void UpdateSingleLevel(Session s, byte[] body)
        {
            var request = CCUpdateSingleLevelItemRequest.ParseFrom(body);
            Record r = s.Record ?? s.Server.Records.Find(request.Id);
            if (r != null)
                foreach (CCLevelItemData level in request.ItemDatasList)
                    r.StageStars[level.LevelId] = System.Math.Max(level.StarCnt, r.StageStars.TryGetValue(level.LevelId, out int had) ? had : 0);
            Account.Ack(s, Msg.MSG_UPDATE_SINGLE_LEVEL_ITEM_REQUEST);
            if (r != null) Social.PushAchStatus(s, r);    // the stage-star missions count them
        }

        /// <summary>The player's play and match state for 600 (no match yet: none).</summary>
        internal static void PlayerState(Session s, out State.PlayerState play, out State.MatchState match)
        {
            play = State.PlayerState.PlayNone;
            match = State.MatchState.MatchNone;
        }

        /// <summary>A closed connection (the match module ends or pauses its room).</summary>
        internal static void OnDisconnect(Session s)
        {
        }

        /// <summary>Whether an arena is open: no condition in m_UnlockConds, or the record's cups reach its number.</summary>
        internal static bool Unlocked(Record r, CfgRow arena)
        {
            CfgItem? cond = arena.Item("m_UnlockConds");
            return !cond.HasValue || r.Cup >= cond.Value.Num;
        }

        /// <summary>The highest tier of the open arenas (PlayerComData.ArenaTier), from 0.</summary>
        internal static int Tier(Server server, Record r)
        {
            return server.Tables["ArenaCfg"].Rows.Where(a => Unlocked(r, a)).Select(a => a.Int("m_Tier")).DefaultIfEmpty(0).Max();
        }

        /// <summary>Every arena of ArenaCfg with the record's cups, matches and wins there.</summary>
        public static CCArenaStatus ArenaStatus(Server server, Record r)
        {
            return CCArenaStatus.CreateBuilder().AddRangeArenaStates(server.Tables["ArenaCfg"].Rows.Select(a =>
            {
                ArenaRecord rec = r.Arenas.TryGetValue(a.Id, out ArenaRecord x) ? x : new ArenaRecord();
                return CCArenaState.CreateBuilder().SetId(a.Id).SetCup(rec.Cup).SetAllCnt(rec.All).SetWinCnt(rec.Win)
                    .SetUlck(Unlocked(r, a)).Build();
            })).Build();
        }
    }
}
