// The game-server stand-in (not the real game server): the arenas and the match side. A match request (206) is
// kept alive (208) and confirmed (207, or terminated with 212 when the client does not confirm); the confirmed
// match opens a room against a bot opponent that the stand-in plays (id "-1", the client's AI id), charging the
// arena's entry fee (or a free ticket). The room starts when the client is ready (506/1506); the round mode takes
// turns (504/1504), the timing mode lets both shoot until the time is up, a tie gives a shoot-off. The client's
// shots (501) are scored from what it sends: the eye and aim in the target carrier's frame and the carrier's
// move time, a ray against the target's plane, the ring by distance from the ring centre with the ring sizes the
// client declared for its scene (511). The bot's aim (502) and shots (1501) are pushed as an opponent's are; it
// answers chat (503) and rematch (210) asks and makes its own. The result (508) gives cups, coins and a crate per
// the arena's row; leaving (510) forfeits; a room outlives a lost connection and is recovered (211, 507).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Google.ProtocolBuffers;
using Sniper.ProtoBuf;

namespace GameServer
{
    public static class Match
    {
        /// <summary>The client's id of an AI opponent (UserBaseItem.IsAI).</summary>
        public const string BotId = "-1";

        // Milliseconds. The client shows a round's time less Grace (BattleNetMsgHandler.GetRemainTime).
        private const long Grace = 10000, ActiveAfter = 500, ConfirmAfter = 1500, ConfirmWait = 5000;
        private const long BotThink = 1500, BotAimStep = 1000, ChatAnswer = 1500;
        private const long RematchAnswer = 1500, RematchAsk = 3000, RematchValid = 10000;
        private const int BotAimSteps = 3, RoundShots = 5;
        private const float MissDis = 1000f;

        internal static void Register(Server server)
        {
            server.On(Msg.MSG_MATCH_REQUEST, Request);
            server.On(Msg.MSG_MATCH_CONFIRM, Confirm);
            server.On(Msg.MSG_MATCH_ACTIVE, (s, b) => Account.Ack(s, Msg.MSG_MATCH_ACTIVE));
            server.On(Msg.MSG_MATCH_CANCEL_REQUEST, (s, b) =>
            {
                s.MatchState = null;
                Account.Result(s, Msg.MSG_MATCH_CANCEL_RESPONSE, State.ResponseResult.Ok);
            });
            server.On(Msg.MSG_READY_TO_PLAY, Ready);
            server.On(Msg.MSG_SCENE_VERIFICATION_DATA_REQUEST, SceneData);
            server.On(Msg.MSG_SHOOT_INFO_REQUEST, Shoot);
            server.On(Msg.MSG_PLAYER_DIR, (s, b) => Account.Ack(s, Msg.MSG_PLAYER_DIR));
            server.On(Msg.MSG_CHANGE_TURN_REQUEST, ChangeTurn);
            server.On(Msg.MSG_ROOM_STATUS_REQUEST, RoomStatus);
            server.On(Msg.MSG_GAME_RESULT_REQUEST, GameResult);
            server.On(Msg.MSG_GAME_RESULT_SHOW_REQUEST, ResultShown);
            server.On(Msg.MSG_LEAVE_ROOM_REQUEST, Leave);
            server.On(Msg.MSG_REMATCH_REQUEST, Rematch);
            server.On(Msg.MSG_RECOVER_REQUEST, Recover);
            server.On(Msg.MSG_PLAYER_CHAT_REQUEST, Chat);
            server.On(Msg.MSG_UPDATE_SINGLE_LEVEL_ITEM_REQUEST, UpdateSingleLevel);
        }

        #region rooms
        /// <summary>A match request of a connection, waiting for the client's confirm.</summary>
        private sealed class Pending
        {
            public int RoomType, ArenaId;
            public long ActiveAt, ConfirmAt, ConfirmBy;
            public bool ActiveSent, ConfirmSent;
        }

        /// <summary>One side of a room: the round it is in (from 1), its shots' rings (-1 a miss) and distances from the centre.</summary>
        private sealed class Side
        {
            public int RoundCnt = 1;
            public readonly List<int> Scores = new List<int>();
            public readonly List<float> Dists = new List<float>();
            public bool Online = true;
        }

        private sealed class Room
        {
            public Server Server;
            public string PlayerId;
            public Session Session;
            public CfgRow Arena;
            public int RoomType;
            public bool PaidWithTicket;
            public State.RoomState Running = State.RoomState.RunningPrepare;
            public int Turn;                        // 0 the player, 1 the bot
            public int Extra;                       // shoot-off turns begun
            public float Wind, WindX, WindY;
            public long RoundEnd;
            public int RoundTotal;
            public readonly Side PlayerSide = new Side(), BotSide = new Side();
            public CCPVPStartData Start;
            public CCBaseData BotData;
            public int BotCup;
            public CCPVPSceneDataRequest Scene;
            public readonly Dictionary<int, CCShootResultResponse> PlayerShots = new Dictionary<int, CCShootResultResponse>();
            // the bot's next aim step or shot, its aim and outcome
            public long BotAt = long.MaxValue;
            public int BotStep, BotRing, BotIndex;
            public float BotX, BotY, BotDis, BotFromX, BotFromY;
            public CCShootResultResponse BotLastShot;
            public long ChatAt = long.MaxValue;
            public CCGameResultStatus Result;
            public State.RematchState BotRematch = State.RematchState.RematchNone;
            public long BotAskAt = long.MaxValue, BotAnswerAt = long.MaxValue;

            public Record Record => Server.Records.Find(PlayerId);
            public bool Round => RoomType == (int)State.GameMode.Round;
            public bool Live => Running == State.RoomState.RunningPrepare || Running == State.RoomState.RunningPlaying;
        }

