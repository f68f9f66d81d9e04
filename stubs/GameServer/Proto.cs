// The game-server stand-in (not the real game server): the item codes the client and its config tables use,
// giving and charging items on a record, and the record as the CC* messages the client's handlers read.
using System;
using System.Collections.Generic;
using System.Linq;
using Sniper.ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// Item type codes (CCItem.type, the first value of a config item cell), as the client sends them
    /// (SendEquipWeaponRequest 1..6, DealMgr.PrepareBuyItemRequest 200..203, Prop_Change, the crate types of
    /// BoxCfgItem.m_BoxType, free tickets 8). A currency is type 0 with id 0 coin, 1 gem (CardWeaponPopover's
    /// upgrade cost check, StoreSpecialOfferItem's default price).
    /// </summary>
    public static class Items
    {
        public const int Currency = 0, Gun = 1, Sight = 2, SupportPlate = 3, Handle = 4, Muzzle = 5, Bullet = 6, FreeTicket = 8;
        public const int VsBox = 100, AccWinBox = 101, FreeBox = 102, ComBox = 103;
        public const int PromoEquip = 150, PromoSkill = 151, PromoParts = 152;
        public const int StoreCoin = 200, StoreGem = 201, StoreBullet = 202, StoreSpecialOffer = 203, StoreBox = 204;
        public const int Dollar = 300;
        public const int Coin = 0, Gem = 1;

        public static readonly int[] WeaponTypes = { Gun, Sight, SupportPlate, Handle, Muzzle };

        /// <summary>The table listing items of a weapon or part type.</summary>
        public static string TableOf(int type)
        {
            switch (type)
            {
                case Gun: return "GunCfg";
                case Sight: return "SightCfg";
                case SupportPlate: return "CheekpieceCfg";
                case Handle: return "HandleCfg";
                case Muzzle: return "MuzzleCfg";
                case Bullet: return "BulletCfg";
                case VsBox: return "VsBoxCfg";
                case AccWinBox: return "AccWinBoxCfg";
                case FreeBox: return "FreeBoxCfg";
                case ComBox: return "ComBoxCfg";
                default: return null;
            }
        }

        public static bool IsBox(int type) => type >= VsBox && type <= ComBox;

        /// <summary>Adds an item to the record (currency, cards, rounds, crates, tickets, avatars).</summary>
        public static void Give(Server server, Record r, int type, int id, long num)
        {
            switch (type)
            {
                case Currency:
                    if (id == Gem) r.Gem += num; else r.Coin += num;
                    break;
                case Gun: case Sight: case SupportPlate: case Handle: case Muzzle: case Bullet:
                    r.GetOwned(type, id).Num += (int)num;
                    break;
                case FreeTicket:
                    r.FreeTickets[id] = (r.FreeTickets.TryGetValue(id, out long t) ? t : 0) + num;
                    break;
                case VsBox:
                    for (long i = 0; i < num; i++)
                    {
                        TimeBox slot = r.TimeBoxes.FirstOrDefault(b => b.State == 0);
                        if (slot == null) break;  // every slot full: not kept
                        slot.Type = type; slot.Id = id; slot.State = 1; slot.OpenTime = 0;
                    }
                    break;
                case AccWinBox: case FreeBox: case ComBox:
                    Thing box = r.ComBoxes.FirstOrDefault(b => b.Type == type && b.Id == id);
                    if (box == null) r.ComBoxes.Add(new Thing(type, id, num)); else box.Num += num;
                    break;
                default:
                    server.Log("give: item type " + type + " id " + id + " not kept");
                    break;
            }
        }

        public static long Balance(Record r, int currencyId) => currencyId == Gem ? r.Gem : r.Coin;

        /// <summary>Takes a currency price from the record; false (and nothing taken) when it holds too little.</summary>
        public static bool TryPay(Record r, int currencyId, long num)
        {
            if (num <= 0) return true;
            if (Balance(r, currencyId) < num) return false;
            if (currencyId == Gem) r.Gem -= num; else r.Coin -= num;
            return true;
        }

        public static CCItem ToItem(int type, int id, long num) => CCItem.CreateBuilder().SetType(type).SetId(id).SetNum(num).Build();

        public static CCRewardItem Reward(int type, int id, long num) =>
            CCRewardItem.CreateBuilder().SetState(0).SetItem(ToItem(type, id, num)).Build();
    }

    /// <summary>The record as the messages the client reads.</summary>
    public static class Proto
    {
        public static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        public const long Day = 86400000L;
        public static long Today => Now / Day;

        public static CCUserAccount UserAccount(Record r)
        {
            return CCUserAccount.CreateBuilder().SetId(r.Id).SetToken(r.Token).SetThirdAccount(
                CCThirdAccountInfo.CreateBuilder()
                    .SetSocialId(r.FacebookId.Length > 0 ? "fb_" + r.FacebookId : "nil")
                    .SetMailAddr(r.Email.Length > 0 ? r.Email : "nil")
                    .SetPhoneNo(r.Phone.Length > 0 ? r.Phone : "nil").Build()).Build();
        }

        private static CCWeaponItem Weapon(Record r, int type, int id)
        {
            Owned owned = r.FindOwned(type, id);
            return CCWeaponItem.CreateBuilder().SetId(id).SetLv(owned?.Lv ?? 0).SetNum(owned?.Num ?? 0).Build();
        }

        public static CCEquippedWeapon Equipped(Record r)
        {
            return CCEquippedWeapon.CreateBuilder()
                .SetGun(Weapon(r, Items.Gun, r.EquippedId(Items.Gun)))
                .SetBullet(Weapon(r, Items.Bullet, r.EquippedId(Items.Bullet)))
                .SetSight(Weapon(r, Items.Sight, r.EquippedId(Items.Sight)))
                .SetSupportPlate(Weapon(r, Items.SupportPlate, r.EquippedId(Items.SupportPlate)))
                .SetHandle(Weapon(r, Items.Handle, r.EquippedId(Items.Handle)))
                .SetMuzzle(Weapon(r, Items.Muzzle, r.EquippedId(Items.Muzzle))).Build();
        }

        public static CCBaseData BaseData(Record r)
        {
            return CCBaseData.CreateBuilder().SetId(r.Id).SetName(r.Name).SetCoin(r.Coin).SetGem(r.Gem).SetCup(r.Cup)
                .SetExp(r.Exp).SetLv(r.Lv).SetAvatarId(r.AvatarId)
                .SetSocialId(r.FacebookId.Length > 0 ? "fb_" + r.FacebookId : "nil")
                .SetRegionId(r.RegionId).SetScore((int)r.Cup).SetEquippedWeapon(Equipped(r))
                .SetSyncAccountFlag(r.SyncAccountFlag).Build();
        }

        private static IEnumerable<CCWeaponItem> Owned(Record r, int type) =>
            r.Weapons.Where(w => w.Type == type).Select(w => CCWeaponItem.CreateBuilder().SetId(w.Id).SetLv(w.Lv).SetNum(w.Num).Build());

        public static CCAssetData AssetData(Server server, Record r)
        {
            var b = CCAssetData.CreateBuilder()
                .AddRangeGuns(Owned(r, Items.Gun)).AddRangeBullets(Owned(r, Items.Bullet)).AddRangeSights(Owned(r, Items.Sight))
                .AddRangeSupportPlates(Owned(r, Items.SupportPlate)).AddRangeHandles(Owned(r, Items.Handle))
                .AddRangeMuzzles(Owned(r, Items.Muzzle))
                .AddRangeAvatars(r.Avatars.Select(a => Items.ToItem(7, a, 1)))
                .AddRangeComBoxes(r.ComBoxes.Where(c => c.Num > 0).Select(c => CCComBoxItem.CreateBuilder().SetType(c.Type).SetId(c.Id).SetNum((int)c.Num).Build()))
                .AddRangeTimeBoxes(r.TimeBoxes.Select(t => CCTimeBoxItem.CreateBuilder().SetType(t.Type).SetId(t.Id).SetOt(t.OpenTime).SetState(t.State).SetLocId(t.LocId).Build()))
                .AddRangeFreeEnterTickets(r.FreeTickets.Where(t => t.Value > 0).Select(t => Items.ToItem(Items.FreeTicket, t.Key, t.Value)))
                .SetRelatedData(CCAssetRelatedData.CreateBuilder().SetStoreSpecialStatus(Store.SpecialStatus(server, r)).Build());
            return b.Build();
        }

        public static CCUserData UserData(Server server, Record r)
        {
            return CCUserData.CreateBuilder().SetBaseData(BaseData(r)).SetAssetData(AssetData(server, r)).Build();
        }

        public static CCSettingStatus SettingStatus(Record r)
        {
            Settings s = r.Settings;
            return CCSettingStatus.CreateBuilder().SetAlterAvatarBehaviour(s.AlterAvatarBehaviour).SetAlterName(s.AlterName)
                .SetTutorialOpenBox(s.TutorialOpenBox).SetTutorialUpgrade(s.TutorialUpgrade).SetTutorialEquip(s.TutorialEquip)
                .SetTutorialBuySpecialoffer(s.TutorialBuySpecialoffer).SetTutorialMatch(s.TutorialMatch)
                .SetTutorialShoot(s.TutorialShoot).Build();
        }

        public static CCLinkThirdRewardStatus LinkThirdRewardStatus(Record r) =>
            CCLinkThirdRewardStatus.CreateBuilder().SetFbRewardState(r.LinkRewardState).Build();
    }
}
