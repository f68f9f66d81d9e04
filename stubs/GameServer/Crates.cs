// The game-server stand-in (not the real game server): crates. Owned crates (19), the timed VS crates in their
// four slots (20), the winner crate for a count of wins (23, 24) and the free supply crate every few hours
// (25, 26); what a crate holds is drawn from its row in the crate tables (VsBoxCfg, FreeBoxCfg, AccWinBoxCfg,
// ComBoxCfg).
using System;
using System.Collections.Generic;
using System.Linq;
using Sniper.ProtoBuf;

namespace GameServer
{
    public static class Crates
    {
        private static readonly Random Rng = new Random();

        /// <summary>Free supply crates held at most (CardCrateFree shows two).</summary>
        public const int CycleMax = 2;

        internal static void Register(Server server)
        {
            server.On(Msg.MSG_OPEN_BOX_REQUEST, OpenBox);
            server.On(Msg.MSG_HANDLE_TIME_BOX_REQUEST, TimeBox);
            server.On(Msg.MSG_GET_ACC_WIN_REWARD_STATUS_REQUEST, (s, b) =>
            {
                Record r = Account.Auth(s, CCGetAccWinRewardStatusRequest.ParseFrom(b).Id, Msg.MSG_GET_ACC_WIN_REWARD_STATUS_RESPONSE);
                if (r != null)
                    s.Send(Msg.MSG_GET_ACC_WIN_REWARD_STATUS_RESPONSE, CCGetAccWinRewardStatusResponse.CreateBuilder().SetResult(Account.Ok)
                        .SetAccWinStatus(AccWinStatus(s.Server, r)).Build());
            });
            server.On(Msg.MSG_GET_ACC_WIN_REWARD_REQUEST, AccWinReward);
            server.On(Msg.MSG_GET_CYCLE_TIME_REWARD_STATUS_REQUEST, (s, b) =>
            {
                Record r = Account.Auth(s, CCGetCycleTimeRewardStatusRequest.ParseFrom(b).Id, Msg.MSG_GET_CYCLE_TIME_REWARD_STATUS_RESPONSE);
                if (r == null) return;
                RefreshTimers(s.Server, r);
                s.Send(Msg.MSG_GET_CYCLE_TIME_REWARD_STATUS_RESPONSE, CCGetCycleTimeRewardStatusResponse.CreateBuilder().SetResult(Account.Ok)
                    .SetCycleTimeRewardStatus(CycleStatus(r)).Build());
            });
            server.On(Msg.MSG_GET_CYCLE_TIME_REWARD_REQUEST, CycleReward);
        }

        /// <summary>A crate's row, by type when known, else in any crate table.</summary>
        internal static CfgRow BoxRow(Server server, int type, int id)
        {
            string table = Items.TableOf(type);
            if (table != null && Items.IsBox(type) && server.Tables[table][id] != null) return server.Tables[table][id];
            foreach (string name in new[] { "VsBoxCfg", "FreeBoxCfg", "AccWinBoxCfg", "ComBoxCfg" })
                if (server.Tables[name][id] != null) return server.Tables[name][id];
            return null;
        }

        /// <summary>
        /// Opens a crate into the record. Coins: m_CoinNum "0|0|min|max". Cards: m_CardNum's first entry
        /// "0|0|min|max" is the count in all, each further entry "0|quality|min|max" a count of that quality
        /// among them; the kinds come from m_CardKind "type|id|num|weight" by weight, id 0 meaning any item of
        /// that type up to the crate's tier (bullets: those not endless).
        /// </summary>
        internal static List<CCRewardItem> Open(Server server, Record r, CfgRow box)
        {
            var rewards = new List<CCRewardItem>();
            if (box == null) return rewards;
            void Add(int type, int id, long num)
            {
                if (num <= 0) return;
                Items.Give(server, r, type, id, num);
                rewards.Add(Items.Reward(type, id, num));
            }
            CfgItem? coin = box.Item("m_CoinNum");
            if (coin.HasValue) Add(Items.Currency, Items.Coin, Between(coin.Value.Num, coin.Value.Extra));
            List<CfgItem> counts = Safe(() => box.Items("m_CardNum"));
            List<CfgItem> kinds = Safe(() => box.Items("m_CardKind"));
            if (counts.Count == 0 || kinds.Count == 0) return rewards;
            int tier = box.Int("m_Tier");
            long left = Between(counts[0].Num, counts[0].Extra);
            var given = new List<(int Type, int Id)>();
            foreach (CfgItem guaranteed in counts.Skip(1))
            {
                long n = Math.Min(left, Between(guaranteed.Num, guaranteed.Extra));
                (int Type, int Id)? card = Card(server, kinds, tier, guaranteed.Id, given);
                if (n <= 0 || card == null) continue;
                Add(card.Value.Type, card.Value.Id, n);
                given.Add(card.Value);
                left -= n;
            }
            for (int stacks = 2; left > 0 && stacks > 0; stacks--)
            {
                (int Type, int Id)? card = Card(server, kinds, tier, 0, given);
                if (card == null) break;
                long n = stacks == 1 ? left : (left + 1) / 2;
                Add(card.Value.Type, card.Value.Id, n);
                given.Add(card.Value);
                left -= n;
            }
            return rewards;
        }

