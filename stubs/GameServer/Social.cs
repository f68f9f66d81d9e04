// The game-server stand-in (not the real game server): mail, the leaderboard (the player among the bot names
// of RobotNameCfg, by cups) and its weekly award, player info and match statistics, achievements (progress
// from the record's wins, matches and shots), the daily login reward (one claim a day), video rewards and
// random social ids.
using System;
using System.Collections.Generic;
using System.Linq;
using Sniper.ProtoBuf;

namespace GameServer
{
    public static class Social
    {
        private const long Week = 7 * Proto.Day;

        internal static void Register(Server server)
        {
            server.On(Msg.MSG_GET_MAILS_REQUEST, GetMails);
            server.On(Msg.MSG_HANDLE_MAILS_REQUEST, HandleMails);
            server.On(Msg.MSG_GET_LEADERBOARD_REQUEST, GetLeaderboard);
            server.On(Msg.MSG_GET_WORLD_LEADERBOARD_REWARD_REQUEST, WorldReward);
            server.On(Msg.MSG_SHOW_WORLD_LEADERBOARD_RESULT_REQUEST, (s, b) =>
            {
                Record r = s.Record ?? s.Server.Records.Find(CCShowWorldLeaderboardResultRequest.ParseFrom(b).Id);
                if (r != null) r.WorldResultShownWeek = CurrentWeek - 1;
                Account.Ack(s, Msg.MSG_SHOW_WORLD_LEADERBOARD_RESULT_REQUEST);
            });
            server.On(Msg.MSG_GET_USER_INFO_REQUEST, GetUserInfo);
            server.On(Msg.MSG_MUL_MATCH_INFO_REQUEST, MulMatchInfo);
            server.On(Msg.MSG_GET_ACH_STATUS_REQUEST, (s, b) =>
            {
                Record r = Account.Auth(s, CCGetAchStatusRequest.ParseFrom(b).Id, Msg.MSG_GET_ACH_STATUS_RESPONSE);
                if (r != null) s.Send(Msg.MSG_GET_ACH_STATUS_RESPONSE, AchStatus(s.Server, r, false));
            });
            server.On(Msg.MSG_GET_ACH_REWARD_REQUEST, AchReward);
            server.On(Msg.MSG_GET_DAILY_LOGIN_REWARD_REQUEST, DailyReward);
            server.On(Msg.MSG_GET_VIDEO_REWARD_REQUEST, VideoReward);
            server.On(Msg.MSG_GET_VIDEO_INCENTIVE_REWARD_REQUEST, IncentiveReward);
            server.On(Msg.MSG_GET_RANDOM_SOCIAL_IDS_REQUEST, (s, b) =>
            {
                Record r = Account.Auth(s, CCGetRandomSocialIdsRequest.ParseFrom(b).Id, Msg.MSG_GET_RANDOM_SOCIAL_IDS_RESPONSE);
                if (r == null) return;
                // The players this one has met: here the other accounts linked to Facebook.
                s.Send(Msg.MSG_GET_RANDOM_SOCIAL_IDS_RESPONSE, CCGetRandomSocialIdsResponse.CreateBuilder().SetResult(Account.Ok)
                    .AddRangeSocialIds(s.Server.Records.ById.Values.Where(o => o != r && o.FacebookId.Length > 0)
                        .Select(o => o.FacebookId).Take(12).ToList()).Build());
            });
        }

        #region mail
        /// <summary>The mails a new account finds: two with rewards, one without.</summary>
        internal static void WelcomeMails(Record r)
        {
            AddMail(r, "Welcome, sniper!", "Here are some coins to start with. Good hunting!", new Thing(Items.Currency, Items.Coin, 200));
            AddMail(r, "A gift from the armoury", "A few gems for your first upgrades.", new Thing(Items.Currency, Items.Gem, 10));
            AddMail(r, "Season news", "The weekly leaderboard closes every Monday. Climb the ranks to win a crate.");
        }

