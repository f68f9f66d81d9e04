/*
 * Holds the player's owned assets in dictionaries keyed by item id, list position or location id,
 * and serves lookups for them. UpdatePlayerInfoAssertData applies a server CCAssetData message:
 * guns and parts are merged into what is already held, while bullets, avatars, combo boxes, time
 * boxes and free tickets are rebuilt from scratch. It then passes store offer and box states to
 * UpdateStecialStatus when present and asks the arsenal manager to refresh weapon state.
 * UpdateStecialStatus ends by refreshing the UI and crate-opening managers, so every full asset
 * update triggers a redraw.
 */
using UnityEngine;
using System.Collections.Generic;
using Sniper.FileType.UserItem;
using Sniper.Mgr;

public class PlayerAssetData
{
	// 枪械信息
	private Dictionary<int, WeaponItem> User_Guns = new Dictionary<int, WeaponItem> ();
	// 子弹信息
	private Dictionary<int, WeaponItem> User_Bullets = new Dictionary<int, WeaponItem> ();
	// 配件信息
	private Dictionary<int, WeaponItem> User_Parts = new Dictionary<int, WeaponItem> ();

	// 头像列表
	private Dictionary<int, AvatarItem> User_Avatars = new Dictionary<int, AvatarItem> ();

	// 时间宝箱信息
	private Dictionary<int, TimeBoxItem> User_TimeBoxs = new Dictionary<int, TimeBoxItem> ();

	//商店特惠信息 ...全局使用状态....除特殊ui,多半为领取购买判断状态
	private Dictionary<int, StoreSpecialOfferItem> User_StoreSpecialOfferStates = new Dictionary<int, StoreSpecialOfferItem> ();
	//商店宝箱信息 ...全局使用状态....除特殊ui,多半为领取购买判断状态
	private Dictionary<int, StoreSpecialOfferItem> User_StoreBoxStates = new Dictionary<int, StoreSpecialOfferItem> ();
	
	//组合箱信息
	private Dictionary<int, ComBoxItem> User_ComBoxs = new Dictionary<int, ComBoxItem> ();
	
	// 免费门票信息
	private Dictionary<int, ComItem> User_FreeEnterTickets = new Dictionary<int, ComItem> ();
	public PlayerAssetData ()
	{
	}

	public int BoxTimeCount{ get { return 4;} }

	/// <summary>
	/// True as soon as any time box has m_StateLoc equal to 2; false when there are no time boxes.
	/// </summary>
	public bool IsBoxTimeOpening{ get { foreach(TimeBoxItem item in User_TimeBoxs.Values) { if(item.m_StateLoc == 2){ return true;} } return false;} }

	/// <summary>
	/// An owned gun comes back as a new WeaponItem built from the stored one; an unknown id gets a
	/// fresh item with the id and three zeros, so callers never receive null. The bullet and part
	/// getters below follow the same rule.
	/// </summary>
	public WeaponItem GetGunInfoItem (int gunId)
	{
		WeaponItem item;
		if (User_Guns.TryGetValue (gunId, out item)) {
			return new WeaponItem (item);
		} else {
			item = new WeaponItem (gunId, 0, 0, 0);
			return item;
		}
	}
	
	public WeaponItem GetBulletInfoItem (int bulletId)
	{
		WeaponItem item;
		if (User_Bullets.TryGetValue (bulletId, out item)) {
			return new WeaponItem (item);
		} else {
			item = new WeaponItem (bulletId, 0, 0, 0);
			return item;
		}
	}
	
	public WeaponItem GetPartInfoItem (int partID)
	{
		WeaponItem item;
		if (User_Parts.TryGetValue (partID, out item)) {
			return new WeaponItem (item);
		} else {
			item = new WeaponItem (partID, 0, 0, 0);
			return item;
		}
	}
	
	/// <summary>
	/// Returns the live dictionary, so changes made by a caller alter the stored avatar list.
	/// </summary>
	public Dictionary<int, AvatarItem> GetAvatars ()
	{
		return User_Avatars;
	}
	
	/// <summary>
	/// Keys here are positions in the last received ComBoxes list, not box ids.
	/// </summary>
	public ComBoxItem GetComBox (int id)
	{
		ComBoxItem item;
		if (User_ComBoxs.TryGetValue (id, out item)) {
			return item;
		}
		return null;
	}

	public TimeBoxItem GetTimeBoxs(int localId)
	{
		TimeBoxItem ret;
		if (User_TimeBoxs.TryGetValue(localId, out ret)) {
			return ret;	
		}
		return null;
	}
	
