// The game-server stand-in (not the real game server): the arsenal (equip, upgrade) and the store (coins for
// gems, bullets, the daily special offers and store crates, gift packages and promotions, real-money gems),
// prices and goods from the game's config tables.
using System;
using System.Collections.Generic;
using System.Linq;
using Sniper.ProtoBuf;

namespace GameServer
{
    public static class Store
    {
        private static readonly Random Rng = new Random();

        /// <summary>Daily special offers shown at once (StoreMgr.Daily_StoreSpecialOffer_Count), and store crates (UIBattleFieldChest's cards).</summary>
        private const int OfferCount = 3, StoreBoxCount = 3;

        internal static void Register(Server server)
        {
            server.On(Msg.MSG_EQUIP_WEAPON_REQUEST, Equip);
            server.On(Msg.MSG_UPGRADE_WEAPON_REQUEST, Upgrade);
            server.On(Msg.MSG_BUY_ITEM_REQUEST, Buy);
            server.On(Msg.MSG_REFRESH_STORE_SPEICALOFFER_REQUEST, RefreshSpecialOffer);
            server.On(Msg.MSG_GET_PROMOTION_REQUEST, GetPromotion);
            server.On(Msg.MSG_UPDATE_PROMOTION_ITEM_REQUEST, UpdatePromotion);
        }

        #region arsenal
        /// <summary>21: equip an owned weapon, part or bullet.</summary>
        private static void Equip(Session s, byte[] body)
        {
            var request = CCEquipWeaponRequest.ParseFrom(body);
            Record r = Account.Auth(s, request.Id, Msg.MSG_EQUIP_WEAPON_RESPONSE);
            if (r == null) return;
            CCItem item = request.Item;
            if (item.Type != Items.Bullet && !Items.WeaponTypes.Contains(item.Type))
            {
                Account.Result(s, Msg.MSG_EQUIP_WEAPON_RESPONSE, State.ResponseResult.ErrorInvalid);
                return;
            }
            if (r.FindOwned(item.Type, item.Id) == null)
            {
                Account.Result(s, Msg.MSG_EQUIP_WEAPON_RESPONSE, State.ResponseResult.ErrorNotOwn);
                return;
            }
            r.Equipped[item.Type] = item.Id;
            s.Send(Msg.MSG_EQUIP_WEAPON_RESPONSE, CCEquipWeaponResponse.CreateBuilder().SetResult(Account.Ok).SetItem(item)
                .SetBaseData(Proto.BaseData(r)).Build());
        }

        /// <summary>
        /// 22: raise a weapon's or part's level. As the client reads m_UpgradeCosts: per level "money||cards", the
        /// money a currency (id 0 coin, 1 gem), the cards taken from those held; the cost of level lv is entry lv.
        /// </summary>
        private static void Upgrade(Session s, byte[] body)
        {
            var request = CCUpgradeWeaponRequest.ParseFrom(body);
            Record r = Account.Auth(s, request.Id, Msg.MSG_UPGRADE_WEAPON_RESPONSE);
            if (r == null) return;
            CCItem item = request.Item;
            State.ResponseResult result = TryUpgrade(s.Server, r, item.Type, item.Id);
            if (result != State.ResponseResult.Ok)
            {
                Account.Result(s, Msg.MSG_UPGRADE_WEAPON_RESPONSE, result);
                return;
            }
            s.Send(Msg.MSG_UPGRADE_WEAPON_RESPONSE, CCUpgradeWeaponResponse.CreateBuilder().SetResult(Account.Ok).SetItem(item)
                .SetUserData(Proto.UserData(s.Server, r)).Build());
        }

        internal static State.ResponseResult TryUpgrade(Server server, Record r, int type, int id)
        {
            Owned owned = r.FindOwned(type, id);
            if (owned == null) return State.ResponseResult.ErrorNotOwn;
            CfgRow row = Items.WeaponTypes.Contains(type) ? server.Tables[Items.TableOf(type)][id] : null;
            if (row == null) return State.ResponseResult.ErrorCanNotUpgrade;
            int top = row.Int("m_LvToplimit");
            if (owned.Lv + 1 >= top) return State.ResponseResult.ErrorTopLimit;
            List<List<CfgItem>> costs = row.Groups("m_UpgradeCosts");
            if (costs.Count == 0 || costs.Any(c => c.Count < 2)) return State.ResponseResult.ErrorCanNotUpgrade;
            List<CfgItem> cost = costs[Math.Clamp(owned.Lv, 0, costs.Count - 1)];
            CfgItem money = cost[0], cards = cost[1];
            if (owned.Num < cards.Num || Items.Balance(r, money.Id) < money.Num) return State.ResponseResult.ErrorNotEnough;
            Items.TryPay(r, money.Id, money.Num);
            owned.Num -= (int)cards.Num;
            owned.Lv++;
            return State.ResponseResult.Ok;
        }
        #endregion