        private static long Between(long min, long max) => min + (long)(Rng.NextDouble() * (Math.Max(min, max) - min + 1));

        /// <summary>A card kind drawn by weight (of the given quality when above 0), not among those already given.</summary>
        private static (int Type, int Id)? Card(Server server, List<CfgItem> kinds, int tier, int quality, List<(int Type, int Id)> given)
        {
            var pool = new List<(int Type, int Id, int Weight)>();
            foreach (CfgItem kind in kinds)
            {
                string table = Items.TableOf(kind.Type);
                if (table == null) continue;
                var rows = server.Tables[table].Rows.Where(x => kind.Id == 0 ? x.Int("m_Tier") <= tier : x.Id == kind.Id)
                    .Where(x => quality <= 0 || x.Int("m_Quality") == quality)
                    .Where(x => kind.Type != Items.Bullet || x.Int("m_Access") != 0)
                    .Where(x => !given.Contains((kind.Type, x.Id))).ToList();
                foreach (CfgRow row in rows) pool.Add((kind.Type, row.Id, Math.Max(1, kind.Extra) * 100 / rows.Count + 1));
            }
            if (pool.Count == 0) return null;
            int pick = Rng.Next(pool.Sum(p => p.Weight));
            var chosen = pool.First(p => (pick -= p.Weight) < 0);
            return (chosen.Type, chosen.Id);
        }

        private static List<CfgItem> Safe(Func<List<CfgItem>> read)
        {
            try { return read(); }
            catch (FormatException) { return new List<CfgItem>(); }
            catch (IndexOutOfRangeException) { return new List<CfgItem>(); }
        }

        /// <summary>19: open one owned crate (the client asks for each crate it holds, CrateOpenMgr.UpdateOpenCrate).</summary>
        private static void OpenBox(Session s, byte[] body)
        {
            var request = CCOpenBoxRequest.ParseFrom(body);
            Record r = Account.Auth(s, request.Id, Msg.MSG_OPEN_BOX_RESPONSE);
            if (r == null) return;
            CCItem item = request.Item;
            Thing owned = r.ComBoxes.FirstOrDefault(b => b.Type == item.Type && b.Id == item.Id && b.Num > 0);
            if (owned == null)
            {
                Account.Result(s, Msg.MSG_OPEN_BOX_RESPONSE, State.ResponseResult.ErrorNotOwn);
                return;
            }
            owned.Num--;
            if (owned.Num <= 0) r.ComBoxes.Remove(owned);
            List<CCRewardItem> rewards = Open(s.Server, r, BoxRow(s.Server, item.Type, item.Id));
            s.Send(Msg.MSG_OPEN_BOX_RESPONSE, CCOpenBoxResponse.CreateBuilder().SetResult(Account.Ok).AddRangeRitems(rewards)
                .SetUserData(Proto.UserData(s.Server, r)).Build());
        }

        /// <summary>Milliseconds a timed crate takes to unlock (its m_OpenTime).</summary>
        private static long UnlockTime(Server server, TimeBox box) => BoxRow(server, box.Type, box.Id)?.Long("m_OpenTime") ?? 0;