        /// <summary>A mail; its id is its sending time in milliseconds (CardMail shows the id / 1000 as the send time).</summary>
        public static void AddMail(Record r, string subject, string content, params Thing[] attachments)
        {
            long id = Math.Max(Proto.Now, r.NextMailId);
            r.NextMailId = id + 1;
            r.Mails.Add(new Mail
            {
                Id = id, Subject = subject, Content = content, SenderName = "Sniper HQ",
                Attachments = attachments.ToList(), ValidEnd = Proto.Now + 30 * Proto.Day,
            });
        }

        private static CCExMailItem ToItem(Mail m)
        {
            var item = CCMailItem.CreateBuilder().SetType(m.Type).SetMailId(m.Id).SetSubject(m.Subject).SetContent(m.Content)
                .SetSenderId("system").SetSenderName(m.SenderName).SetValidEt(m.ValidEnd)
                .SetDeleteType((int)State.MailDeleteType.mail_delete_client).SetState(m.State);
            // A collected mail no longer holds its attachments (MailItem.hasAttachment counts them).
            if (m.State != (int)State.MailState.mail_state_reward)
                item.AddRangeAttachment(m.Attachments.Select(a => Items.ToItem(a.Type, a.Id, a.Num)));
            return CCExMailItem.CreateBuilder().SetItem(item.Build())
                .SetSenderBaseData(CCBaseData.CreateBuilder().SetId("system").SetName(m.SenderName).Build()).Build();
        }

        /// <summary>37: the mailbox (mails past their end dropped).</summary>
        private static void GetMails(Session s, byte[] body)
        {
            Record r = Account.Auth(s, CCGetMailsRequest.ParseFrom(body).Id, Msg.MSG_GET_MAILS_RESPONSE);
            if (r == null) return;
            r.Mails.RemoveAll(m => m.ValidEnd > 0 && m.ValidEnd < Proto.Now);
            s.Send(Msg.MSG_GET_MAILS_RESPONSE, CCGetMailsResponse.CreateBuilder().SetResult(Account.Ok).SetServerPush(false)
                .AddRangeMails(r.Mails.Select(ToItem)).Build());
        }

        /// <summary>38: read, collect the attachments of, or delete mails.</summary>
        private static void HandleMails(Session s, byte[] body)
        {
            var request = CCHandleMailsRequest.ParseFrom(body);
            Record r = Account.Auth(s, request.Id, Msg.MSG_HANDLE_MAILS_RESPONSE);
            if (r == null) return;
            var type = (State.MailHandleType)request.HandleType;
            var response = CCHandleMailsResponse.CreateBuilder().SetResult(Account.Ok).SetHandleType(request.HandleType);
            foreach (long id in request.MailIdsList)
            {
                Mail mail = r.Mails.FirstOrDefault(m => m.Id == id);
                if (mail == null) continue;
                switch (type)
                {
                    case State.MailHandleType.mail_handle_read:
                        if (mail.State == (int)State.MailState.mail_state_unread) mail.State = (int)State.MailState.mail_state_read;
                        break;
                    case State.MailHandleType.mail_handle_get_reward:
                        if (mail.State == (int)State.MailState.mail_state_reward || mail.Attachments.Count == 0) continue;
                        foreach (Thing a in mail.Attachments)
                        {
                            Items.Give(s.Server, r, a.Type, a.Id, a.Num);
                            response.AddRitems(Items.Reward(a.Type, a.Id, a.Num));
                        }
                        mail.State = (int)State.MailState.mail_state_reward;
                        break;
                    case State.MailHandleType.mail_handle_delete:
                        r.Mails.Remove(mail);
                        break;
                    default:
                        continue;
                }
                response.AddMailIds(id);
            }
            if (type == State.MailHandleType.mail_handle_get_reward && response.Build().MailIdsCount == 0)
            {
                Account.Result(s, Msg.MSG_HANDLE_MAILS_RESPONSE, State.ResponseResult.ErrorRewarded);
                return;
            }
            s.Send(Msg.MSG_HANDLE_MAILS_RESPONSE, response.SetUserData(Proto.UserData(s.Server, r)).Build());
        }
        #endregion