        private sealed class Area
        {
            public readonly Dictionary<string, Room> Rooms = new Dictionary<string, Room>();
            public readonly Random Rng = new Random();
            public Timer Ticker;
        }

        private static readonly ConditionalWeakTable<Server, Area> Areas = new ConditionalWeakTable<Server, Area>();

        private static Area Of(Server server) => Areas.GetValue(server, _ => new Area());

        private static Room RoomOf(Session s)
        {
            if (s.Record == null) return null;
            return Of(s.Server).Rooms.TryGetValue(s.Record.Id, out Room room) ? room : null;
        }

        /// <summary>The timers of the pending matches and rooms, ten times a second while there are any.</summary>
        private static void Ticking(Server server)
        {
            Area area = Of(server);
            if (area.Ticker == null) area.Ticker = new Timer(_ => Tick(server), null, 100, 100);
        }

        private static void Send(Room room, Msg code, MessageBase message) => room.Session?.Send(code, message);
        #endregion

        #region matching
        /// <summary>206: an open arena of the request's mode, with the fee or a free ticket at hand; the bot is found shortly.</summary>
        private static void Request(Session s, byte[] body)
        {
            var request = CCMatchRequest.ParseFrom(body);
            Record r = s.Record;
            State.ResponseResult result = Check(s, r, request.ArenaId, request.RoomType);
            if (result != State.ResponseResult.Ok)
            {
                Account.Result(s, Msg.MSG_MATCH_RESPONSE, result);
                return;
            }
            long now = Proto.Now;
            s.MatchState = new Pending { RoomType = request.RoomType, ArenaId = request.ArenaId, ActiveAt = now + ActiveAfter, ConfirmAt = now + ConfirmAfter };
            Ticking(s.Server);
        }

        private static State.ResponseResult Check(Session s, Record r, int arenaId, int roomType)
        {
            if (r == null) return State.ResponseResult.ErrPlayerPidNull;
            Area area = Of(s.Server);
            if (area.Rooms.TryGetValue(r.Id, out Room room))
            {
                if (room.Live) return State.ResponseResult.ErrPlayerPlayRunning;
                area.Rooms.Remove(r.Id);
            }
            CfgRow arena = s.Server.Tables["ArenaCfg"][arenaId];
            if (arena == null || arena.Int("m_RoomType") != roomType || !Unlocked(r, arena)) return State.ResponseResult.ErrorInvalid;
            CfgItem fee = Fee(arena);
            bool ticket = r.FreeTickets.TryGetValue(arena.Id, out long tickets) && tickets > 0;
            return ticket || Items.Balance(r, fee.Id) >= fee.Num ? State.ResponseResult.Ok : State.ResponseResult.ErrorNotEnough;
        }

        private static CfgItem Fee(CfgRow arena) => arena.Item("m_EntryFees") ?? new CfgItem(Items.Currency, Items.Coin, 0);

        /// <summary>207: the client confirms the match the stand-in offered: the room opens.</summary>
        private static void Confirm(Session s, byte[] body)
        {
            Account.Ack(s, Msg.MSG_MATCH_CONFIRM);
            var pending = s.MatchState as Pending;
            if (pending == null || !pending.ConfirmSent) return;
            s.MatchState = null;
            if (Check(s, s.Record, pending.ArenaId, pending.RoomType) != State.ResponseResult.Ok)
            {
                s.Send(Msg.MSG_MATCH_TERMINATE, CCApplicationFocusResponse.CreateBuilder().SetResult(Account.Ok).Build());
                return;
            }
            Room room = Open(s, pending.ArenaId, pending.RoomType);
            s.Send(Msg.MSG_MATCH_RESPONSE, CCMatchResponse.CreateBuilder().SetResult(Account.Ok).SetArenaId(room.Arena.Id)
                .SetRoomType(room.RoomType).SetRoomStatus(Status(room)).SetPvpStartData(room.Start).Build());
        }

        /// <summary>A room against the bot in the arena: the fee (or a free ticket) taken, the target and its move, the wind drawn from the arena's row.</summary>
        private static Room Open(Session s, int arenaId, int roomType)
        {
            Server server = s.Server;
            Area area = Of(server);
            Record r = s.Record;
            CfgRow arena = server.Tables["ArenaCfg"][arenaId];
            var room = new Room { Server = server, PlayerId = r.Id, Session = s, Arena = arena, RoomType = roomType };
            if (r.FreeTickets.TryGetValue(arena.Id, out long tickets) && tickets > 0)
            {
                r.FreeTickets[arena.Id] = tickets - 1;
                room.PaidWithTicket = true;
            }
            else
            {
                CfgItem fee = Fee(arena);
                Items.TryPay(r, fee.Id, fee.Num);
            }
            Random rng = area.Rng;
            List<int> targets = Ints(arena, "m_TargetIds"), carriers = Ints(arena, "m_CarrierIds");
            List<int> moveTypes = Ints(arena, "m_TargetMovTypes"), speeds = Ints(arena, "m_TargetMovSpeeds"), dirs = Ints(arena, "m_TargetMovDirs");
            int move = moveTypes.Count > 0 ? rng.Next(moveTypes.Count) : 0;
            bool moving = move < moveTypes.Count && moveTypes[move] != 0;
            room.Start = CCPVPStartData.CreateBuilder()
                .SetAiSendDataInternal((int)BotAimStep).SetInitPosOff(arena.Int("m_TargetInitOffset"))
                .SetTargetId(targets.Count > 0 ? targets[rng.Next(targets.Count)] : 1)
                .SetCarrierId(carriers.Count > 0 ? carriers[rng.Next(carriers.Count)] : 1)
                .SetMoveSpeed(moving && move < speeds.Count ? speeds[move] / 100f : 0f)
                .SetMoveDir(move < dirs.Count && dirs[move] != 0 ? -1 : 1).Build();
            room.Wind = (float)Math.Round(arena.Float("m_WindMin") + rng.NextDouble() * (arena.Float("m_WindMax") - arena.Float("m_WindMin")), 1);
            double angle = rng.NextDouble() * 2 * Math.PI;
            room.WindX = (float)Math.Round(Math.Cos(angle), 3);
            room.WindY = (float)Math.Round(Math.Sin(angle), 3);
            room.RoundTotal = (int)((room.Round ? arena.Int("m_RoundTime", 20) : arena.Int("m_MatchTime", 120)) * 1000 + Grace);
            int cup = r.Arena(arena.Id).Cup;
            room.BotCup = Math.Max(0, cup + rng.Next(-20, 21));
            room.BotData = CCBaseData.CreateBuilder().SetId(BotId).SetName("Robot").SetCup(room.BotCup).SetLv(r.Lv)
                .SetAvatarId(rng.Next(0, 4)).SetSocialId("nil").SetScore(room.BotCup).SetEquippedWeapon(Proto.Equipped(r)).Build();
            area.Rooms[r.Id] = room;
            Ticking(server);
            server.Log("room " + arena.Id + " for " + r.Id + " against the bot (target " + room.Start.TargetId
                + (room.Start.MoveSpeed != 0 ? ", moving" : ", still") + ", wind " + room.Wind + ")");
            return room;
        }