        #region store
        /// <summary>What a purchase costs and gives.</summary>
        private sealed class Goods
        {
            public CfgItem Price;
            public List<CfgItem> Items = new List<CfgItem>();
            public bool RealMoney;
        }

        /// <summary>
        /// 17: buy coins (200), gems (201, real money), bullets (202), a special offer (203), a store crate (204 with
        /// the StoreBoxCfg id, or the crate's own type and id), a gift package or promotion (150-152). The price is taken from the record (ErrorNotEnough when it holds
        /// too little); a real-money price is never credited: the billing stand-in answers unpaid.
        /// </summary>
        private static void Buy(Session s, byte[] body)
        {
            var request = CCBuyItemRequest.ParseFrom(body);
            Record r = Account.Auth(s, request.Id, Msg.MSG_BUY_ITEM_RESPONSE);
            if (r == null) return;
            Server server = s.Server;
            CCItem item = request.Item;
            if (Items.IsBox(item.Type))
            {
                // a crate named by its own type and id: the store crate of the day that holds it
                CfgRow storeBox = server.Tables["StoreBoxCfg"].Rows.FirstOrDefault(x => r.Offers.Any(o => o.Id == -x.Id)
                    && x.Item("m_Goods")?.Type == item.Type && x.Item("m_Goods")?.Id == item.Id);
                if (storeBox != null) item = Items.ToItem(Items.StoreBox, storeBox.Id, item.Num);
            }
            CCBillData bill = request.BillData;
            Goods goods = Find(server, r, item.Type, item.Id);
            var response = CCBuyItemResponse.CreateBuilder().SetBillData(bill);
            if (goods == null)
            {
                s.Send(Msg.MSG_BUY_ITEM_RESPONSE, response.SetResult((int)State.ResponseResult.ErrorNotSell).Build());
                return;
            }
            string sku = Sku(server, item.Type, item.Id);
            if (goods.RealMoney || sku.Length > 0)
            {
                server.Log("real-money purchase of " + item.Type + "/" + item.Id + " not paid (product '" + bill.ProductId + "')");
                s.Send(Msg.MSG_BUY_ITEM_RESPONSE, response.SetResult((int)State.ResponseResult.ErrorInvalid).Build());
                return;
            }
            else if (!Items.TryPay(r, goods.Price.Id, goods.Price.Num))
            {
                s.Send(Msg.MSG_BUY_ITEM_RESPONSE, response.SetResult((int)State.ResponseResult.ErrorNotEnough).Build());
                return;
            }
            Bought(server, r, item.Type, item.Id);
            foreach (CfgItem g in goods.Items) Items.Give(server, r, g.Type, g.Id, g.Num);
            response.SetResult(Account.Ok).SetUserData(Proto.UserData(server, r));
            // shown by UIGetReward; a crate among them also goes to the owned crates, which the client then opens (19)
            foreach (CfgItem g in goods.Items) response.AddRitems(Items.Reward(g.Type, g.Id, g.Num));
            s.Send(Msg.MSG_BUY_ITEM_RESPONSE, response.Build());
        }

        /// <summary>The sku of a real-money item (DollarCfg: an item in use whose purchase item is this type and id), else "".</summary>
        private static string Sku(Server server, int type, int id)
        {
            foreach (CfgRow row in server.Tables["DollarCfg"].Rows)
            {
                CfgItem? purchase = row.Item("m_PurchaseItem");
                if (row.Int("m_Used") == 1 && purchase.HasValue && purchase.Value.Type == type && purchase.Value.Id == id)
                    return row.Str("m_Sku");
            }
            return "";
        }

        private static Goods Find(Server server, Record r, int type, int id)
        {
            Tables t = server.Tables;
            switch (type)
            {
                case Items.StoreCoin: return StoreGoods(t["StoreCoinCfg"][id]);
                case Items.StoreGem: return StoreGoods(t["StoreGemCfg"][id]);
                case Items.StoreBullet: return StoreGoods(t["StoreBulletCfg"][id]);
                case Items.StoreBox:
                    return r.Offers.Any(o => o.Id == -id) ? StoreGoods(t["StoreBoxCfg"][id]) : null;
                case Items.StoreSpecialOffer:
                {
                    Offer offer = r.Offers.FirstOrDefault(o => o.Id == id);
                    CfgRow row = t["StoreSpecialOfferCfg"][id];
                    Goods goods = StoreGoods(row);
                    if (offer == null || goods == null) return null;
                    int limit = row.Int("m_LimitBuyCnt", 1);
                    if (limit > 0 && offer.BuyCnt >= limit) return null;
                    goods.Price = OfferPrice(row, offer.BuyCnt);
                    return goods;
                }
                case Items.PromoEquip: case Items.PromoSkill: case Items.PromoParts:
                {
                    CfgRow row = GiftPkg(server, id);
                    if (row == null || !row.Item("m_Cost").HasValue) return null;
                    var goods = new Goods { Price = row.Item("m_Cost").Value };
                    goods.Items.AddRange(row.Items("m_Rewards"));
                    goods.RealMoney = goods.Price.Type == Items.Dollar;
                    return goods;
                }
                default: return null;
            }
        }

