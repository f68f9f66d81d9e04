/*
 * Models one special store offer: the offered item, its price item, the number of times it was
 * bought, a quality level and a local id. Offers come from defaults, from plain values or from a
 * CCStoreSpecialOfferState message. In the message case the price falls back to the store config
 * when the message carries no prices.
 */
using System;
using UnityEngine;
using Sniper.ProtoBuf;
using Sniper.FileType.ConfigItem;

namespace Sniper.FileType.UserItem
{
    public class StoreSpecialOfferItem
    {
        public ComItem m_ComItem;
        public int m_BuyCount;
        public int m_Quality = 1;
        public int m_LocalId;
        public ComItem m_PricesItem;

        /// <summary>
        /// Static, so one value is shared by all offers; nothing here reads or writes it.
        /// </summary>
        public static long refreshTime_StoreSpecialOffer = 0;

        public StoreSpecialOfferItem()
        {
            m_ComItem = new ComItem(0, 0, 1);
            m_BuyCount = 0;
            m_Quality = 1;
            m_PricesItem = new ComItem(0, 0, 1);
        }

        public StoreSpecialOfferItem(CCStoreSpecialOfferState ccStoreSpecialOfferState)
        {
            try
            {
                if (ccStoreSpecialOfferState.HasItem)
                {
                    m_ComItem = new ComItem(ccStoreSpecialOfferState.Item.Type, ccStoreSpecialOfferState.Item.Id, ccStoreSpecialOfferState.Item.Num);
                }
                if (ccStoreSpecialOfferState.HasBuyCnt)
                {
                    m_BuyCount = ccStoreSpecialOfferState.BuyCnt;
                }
                if (ccStoreSpecialOfferState.HasQuality)
                {
                    m_Quality = ccStoreSpecialOfferState.Quality;
                }
                // Only the first price entry is used; any further entries in PricesList are
                // ignored.
                if (ccStoreSpecialOfferState.PricesCount > 0)
                {
                    m_PricesItem = new ComItem(ccStoreSpecialOfferState.PricesList[0].Type, ccStoreSpecialOfferState.PricesList[0].Id, ccStoreSpecialOfferState.PricesList[0].Num);
                }
                else
                {
                    // The config lookup uses the offered item's id, so it needs m_ComItem to have
                    // been set from Item above; when the lookup returns null, m_PricesItem stays
                    // unset.
                    var item = GameData.Instance().ConfigFileMgr.StoreSpecialOfferCfg[m_ComItem.m_Id];
                    if (item != null)
                    {
                        m_PricesItem = new ComItem(item.m_PricesItem.m_Type, item.m_PricesItem.m_Id, item.m_PricesItem.m_Num);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("CCStoreSpecialOfferState error!!! " + ex.Message);
            }
        }

        public StoreSpecialOfferItem(int type, int id, long num, int buyCount, int quality)
        {
            // num is narrowed to int for ComItem, and the price defaults to type 0, id 0, count 1.
            m_ComItem = new ComItem(type, id, (int)num);
            m_BuyCount = buyCount;
            m_Quality = quality;
            m_PricesItem = new ComItem(0, 0, 1);
        }

        public void SetLocalId(int localId)
        {
            m_LocalId = localId;
        }
    }
}