        private static List<int> Ints(CfgRow row, string column) =>
            row.Str(column).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => int.TryParse(x, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0).ToList();
        #endregion

        #region the room's state
        private static CCRoomStatus Status(Room room)
        {
            return CCRoomStatus.CreateBuilder().SetRunningState((int)room.Running).SetTurn(room.Turn).SetWind(room.Wind)
                .SetWindDir(CCVector3.CreateBuilder().SetX(room.WindX).SetY(room.WindY).SetZ(0).Build())
                .SetRoundEndTimestamp(room.RoundEnd).SetRoundTotalTime(room.RoundTotal).SetExtraGameCnt(room.Extra)
                .SetP1Data(UserData(room.PlayerSide, Proto.BaseData(room.Record), 0))
                .SetP2Data(UserData(room.BotSide, room.BotData, 1)).Build();
        }

        private static CCRoomUserData UserData(Side side, CCBaseData data, int position)
        {
            var b = CCRoomUserData.CreateBuilder().SetBaseData(data).SetPosition(position).SetRoundCnt(side.RoundCnt)
                .AddRangeScoreList(side.Scores).SetIsOnline(side.Online);
            if (side.Dists.Count > RoundShots) b.SetExtraShootDis(side.Dists[RoundShots]);
            return b.Build();
        }

        /// <summary>A side's total: the rings hit (misses count nothing), in the round mode of the first five shots only.</summary>
        private static int Sum(Room room, Side side) => side.Scores.Take(room.Round ? RoundShots : int.MaxValue).Where(x => x > 0).Sum();

        /// <summary>A turn (round mode) or the period (timing mode) begins: its end, and the bot's first move.</summary>
        private static void StartTurn(Room room, long now)
        {
            room.RoundEnd = now + room.RoundTotal;
            if (!room.Round || room.Turn == 1) PlanBot(room, now + BotThink);
            else room.BotAt = long.MaxValue;
        }

        /// <summary>506: the client has loaded the room; the bot is always ready, so the room starts (1506).</summary>
        private static void Ready(Session s, byte[] body)
        {
            Room room = Attach(s);
            if (room == null)
            {
                Account.Result(s, Msg.MSG_START_PLAY_STATE, State.ResponseResult.ErrRoomPidNull);
                return;
            }
            if (room.Running == State.RoomState.RunningPrepare)
            {
                room.Running = State.RoomState.RunningPlaying;
                room.Turn = 0;
                StartTurn(room, Proto.Now);
            }
            s.Send(Msg.MSG_START_PLAY_STATE, CCStartPlayResponse.CreateBuilder().SetResult(Account.Ok).SetRoomStatus(Status(room)).Build());
        }

        /// <summary>The session's room, now played from this session; null when it has none.</summary>
        private static Room Attach(Session s)
        {
            Room room = RoomOf(s);
            if (room == null) return null;
            room.Session = s;
            room.PlayerSide.Online = true;
            return room;
        }

        /// <summary>511: the scene as the client built it (its target's move and rings), kept to score the shots.</summary>
        private static void SceneData(Session s, byte[] body)
        {
            Room room = RoomOf(s);
            if (room != null) room.Scene = CCPVPSceneDataRequest.ParseFrom(body);
            s.Send(Msg.MSG_SCENE_VERIFICATION_DATA_RESPONSE, CCPVPSceneDataResponse.CreateBuilder().SetResult(Account.Ok).Build());
        }

        /// <summary>507: the room's state; a client back from a lost connection during the bot's turn gets the bot's shot again.</summary>
        private static void RoomStatus(Session s, byte[] body)
        {
            Session before = RoomOf(s)?.Session;
            Room room = Attach(s);
            if (room == null)
            {
                Account.Result(s, Msg.MSG_ROOM_STATUS_RESPONSE, State.ResponseResult.ErrRoomPidNull);
                return;
            }
            PushStatus(room);
            if (before != s && room.Round && room.Turn == 1 && room.BotLastShot != null && room.BotSide.Scores.Count >= room.BotSide.RoundCnt)
                s.Send(Msg.MSG_SHOOT_INFO_RESPONSE, room.BotLastShot);
        }
        #endregion

