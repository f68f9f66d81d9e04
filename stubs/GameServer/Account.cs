// The game-server stand-in (not the real game server): connection, version check, account creation and login,
// player data, settings, profile and the linked third accounts (email, phone, Facebook).
using System;
using System.Linq;
using Sniper.ProtoBuf;

namespace GameServer
{
    public static class Account
    {
        private static readonly Random Rng = new Random();

        internal static void Register(Server server)
        {
            server.On(Msg.MSG_HEART_BEAT_REQUEST, (s, b) =>
                s.Send(Msg.MSG_HEART_BEAT_RESPONSE, CCHeartbeatResponse.CreateBuilder()
                    .SetRequestTime(CCHeartbeatRequest.ParseFrom(b).RequestTime).Build()));
            server.On(Msg.MSG_CHECK_RS_REQUEST, CheckRs);
            server.On(Msg.MSG_QUIT_GAME_REQUEST, (s, b) => Ack(s, Msg.MSG_QUIT_GAME_REQUEST));
            server.On(Msg.MSG_APP_FOCUS_REQUEST, (s, b) =>
                s.Send(Msg.MSG_APP_FOCUS_RESPONSE, CCApplicationFocusResponse.CreateBuilder().SetResult(Ok).Build()));
            server.On(Msg.MSG_CREATE_ACCOUNT_REQUEST, Create);
            server.On(Msg.MSG_LOGIN_REQUEST, Login);
            server.On(Msg.MSG_PLAYER_STATE_REQUEST, PlayerState);
            server.On(Msg.MSG_REQUIRE_DATA_REQUEST, RequireData);
            server.On(Msg.MSG_UPDATE_SETTING_REQUEST, UpdateSetting);
            server.On(Msg.MSG_UPDATE_BASE_INFO_REQUEST, UpdateBaseInfo);
            server.On(Msg.MSG_GET_THIRD_TOKEN_REQUEST, ThirdToken);
            server.On(Msg.MSG_LINK_THIRD_ACCOUNT_REQUEST, Link);
            server.On(Msg.MSG_RESTORE_ACCOUNT_REQUEST, Restore);
            server.On(Msg.MSG_LINK_THIRD_ACCOUNT_REWARD_REQUEST, LinkReward);
            server.On(Msg.MSG_SYNC_USER_ACCOUNT_REQUEST, Sync);
        }

        internal const int Ok = (int)State.ResponseResult.Ok;

        /// <summary>Ends the client's wait for a request it has no answer message for: code + 1000, result Ok.</summary>
        internal static void Ack(Session s, Msg request)
        {
            s.Send((int)request + 1000, CCApplicationFocusResponse.CreateBuilder().SetResult(Ok).Build().ToByteArray());
        }

        /// <summary>An answer holding only a result (every CC*Response has it as field 1).</summary>
        internal static void Result(Session s, Msg response, State.ResponseResult result)
        {
            s.Send((int)response, CCApplicationFocusResponse.CreateBuilder().SetResult((int)result).Build().ToByteArray());
        }

        /// <summary>The account of the session (or, before login, of the id the request names); null: answered ErrPlayerPidNull.</summary>
        internal static Record Auth(Session s, string id, Msg response)
        {
            Record r = s.Record ?? s.Server.Records.Find(id);
            if (r == null) Result(s, response, State.ResponseResult.ErrPlayerPidNull);
            return r;
        }

        private static void CheckRs(Session s, byte[] body)
        {
            var request = CCCheckRsAndVersionRequest.ParseFrom(body);
            Server server = s.Server;
            bool newer = Version.TryParse(server.NewClientVersion, out Version latest) && Version.TryParse(request.ClientVersion, out Version own)
                && latest > own;
            var state = !newer ? State.ClientUpgradeState.cv_state_noraml
                : server.ForceUpdate ? State.ClientUpgradeState.cv_state_update_force : State.ClientUpgradeState.cv_state_update_no_force;
            // No resource list: the config tables and resources the client ships are the current ones.
            s.Send(Msg.MSG_CHECK_RS_RESPONSE, CCCheckRsAndVersionResponse.CreateBuilder().SetResult(Ok)
                .SetVersionInf(CCVersionInf.CreateBuilder().SetServerVersion(newer ? server.NewClientVersion : request.ClientVersion)
                    .SetClientUpgradeState((int)state).Build()).Build());
        }