        private static Goods StoreGoods(CfgRow row)
        {
            if (row == null || !row.Item("m_Goods").HasValue || !row.Item("m_Prices").HasValue) return null;
            var goods = new Goods { Price = row.Item("m_Prices").Value };
            goods.Items.Add(row.Item("m_Goods").Value);
            goods.RealMoney = goods.Price.Type == Items.Dollar;
            return goods;
        }

        private static CfgRow GiftPkg(Server server, int id) => server.Tables["ComPmtGiftPkgCfg"][id] ?? server.Tables["TriggerGiftPkgCfg"][id];

        /// <summary>A special offer's price after buyCnt purchases: free offers (m_Free 2) cost nothing, each purchase multiplies it by m_BuyIncRate.</summary>
        private static CfgItem OfferPrice(CfgRow row, int buyCnt)
        {
            CfgItem price = row.Item("m_Prices") ?? new CfgItem(Items.Currency, Items.Coin, 0);
            float rate = row.Float("m_BuyIncRate", 1);
            long num = row.Int("m_Free") == 2 ? 0 : (long)Math.Round(price.Num * Math.Pow(rate > 0 ? rate : 1, buyCnt));
            return new CfgItem(price.Type, price.Id, num);
        }

        private static void Bought(Server server, Record r, int type, int id)
        {
            if (type == Items.StoreSpecialOffer) r.Offers.First(o => o.Id == id).BuyCnt++;
            if (type == Items.StoreBox) r.Offers.First(o => o.Id == -id).BuyCnt++;
            if (type >= Items.PromoEquip && type <= Items.PromoParts)
            {
                Promotion promo = r.Promotions.FirstOrDefault(p => p.Id == id);
                if (promo != null) promo.EndTime = Proto.Now;   // bought: gone until it comes round again
            }
        }

        /// <summary>Draws new special offers and store crates when their time is up (or when forced).</summary>
        internal static void RefreshOffers(Server server, Record r, bool force)
        {
            // due once the client's count of whole seconds left (UIStoreDaily) reaches zero
            if (!force && r.OffersRefreshTime - Proto.Now >= 1000 && r.Offers.Count > 0) return;
            int tier = Match.Tier(server, r);
            // a new account's first offers are the table's first ones: the tutorial's special offer (the 4x scope) among them
            var rows = server.Tables["StoreSpecialOfferCfg"].Rows;
            bool first = r.Offers.Count == 0;
            r.Offers.Clear();
            foreach (CfgRow row in first ? rows.Take(OfferCount).ToList() : Draw(rows.Where(x => x.Int("m_Tier") <= tier), OfferCount))
                r.Offers.Add(new Offer { Id = row.Id });
            // Store crates, of any tier (their cards show it), are kept beside the offers under negative ids.
            foreach (CfgRow row in Draw(server.Tables["StoreBoxCfg"].Rows, StoreBoxCount))
                r.Offers.Add(new Offer { Id = -row.Id });
            r.OffersRefreshTime = Proto.Now + (long)server.SpecialOfferPeriod.TotalMilliseconds;
        }

        private static List<CfgRow> Draw(IEnumerable<CfgRow> rows, int count) =>
            rows.OrderBy(_ => Rng.Next()).Take(count).OrderBy(x => x.Id).ToList();