        /// <summary>
        /// 20: a timed crate in a slot. op 0 starts unlocking it (one at a time), op 1 opens it once unlocked,
        /// op 2 unlocks it at once for its m_ImmediatelyOpenCost (scaled by the time left, as TimeBoxItem counts it):
        /// the slot then holds the crate ready (unlocking, its time up: the client's state 100), to be opened by op 1.
        /// </summary>
        private static void TimeBox(Session s, byte[] body)
        {
            var request = CCHandleTimeBoxRequest.ParseFrom(body);
            Record r = Account.Auth(s, request.Id, Msg.MSG_HANDLE_TIME_BOX_RESPONSE);
            if (r == null) return;
            Server server = s.Server;
            TimeBox box = r.TimeBoxes.FirstOrDefault(b => b.LocId == request.LocId);
            var op = (State.BoxTimeOpenType)request.OpType;
            State.ResponseResult result = State.ResponseResult.Ok;
            long now = Proto.Now;
            if (box == null || box.State == 0 || box.State == 3) result = State.ResponseResult.ErrorNotOwn;
            else if (op == State.BoxTimeOpenType.Open_Box_PrePare)
            {
                if (box.State != 1) result = State.ResponseResult.ErrorInvalid;
                else if (r.TimeBoxes.Any(b => b.State == 2 && now - b.OpenTime < UnlockTime(server, b))) result = State.ResponseResult.ErrorNotCond;
            }
            else if (op == State.BoxTimeOpenType.Open_Box_Open)
            {
                if (box.State != 2 || now - box.OpenTime < UnlockTime(server, box)) result = State.ResponseResult.ErrorNotCond;
            }
            else if (op == State.BoxTimeOpenType.Open_Box_Imm_Open)
            {
                CfgItem cost = BoxRow(server, box.Type, box.Id)?.Item("m_ImmediatelyOpenCost") ?? new CfgItem(Items.Currency, Items.Gem, 0);
                if (!Items.TryPay(r, cost.Id, ImmediateCost(server, box, cost.Num, now))) result = State.ResponseResult.ErrorNotEnough;
            }
            else result = State.ResponseResult.ErrorInvalid;
            if (result != State.ResponseResult.Ok)
            {
                Account.Result(s, Msg.MSG_HANDLE_TIME_BOX_RESPONSE, result);
                return;
            }
            var response = CCHandleTimeBoxResponse.CreateBuilder().SetResult(Account.Ok).SetOpType(request.OpType);
            if (op == State.BoxTimeOpenType.Open_Box_PrePare || op == State.BoxTimeOpenType.Open_Box_Imm_Open)
            {
                box.State = 2;
                // unlocked now; at once: as if the unlock had started its whole time ago (a second more for the clocks)
                box.OpenTime = op == State.BoxTimeOpenType.Open_Box_PrePare ? now : now - UnlockTime(server, box) - 1000;
                response.SetTimeBoxItem(ToItem(box));
            }
            else
            {
                response.SetTimeBoxItem(CCTimeBoxItem.CreateBuilder().SetType(box.Type).SetId(box.Id).SetOt(box.OpenTime).SetState(3).SetLocId(box.LocId).Build());
                response.AddRangeRitems(Open(server, r, BoxRow(server, box.Type, box.Id)));
                box.State = 0; box.Type = 0; box.Id = 0; box.OpenTime = 0;
            }
            s.Send(Msg.MSG_HANDLE_TIME_BOX_RESPONSE, response.SetUserData(Proto.UserData(server, r)).Build());
        }

        private static long ImmediateCost(Server server, TimeBox box, long cost, long now)
        {
            if (box.State != 2) return cost;
            long total = UnlockTime(server, box);
            long left = Math.Max(0, total - (now - box.OpenTime));
            double totalMin = Math.Ceiling(total / 60000.0), leftMin = Math.Ceiling(left / 60000.0);
            return totalMin <= 0 ? 0 : (long)Math.Round(cost * leftMin / totalMin, MidpointRounding.AwayFromZero);
        }

        private static CCTimeBoxItem ToItem(TimeBox b) =>
            CCTimeBoxItem.CreateBuilder().SetType(b.Type).SetId(b.Id).SetOt(b.OpenTime).SetState(b.State).SetLocId(b.LocId).Build();

        #region winner crate and free supply crate
        /// <summary>The winner crate's row for the record's arena tier (AccWinRewardCfg: m_TargetNum wins, m_Rewards a crate, m_RefreshTime).</summary>
        private static CfgRow AccWinRow(Server server, Record r) => server.Tables["AccWinRewardCfg"].ByTier(Match.Tier(server, r));

