/*
 * Links the platform billing layer with the game server. Init creates billing with the SKU list
 * from config. PrepareBuyItemRequest records the wanted item in StoreMgr, then either starts a
 * platform purchase for its SKU or, when no SKU maps or the test flag is set, sends the buy
 * request straight to the server. CertifyPurchase maps a platform product id back to an item and
 * sends it with token and payload. CheckPurchaseCertifySucess tells the platform to finish a
 * purchase once the server's response carries an accepted result.
 */
using System;
using Sniper.Util;
using Sniper.FileType.ConfigItem;
using Sniper.ProtoBuf;


namespace Sniper.Mgr{                                                                  //计金管理器
    public static class DealMgr
    {
        /// <summary>
        /// When true, items that have a SKU also skip the platform and go straight to the server
        /// with test_token.
        /// </summary>
        private static bool is_test = false;
        private static string test_token = "nil";

        #region Instance Function
        private static ConfigFileDataMgr Game_ConfigFileMgr { get { return GameData.Instance().ConfigFileMgr; } }
        private static NetMgr m_NetMgr { get { return SniperNetWork.Instance.NetMgr; } }

        /// <summary>
        /// 初始化计金
        /// </summary>
        public static void Init()
        {
            // The SKU list comes from the purchase config and is logged before billing is created
            // with it.
            string skuArray = Game_ConfigFileMgr.DollarCfg.GetSkuArray();
            UnityEngine.Debug.LogWarning("skuArray=" + skuArray);
            Platform.CreateBilling(skuArray);
         }

        /// <summary>
        /// 检查是否有未认证消耗的订单
        /// </summary>
        public static void CheckHasPurchaseNeedCertify()
        {
            Platform.CheckHasPurchaseNeedCertify();
        }

        /// <summary>
        /// 若服务器返回后临时认证成功，则消耗这个认证订单
        /// </summary>
        /// <param name="resp"></param>
        public static void CheckPurchaseCertifySucess(CCBuyItemResponse resp)
        {
            // Only results 0 and 7 lead to a platform call; any other result, or an empty product
            // id, leaves the platform untouched.
            if (resp.Result == 0 || resp.Result == 7)
            {
                String productId = resp.BillData.ProductId;
                if (!String.IsNullOrEmpty(productId))
                {
                    Platform.PurchaseCertifySucess(productId);
                }
            }
        }

        /// <summary>
        /// 向google发出购买请求
        /// </summary>
        /// <param name="itemType"></param>
        /// <param name="itemId"></param>
        /// <param name="itemNum"></param>
        public static void PrepareBuyItemRequest(int itemType, int itemId, int itemNum)
        {
            //itemId对应的SkuId
            string sku = Game_ConfigFileMgr.DollarCfg.GetSkuByPurchaseItem(new ComItem(itemType, itemId, itemNum));
            // Recorded before any branch, so StoreMgr holds the requested item even on the path
            // where only the platform purchase is started.
            BaseMgr<StoreMgr>.Instance.SetBuyItem(itemType, itemId, itemNum);
            UnityEngine.Debug.Log("sku= " + sku + ", itemType=" + itemType + ",itemId=" + itemId);
            if (!String.IsNullOrEmpty(sku))
            {
                if (is_test)
                {
                    m_NetMgr.SendBuyItemRequest(itemType, itemId, itemNum,
                     String.Empty, String.Empty,
                      test_token, String.Empty,
                      (int)BaseMgr<StoreMgr>.Instance.GetPurchaseDiamondPayReasone());
                }
                else
                {
                    // No server request is sent on this path; only the platform purchase for the
                    // SKU is started.
                    Platform.Billing(sku);
                }
            }
            else
            {
                // With no SKU the item is bought without the platform. Product id, package name
                // and payload are empty, and the token is test_token.
                m_NetMgr.SendBuyItemRequest(itemType, itemId, itemNum,
               String.Empty, String.Empty,
                test_token, String.Empty,
                (int)BaseMgr<StoreMgr>.Instance.GetPurchaseDiamondPayReasone());
            }
        }

        /// <summary>
        /// 向服务器发出计金请求
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="packageName"></param>
        /// <param name="token"></param>
        /// <param name="payload"></param>
        public static void CertifyPurchase(String productId, String packageName, String token, String payload)
        {
            // An unknown product id ends here, with no server request and no StoreMgr update.
            ComItem purchaseItem = Game_ConfigFileMgr.DollarCfg.GetPurchaseItemBySku(productId);
            if (purchaseItem == null) { return; }
            // Stores the item mapped from this product id, replacing whatever
            // PrepareBuyItemRequest recorded.
            BaseMgr<StoreMgr>.Instance.SetBuyItem(purchaseItem.m_Type, purchaseItem.m_Id, (int)purchaseItem.m_Num);

            int itemType = purchaseItem.m_Type;
            int itemId = purchaseItem.m_Id;
            int itemNum = (int)purchaseItem.m_Num;

            m_NetMgr.SendBuyItemRequest(itemType,
                itemId,
                itemNum,
                productId,
                packageName,
                token, payload, (int)BaseMgr<StoreMgr>.Instance.GetPurchaseDiamondPayReasone());
        }
        #endregion
    }
}