        #region shots
        /// <summary>Where a shot lands in the target's frame (the anchor's), its ring, ring index and distance from the ring centre.</summary>
        private struct Hit
        {
            public float X, Y, Dis;
            public int Ring, Index;
        }

        /// <summary>501: the player's shot, scored from the eye and aim it sends; answered (1501) with the ring and where it hit.</summary>
        private static void Shoot(Session s, byte[] body)
        {
            var shot = CCShootResultRequest.ParseFrom(body);
            Room room = RoomOf(s);
            if (room == null)
            {
                Account.Result(s, Msg.MSG_SHOOT_INFO_RESPONSE, State.ResponseResult.ErrRoomPidNull);
                return;
            }
            if (room.PlayerShots.TryGetValue(shot.ShootNum, out CCShootResultResponse again))
            {
                s.Send(Msg.MSG_SHOOT_INFO_RESPONSE, again);
                return;
            }
            Side p = room.PlayerSide;
            bool open = room.Running == State.RoomState.RunningPlaying && shot.ShootNum == p.Scores.Count + 1
                && (room.Round ? room.Turn == 0 && p.Scores.Count < p.RoundCnt : Proto.Now < room.RoundEnd);
            if (!open)
            {
                Account.Result(s, Msg.MSG_SHOOT_INFO_RESPONSE, State.ResponseResult.ErrorInvalid);
                return;
            }
            Hit hit = Score(room.Scene, room.Start, shot);
            CCShootResultResponse response = Shot(room, p, room.Record.Id, hit);
            room.PlayerShots[shot.ShootNum] = response;
            Record r = room.Record;
            r.Shots++;
            if (hit.Ring > 0 && hit.Index == 0) r.CenterHits++;
            s.Send(Msg.MSG_SHOOT_INFO_RESPONSE, response);
            if (!room.Round) PushStatus(room);
        }

        /// <summary>Timing mode: both sides' scores after each shot (507's answer, pushed), as no change of turn carries them.</summary>
        private static void PushStatus(Room room) =>
            Send(room, Msg.MSG_ROOM_STATUS_RESPONSE, CCRoomStatusResponse.CreateBuilder().SetResult(Account.Ok).SetRoomStatus(Status(room)).Build());

        /// <summary>Records a shot on a side and makes its 1501: the total before it, the ring, where it hit.</summary>
        private static CCShootResultResponse Shot(Room room, Side side, string id, Hit hit)
        {
            int before = Sum(room, side);
            side.Scores.Add(hit.Ring);
            side.Dists.Add(hit.Dis);
            return CCShootResultResponse.CreateBuilder().SetResult(Account.Ok).SetId(id).SetRoundNum(side.RoundCnt)
                .SetShootNum(side.Scores.Count).SetPreShootScoreSum(before)
                .SetShootInfo(CCShootInfo.CreateBuilder().SetCanHit(hit.Ring > 0)
                    .SetHitPos(CCVector3.CreateBuilder().SetX(hit.X).SetY(hit.Y).SetZ(0).Build())
                    .SetRingNumber(hit.Ring).SetRingIndex(hit.Index).SetShootDis(hit.Dis).Build()).Build();
        }

        /// <summary>
        /// The ring a shot hits. The client sends the eye in the target carrier's frame and the aim in the world (both
        /// times a million, CameraCtl.SendShootInfo) and how long the carrier has moved. The carrier faces the shooter
        /// (turned half round from the player's heading that the scene data gives); its anchor, holding the target,
        /// starts where the scene data puts it and moves to and fro along the carrier's x as the scene data declares.
        /// The ray from the eye meets the target's plane (the anchor's z); the distance from each ring centre, against
        /// that ring set's radii, gives the ring (the highest found).
        /// </summary>
        private static Hit Score(CCPVPSceneDataRequest scene, CCPVPStartData start, CCShootResultRequest shot)
        {
            var miss = new Hit { Ring = -1, Index = -1, Dis = MissDis };
            if (scene == null || scene.TargetPropertiesCount == 0) return miss;
            double ox = shot.CamPos.X / 1e6, oy = shot.CamPos.Y / 1e6, oz = shot.CamPos.Z / 1e6;
            double wx = shot.AimDir.X / 1e6, wy = shot.AimDir.Y / 1e6, wz = shot.AimDir.Z / 1e6;
            double yaw = ((scene.HasPlayerInitEuler ? scene.PlayerInitEuler.Y : 0) + 180) * Math.PI / 180;
            double dx = wx * Math.Cos(yaw) - wz * Math.Sin(yaw), dy = wy, dz = wx * Math.Sin(yaw) + wz * Math.Cos(yaw);
            double ax = 0, ay = 0, az = 0;
            if (scene.TargetConstructObjectsCount > 0)
            {
                CCTargetSubObject anchor = scene.GetTargetConstructObjects(0);
                ax = anchor.LocalPos.X; ay = anchor.LocalPos.Y; az = anchor.LocalPos.Z;
                if (anchor.MoveStyle == (int)EuTargetMoveStyle.eu_horizontal_move && start.MoveSpeed != 0
                    && float.TryParse(anchor.MoveParams, NumberStyles.Float, CultureInfo.InvariantCulture, out float range))
                    ax += Swing(shot.DurationTime / 1000.0, start.MoveSpeed, range) * (start.MoveDir >= 0 ? 1 : -1);
            }
            if (Math.Abs(dz) < 1e-6 || (az - oz) / dz <= 0) return miss;
            double t = (az - oz) / dz;
            float x = Round3(ox + dx * t - ax), y = Round3(oy + dy * t - ay);
            var hit = new Hit { X = x, Y = y, Ring = -1, Index = -1, Dis = MissDis };
            foreach (CCTargetProperties rings in scene.TargetPropertiesList)
            {
                float dis = Round3(Math.Sqrt(Math.Pow(x - rings.Center.X, 2) + Math.Pow(y - rings.Center.Y, 2)));
                int j = 0;
                while (j < rings.RadiusCount && dis >= rings.GetRadius(j)) j++;
                int ring = j < rings.RingNumberCount ? rings.GetRingNumber(j) : -1;
                if (ring > hit.Ring || (ring == hit.Ring && dis < hit.Dis))
                {
                    hit.Ring = ring;
                    hit.Index = ring < 0 ? -1 : j < rings.RingIndexCount ? rings.GetRingIndex(j) : j;
                    hit.Dis = dis;
                }
            }
            return hit;
        }