        public static CCAccWinStatus AccWinStatus(Server server, Record r)
        {
            return CCAccWinStatus.CreateBuilder().SetActive(Proto.Now >= r.AccWinRefreshTime).SetProgress(r.AccWinProgress)
                .SetRefreshTime(r.AccWinRefreshTime).Build();
        }

        /// <summary>24: the winner crate, once the wins reach the target; then it waits m_RefreshTime before counting again.</summary>
        private static void AccWinReward(Session s, byte[] body)
        {
            Record r = Account.Auth(s, CCGetAccWinRewardRequest.ParseFrom(body).Id, Msg.MSG_GET_ACC_WIN_REWARD_RESPONSE);
            if (r == null) return;
            Server server = s.Server;
            CfgRow row = AccWinRow(server, r);
            CfgItem? crate = row?.Item("m_Rewards");
            if (row == null || !crate.HasValue || Proto.Now < r.AccWinRefreshTime || r.AccWinProgress < row.Int("m_TargetNum"))
            {
                Account.Result(s, Msg.MSG_GET_ACC_WIN_REWARD_RESPONSE, State.ResponseResult.ErrorNotCond);
                return;
            }
            r.AccWinProgress = 0;
            r.AccWinRefreshTime = Proto.Now + Math.Max(0, row.Long("m_RefreshTime"));
            List<CCRewardItem> rewards = Open(server, r, BoxRow(server, crate.Value.Type, crate.Value.Id));
            s.Send(Msg.MSG_GET_ACC_WIN_REWARD_RESPONSE, CCGetAccWinRewardResponse.CreateBuilder().SetResult(Account.Ok)
                .SetAccWinStatus(AccWinStatus(server, r)).SetUserData(Proto.UserData(server, r)).AddRangeRitems(rewards).Build());
        }

        /// <summary>Counts a won match toward the winner crate (the match module calls it).</summary>
        internal static void OnWin(Record r)
        {
            if (Proto.Now >= r.AccWinRefreshTime) r.AccWinProgress++;
        }

        /// <summary>Adds the free supply crates that came due since the last look.</summary>
        internal static void RefreshTimers(Server server, Record r)
        {
            long period = (long)server.FreeCratePeriod.TotalMilliseconds;
            if (r.CycleRefreshTime == 0 && r.CycleOwnCnt == 0)
            {
                // a new account: one crate now, the next after a period
                r.CycleOwnCnt = 1;
                r.CycleRefreshTime = Proto.Now + period;
            }
            while (r.CycleOwnCnt < CycleMax && r.CycleRefreshTime <= Proto.Now)
            {
                r.CycleOwnCnt++;
                r.CycleRefreshTime += period;
            }
        }

        public static CCCycleTimeRewardStatus CycleStatus(Record r) =>
            CCCycleTimeRewardStatus.CreateBuilder().SetOwnCnt(r.CycleOwnCnt).SetRefreshTime(r.CycleRefreshTime).Build();

        /// <summary>26: open a free supply crate (FreeBoxCfg for the arena tier, as PlayerComData shows it).</summary>
        private static void CycleReward(Session s, byte[] body)
        {
            Record r = Account.Auth(s, CCGetCycleTimeRewardRequest.ParseFrom(body).Id, Msg.MSG_GET_CYCLE_TIME_REWARD_RESPONSE);
            if (r == null) return;
            Server server = s.Server;
            RefreshTimers(server, r);
            if (r.CycleOwnCnt <= 0)
            {
                Account.Result(s, Msg.MSG_GET_CYCLE_TIME_REWARD_RESPONSE, State.ResponseResult.ErrorNotEnough);
                return;
            }
            if (r.CycleOwnCnt >= CycleMax) r.CycleRefreshTime = Proto.Now + (long)server.FreeCratePeriod.TotalMilliseconds;
            r.CycleOwnCnt--;
            List<CCRewardItem> rewards = Open(server, r, server.Tables["FreeBoxCfg"].ByTier(Match.Tier(server, r)));
            s.Send(Msg.MSG_GET_CYCLE_TIME_REWARD_RESPONSE, CCGetCycleTimeRewardResponse.CreateBuilder().SetResult(Account.Ok)
                .SetCycleTimeRewardStatus(CycleStatus(r)).SetUserData(Proto.UserData(server, r)).AddRangeRitems(rewards).Build());
        }
        #endregion
    }
}