        private static void Create(Session s, byte[] body)
        {
            Record r = NewRecord(s.Server, null, null);
            s.Record = r;
            s.Server.Log("created account " + r.Id + " (" + r.Name + ")");
            s.Send(Msg.MSG_CREATE_ACCOUNT_RESPONSE, CCCreateAccountResponse.CreateBuilder().SetResult(Ok)
                .SetUserAccount(Proto.UserAccount(r)).Build());
        }

        /// <summary>A new account: starting currencies, the first weapon, bullet and parts of the tables equipped, welcome mails.</summary>
        internal static Record NewRecord(Server server, string id, string token)
        {
            Records records = server.Records;
            while (string.IsNullOrEmpty(id) || records.Find(id) != null)
                id = Rng.Next(10000000, 99999999).ToString();
            var r = new Record
            {
                Id = id,
                Token = string.IsNullOrEmpty(token) ? Guid.NewGuid().ToString("N") : token,
                Name = "Guest" + id.Substring(id.Length - 4),
                Coin = server.StartCoins,
                Gem = server.StartGems,
            };
            foreach (int type in Items.WeaponTypes.Append(Items.Bullet))
            {
                CfgRow first = server.Tables[Items.TableOf(type)].Rows.OrderBy(x => x.Int("m_Tier")).ThenBy(x => x.Id).FirstOrDefault();
                if (first == null) continue;
                Owned owned = r.GetOwned(type, first.Id);
                if (type == Items.Bullet && first.Int("m_Access") != 0) owned.Num = 30;
                r.Equipped[type] = first.Id;
            }
            for (int i = 0; i < 4; i++) r.TimeBoxes.Add(new TimeBox { LocId = i });
            Social.WelcomeMails(r);
            records.Add(r);
            return r;
        }

        private static void Login(Session s, byte[] body)
        {
            var request = CCLoginRequest.ParseFrom(body);
            Record r = s.Server.Records.Find(request.Id);
            if (r == null)
            {
                // An account this server does not hold is refused, as a real server does.
                s.Server.Log("login of unknown account " + request.Id + ": refused");
                Result(s, Msg.MSG_LOGIN_RESPONSE, State.ResponseResult.ErrPlayerPidNull);
                return;
            }
            if (r.Token != request.Token)
            {
                Result(s, Msg.MSG_LOGIN_RESPONSE, State.ResponseResult.ErrorInvalid);
                return;
            }
            s.Record = r;
            Social.RefreshDaily(s.Server, r);
            Crates.RefreshTimers(s.Server, r);
            Store.RefreshOffers(s.Server, r, false);
            s.Send(Msg.MSG_LOGIN_RESPONSE, CCLoginResponse.CreateBuilder().SetResult(Ok).SetServerTime(Proto.Now)
                .SetUserData(Proto.UserData(s.Server, r))
                .SetAccWinStatus(Crates.AccWinStatus(s.Server, r))
                .SetCycleTimeRewardStatus(Crates.CycleStatus(r))
                .SetDailyLoginRewardStatus(Social.DailyStatus(s.Server, r))
                .SetSettingStatus(Proto.SettingStatus(r)).Build());
        }

        private static void PlayerState(Session s, byte[] body)
        {
            Record r = Auth(s, CCPlayerStateRequest.ParseFrom(body).Id, Msg.MSG_PLAYER_STATE_RESPONSE);
            if (r == null) return;
            Match.PlayerState(s, out State.PlayerState play, out State.MatchState match);
            s.Send(Msg.MSG_PLAYER_STATE_RESPONSE, CCPlayerStateResponse.CreateBuilder().SetResult(Ok)
                .SetState((int)play).SetMatchState((int)match).Build());
        }