        #region leaderboard
        private static long CurrentWeek => (Proto.Now + 3 * Proto.Day) / Week;   // weeks start on Monday 00:00 UTC

        private sealed class Entry
        {
            public string Id, Name, SocialId = "nil";
            public long Cup;
            public int AvatarId, Lv = 1;
        }

        /// <summary>The bots (one per RobotNameCfg row, their cups spread from high to low) and the accounts, by cups.</summary>
        private static List<Entry> Board(Server server)
        {
            var rows = server.Tables["RobotNameCfg"].Rows;
            var entries = rows.Select((row, i) => new Entry
            {
                Id = "bot_" + row.Id, Name = row.Str("m_Name"), AvatarId = row.Id % 8,
                Cup = Math.Max(0, 2400 - 2400L * i / Math.Max(1, rows.Count) - row.Id % 17), Lv = 1 + (rows.Count - i) / 3,
            }).ToList();
            entries.AddRange(server.Records.ById.Values.Select(r => new Entry
            {
                Id = r.Id, Name = r.Name, Cup = r.Cup, AvatarId = r.AvatarId, Lv = r.Lv,
                SocialId = r.FacebookId.Length > 0 ? "fb_" + r.FacebookId : "nil",
            }));
            return entries.OrderByDescending(e => e.Cup).ThenBy(e => e.Id, StringComparer.Ordinal).ToList();
        }

        private static int RankOf(Server server, Record r) => Board(server).FindIndex(e => e.Id == r.Id);

        /// <summary>
        /// The season (a week) with the player's rank (from 0). Last week's standing, which UIRankAward shows, is
        /// the player's current rank; when no WorldLdbdRewardCfg row holds it, the player counts as unranked.
        /// </summary>
        public static CCLeaderboardStatus LeaderboardStatus(Server server, Record r)
        {
            long week = CurrentWeek;
            int rank = RankOf(server, r);
            bool hasAward = server.Tables["WorldLdbdRewardCfg"].Rows.Any(x => x.Long("m_MinRank") <= rank && rank <= x.Long("m_MaxRank"));
            return CCLeaderboardStatus.CreateBuilder()
                .SetSeasonEndTime((week + 1) * Week - 3 * Proto.Day).SetSelfWorldRank(rank).SetCurSeasonTimes(week).SetReleaseWeekId(week)
                .SetLwWorldState(CCWorldLeaderboardState.CreateBuilder().SetWeekId((int)week - 1).SetRank(hasAward ? rank : -1)
                    .SetIsValid(hasAward).SetScore(r.Cup).SetUserCnt(Board(server).Count).SetScoreSaved(true)
                    .SetIsRewarded(r.WorldRewardWeek == week - 1).SetIsResultShown(r.WorldResultShownWeek == week - 1).Build())
                .SetBestState(CCLeaderboardBestState.CreateBuilder().SetWeekId((int)week - 1).SetRank(rank).Build()).Build();
        }

        /// <summary>27: the leaderboard.</summary>
        private static void GetLeaderboard(Session s, byte[] body)
        {
            Record r = Account.Auth(s, CCGetLeaderboardRequest.ParseFrom(body).Id, Msg.MSG_GET_LEADERBOARD_RESPONSE);
            if (r == null) return;
            s.Send(Msg.MSG_GET_LEADERBOARD_RESPONSE, CCGetLeaderboardResponse.CreateBuilder().SetResult(Account.Ok)
                .SetStatus(LeaderboardStatus(s.Server, r))
                .AddRangeItems(Board(s.Server).Take(100).Select(e => CCWorldLeaderboardItem.CreateBuilder().SetId(e.Id).SetName(e.Name)
                    .SetRegionId(0).SetLv(e.Lv).SetAvatarId(e.AvatarId).SetScore(e.Cup).SetSocialId(e.SocialId).Build())).Build());
        }