	/// <summary>
	/// Keys are positions in the last received offer list; a missing key is logged and gives null.
	/// </summary>
	public StoreSpecialOfferItem GetStoreSpecialOfferState (int userSpecialOfferId)
	{
		StoreSpecialOfferItem ret;
		if (User_StoreSpecialOfferStates.TryGetValue(userSpecialOfferId, out ret)) {
			return ret;	
		}
		Debug.Log("GetStoreSpecialOfferState userSpecialOfferId =" + userSpecialOfferId + " Non-existent!!!");
		return null;
	}
	
	public StoreSpecialOfferItem GetStoreBoxState (int userBoxId)
	{
		StoreSpecialOfferItem ret;
		if(User_StoreBoxStates.TryGetValue(userBoxId, out ret))
		{
			return ret;
		}
		Debug.Log("GetStoreBoxState userBoxId =" + userBoxId + " Non-existent!!!");
		return null;
	}

	/// <summary>
	/// Reads a static field, so the value is shared across instances and survives updates that
	/// carry no refresh time.
	/// </summary>
	public long RefreshTime_StoreSpecialOffer{
		get{
			return StoreSpecialOfferItem.refreshTime_StoreSpecialOffer;
		}
	}

	/// <summary>
	/// Unknown arenas get a placeholder of type 8 with count 0 instead of null.
	/// </summary>
	public ComItem GetFreeEnterTickets (int arenaId)
	{
		ComItem ret = null;
		if (User_FreeEnterTickets.TryGetValue (arenaId, out ret)) {
			return ret;
		}
		return new ComItem (8, arenaId, 0);
	}
	
	/// <summary>
	/// Only a bullet id that is already held is affected, and the count is clamped at zero: 3 held
	/// minus 5 gives 0, not -2.
	/// </summary>
	public void ConsumeBullet(int id,int num = 1)
	{
		WeaponItem item;
		if (User_Bullets.TryGetValue(id,out item))
		{
			item.m_Num -= num;
			item.m_Num = item.m_Num < 0 ? 0 : item.m_Num;
		}
	}
	