        private static void RequireData(Session s, byte[] body)
        {
            Record r = Auth(s, CCRequireDataRequest.ParseFrom(body).Id, Msg.MSG_REQUIRE_DATA_RESPONSE);
            if (r == null) return;
            s.Send(Msg.MSG_REQUIRE_DATA_RESPONSE, CCRequireDataResponse.CreateBuilder().SetResult(Ok)
                .SetArenaStatus(Match.ArenaStatus(s.Server, r))
                .SetLdbdStatus(Social.LeaderboardStatus(s.Server, r))
                .AddRangeSingleLevelStatus(r.StageStars.OrderBy(x => x.Key)
                    .Select(x => CCLevelItemData.CreateBuilder().SetLevelId(x.Key).SetStarCnt(x.Value).Build()))
                .AddRangePromotionItems(Store.Promotions(s.Server, r))
                .AddRangeIncentiveRewardStatus(Social.IncentiveStatus(s.Server, r))
                .SetVideoRewardStatus(Social.VideoStatus(s.Server, r))
                .SetLinkThirdRewardStatus(Proto.LinkThirdRewardStatus(r)).Build());
        }

        private static void UpdateSetting(Session s, byte[] body)
        {
            var request = CCUpdateSettingRequest.ParseFrom(body);
            Record r = s.Record ?? s.Server.Records.Find(request.Id);
            if (r != null)
            {
                CCSettingStatus st = request.SettingStatus;
                r.Settings = new Settings
                {
                    AlterAvatarBehaviour = st.AlterAvatarBehaviour, AlterName = st.AlterName, TutorialOpenBox = st.TutorialOpenBox,
                    TutorialUpgrade = st.TutorialUpgrade, TutorialEquip = st.TutorialEquip,
                    TutorialBuySpecialoffer = st.TutorialBuySpecialoffer, TutorialMatch = st.TutorialMatch, TutorialShoot = st.TutorialShoot,
                };
            }
            Ack(s, Msg.MSG_UPDATE_SETTING_REQUEST);
        }

        /// <summary>45: rename and/or new avatar (State.AlterBaseInfoFlag); the name rules are the client's (InputUtil).</summary>
        private static void UpdateBaseInfo(Session s, byte[] body)
        {
            var request = CCUpdateBaseInfoRequest.ParseFrom(body);
            Record r = Auth(s, request.Id, Msg.MSG_UPDATE_BASE_INFO_RESPONSE);
            if (r == null) return;
            var flag = (State.AlterBaseInfoFlag)request.OpFlag;
            if (flag != State.AlterBaseInfoFlag.only_alter_avater)
            {
                string name = (request.Name ?? "").Trim();
                if (name.Length == 0)
                {
                    Result(s, Msg.MSG_UPDATE_BASE_INFO_RESPONSE, State.ResponseResult.ErrorInvalid);
                    return;
                }
                if (name.Length > 16)
                {
                    Result(s, Msg.MSG_UPDATE_BASE_INFO_RESPONSE, State.ResponseResult.ErrorTooLength);
                    return;
                }
                if (s.Server.Records.ById.Values.Any(o => o != r && o.Name == name))
                {
                    Result(s, Msg.MSG_UPDATE_BASE_INFO_RESPONSE, State.ResponseResult.ErrorNameHasExisted);
                    return;
                }
                r.Name = name;
            }
            if (flag != State.AlterBaseInfoFlag.only_alter_name)
            {
                r.AvatarId = request.AvatarId;
                if (!r.Avatars.Contains(request.AvatarId)) r.Avatars.Add(request.AvatarId);
            }
            s.Send(Msg.MSG_UPDATE_BASE_INFO_RESPONSE, CCUpdateBaseInfoResponse.CreateBuilder().SetResult(Ok).SetBaseData(Proto.BaseData(r)).Build());
        }

        /// <summary>How long an issued code stays valid (the client counts it down from token_valid_time).</summary>
        private const long CodeValidMillis = 5 * 60 * 1000;

