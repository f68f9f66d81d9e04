/*
 * Relays store clicks and purchase results to registered listeners, and tracks whether the daily
 * special offers have changed since the player last looked. The last-seen refresh time is
 * persisted in PlayerPrefs. Special-offer queries request data from the server and return false
 * until the status is INITED. Purchase success is reported only for the item last passed to
 * SetBuyItem, and promotion packages trigger a promotion refresh. Daily-login reward responses
 * close the free bonus panel after a delay chosen by reward type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sniper.FileType.UserItem;
using Sniper.ProtoBuf;
using Sniper.Util;
using UnityEngine;

namespace Sniper.Mgr
{
	
	
	public class StoreMgr : BaseMgr<StoreMgr>
	{
		#region Model PlayerPrefs.

		private const string RefreshTime_StoreSpecialOffer_Key = "RefreshTime_StoreSpecialOffer_Key";

		#endregion

		/// <summary>
		/// 商城特惠点击事件。
		/// </summary>
		private System.Action<int> onClickDaily;
		/// <summary>
		/// Each click event has a matching Register/UnRegister pair below; the On... methods invoke
		/// it only when at least one listener is attached.
		/// </summary>
		private System.Action<int> onClickGold;
		private System.Action<int> onClickDiamond;
		private System.Action<int> onClickBullet;
		private System.Action<int> onSuperPopShow;

		/// <summary>
		/// Arguments are item type, id and count; the SuperSale variant adds one of the
		/// SuperSale_Purchase_ constants.
		/// </summary>
		private System.Action<int,int,int> onPurchaseSuccess;
		private System.Action<int,int,int,int> onPurchaseSuccessSuperSale;

		/// <summary>
		/// 当前购买钻石的来源。
		/// </summary>
		private State.PayReasone purchaseDiamond_PayReasone;


		/// <summary>
		/// 用户购买的物品信息。
		/// </summary>
		private Sniper.FileType.UserItem.ComItem buyItem;

		public const int SuperSale_Purchase_Store = 0;
		public const int SuperSale_Purchase_Pop = 1;

		/// <summary>
		/// Defaults to the store source until SetSuperSalePopOrStore changes it.
		/// </summary>
		private int superSale_Purchase_Pop_Or_Store = SuperSale_Purchase_Store;

		/// <summary>
		/// -1 means the player has not yet looked at any special-offer refresh.
		/// </summary>
		private long looked_RefreshTime_StoreSpecialOffer = -1;

		/// <summary>
		/// The number of special-offer slots IsCurrencyNoCollect scans, indexes 0 to 2.
		/// </summary>
		private int Daily_StoreSpecialOffer_Count = 3;

		public StoreMgr ()
		{
			looked_RefreshTime_StoreSpecialOffer = long.Parse (PlayerPrefs.GetString (RefreshTime_StoreSpecialOffer_Key, "-1"));
		}

		#region Game Data

		ConfigFileDataMgr Game_ConfigFileMgr {
			get {
				return GameData.Instance ().ConfigFileMgr;
			}
		}

		PlayerAssetData Game_PlayerAssetData {
			get {
				return GameData.Instance ().PlayerAssetData;
			}
		}

		NetData Game_NetData {
			get {
				return GameData.Instance ().NetData;
			}
		}
		
		NetMgr m_NetMgr {
			get {
				return SniperNetWork.Instance.NetMgr;
			}
		}

		#endregion

		public void OnDailyDaily (int dailyId)
		{
			if (null != onClickDaily) {
				onClickDaily (dailyId);
			}
		}

		public void OnClickGold (int goldId)
		{
			if (null != onClickGold) {
				onClickGold (goldId);
			}
		}

		public void OnClickDiamond (int diamondId)
		{
			if (null != onClickDiamond) {
				onClickDiamond (diamondId);
			}
		}

		public void OnClickBullet (int bulletId)
		{
			if (null != onClickBullet) {
				onClickBullet (bulletId);
			}
		}

		public void OnSuperPopShow (int id)
		{
			if (null != onSuperPopShow) {
				onSuperPopShow (id);
			}
		}


		public bool IsAppearNewDaily ()
		{

			if (Game_NetData.Event_CCStoreSpecialStatus.Real_NetDataState != NetDataState.INITED) {
				SendStoreSpeicalOffer ();
				return false;
			} else {
				// For example, a stored 1000 against a server refresh time of 2000 reports a new
				// offer until LookedAppearNewDaily saves 2000.
				if (Game_PlayerAssetData.RefreshTime_StoreSpecialOffer == looked_RefreshTime_StoreSpecialOffer) {
					return false;
				} else {
					return true;
				}

			}
		}

		public void LookedAppearNewDaily ()
		{
			looked_RefreshTime_StoreSpecialOffer = Game_PlayerAssetData.RefreshTime_StoreSpecialOffer;
			PlayerPrefs.SetString (RefreshTime_StoreSpecialOffer_Key, Game_PlayerAssetData.RefreshTime_StoreSpecialOffer.ToString ());
		}

		public void SendStoreSpeicalOffer ()
		{
			// Skips sending while a request is in flight, so repeated queries send at most one
			// request at a time.
			if (Game_NetData.Event_CCStoreSpecialStatus.Real_NetDataState != NetDataState.RUNNING) {
				Game_NetData.Event_CCStoreSpecialStatus.Handle_Request ();
				m_NetMgr.SendRefreshStoreSpeicalOfferRequest ();
			}
		}

		public bool IsCurrencyNoCollect ()
		{
			
			if (Game_NetData.Event_CCStoreSpecialStatus.Real_NetDataState != NetDataState.INITED) {
				SendStoreSpeicalOffer ();
				return false;
			} else {
				for (int i = 0; i < Daily_StoreSpecialOffer_Count; i++) {
					StoreSpecialOfferItem item = Game_PlayerAssetData.GetStoreSpecialOfferState (i);
					Sniper.FileType.ConfigItem.StoreSpecialOfferCfgItem staticItem = Game_ConfigFileMgr.StoreSpecialOfferCfg [item.m_ComItem.m_Id];

					// Returns true as soon as any slot whose configured goods type is 0 has a buy
					// count of zero or less.
					if (staticItem.m_GoodsItem.m_Type == 0 && item.m_BuyCount <= 0) {
						return true;
					}
				}
			}
			return false;
		}


		public State.PayReasone GetPurchaseDiamondPayReasone ()
		{
			return purchaseDiamond_PayReasone;
		}

		public void SetPurchaseDiamondPayReasone (State.PayReasone payReasone)
		{
			purchaseDiamond_PayReasone = payReasone;
		}

		public void ResetPurchaseDiamondPayReasone ()
		{
			purchaseDiamond_PayReasone = State.PayReasone.pay_reason_none;
			// Also clears the info held by UICurrencyNotEnough, so both start from
			// pay_reason_none.
			UICurrencyNotEnough.SetInfo (State.ConsumeResult.OK,State.PayReasone.pay_reason_none);
		}


		public void SetBuyItem (int type, int id, int num)
		{
			// One ComItem is created lazily and reused; each call overwrites it, so only the most
			// recent item is reported on success.
			if(null == buyItem)
			{
				buyItem = new ComItem ();
			}
			buyItem.UpdateData (type, id, num);
		}

		public void Handle_BuyItemResponse (CCBuyItemResponse response)
		{
			// Both Ok and ErrorConsumed count as success. Nothing fires before SetBuyItem has been
			// called, and buyItem stays set afterwards.
			if (null != response 
				&& null != buyItem
				&& (response.Result == (int)State.ResponseResult.Ok || response.Result == (int)State.ResponseResult.ErrorConsumed)) 
			{
				if (onPurchaseSuccess != null) 
				{
					onPurchaseSuccess (buyItem.m_Type, buyItem.m_Id, (int)buyItem.m_Num);
				}
				if (onPurchaseSuccessSuperSale != null) 
				{
					onPurchaseSuccessSuperSale (buyItem.m_Type, buyItem.m_Id, (int)buyItem.m_Num,superSale_Purchase_Pop_Or_Store);
				}

				// 促销商品购买成功后,重新刷新促销商品数据.
				if(buyItem.m_Type == (int)Item.ItemType.StoreTrigPmtPkg
					|| buyItem.m_Type == (int)Item.ItemType.StoreComPmtPkg
					|| buyItem.m_Type == (int)Item.ItemType.StoreFestPmtPkg)
				{
					BaseMgr<StoreMgr>.Instance.SendPromotionRequest ();
				}
			}
		}

		public void SetSuperSalePopOrStore (int value) {
			superSale_Purchase_Pop_Or_Store = value;
		}


		/// <summary>
		/// 发送这个协议之后要更新服务器的高级促销商品的功能.
		/// 因为，SuperSale购买成功的界面可以是从SuperSale或者是商店来的.
		/// 并且，礼包，月卡和成长礼包的购买成功要刷新时间推进促销的状态
		/// </summary>
		public void SendPromotionRequest ()
		{
			// Here the request is sent before Handle_Request; the RUNNING check keeps duplicate
			// requests from overlapping.
			if (Game_NetData.Event_CCPromotionStatus.Real_NetDataState != NetDataState.RUNNING) {
				m_NetMgr.SendPromotionRequest ();
				Game_NetData.Event_CCPromotionStatus.Handle_Request ();
			}
		}


		/// <summary>
		/// 是不是正在领取日登奖励
		/// </summary>
		private bool isDailyLoginRewarding = false;
		
		public bool IsDailyLoginRewarding {
			get { return isDailyLoginRewarding;}
			set { isDailyLoginRewarding = value;}
		}
		
		/// <summary>
		/// 处理日登奖励的状态
		/// </summary>
		public void Handle_DailyLoginRewardStatus (CCDailyLoginRewardStatus ccDailyLoginRewardStatus,IList<CCRewardItem> rewardItems)
		{
			List<RewardItem> items = new List<RewardItem> ();
			foreach (CCRewardItem rewardItem in rewardItems) {
				items.Add (new RewardItem (rewardItem));
			}

			// Only the first reward item picks the closing path. Currency closes after 1.5
			// seconds, a box closes after a zero-second wait, and anything else closes at once
			// with fade-out off.
			if (IsDailyLoginRewarding && ccDailyLoginRewardStatus.Rewarded && items.Count > 0) {
				if (Item.IsItemCurrency (items [0].m_WantComItem.m_Type, items [0].m_WantComItem.m_Id)) {//如果奖励是金币或钻石。
					MonoHelper.MyStartCoroutine (DelayCloseDailyPanel (1.5f));
				} else if (Item.IsItemBox (items [0].m_WantComItem.m_Type, -1)) {//如果等于资源礼包
					MonoHelper.MyStartCoroutine (DelayCloseDailyPanel (0));
				} else {
					GameObject go = UIMgr.Instance.GetPanelObj (UIMgr.UIPanelType.UIFreeBonus);
					if (null != go) {
						PanelBase panel = go.GetComponent<PanelBase> ();
						if (null != panel) {
							panel.m_IsFadeOut = false;
						}
						UIMgr.Instance.DisablePanel (UIMgr.UIPanelType.UIFreeBonus);
					}
				}
			}  
		}
		
		IEnumerator DelayCloseDailyPanel (float delay)
		{
			// Runs through MonoHelper because this manager is not itself a MonoBehaviour able to
			// start coroutines.
			yield return new WaitForSeconds (delay);
			UIMgr.Instance.DisablePanel (UIMgr.UIPanelType.UIFreeBonus);
		}
		
		
		/// <summary>
		/// Every Register/UnRegister method rejects null with false; otherwise it combines or
		/// removes the delegate and returns true, even if the listener was never added.
		/// </summary>
		public bool RegisterOnClickDailyListener (System.Action<int> listener)
		{
			if (null == listener) {
				return false;
			}
			onClickDaily += listener;
			
			return true;
		}
		
		public bool UnRegisterOnClickDailyListener (System.Action<int> listener)
		{
			if (null == listener) {
				return false;
			}
			onClickDaily -= listener;
			
			return true;
		}
		
		
		
		public bool RegisterOnClickGoldListener (System.Action<int> listener)
		{
			if (null == listener) {
				return false;
			}
			onClickGold += listener;
			
			return true;
		}
		
		public bool UnRegisterOnClickGoldListener (System.Action<int> listener)
		{
			if (null == listener) {
				return false;
			}
			onClickGold -= listener;
			
			return true;
		}
		
		public bool RegisterOnClickDiamondListener (System.Action<int> listener)
		{
			if (null == listener) {
				return false;
			}
			onClickDiamond += listener;
			
			return true;
		}
		
		public bool UnRegisterOnClickDiamondListener (System.Action<int> listener)
		{
			if (null == listener) {
				return false;
			}
			onClickDiamond -= listener;
			
			return true;
		}
		
		
		public bool RegisterOnClickBulletListener (System.Action<int> listener)
		{
			if (null == listener) {
				return false;
			}
			onClickBullet += listener;
			
			return true;
		}
		
		public bool UnRegisterOnClickBulletListener (System.Action<int> listener)
		{
			if (null == listener) {
				return false;
			}
			onClickBullet -= listener;
			
			return true;
		}
		
		public bool RegisterOnSuperPopShowListener (System.Action<int> listener)
		{
			if (null == listener) {
				return false;
			}
			onSuperPopShow += listener;
			
			return true;
		}
		
		public bool UnRegisterOnSuperPopShowListener (System.Action<int> listener)
		{
			if (null == listener) {
				return false;
			}
			onSuperPopShow -= listener;
			
			return true;
		}

		public bool RegisterOnPurchaseSuccessListener (System.Action<int,int,int> listener)
		{
			if (null == listener) {
				return false;
			}
			onPurchaseSuccess += listener;
			
			return true;
		}
		
		public bool UnRegisterOnPurchaseSuccessListener (System.Action<int,int,int> listener)
		{
			if (null == listener) {
				return false;
			}
			onPurchaseSuccess -= listener;
			
			return true;
		}


		public bool RegisterOnPurchaseSuccessSuperSaleListener (System.Action<int,int,int,int> listener)
		{
			if (null == listener) {
				return false;
			}
			onPurchaseSuccessSuperSale += listener;
			
			return true;
		}

		public bool UnRegisterOnPurchaseSuccessSuperSaleListener (System.Action<int,int,int,int> listener)
		{
			if (null == listener) {
				return false;
			}
			onPurchaseSuccessSuperSale -= listener;
			
			return true;
		}



	}
}