        /// <summary>28: last week's award (a crate of WorldLdbdRewardCfg, kept with the owned crates, which the client opens).</summary>
        private static void WorldReward(Session s, byte[] body)
        {
            Record r = Account.Auth(s, CCGetWorldLeaderboardRewardRequest.ParseFrom(body).Id, Msg.MSG_GET_WORLD_LEADERBOARD_REWARD_RESPONSE);
            if (r == null) return;
            CCWorldLeaderboardState last = LeaderboardStatus(s.Server, r).LwWorldState;
            if (!last.IsValid || last.Rank < 0 || last.IsRewarded)
            {
                Account.Result(s, Msg.MSG_GET_WORLD_LEADERBOARD_REWARD_RESPONSE, last.IsRewarded ? State.ResponseResult.ErrorRewarded : State.ResponseResult.ErrorNotCond);
                return;
            }
            CfgRow row = s.Server.Tables["WorldLdbdRewardCfg"].Rows.First(x => x.Long("m_MinRank") <= last.Rank && last.Rank <= x.Long("m_MaxRank"));
            CfgItem? reward = row.Item("m_Rewards");
            if (reward.HasValue)
            {
                // A crate, VS crates too, is kept with the owned crates, which the client opens (19).
                if (Items.IsBox(reward.Value.Type)) r.ComBoxes.Add(new Thing(reward.Value.Type, reward.Value.Id, Math.Max(1, reward.Value.Num)));
                else Items.Give(s.Server, r, reward.Value.Type, reward.Value.Id, reward.Value.Num);
            }
            r.WorldRewardWeek = CurrentWeek - 1;
            r.WorldResultShownWeek = CurrentWeek - 1;
            s.Send(Msg.MSG_GET_WORLD_LEADERBOARD_REWARD_RESPONSE, CCGetWorldLeaderboardRewardResponse.CreateBuilder().SetResult(Account.Ok)
                .SetStatus(LeaderboardStatus(s.Server, r)).SetUserData(Proto.UserData(s.Server, r)).Build());
        }
        #endregion

        #region player info
        private static CCContestStatisStatus Stats(Record r)
        {
            return CCContestStatisStatus.CreateBuilder().SetAllCnt(r?.Matches ?? 0).SetWinCnt(r?.Wins ?? 0)
                .SetRoundModeEnterTotalTimes(r?.Matches ?? 0).SetRoundModeWinTotalTimes(r?.Wins ?? 0)
                .SetRoundModeHitCenterTimes(r?.CenterHits ?? 0).SetRoundModeTotalShootTimes(r?.Shots ?? 0)
                .SetCwStatStatus(CCCWStatStatus.CreateBuilder().SetCwRoundModeEnterTotalTimes(r?.Matches ?? 0)
                    .SetCwRoundModeWinTotalTimes(r?.Wins ?? 0).Build()).Build();
        }

        /// <summary>16: another player's (or a bot's) profile.</summary>
        private static void GetUserInfo(Session s, byte[] body)
        {
            var request = CCGetUserInfoRequest.ParseFrom(body);
            Record r = Account.Auth(s, request.Id, Msg.MSG_GET_USER_INFO_RESPONSE);
            if (r == null) return;
            List<Entry> board = Board(s.Server);
            int rank = board.FindIndex(e => e.Id == request.TgtId);
            Entry target = rank >= 0 ? board[rank] : null;
            if (target == null)
            {
                Account.Result(s, Msg.MSG_GET_USER_INFO_RESPONSE, State.ResponseResult.ErrPlayerPidNull);
                return;
            }
            Record other = s.Server.Records.Find(target.Id);
            s.Send(Msg.MSG_GET_USER_INFO_RESPONSE, CCGetUserInfoResponse.CreateBuilder().SetResult(Account.Ok)
                .SetSUserData(CCSimpleUserData.CreateBuilder().SetId(target.Id).SetName(target.Name).SetCup(target.Cup).SetLv(target.Lv)
                    .SetExp(other?.Exp ?? 0).SetAvatarId(target.AvatarId).SetSocialId(target.SocialId).SetRegionId(0).Build())
                .SetCStatisStatus(Stats(other)).SetPreMatchBestRank(rank).SetCurMatchRank(rank).SetLastMatchRank(rank).Build());
        }