        /// <summary>42: a six-digit code for an email address or phone number, kept for the link or the restore.</summary>
        private static void ThirdToken(Session s, byte[] body)
        {
            var request = CCGetThirdTokenRequest.ParseFrom(body);
            Record r = Auth(s, request.Id, Msg.MSG_GET_THIRD_TOKEN_RESPONSE);
            if (r == null) return;
            CCThirdAccountItem item = request.Item;
            var kind = (State.EuThirdAccountType)item.Type;
            if (kind == State.EuThirdAccountType.eu_third_type_social || string.IsNullOrEmpty(item.Id))
            {
                Result(s, Msg.MSG_GET_THIRD_TOKEN_RESPONSE, State.ResponseResult.ErrThirdAccountInvalidType);
                return;
            }
            Record owner = FindLinked(s.Server, kind, item.Id);
            if (request.IsLink && owner != null && owner != r)
            {
                Result(s, Msg.MSG_GET_THIRD_TOKEN_RESPONSE, State.ResponseResult.ErrThirdAccountLinkedToAnother);
                return;
            }
            if (!request.IsLink && owner == null)
            {
                Result(s, Msg.MSG_GET_THIRD_TOKEN_RESPONSE, State.ResponseResult.ErrThirdAccountNotLinked);
                return;
            }
            r.PendingCode = new ThirdCode
            {
                Kind = item.Type, Address = item.Id, ForLink = request.IsLink,
                Code = Rng.Next(0, 1000000).ToString("D6"), ValidUntil = Proto.Now + CodeValidMillis,
            };
            // The code would go out by mail or text message; the stand-in writes it to its log.
            s.Server.Log("code " + r.PendingCode.Code + " for " + kind + " " + item.Id);
            s.Send(Msg.MSG_GET_THIRD_TOKEN_RESPONSE, CCGetThirdTokenResponse.CreateBuilder().SetResult(Ok).SetTokenValidTime(CodeValidMillis).Build());
        }

        private static bool CodeMatches(Record r, CCThirdAccountItem item)
        {
            ThirdCode code = r.PendingCode;
            return code != null && code.Kind == item.Type && code.Address == item.Id && code.Code == item.Token
                && code.ValidUntil >= Proto.Now;
        }

        private static Record FindLinked(Server server, State.EuThirdAccountType kind, string id)
        {
            return server.Records.ById.Values.FirstOrDefault(x =>
                kind == State.EuThirdAccountType.eu_third_type_mail ? x.Email == id
                : kind == State.EuThirdAccountType.eu_third_type_phone ? x.Phone == id
                : x.FacebookId == id);
        }

        /// <summary>40: link an email or phone (the code from 42 must match) or a Facebook id to this account.</summary>
        private static void Link(Session s, byte[] body)
        {
            var request = CCLinkThirdAccountRequest.ParseFrom(body);
            Record r = Auth(s, request.Id, Msg.MSG_LINK_THIRD_ACCOUNT_RESPONSE);
            if (r == null) return;
            CCThirdAccountItem item = request.Item;
            var kind = (State.EuThirdAccountType)item.Type;
            Record owner = FindLinked(s.Server, kind, item.Id);
            State.ResponseResult result = State.ResponseResult.Ok;
            if (string.IsNullOrEmpty(item.Id)) result = State.ResponseResult.ErrThirdAccountInvalidType;
            else if (owner != null && owner != r) result = State.ResponseResult.ErrThirdAccountLinkedToAnother;
            else if (kind == State.EuThirdAccountType.eu_third_type_social ? string.IsNullOrEmpty(item.Token) : !CodeMatches(r, item))
                result = State.ResponseResult.ErrThirdAccountTokenInvalid;
            if (result != State.ResponseResult.Ok)
            {
                Result(s, Msg.MSG_LINK_THIRD_ACCOUNT_RESPONSE, result);
                return;
            }
            if (kind == State.EuThirdAccountType.eu_third_type_mail) r.Email = item.Id;
            else if (kind == State.EuThirdAccountType.eu_third_type_phone) r.Phone = item.Id;
            else r.FacebookId = item.Id;
            r.PendingCode = null;
            if (r.LinkRewardState == (int)State.LinkRewardState.link_reward_state_nil)
                r.LinkRewardState = (int)State.LinkRewardState.link_reward_state_will_reward;
            s.Send(Msg.MSG_LINK_THIRD_ACCOUNT_RESPONSE, CCLinkThirdAccountResponse.CreateBuilder().SetResult(Ok)
                .SetUserAccount(Proto.UserAccount(r)).SetLinkThirdRewardStatus(Proto.LinkThirdRewardStatus(r)).Build());
        }

