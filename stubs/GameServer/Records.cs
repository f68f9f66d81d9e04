// The game-server stand-in (not the real game server): one small record per account, and the set of them,
// kept in memory and, when Server.DataFile is set, in a JSON file between runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    /// <summary>A weapon, bullet or part the account owns: level (0 not yet unlocked) and cards or rounds held.</summary>
    public sealed class Owned
    {
        public int Type { get; set; }
        public int Id { get; set; }
        public int Lv { get; set; }
        public int Num { get; set; }
    }

    /// <summary>A crate slot of the timed (VS) crates: state 0 empty, 1 locked, 2 unlocking since OpenTime, 3 opened.</summary>
    public sealed class TimeBox
    {
        public int Type { get; set; }
        public int Id { get; set; }
        public long OpenTime { get; set; }
        public int State { get; set; }
        public int LocId { get; set; }
    }

    /// <summary>An item of a reward, price or mail attachment (type, id, number).</summary>
    public sealed class Thing
    {
        public int Type { get; set; }
        public int Id { get; set; }
        public long Num { get; set; }

        public Thing() { }
        public Thing(int type, int id, long num) { Type = type; Id = id; Num = num; }
    }

    public sealed class Offer
    {
        public int Id { get; set; }
        public int BuyCnt { get; set; }
    }

    public sealed class Promotion
    {
        public int Type { get; set; }
        public int Id { get; set; }
        public long StartTime { get; set; }
        public long EndTime { get; set; }
        public int ShowCnt { get; set; }
    }

    public sealed class Mail
    {
        public long Id { get; set; }
        public int Type { get; set; }
        public string Subject { get; set; } = "";
        public string Content { get; set; } = "";
        public string SenderName { get; set; } = "";
        public List<Thing> Attachments { get; set; } = new List<Thing>();
        public long ValidEnd { get; set; }
        public int State { get; set; }          // State.MailState: 0 unread, 1 read, 2 reward collected
    }

    public sealed class ArenaRecord
    {
        public int Cup { get; set; }
        public int All { get; set; }
        public int Win { get; set; }
    }

    /// <summary>The settings the client keeps on the server (CCSettingStatus).</summary>
    public sealed class Settings
    {
        public int AlterAvatarBehaviour { get; set; }
        public bool AlterName { get; set; }
        public bool TutorialOpenBox { get; set; }
        public bool TutorialUpgrade { get; set; }
        public bool TutorialEquip { get; set; }
        public bool TutorialBuySpecialoffer { get; set; }
        public bool TutorialMatch { get; set; }
        public bool TutorialShoot { get; set; }
    }

    /// <summary>A six-digit code issued for an email address or phone number (42), used by the link (40) or restore (41).</summary>
    public sealed class ThirdCode
    {
        public int Kind { get; set; }           // State.EuThirdAccountType
        public string Address { get; set; } = "";
        public string Code { get; set; } = "";
        public long ValidUntil { get; set; }
        public bool ForLink { get; set; }
    }

    /// <summary>One account.</summary>
    public sealed class Record
    {
        public string Id { get; set; } = "";
        public string Token { get; set; } = "";
        public string Name { get; set; } = "";
        public int AvatarId { get; set; }
        public int RegionId { get; set; }
        public long Coin { get; set; }
        public long Gem { get; set; }
        public long Cup { get; set; }
        public long Exp { get; set; }
        public int Lv { get; set; } = 1;

        public List<Owned> Weapons { get; set; } = new List<Owned>();
        /// <summary>Equipped id by item type (gun, sight, support plate, handle, muzzle, bullet).</summary>
        public Dictionary<int, int> Equipped { get; set; } = new Dictionary<int, int>();
        public List<int> Avatars { get; set; } = new List<int>();
        public List<Thing> ComBoxes { get; set; } = new List<Thing>();
        public List<TimeBox> TimeBoxes { get; set; } = new List<TimeBox>();
        /// <summary>Free entry tickets by arena id.</summary>
        public Dictionary<int, long> FreeTickets { get; set; } = new Dictionary<int, long>();

        public List<Offer> Offers { get; set; } = new List<Offer>();
        public long OffersRefreshTime { get; set; }
        public List<Promotion> Promotions { get; set; } = new List<Promotion>();

        public List<Mail> Mails { get; set; } = new List<Mail>();
        public long NextMailId { get; set; } = 1;

        public Dictionary<int, ArenaRecord> Arenas { get; set; } = new Dictionary<int, ArenaRecord>();
        public Dictionary<int, int> StageStars { get; set; } = new Dictionary<int, int>();
        public int Matches { get; set; }
        public int Wins { get; set; }
        public int Shots { get; set; }
        public int CenterHits { get; set; }

        /// <summary>Achievement ids whose reward was collected.</summary>
        public List<int> AchRewarded { get; set; } = new List<int>();

        public int DailyNthDay { get; set; }
        public int DailyWeekCnt { get; set; } = 1;
        /// <summary>Day number (days since 1970, UTC) of the last daily login claim; -1 never.</summary>
        public long DailyClaimDay { get; set; } = -1;
        /// <summary>Whether today's daily reward was doubled by a video (36).</summary>
        public bool DailyDoubled { get; set; }

        public int AccWinProgress { get; set; }
        public long AccWinRefreshTime { get; set; }
        public int CycleOwnCnt { get; set; }
        public long CycleRefreshTime { get; set; }

        /// <summary>Videos watched by video reward type, and by incentive type.</summary>
        public Dictionary<int, int> VideoWatched { get; set; } = new Dictionary<int, int>();
        public Dictionary<int, int> IncentiveWatched { get; set; } = new Dictionary<int, int>();
        public long VideoDay { get; set; } = -1;
        /// <summary>Video codes already paid (35, 36).</summary>
        public List<string> VideoCodes { get; set; } = new List<string>();

        /// <summary>Week of the last weekly leaderboard award collected (28), and of the last result shown (29).</summary>
        public long WorldRewardWeek { get; set; } = -1;
        public long WorldResultShownWeek { get; set; } = -1;

        public string Email { get; set; } = "";
        public string Phone { get; set; } = "";
        public string FacebookId { get; set; } = "";
        public int LinkRewardState { get; set; }   // State.LinkRewardState
        public ThirdCode PendingCode { get; set; }
        public bool SyncAccountFlag { get; set; }

        public Settings Settings { get; set; } = new Settings();

        public Owned FindOwned(int type, int id)
        {
            return Weapons.FirstOrDefault(w => w.Type == type && w.Id == id);
        }

        /// <summary>The owned entry, made (at level 0) when missing.</summary>
        public Owned GetOwned(int type, int id)
        {
            Owned owned = FindOwned(type, id);
            if (owned == null)
            {
                owned = new Owned { Type = type, Id = id };
                Weapons.Add(owned);
            }
            return owned;
        }

        public int EquippedId(int type)
        {
            return Equipped.TryGetValue(type, out int id) ? id : 0;
        }

        public ArenaRecord Arena(int id)
        {
            if (!Arenas.TryGetValue(id, out ArenaRecord arena))
            {
                arena = new ArenaRecord();
                Arenas[id] = arena;
            }
            return arena;
        }
    }

    /// <summary>All accounts, by id.</summary>
    public sealed class Records
    {
        private static readonly JsonSerializerOptions Json = new JsonSerializerOptions { WriteIndented = true };
        private string path;
        private string saved;

        public Dictionary<string, Record> ById { get; set; } = new Dictionary<string, Record>();

        public Record Find(string id)
        {
            if (string.IsNullOrEmpty(id)) return null;
            return ById.TryGetValue(id, out Record record) ? record : null;
        }

        public void Add(Record record)
        {
            ById[record.Id] = record;
        }

        internal static Records Load(string path)
        {
            Records records = null;
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                string text = File.ReadAllText(path);
                records = JsonSerializer.Deserialize<Records>(text, Json);
                if (records != null) records.saved = text;
            }
            records ??= new Records();
            records.path = path;
            return records;
        }

        internal void Save()
        {
            if (string.IsNullOrEmpty(path)) return;
            string text = JsonSerializer.Serialize(this, Json);
            if (text == saved) return;
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
            File.WriteAllText(path, text);
            saved = text;
        }
    }
}