	public void UpdatePlayerInfoAssertData (Sniper.ProtoBuf.CCAssetData playerAssetData)
	{
		WeaponItem item = null;
		// Guns are merged: existing entries are updated in place, new ids added, and guns absent
		// from the message stay.
		for (int i = 0; i < playerAssetData.GunsCount; i++) {
			if (User_Guns.TryGetValue (playerAssetData.GunsList [i].Id, out item)) {
				item.UpdateData (playerAssetData.GunsList [i]);
			} else {
				User_Guns.Add (playerAssetData.GunsList [i].Id, new WeaponItem (playerAssetData.GunsList[i]));
			}
		}
		
		// Cleared first, so the lookup below only finds an entry when the message repeats a bullet
		// id, which is then updated rather than added twice.
		User_Bullets.Clear();
		for (int i = 0; i < playerAssetData.BulletsCount; i++) {
			if (User_Bullets.TryGetValue (playerAssetData.BulletsList [i].Id, out item)) {
				item.UpdateData (playerAssetData.BulletsList [i]);
			} else {
				User_Bullets.Add (playerAssetData.BulletsList [i].Id, new WeaponItem (playerAssetData.BulletsList [i]));
			}
		}
		
		// Sights, support plates, handles and muzzles all share one part dictionary, so equal ids
		// across these kinds update one entry.
		for (int i = 0; i < playerAssetData.SightsCount; i++) {
			if (User_Parts.TryGetValue (playerAssetData.SightsList [i].Id, out item)) {
				item.UpdateData (playerAssetData.SightsList [i]);
			} else {
				User_Parts.Add (playerAssetData.SightsList [i].Id, new WeaponItem (playerAssetData.SightsList [i]));
			}
		}
		
		for (int i = 0; i < playerAssetData.SupportPlatesCount; i++) {
			if (User_Parts.TryGetValue (playerAssetData.SupportPlatesList [i].Id, out item)) {
				item.UpdateData (playerAssetData.SupportPlatesList [i]);
			} else {
				User_Parts.Add (playerAssetData.SupportPlatesList [i].Id, new WeaponItem (playerAssetData.SupportPlatesList [i]));
			}
		}
		
		for (int i = 0; i < playerAssetData.HandlesCount; i++) {
			if (User_Parts.TryGetValue (playerAssetData.HandlesList [i].Id, out item)) {
				item.UpdateData (playerAssetData.HandlesList [i]);
			} else {
				User_Parts.Add (playerAssetData.HandlesList [i].Id, new WeaponItem (playerAssetData.HandlesList [i]));
			}
		}
		
		for (int i = 0; i < playerAssetData.MuzzlesCount; i++) {
			if (User_Parts.TryGetValue (playerAssetData.MuzzlesList [i].Id, out item)) {
				item.UpdateData (playerAssetData.MuzzlesList [i]);
			} else {
				User_Parts.Add (playerAssetData.MuzzlesList [i].Id, new WeaponItem (playerAssetData.MuzzlesList [i]));
			}
		}
		
		User_Avatars.Clear ();
		for (int i = 0; i < playerAssetData.AvatarsCount; i++) {
			// Every avatar is stored with value 1; Add throws if the message repeats an avatar id.
			User_Avatars.Add (playerAssetData.AvatarsList [i].Id, new AvatarItem (playerAssetData.AvatarsList [i].Id, 1));
		}
		User_ComBoxs.Clear ();
		for (int i = 0; i < playerAssetData.ComBoxesCount; i++) {
			User_ComBoxs.Add (i, new ComBoxItem (playerAssetData.ComBoxesList [i]));
		}
		
		User_TimeBoxs.Clear();
		for (int i = 0; i < playerAssetData.TimeBoxesCount; i++)
		{
			// Keyed by LocId, which GetTimeBoxs expects; a repeated LocId makes Add throw.
			User_TimeBoxs.Add(playerAssetData.TimeBoxesList[i].LocId, new TimeBoxItem(playerAssetData.TimeBoxesList[i]));
		}

		User_FreeEnterTickets.Clear();
		for (int i = 0; i < playerAssetData.FreeEnterTicketsCount; i++) {
			ComItem addCom = new ComItem(playerAssetData.FreeEnterTicketsList[i]);
			// The type is forced to 8 to match the placeholder GetFreeEnterTickets builds.
			addCom.m_Type = 8;
			User_FreeEnterTickets.Add(addCom.m_Id, addCom);
		}	
		
		// Store states are left as they were when the message carries no related data.
		if (playerAssetData.HasRelatedData)
		{
			UpdateStecialStatus(playerAssetData.RelatedData.StoreSpecialStatus);
		}
		
		if (BaseMgr<ArsenalMgr>.Instance != null)
		{
			BaseMgr<ArsenalMgr>.Instance.RefreshWeaponState();
		}
	}
	
	public void UpdateStecialStatus(Sniper.ProtoBuf.CCStoreSpecialStatus ccStoreSpecialStatus){
		try{
		// Any exception from here to the refresh time is logged and swallowed, so the dictionaries
		// may be left partly filled while UpdateUI still runs.
		User_StoreSpecialOfferStates.Clear();
		for (int i = 0; i < ccStoreSpecialStatus.SpecialOfferStatesCount; i++)
		{
			StoreSpecialOfferItem specialOffer = new StoreSpecialOfferItem(ccStoreSpecialStatus.SpecialOfferStatesList[i]);
			// The local id is the list position, so lookups depend on the server's list order.
			specialOffer.m_LocalId = i;
			User_StoreSpecialOfferStates.Add(specialOffer.m_LocalId, specialOffer);			
		}
		
		User_StoreBoxStates.Clear();
		for (int i = 0; i < ccStoreSpecialStatus.BoxStatesCount; i++) 
		{
			StoreSpecialOfferItem box = new StoreSpecialOfferItem(ccStoreSpecialStatus.BoxStatesList[i]);
			box.m_LocalId = i;
			User_StoreBoxStates.Add(box.m_LocalId, box);
		}
		// Without a refresh time in the message, the previous static value is kept.
		if(ccStoreSpecialStatus.HasRefreshTime){
			StoreSpecialOfferItem.refreshTime_StoreSpecialOffer = ccStoreSpecialStatus.RefreshTime;
		}
	}catch(System.Exception e){
			Debug.LogError("CCStoreSpecialStatus error !!!");
			Debug.LogException(e);
		}

		UpdateUI();
	}
	
	void UpdateUI()
	{
		if(null != UIMgr.Instance)
		{
			UIMgr.Instance.UpdateUI();
		}
		
		BaseMgr<CrateOpenMgr>.Instance.UpdateOpenCrate();
	}
}