        /// <summary>
        /// The offers as the client reads them (PlayerAssetData.UpdateStecialStatus: item id = config id, an offer's item
        /// number the number of goods, which CardStoreSpecialOffer shows for coins; first price).
        /// </summary>
        public static CCStoreSpecialStatus SpecialStatus(Server server, Record r)
        {
            var b = CCStoreSpecialStatus.CreateBuilder().SetRefreshTime(r.OffersRefreshTime);
            foreach (Offer offer in r.Offers)
            {
                bool box = offer.Id < 0;
                int id = Math.Abs(offer.Id);
                CfgRow row = server.Tables[box ? "StoreBoxCfg" : "StoreSpecialOfferCfg"][id];
                if (row == null) continue;
                CfgItem price = box ? row.Item("m_Prices") ?? new CfgItem(0, 0, 0) : OfferPrice(row, offer.BuyCnt);
                var state = CCStoreSpecialOfferState.CreateBuilder()
                    .SetItem(Items.ToItem(box ? Items.StoreBox : Items.StoreSpecialOffer, id, box ? 1 : row.Item("m_Goods")?.Num ?? 1))
                    .SetBuyCnt(offer.BuyCnt).SetQuality(Math.Max(1, row.Int("m_Quality", 1)))
                    .AddPrices(Items.ToItem(price.Type, price.Id, price.Num)).Build();
                if (box) b.AddBoxStates(state); else b.AddSpecialOfferStates(state);
            }
            return b.Build();
        }

        /// <summary>18: the special offers, drawn anew when their time is up.</summary>
        private static void RefreshSpecialOffer(Session s, byte[] body)
        {
            Record r = Account.Auth(s, CCRefreshStoreSpeicalOfferRequest.ParseFrom(body).Id, Msg.MSG_REFRESH_STORE_SPEICALOFFER_RESPONSE);
            if (r == null) return;
            RefreshOffers(s.Server, r, false);
            s.Send(Msg.MSG_REFRESH_STORE_SPEICALOFFER_RESPONSE, CCRefreshStoreSpeicalOfferResponse.CreateBuilder().SetResult(Account.Ok)
                .SetStoreSpecialStatus(SpecialStatus(s.Server, r)).Build());
        }
        #endregion

        #region promotions
        /// <summary>
        /// The gift packages on sale: the valid rows of ComPmtGiftPkgCfg, each for three days, coming round again
        /// m_CD after it ends or is bought. The promotion's type is the buy type (150-152) CardSuperSale sends.
        /// </summary>
        public static IEnumerable<CCPromotionItem> Promotions(Server server, Record r)
        {
            long now = Proto.Now;
            foreach (CfgRow row in server.Tables["ComPmtGiftPkgCfg"].Rows.Where(x => x.Int("m_Valid") == 1))
            {
                Promotion promo = r.Promotions.FirstOrDefault(p => p.Id == row.Id);
                if (promo == null)
                {
                    promo = new Promotion { Id = row.Id };
                    r.Promotions.Add(promo);
                }
                if (promo.EndTime <= now && (promo.EndTime == 0 || now >= promo.EndTime + Math.Max(0, row.Long("m_CD"))))
                {
                    promo.StartTime = now;
                    promo.EndTime = (Proto.Today + 3) * Proto.Day;
                }
                promo.Type = PromotionType(server, row.Id);
                if (promo.EndTime <= now) continue;
                yield return CCPromotionItem.CreateBuilder().SetType(promo.Type).SetId(promo.Id).SetStartTime(promo.StartTime)
                    .SetEndTime(promo.EndTime).SetClientShowCnt(promo.ShowCnt).Build();
            }
        }

        /// <summary>A gift package's buy type (150-152): the one its DollarCfg row sells it under, else 150.</summary>
        private static int PromotionType(Server server, int id)
        {
            foreach (CfgRow row in server.Tables["DollarCfg"].Rows)
            {
                CfgItem? purchase = row.Item("m_PurchaseItem");
                if (purchase.HasValue && purchase.Value.Id == id && purchase.Value.Type >= Items.PromoEquip && purchase.Value.Type <= Items.PromoParts)
                    return purchase.Value.Type;
            }
            return Items.PromoEquip;
        }

        /// <summary>34: the promotions on sale.</summary>
        private static void GetPromotion(Session s, byte[] body)
        {
            Record r = Account.Auth(s, CCGetPromotionRequest.ParseFrom(body).Id, Msg.MSG_GET_PROMOTION_RESPONSE);
            if (r == null) return;
            s.Send(Msg.MSG_GET_PROMOTION_RESPONSE, CCGetPromotionResponse.CreateBuilder().SetResult(Account.Ok).SetServerPush(false)
                .AddRangeItems(Promotions(s.Server, r).ToList()).Build());
        }

        /// <summary>46: the client counts a promotion shown.</summary>
        private static void UpdatePromotion(Session s, byte[] body)
        {
            var request = CCUpdatePromotionItemRequest.ParseFrom(body);
            Record r = s.Record ?? s.Server.Records.Find(request.Id);
            Promotion promo = r?.Promotions.FirstOrDefault(p => p.Id == request.Item.Id);
            if (promo != null) promo.ShowCnt = request.Item.ClientShowCnt;
            Account.Ack(s, Msg.MSG_UPDATE_PROMOTION_ITEM_REQUEST);
        }
        #endregion
    }
}