        /// <summary>33: the player's own match statistics.</summary>
        private static void MulMatchInfo(Session s, byte[] body)
        {
            Record r = Account.Auth(s, CCMulMatchInfoRequest.ParseFrom(body).Id, Msg.MSG_MUL_MATCH_INFO_RESPONSE);
            if (r == null) return;
            int rank = RankOf(s.Server, r);
            s.Send(Msg.MSG_MUL_MATCH_INFO_RESPONSE, CCMulMatchInfoResponse.CreateBuilder().SetResult(Account.Ok)
                .SetRoundModeEnterTotalTimes(r.Matches).SetRoundModeWinTotalTimes(r.Wins)
                .SetRoundModeHitCenterRate(r.Shots > 0 ? (float)r.CenterHits / r.Shots : 0)
                .SetPreMatchBestRank(rank).SetCurMatchRank(rank).SetLastMatchRank(rank)
                .SetCwRoundModeEnterTotalTimes(r.Matches).SetCwRoundModeWinTotalTimes(r.Wins).Build());
        }
        #endregion

        #region achievements
        /// <summary>An achievement's count, by the words of its m_VisitName: stage stars, centre hits, wins, shots, matches played.</summary>
        private static long Progress(Record r, CfgRow ach)
        {
            string name = ach.Str("m_VisitName").ToLowerInvariant();
            if (name.Contains("star")) return r.StageStars.Values.Sum();
            if (name.Contains("bull") || name.Contains("center") || name.Contains("centre")) return r.CenterHits;
            if (name.Contains("win")) return r.Wins;
            if (name.Contains("shot") || name.Contains("shoot")) return r.Shots;
            if (name.Contains("match") || name.Contains("play")) return r.Matches;
            return r.Wins;
        }

        /// <summary>
        /// Every achievement with its state: in each chain (m_PreId, m_NextId) the first one not yet collected is
        /// shown (State.AchState.Visual), those before it are done (Active), those after it wait (Effective); a
        /// finished chain shows its last one, collected.
        /// </summary>
        private static List<CCAchState> AchStates(Server server, Record r)
        {
            CfgTable table = server.Tables["AchCfg"];
            var states = new List<CCAchState>();
            foreach (CfgRow head in table.Rows.Where(x => x.Int("m_Valid", 1) != 0 && table[x.Int("m_PreId")] == null))
            {
                var chain = new List<CfgRow>();
                for (CfgRow row = head; row != null && !chain.Contains(row); row = table[row.Int("m_NextId")]) chain.Add(row);
                int shown = chain.FindIndex(x => !r.AchRewarded.Contains(x.Id));
                if (shown < 0) shown = chain.Count - 1;
                for (int i = 0; i < chain.Count; i++)
                {
                    long progress = Progress(r, chain[i]);
                    var state = i == shown ? State.AchState.Visual : i < shown ? State.AchState.Active : State.AchState.Effective;
                    states.Add(CCAchState.CreateBuilder().SetId(chain[i].Id).SetProgress(progress)
                        .SetCompleted(progress >= chain[i].Long("m_Target")).SetRewarded(r.AchRewarded.Contains(chain[i].Id))
                        .SetState((int)state).Build());
                }
            }
            return states;
        }

        private static CCGetAchStatusResponse AchStatus(Server server, Record r, bool push) =>
            CCGetAchStatusResponse.CreateBuilder().SetResult(Account.Ok).SetServerPush(push).AddRangeAchStates(AchStates(server, r)).Build();