        /// <summary>TargetMoveBase's to-and-fro: from the middle, between -range and range, at the speed, after the time.</summary>
        private static double Swing(double time, double speed, double range)
        {
            double span = 2 * range;
            if (span <= 0) return 0;
            double p = (time * speed + range) % (2 * span);
            return (p <= span ? p : 2 * span - p) - range;
        }

        private static float Round3(double v) => (float)(Math.Round(v * 1000, MidpointRounding.AwayFromZero) / 1000);

        /// <summary>The bot's next shot: an outcome drawn (a middling shooter: mostly 7 to 9; none in a player's first match), a point in that ring, and three aims closing on it.</summary>
        private static void PlanBot(Room room, long at)
        {
            Random rng = Of(room.Server).Rng;
            int roll = rng.Next(100);
            int ring = roll < 15 ? 10 : roll < 40 ? 9 : roll < 65 ? 8 : roll < 85 ? 7 : roll < 95 ? 6 : -1;
            if (room.Record?.Matches == 0) ring = -1;   // a player's first match, the tutorial's ("You won your first match!"): it misses
            CCTargetProperties rings = room.Scene != null && room.Scene.TargetPropertiesCount > 0 ? room.Scene.GetTargetProperties(0) : null;
            float cx = rings?.Center.X ?? 0, cy = rings?.Center.Y ?? 0;
            double inner = 0, outer = 0.05;
            int index = ring < 0 ? -1 : 10 - ring;
            if (rings != null && rings.RadiusCount > 0)
            {
                int j = ring < 0 ? -1 : rings.RingNumberList.IndexOf(ring);
                if (j < 0 || j >= rings.RadiusCount)
                {
                    ring = -1;
                    index = -1;
                    inner = rings.GetRadius(rings.RadiusCount - 1) * 1.2;
                    outer = inner * 1.3;
                }
                else
                {
                    inner = j > 0 ? rings.GetRadius(j - 1) : 0;
                    outer = rings.GetRadius(j);
                    index = j < rings.RingIndexCount ? rings.GetRingIndex(j) : j;
                }
            }
            double dis = inner + (outer - inner) * (0.25 + 0.5 * rng.NextDouble()), angle = rng.NextDouble() * 2 * Math.PI;
            room.BotRing = ring;
            room.BotIndex = index;
            room.BotDis = room.Record?.Matches == 0 ? MissDis : Round3(dis);   // a first match's miss is never nearer than the player's
            room.BotX = Round3(cx + dis * Math.Cos(angle));
            room.BotY = Round3(cy + dis * Math.Sin(angle));
            room.BotFromX = room.BotX + (float)(rng.NextDouble() - 0.5) * 0.6f;
            room.BotFromY = room.BotY + (float)(rng.NextDouble() - 0.5) * 0.6f;
            room.BotStep = 0;
            room.BotAt = at;
        }

        /// <summary>The bot's move when due: an aim (502, a point on its target, as the client replays an AI's) or its shot (1501).</summary>
        private static void BotMove(Room room, long now)
        {
            Side b = room.BotSide;
            if (room.BotStep < BotAimSteps)
            {
                float k = (float)(BotAimSteps - 1 - room.BotStep) / BotAimSteps;
                Send(room, Msg.MSG_PLAYER_DIR, CCPlayerDirRequest.CreateBuilder().SetShootNum(b.Scores.Count + 1)
                    .SetDir(CCVector3.CreateBuilder().SetX(room.BotX + (room.BotFromX - room.BotX) * k)
                        .SetY(room.BotY + (room.BotFromY - room.BotY) * k).SetZ(0).Build()).Build());
                room.BotStep++;
                room.BotAt = now + BotAimStep;
                return;
            }
            room.BotLastShot = Shot(room, b, BotId, new Hit { X = room.BotX, Y = room.BotY, Ring = room.BotRing, Index = room.BotIndex, Dis = room.BotDis });
            Send(room, Msg.MSG_SHOOT_INFO_RESPONSE, room.BotLastShot);
            if (!room.Round) PushStatus(room);
            room.BotAt = long.MaxValue;
            // the timing mode shoots on while the shown time lasts (one shot in a shoot-off)
            long next = now + 2000 + Of(room.Server).Rng.Next(2000);
            if (!room.Round && room.Extra == 0 && next + BotAimSteps * BotAimStep < room.RoundEnd - Grace) PlanBot(room, next);
        }
        #endregion