        /// <summary>41: gives back the account linked to that email, phone (code from 42) or Facebook id.</summary>
        private static void Restore(Session s, byte[] body)
        {
            var request = CCRestoreAccountRequest.ParseFrom(body);
            Record r = Auth(s, request.Id, Msg.MSG_RESTORE_ACCOUNT_RESPONSE);
            if (r == null) return;
            CCThirdAccountItem item = request.Item;
            var kind = (State.EuThirdAccountType)item.Type;
            Record owner = FindLinked(s.Server, kind, item.Id);
            State.ResponseResult result = State.ResponseResult.Ok;
            if (owner == null || string.IsNullOrEmpty(item.Id)) result = State.ResponseResult.ErrThirdAccountNotLinked;
            else if (kind == State.EuThirdAccountType.eu_third_type_social ? string.IsNullOrEmpty(item.Token) : !CodeMatches(r, item))
                result = State.ResponseResult.ErrThirdAccountTokenInvalid;
            if (result != State.ResponseResult.Ok)
            {
                Result(s, Msg.MSG_RESTORE_ACCOUNT_RESPONSE, result);
                return;
            }
            r.PendingCode = null;
            s.Record = owner;
            s.Server.Log("account " + r.Id + " restored to " + owner.Id);
            s.Send(Msg.MSG_RESTORE_ACCOUNT_RESPONSE, CCRestoreAccountResponse.CreateBuilder().SetResult(Ok)
                .SetUserAccount(Proto.UserAccount(owner)).SetBaseData(Proto.BaseData(owner)).Build());
        }

        /// <summary>44: the one-time reward for a linked account.</summary>
        private static void LinkReward(Session s, byte[] body)
        {
            Record r = Auth(s, CCGainLinkThirdAccountRewardRequest.ParseFrom(body).Id, Msg.MSG_LINK_THIRD_ACCOUNT_REWARD_RESPONSE);
            if (r == null) return;
            if (r.LinkRewardState != (int)State.LinkRewardState.link_reward_state_will_reward)
            {
                Result(s, Msg.MSG_LINK_THIRD_ACCOUNT_REWARD_RESPONSE,
                    r.LinkRewardState == (int)State.LinkRewardState.link_reward_state_rewarded ? State.ResponseResult.ErrorRewarded : State.ResponseResult.ErrorNotCond);
                return;
            }
            r.LinkRewardState = (int)State.LinkRewardState.link_reward_state_rewarded;
            Items.Give(s.Server, r, Items.Currency, Items.Gem, LinkRewardGems);
            s.Send(Msg.MSG_LINK_THIRD_ACCOUNT_REWARD_RESPONSE, CCGainLinkThirdAccountRewardResponse.CreateBuilder().SetResult(Ok).Build());
            // The answer holds no user data: the new balance follows as user data.
            s.Send(Msg.MSG_USER_DATA_RESPONSE, CCUserDataResponse.CreateBuilder().SetResult(Ok).SetUserData(Proto.UserData(s.Server, r)).Build());
        }

        /// <summary>Gems given once for linking an account.</summary>
        internal const int LinkRewardGems = 20;

        private static void Sync(Session s, byte[] body)
        {
            Record r = Auth(s, CCSyncUserAccountRequest.ParseFrom(body).Id, Msg.MSG_SYNC_USER_ACCOUNT_RESPONSE);
            if (r == null) return;
            r.SyncAccountFlag = false;
            s.Send(Msg.MSG_SYNC_USER_ACCOUNT_RESPONSE, CCSyncUserAccountResponse.CreateBuilder().SetResult(Ok).SetUserAccount(Proto.UserAccount(r)).Build());
        }
    }
}