        /// <summary>
        /// The achievements pushed to the client (which asks for them once, then keeps what the server pushes): after a
        /// change of what they count (stage stars, matches, wins, shots) and after a claim.
        /// </summary>
        public static void PushAchStatus(Session s, Record r) => s.Send(Msg.MSG_GET_ACH_STATUS_RESPONSE, AchStatus(s.Server, r, true));

        /// <summary>32: collect a completed achievement's m_Rewards; the chain's next one is then pushed as shown.</summary>
        private static void AchReward(Session s, byte[] body)
        {
            var request = CCGetAchRewardRequest.ParseFrom(body);
            Record r = Account.Auth(s, request.Id, Msg.MSG_GET_ACH_REWARD_RESPONSE);
            if (r == null) return;
            CCAchState state = AchStates(s.Server, r).FirstOrDefault(x => x.Id == request.AchId);
            if (state == null || state.Rewarded || !state.Completed || state.State != (int)State.AchState.Visual)
            {
                Account.Result(s, Msg.MSG_GET_ACH_REWARD_RESPONSE, state != null && state.Rewarded ? State.ResponseResult.ErrorRewarded : State.ResponseResult.ErrorNotCond);
                return;
            }
            r.AchRewarded.Add(request.AchId);
            // its state now: done (Active) when the chain's next is shown, still shown (Visual) when it was the last
            var response = CCGetAchRewardResponse.CreateBuilder().SetResult(Account.Ok)
                .SetAchState(AchStates(s.Server, r).First(x => x.Id == request.AchId));
            foreach (CfgItem reward in s.Server.Tables["AchCfg"][request.AchId].Items("m_Rewards"))
            {
                Items.Give(s.Server, r, reward.Type, reward.Id, reward.Num);
                response.AddRitems(Items.Reward(reward.Type, reward.Id, reward.Num));
            }
            s.Send(Msg.MSG_GET_ACH_REWARD_RESPONSE, response.SetUserData(Proto.UserData(s.Server, r)).Build());
            PushAchStatus(s, r);
        }
        #endregion

        #region daily login
        /// <summary>After a day with a claim, the next day of the week comes up (week 1: days 1-7, then days 8-14 for good).</summary>
        internal static void RefreshDaily(Server server, Record r)
        {
            long today = Proto.Today;
            if (r.DailyClaimDay < 0 || r.DailyClaimDay >= today) return;
            r.DailyClaimDay = -1;
            r.DailyNthDay++;
            if (r.DailyNthDay >= 7)
            {
                r.DailyNthDay = 0;
                r.DailyWeekCnt++;
            }
        }

        /// <summary>The daily status (nth_day from 0, as UIDailyBonus and CardDailyBonus count) with the arena tier for each day.</summary>
        public static CCDailyLoginRewardStatus DailyStatus(Server server, Record r)
        {
            RefreshDaily(server, r);
            int tier = Match.Tier(server, r);
            return CCDailyLoginRewardStatus.CreateBuilder().SetWeekCnt(r.DailyWeekCnt).SetNthDay(r.DailyNthDay)
                .SetRewarded(r.DailyClaimDay == Proto.Today).AddRangeTiers(Enumerable.Repeat(tier, 7)).Build();
        }

        /// <summary>Today's reward row (DailyLoginRewardCfg.IndexOfDayAndTier: day 1-7 the first week, 8-14 after).</summary>
        private static CfgRow DailyRow(Server server, Record r)
        {
            int day = r.DailyNthDay + 1 + (r.DailyWeekCnt > 1 ? 7 : 0);
            return server.Tables["DailyLoginRewardCfg"].ByTier(Match.Tier(server, r), x => x.Int("m_NthDay") == day);
        }