        #region turns and the end
        /// <summary>
        /// 504. Round mode: the player's turn ends after its shot is shown (or its time ran out: a miss), the bot's once
        /// the client has replayed the bot's shot; after five rounds each the totals decide, a tie gives one shoot-off
        /// round, won by the shot nearer the centre. Timing mode: the client's time is up: the totals decide, a tie
        /// gives a shoot-off period. Answered (1504) with the room's state.
        /// </summary>
        private static void ChangeTurn(Session s, byte[] body)
        {
            var request = CCChangeTurnRequest.ParseFrom(body);
            Room room = Attach(s);
            if (room == null)
            {
                Account.Result(s, Msg.MSG_CHANGE_TURN_RESPONSE, State.ResponseResult.ErrRoomPidNull);
                return;
            }
            long now = Proto.Now;
            if (room.Running == State.RoomState.RunningPlaying)
            {
                if (!room.Round)
                {
                    if (now >= room.RoundEnd - Grace - 2000) EndPeriod(room, now);
                }
                else if (room.Turn == 0 ? request.RoundNum == room.PlayerSide.RoundCnt
                    : request.Reason == (int)State.ChangeTurnReason.TimeOver || room.BotSide.Scores.Count >= room.BotSide.RoundCnt)
                {
                    EndTurn(room, now);
                }
            }
            s.Send(Msg.MSG_CHANGE_TURN_RESPONSE, CCChangeTurnResponse.CreateBuilder().SetResult(Account.Ok).SetRoomStatus(Status(room)).Build());
        }

        private static void EndTurn(Room room, long now)
        {
            Side side = room.Turn == 0 ? room.PlayerSide : room.BotSide;
            if (side.Scores.Count < side.RoundCnt)
            {
                side.Scores.Add(-1);
                side.Dists.Add(MissDis);
            }
            side.RoundCnt++;
            int p = room.PlayerSide.Scores.Count, b = room.BotSide.Scores.Count;
            if (p != b)
            {
                room.Turn = 1;
                if (room.Extra > 0) room.Extra++;
            }
            else if (p > RoundShots || (p == RoundShots && Sum(room, room.PlayerSide) != Sum(room, room.BotSide)))
            {
                Finish(room, State.EuGameEndReason.eu_normal, "");
                return;
            }
            else
            {
                room.Turn = 0;
                if (p == RoundShots) room.Extra = 1;
            }
            StartTurn(room, now);
        }

        private static void EndPeriod(Room room, long now)
        {
            if (room.Extra == 0 && Sum(room, room.PlayerSide) == Sum(room, room.BotSide))
            {
                room.Extra = 1;
                room.RoundTotal = (int)(room.Arena.Int("m_RoundTime", 20) * 1000 + Grace);
                StartTurn(room, now);
                return;
            }
            Finish(room, State.EuGameEndReason.eu_normal, "");
        }

        /// <summary>
        /// The room is over: win, loss or draw for the player (totals; the shoot-off shot nearer the centre; leaving
        /// loses). A win brings both fees, the arena's win cups and a VS crate of the arena's tier when a slot is free,
        /// and counts toward the winner crate; a loss takes the arena's lose cups; a draw gives the fee back.
        /// </summary>
        private static void Finish(Room room, State.EuGameEndReason reason, string author)
        {
            Server server = room.Server;
            Record r = room.Record;
            CfgRow arena = room.Arena;
            room.Running = State.RoomState.RunningOver;
            room.BotAt = long.MaxValue;
            int state;
            if (reason != State.EuGameEndReason.eu_normal) state = author == BotId ? 0 : 1;
            else if (room.Round && room.PlayerSide.Scores.Count > RoundShots)
                state = room.PlayerSide.Dists[RoundShots] < room.BotSide.Dists[RoundShots] ? 0 : room.PlayerSide.Dists[RoundShots] > room.BotSide.Dists[RoundShots] ? 1 : 2;
            else
                state = Sum(room, room.PlayerSide) > Sum(room, room.BotSide) ? 0 : Sum(room, room.PlayerSide) < Sum(room, room.BotSide) ? 1 : 2;

            ArenaRecord rec = r.Arena(arena.Id);
            int win = arena.Int("m_WinCup"), lose = arena.Int("m_LoseCup"), max = arena.Int("m_CupMax", int.MaxValue);
            int gain = state == 0 ? win : state == 1 ? -Math.Min(lose, rec.Cup) : 0;
            int botGain = state == 1 ? win : state == 0 ? -Math.Min(lose, room.BotCup) : 0;
            rec.Cup = Math.Min(max, rec.Cup + gain);
            r.Cup = Math.Max(0, r.Cup + gain);
            rec.All++;
            r.Matches++;
            CfgItem fee = Fee(arena);
            var rewards = new List<CCItem>();
            if (state == 0)
            {
                rec.Win++;
                r.Wins++;
                Crates.OnWin(r);
                Items.Give(server, r, fee.Type, fee.Id, fee.Num * 2);
                rewards.Add(Items.ToItem(fee.Type, fee.Id, fee.Num));
                CfgRow crate = server.Tables["VsBoxCfg"].ByTier(arena.Int("m_Tier"));
                if (crate != null && r.TimeBoxes.Any(t => t.State == 0))
                {
                    Items.Give(server, r, Items.VsBox, crate.Id, 1);
                    rewards.Add(Items.ToItem(Items.VsBox, crate.Id, 1));
                }
            }
            else if (state == 2)
            {
                if (room.PaidWithTicket) r.FreeTickets[arena.Id] = (r.FreeTickets.TryGetValue(arena.Id, out long t) ? t : 0) + 1;
                else Items.Give(server, r, fee.Type, fee.Id, fee.Num);
            }
            room.Result = CCGameResultStatus.CreateBuilder().SetState(state).SetReason((int)reason).SetAuthorId(author)
                .AddRangeRewardItems(rewards).SetPlayerArenaTotalCup(rec.Cup).SetPlayerArenaCurGainCup(gain)
                .SetOpponArenaTotalCup(Math.Max(0, room.BotCup + botGain)).SetOpponArenaCurGainCup(botGain)
                .SetUserData(Proto.UserData(server, r)).SetArenaStatus(ArenaStatus(server, r)).Build();
            // the bot asks for a rematch when it did not win, and agrees to one then
            room.BotRematch = State.RematchState.RematchNone;
            server.Log("room " + arena.Id + " for " + r.Id + " over: " + (state == 0 ? "win" : state == 1 ? "loss" : "draw")
                + " " + Sum(room, room.PlayerSide) + ":" + Sum(room, room.BotSide));
            if (room.Session == null) return;
            Social.PushAchStatus(room.Session, r);     // what the match changed: the achievements' counts, the winner crate's wins
            Send(room, Msg.MSG_GET_ACC_WIN_REWARD_STATUS_RESPONSE, CCGetAccWinRewardStatusResponse.CreateBuilder().SetResult(Account.Ok)
                .SetAccWinStatus(Crates.AccWinStatus(server, r)).Build());
        }

        private static bool BotWantsRematch(Room room) => room.Result != null && room.Result.State != 1;

        /// <summary>508: the result, once the room is over (the client asks again until it is).</summary>
        private static void GameResult(Session s, byte[] body)
        {
            Room room = RoomOf(s);
            if (room == null)
            {
                Account.Result(s, Msg.MSG_GAME_RESULT_RESPONSE, State.ResponseResult.ErrRoomPidNull);
                return;
            }
            if (room.Result != null)
                s.Send(Msg.MSG_GAME_RESULT_RESPONSE, CCGameResultResponse.CreateBuilder().SetResult(Account.Ok).SetGameResultStatus(room.Result).Build());
        }

        /// <summary>509: the result is on the player's screen; a bot that wants a rematch asks a little later.</summary>
        private static void ResultShown(Session s, byte[] body)
        {
            Account.Ack(s, Msg.MSG_GAME_RESULT_SHOW_REQUEST);
            Room room = RoomOf(s);
            if (room != null && room.Result != null && BotWantsRematch(room) && room.BotRematch == State.RematchState.RematchNone)
                room.BotAskAt = Proto.Now + RematchAsk;
        }

        /// <summary>510: leaving a room being played loses it (the result is pushed); leaving a finished room closes it.</summary>
        private static void Leave(Session s, byte[] body)
        {
            Room room = RoomOf(s);
            Account.Result(s, Msg.MSG_LEAVE_ROOM_RESPONSE, State.ResponseResult.Ok);
            if (room == null) return;
            if (room.Live)
            {
                Finish(room, State.EuGameEndReason.eu_quit_game_p1, room.PlayerId);
                s.Send(Msg.MSG_GAME_RESULT_RESPONSE, CCGameResultResponse.CreateBuilder().SetResult(Account.Ok).SetGameResultStatus(room.Result).Build());
                room.BotAskAt = long.MaxValue;
                room.BotRematch = State.RematchState.RematchReject;
                return;
            }
            Of(s.Server).Rooms.Remove(room.PlayerId);
        }

        /// <summary>
        /// 210: the player's rematch answer. Agreeing when the bot has asked opens a new room at once (1210 state 1);
        /// otherwise the ask is acknowledged (state 0) and the bot answers shortly: agree (a new room) or reject (state 2).
        /// </summary>
        private static void Rematch(Session s, byte[] body)
        {
            var request = CCRematchRequest.ParseFrom(body);
            Room room = RoomOf(s);
            if (room == null || room.Result == null || room.BotRematch == State.RematchState.RematchReject)
            {
                Account.Result(s, Msg.MSG_REMATCH_RESPONSE, State.ResponseResult.ErrRoomPidNull);
                return;
            }
            room.BotAskAt = long.MaxValue;
            if (request.State != (int)State.RematchState.RematchAgree)
            {
                room.BotRematch = State.RematchState.RematchReject;
                s.Send(Msg.MSG_REMATCH_RESPONSE, CCRematchResponse.CreateBuilder().SetResult(Account.Ok).SetState(0).Build());
                return;
            }
            if (room.BotRematch == State.RematchState.RematchAgree)
            {
                RematchRoom(room);
                return;
            }
            s.Send(Msg.MSG_REMATCH_RESPONSE, CCRematchResponse.CreateBuilder().SetResult(Account.Ok).SetState(0).Build());
            room.BotAnswerAt = Proto.Now + RematchAnswer;
        }

        /// <summary>Both agreed: a new room in the same arena (1210 state 1), or state 2 when the player cannot pay the fee.</summary>
        private static void RematchRoom(Room room)
        {
            Session s = room.Session;
            if (s == null) return;
            if (Check(s, s.Record, room.Arena.Id, room.RoomType) != State.ResponseResult.Ok)
            {
                s.Send(Msg.MSG_REMATCH_RESPONSE, CCRematchResponse.CreateBuilder().SetResult(Account.Ok).SetState(2).Build());
                return;
            }
            Room next = Open(s, room.Arena.Id, room.RoomType);
            s.Send(Msg.MSG_REMATCH_RESPONSE, CCRematchResponse.CreateBuilder().SetResult(Account.Ok).SetState(1)
                .SetRoomStatus(Status(next)).SetPvpStartData(next.Start).Build());
        }

        /// <summary>211: back into a room still being played (after a restart or a reload), with its state and start data.</summary>
        private static void Recover(Session s, byte[] body)
        {
            Room room = RoomOf(s);
            if (room == null || !room.Live)
            {
                Account.Result(s, Msg.MSG_RECOVER_RESPONSE, State.ResponseResult.ErrRoomPidNull);
                return;
            }
            Attach(s);
            s.Send(Msg.MSG_RECOVER_RESPONSE, CCRecoverResponse.CreateBuilder().SetResult(Account.Ok).SetRoomType(room.RoomType)
                .SetArenaId(room.Arena.Id).SetRoomStatus(Status(room)).SetPvpStartData(room.Start).Build());
        }