        /// <summary>30: today's daily login reward, once a day.</summary>
        private static void DailyReward(Session s, byte[] body)
        {
            Record r = Account.Auth(s, CCGetDailyLoginRewardRequest.ParseFrom(body).Id, Msg.MSG_GET_DAILY_LOGIN_REWARD_RESPONSE);
            if (r == null) return;
            RefreshDaily(s.Server, r);
            if (r.DailyClaimDay == Proto.Today)
            {
                Account.Result(s, Msg.MSG_GET_DAILY_LOGIN_REWARD_RESPONSE, State.ResponseResult.ErrorRewarded);
                return;
            }
            var response = CCGetDailyLoginRewardResponse.CreateBuilder().SetResult(Account.Ok);
            CfgItem? reward = DailyRow(s.Server, r)?.Item("m_Rewards");
            if (reward.HasValue)
            {
                Items.Give(s.Server, r, reward.Value.Type, reward.Value.Id, reward.Value.Num);
                response.AddRitems(Items.Reward(reward.Value.Type, reward.Value.Id, reward.Value.Num));
            }
            r.DailyClaimDay = Proto.Today;
            r.DailyDoubled = false;
            s.Send(Msg.MSG_GET_DAILY_LOGIN_REWARD_RESPONSE, response.SetDailyLoginRewardStatus(DailyStatus(s.Server, r))
                .SetUserData(Proto.UserData(s.Server, r)).Build());
        }
        #endregion

        #region video rewards
        private static void NewVideoDay(Record r)
        {
            if (r.VideoDay == Proto.Today) return;
            r.VideoDay = Proto.Today;
            r.VideoWatched.Clear();
            r.IncentiveWatched.Clear();
        }

        public static CCVideoRewardStatus VideoStatus(Server server, Record r)
        {
            NewVideoDay(r);
            return CCVideoRewardStatus.CreateBuilder().AddRangeItems(r.VideoWatched.Select(v =>
                CCVideoRewardItem.CreateBuilder().SetType(v.Key).SetWatchedCnt(v.Value).Build())).Build();
        }

        /// <summary>The video incentives (VideoIncentiveCfg m_Type) watched today; counts reset at midnight UTC.</summary>
        public static IEnumerable<CCIncentiveRewardItem> IncentiveStatus(Server server, Record r)
        {
            NewVideoDay(r);
            return server.Tables["VideoIncentiveCfg"].Rows.Select(x => x.Int("m_Type")).Distinct().Select(type =>
                CCIncentiveRewardItem.CreateBuilder().SetType(type).SetWatchedCnt(r.IncentiveWatched.TryGetValue(type, out int n) ? n : 0)
                    .SetTimeResetCd((Proto.Today + 1) * Proto.Day).Build()).ToList();
        }

        /// <summary>35: a watched video's reward (VideoRewardCfg), up to m_LimitCnt a day; a video code is paid once.</summary>
        private static void VideoReward(Session s, byte[] body)
        {
            var request = CCGetVideoRewardRequest.ParseFrom(body);
            Record r = Account.Auth(s, request.Id, Msg.MSG_GET_VIDEO_REWARD_RESPONSE);
            if (r == null) return;
            NewVideoDay(r);
            var response = CCGetVideoRewardResponse.CreateBuilder().SetVideoCode(request.VideoCode);
            CfgRow row = s.Server.Tables["VideoRewardCfg"][request.RewardId];
            if (r.VideoCodes.Contains(request.VideoCode))
            {
                s.Send(Msg.MSG_GET_VIDEO_REWARD_RESPONSE, response.SetResult((int)State.ResponseResult.ErrorRewarded).Build());
                return;
            }
            int type = row?.Int("m_Type") ?? 0;
            int watched = r.VideoWatched.TryGetValue(type, out int n) ? n : 0;
            if (row == null || (row.Int("m_LimitCnt") > 0 && watched >= row.Int("m_LimitCnt")))
            {
                s.Send(Msg.MSG_GET_VIDEO_REWARD_RESPONSE, response.SetResult((int)(row == null ? State.ResponseResult.ErrorInvalid : State.ResponseResult.ErrorTopLimit)).Build());
                return;
            }
            r.VideoCodes.Add(request.VideoCode);
            r.VideoWatched[type] = watched + 1;
            CfgItem? reward = row.Item("m_Rewards");
            if (reward.HasValue) Items.Give(s.Server, r, reward.Value.Type, reward.Value.Id, reward.Value.Num);
            s.Send(Msg.MSG_GET_VIDEO_REWARD_RESPONSE, response.SetResult(Account.Ok).SetVideoRewardStatus(VideoStatus(s.Server, r))
                .SetUserData(Proto.UserData(s.Server, r)).Build());
        }