        /// <summary>503: the player's chat is taken (1503); the bot answers with an emoji of its own.</summary>
        private static void Chat(Session s, byte[] body)
        {
            s.Send(Msg.MSG_PLAYER_CHAT_RESPONSE, CCChatResponse.CreateBuilder().SetResult(Account.Ok).Build());
            Room room = RoomOf(s);
            if (room != null && room.Live) room.ChatAt = Proto.Now + ChatAnswer;
        }
        #endregion

        #region the clock
        private static void Tick(Server server)
        {
            lock (server.Sync)
            {
                Area area = Of(server);
                long now = Proto.Now;
                bool pending = false;
                foreach (Session s in server.Sessions)
                    if (s.MatchState is Pending p)
                    {
                        pending = true;
                        TickPending(s, p, now);
                    }
                bool over = false;
                foreach (Room room in area.Rooms.Values.ToList())
                {
                    bool was = room.Result != null;
                    try { TickRoom(room, now); }
                    catch (Exception e) { server.Log("room of " + room.PlayerId + " failed: " + e); }
                    over |= !was && room.Result != null;
                }
                if (!pending && area.Rooms.Count == 0 && area.Ticker != null)
                {
                    area.Ticker.Dispose();
                    area.Ticker = null;
                }
                if (over) server.Records?.Save();
            }
        }

        /// <summary>The keep-alive (208), then the offer to confirm (207); no confirm in time ends the request (212).</summary>
        private static void TickPending(Session s, Pending p, long now)
        {
            if (!p.ActiveSent && now >= p.ActiveAt)
            {
                p.ActiveSent = true;
                s.Send(Msg.MSG_MATCH_ACTIVE, CCMatchActive.CreateBuilder().SetId(s.Record?.Id ?? "").SetRoomType(p.RoomType).SetArenaId(p.ArenaId).Build());
            }
            if (!p.ConfirmSent && now >= p.ConfirmAt)
            {
                p.ConfirmSent = true;
                p.ConfirmBy = now + ConfirmWait;
                s.Send(Msg.MSG_MATCH_CONFIRM, CCMatchConfirm.CreateBuilder().SetId(BotId).SetRoomType(p.RoomType).SetArenaId(p.ArenaId).Build());
            }
            else if (p.ConfirmSent && now > p.ConfirmBy)
            {
                s.MatchState = null;
                s.Send(Msg.MSG_MATCH_TERMINATE, CCApplicationFocusResponse.CreateBuilder().SetResult(Account.Ok).Build());
            }
        }

        private static void TickRoom(Room room, long now)
        {
            if (now >= room.ChatAt)
            {
                room.ChatAt = long.MaxValue;
                Send(room, Msg.MSG_PLAYER_CHAT_REQUEST, CCChatRequest.CreateBuilder().SetChatInfo(CCChatInfo.CreateBuilder().SetId(BotId)
                    .SetTime(now).SetMsgType((int)State.ChatMsgType.chat_msg_type_expression).SetMsgId(1 + Of(room.Server).Rng.Next(16)).Build()).Build());
            }
            if (room.Running == State.RoomState.RunningPlaying)
            {
                if (now >= room.BotAt) BotMove(room, now);
                // a turn or period nobody ended in time (the client gone or stuck) ends here, and the client is told
                if (room.Running == State.RoomState.RunningPlaying && now >= room.RoundEnd)
                {
                    if (room.Round) EndTurn(room, now);
                    else EndPeriod(room, now);
                    Send(room, Msg.MSG_CHANGE_TURN_RESPONSE, CCChangeTurnResponse.CreateBuilder().SetResult(Account.Ok).SetRoomStatus(Status(room)).Build());
                }
                return;
            }
            if (room.Result == null) return;
            if (now >= room.BotAskAt)
            {
                room.BotAskAt = long.MaxValue;
                room.BotRematch = State.RematchState.RematchAgree;
                Send(room, Msg.MSG_REMATCH_REQUEST, CCRematchRequest.CreateBuilder().SetId(BotId)
                    .SetState((int)State.RematchState.RematchAgree).SetMsgValidTime(now + RematchValid).Build());
            }
            if (now >= room.BotAnswerAt)
            {
                room.BotAnswerAt = long.MaxValue;
                if (BotWantsRematch(room))
                {
                    room.BotRematch = State.RematchState.RematchAgree;
                    RematchRoom(room);
                }
                else
                {
                    room.BotRematch = State.RematchState.RematchReject;
                    Send(room, Msg.MSG_REMATCH_RESPONSE, CCRematchResponse.CreateBuilder().SetResult(Account.Ok).SetState(2).Build());
                }
            }
        }
        #endregion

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

        /// <summary>The player's play and match state for 600: a room being played, or this connection's match request.</summary>
        internal static void PlayerState(Session s, out State.PlayerState play, out State.MatchState match)
        {
            play = State.PlayerState.PlayNone;
            match = State.MatchState.MatchNone;
            Room room = RoomOf(s);
            if (room != null && room.Live)
            {
                play = State.PlayerState.PlayRunning;
                match = State.MatchState.MatchComplete;
            }
            else if (s.MatchState is Pending p)
            {
                match = p.ConfirmSent ? State.MatchState.MatchConfirm : State.MatchState.Matching;
            }
        }

        /// <summary>A closed connection: its match request ends; its room waits for the player (a finished one closes).</summary>
        internal static void OnDisconnect(Session s)
        {
            s.MatchState = null;
            Room room = RoomOf(s);
            if (room == null || room.Session != s) return;
            room.Session = null;
            room.PlayerSide.Online = false;
            if (!room.Live) Of(s.Server).Rooms.Remove(room.PlayerId);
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