        /// <summary>
        /// 36: a video incentive (VideoIncentiveCfg, m_LimitCnt a day). With a free-ticket item (type 8): a free
        /// entry to that arena; with a timed crate: the crate's unlocking is done; with no item: today's daily
        /// login reward once more (the double).
        /// </summary>
        private static void IncentiveReward(Session s, byte[] body)
        {
            var request = CCGetVideoIncentiveRewardRequest.ParseFrom(body);
            Record r = Account.Auth(s, request.Id, Msg.MSG_GET_VIDEO_INCENTIVE_REWARD_RESPONSE);
            if (r == null) return;
            Server server = s.Server;
            NewVideoDay(r);
            var response = CCGetVideoIncentiveRewardResponse.CreateBuilder().SetVideoCode(request.VideoCode);
            CfgRow row = server.Tables["VideoIncentiveCfg"][request.IncentiveId];
            int type = row?.Int("m_Type") ?? request.IncentiveId;
            int watched = r.IncentiveWatched.TryGetValue(type, out int n) ? n : 0;
            State.ResponseResult result = State.ResponseResult.Ok;
            if (r.VideoCodes.Contains(request.VideoCode)) result = State.ResponseResult.ErrorRewarded;
            else if (row != null && row.Int("m_LimitCnt") > 0 && watched >= row.Int("m_LimitCnt")) result = State.ResponseResult.ErrorTopLimit;
            else if (request.HasItem && request.Item.Type == Items.FreeTicket)
            {
                if (r.FreeTickets.TryGetValue(request.Item.Id, out long t) && t > 0) result = State.ResponseResult.ErrorHasGainFreeTicket;
                else Items.Give(server, r, Items.FreeTicket, request.Item.Id, 1);
            }
            else if (request.HasItem && Items.IsBox(request.Item.Type))
            {
                TimeBox box = r.TimeBoxes.FirstOrDefault(b => b.State == 2 && b.Id == request.Item.Id);
                if (box == null) result = State.ResponseResult.ErrorNotCond;
                else box.OpenTime = 0;   // unlocked now
            }
            else
            {
                CfgItem? reward = DailyRow(server, r)?.Item("m_Rewards");
                if (r.DailyClaimDay != Proto.Today || r.DailyDoubled || !reward.HasValue) result = State.ResponseResult.ErrorNotCond;
                else
                {
                    r.DailyDoubled = true;
                    Items.Give(server, r, reward.Value.Type, reward.Value.Id, reward.Value.Num);
                    response.AddRitems(Items.Reward(reward.Value.Type, reward.Value.Id, reward.Value.Num))
                        .SetDailyLoginRewardStatus(DailyStatus(server, r));
                }
            }
            if (result == State.ResponseResult.Ok)
            {
                r.VideoCodes.Add(request.VideoCode);
                r.IncentiveWatched[type] = watched + 1;
            }
            s.Send(Msg.MSG_GET_VIDEO_INCENTIVE_REWARD_RESPONSE, response.SetResult((int)result)
                .AddRangeIncentiveRewardStatus(IncentiveStatus(server, r)).SetUserData(Proto.UserData(server, r)).Build());
        }
        #endregion
    }
}
