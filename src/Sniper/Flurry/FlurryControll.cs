/*
 * Bridges game-manager events to analytics records sent through FlurryMgr.FlurryRecord. Awake
 * publishes the component as the static instance. Start loads the saved FlurryData, then
 * subscribes one handler per manager event. OnDestroy removes every subscription. Each handler
 * turns its event arguments into a record made of a FlurryTitleID category, a numeric sub-index
 * and the ids or values involved. Within a category, paired events use neighbouring indexes: show
 * or click gets one index and success or purchase gets the next. The three small classes at the
 * end each hold an id with one or two flags. Their constructor and UpdateData set the same fields.
 */
using UnityEngine;
using Sniper.Mgr;
using static State;
using Sniper.FileType;

namespace Sniper.Flurry{
	public class FlurryControl : MonoBehaviour {

		// 记录游戏数据
		public FlurryData m_FlurryData;

		/// <summary>
		/// Set in Awake and null before it. If several components exist, the last one to wake is
		/// the one returned.
		/// </summary>
		private static FlurryControl instance;
		public static FlurryControl Instance{
			get{ 
				return instance;
			}
		}

		void Awake()
		{
			instance = this;
		}

		void Start () 
		{
			// Prefs are loaded before listeners are registered, so m_FlurryData is already set
			// when the first event reaches a handler.
			m_FlurryData = RWData.Load<FlurryData>(FlurryData.prefsKey);
			RegisterListener();
		}

		void OnDestroy()
		{
			// Mirrors RegisterListener. Any handler added there needs its matching unregister call
			// here.
			UnRegisterListener();
		}

		#region Redord：追踪上传

		/// <summary>
		/// Registers the listener.
		/// </summary>
		private void RegisterListener(){

			// 竞速赛
			BaseMgr<ArenaMgr>.Instance.RegisterOnUnlock_FullCupListener(Arena_Unlock_FullCup);
			// Arena events: unlock and full cup, match entry, match result, and per-shot and total
			// scores.
			BaseMgr<ArenaMgr>.Instance.RegisterOnEnterGameListener(Arena_OnEnterGame);
			BaseMgr<ArenaMgr>.Instance.RegisterOnCompleteGameListener(Arena_OnCompleteGame);
			BaseMgr<ArenaMgr>.Instance.RegisterOnSingleScoreListener(Arena_OnSingleScore);
			BaseMgr<ArenaMgr>.Instance.RegisterOnTotalScoreListener(Arena_OnTotalScore);

			// 闯关
			BaseMgr<OfflineMgr>.Instance.RegisterOnEnterOfflineGameListener(Offline_EnterOfflineGame);
			BaseMgr<OfflineMgr>.Instance.RegisterOnCompleteOfflineGameListener(Offline_CompleteOfflineGame);

			// 武器库
			BaseMgr<ArsenalMgr>.Instance.RegisterOnWeaponStateListener(Arsenal_Unlock);
			BaseMgr<ArsenalMgr>.Instance.RegisterOnAttributeListener(Attribute);

			// 宝箱
			BaseMgr<BoxMgr>.Instance.RegisterOnVsBoxGetListener(Box_VsBox_GetCount);
			BaseMgr<BoxMgr>.Instance.RegisterOnVsBoxOpenGetListener(Box_VsBox_Open);
			// Box_ComBox_OnPurchase and Store_OnPurchase both listen to the same purchase event.
			// Each one filters by item type, so a single purchase can reach both.
			BaseMgr<StoreMgr>.Instance.RegisterOnPurchaseSuccessListener(Box_ComBox_OnPurchase);

			// 商店
			BaseMgr<StoreMgr>.Instance.RegisterOnClickDailyListener(Store_OnDailyClick);
			BaseMgr<StoreMgr>.Instance.RegisterOnClickGoldListener(Store_OnGoldClick);
			BaseMgr<StoreMgr>.Instance.RegisterOnClickDiamondListener(Store_OnDiamondClick);
			BaseMgr<StoreMgr>.Instance.RegisterOnClickBulletListener(Store_OnBulletClick);
			BaseMgr<StoreMgr>.Instance.RegisterOnPurchaseSuccessListener(Store_OnPurchase);

			// 超值礼包
			BaseMgr<StoreMgr>.Instance.RegisterOnSuperPopShowListener(SuperSale_OnPopShow);
			BaseMgr<StoreMgr>.Instance.RegisterOnPurchaseSuccessSuperSaleListener(SuperSale_OnPurchase);

			// 成就
			BaseMgr<AchMgr>.Instance.RegisterOnClaimAchListener(Ach_OnClickGetAchReward);

			// 引导
			Sniper.Tutorial.TutorialInfoMgr.Do_OnCompleteTutorialStep(Guide_CompleteStep, true);

			// 视频
			BaseMgr<VideoMgr>.Instance.RegisterOnShowVideoListener(Video_OnShowVideo);
			// Show events and their success events are registered separately, so a video that
			// fails to finish produces only the show record.
			BaseMgr<VideoMgr>.Instance.RegisterOnShowVideoSuccessListener(Video_OnShowVideoSuccess);
			BaseMgr<VideoMgr>.Instance.RegisterOnShowVideoIncentiveListener(Video_OnShowVideoIncentive);
			BaseMgr<VideoMgr>.Instance.RegisterOnShowVideoIncentiveSuccessListener(Video_OnShowVideoIncentiveSuccess);


		}

		/// <summary>
		/// Uns the register listener.
		/// </summary>
		private void UnRegisterListener(){

			// 竞速赛
			BaseMgr<ArenaMgr>.Instance.UnRegisterOnUnlock_FullCupListener(Arena_Unlock_FullCup);
			// Each call removes the same method reference that RegisterListener added. The
			// tutorial subscription is removed by calling the same method with false instead of
			// true.
			BaseMgr<ArenaMgr>.Instance.UnRegisterOnEnterGameListener(Arena_OnEnterGame);
			BaseMgr<ArenaMgr>.Instance.UnRegisterOnCompleteGameListener(Arena_OnCompleteGame);
			BaseMgr<ArenaMgr>.Instance.UnRegisterOnSingleScoreListener(Arena_OnSingleScore);
			BaseMgr<ArenaMgr>.Instance.UnRegisterOnTotalScoreListener(Arena_OnTotalScore);

			// 闯关
			BaseMgr<OfflineMgr>.Instance.UnRegisterOnEnterOfflineGameListener(Offline_EnterOfflineGame);
			BaseMgr<OfflineMgr>.Instance.UnRegisterOnCompleteOfflineGameListener(Offline_CompleteOfflineGame);

			// 武器库
			BaseMgr<ArsenalMgr>.Instance.UnRegisterOnWeaponStateListener(Arsenal_Unlock);
			BaseMgr<ArsenalMgr>.Instance.UnRegisterOnAttributeListener(Attribute);

			// 宝箱
			BaseMgr<BoxMgr>.Instance.UnRegisterOnVsBoxGetListener(Box_VsBox_GetCount);
			BaseMgr<BoxMgr>.Instance.UnRegisterOnVsBoxOpenGetListener(Box_VsBox_Open);
			BaseMgr<StoreMgr>.Instance.UnRegisterOnPurchaseSuccessListener(Box_ComBox_OnPurchase);

			// 商店
			BaseMgr<StoreMgr>.Instance.UnRegisterOnClickDailyListener(Store_OnDailyClick);
			BaseMgr<StoreMgr>.Instance.UnRegisterOnClickGoldListener(Store_OnGoldClick);
			BaseMgr<StoreMgr>.Instance.UnRegisterOnClickDiamondListener(Store_OnDiamondClick);
			BaseMgr<StoreMgr>.Instance.UnRegisterOnClickBulletListener(Store_OnBulletClick);
			BaseMgr<StoreMgr>.Instance.UnRegisterOnPurchaseSuccessListener(Store_OnPurchase);

			// 超值礼包
			BaseMgr<StoreMgr>.Instance.UnRegisterOnSuperPopShowListener(SuperSale_OnPopShow);
			BaseMgr<StoreMgr>.Instance.UnRegisterOnPurchaseSuccessSuperSaleListener(SuperSale_OnPurchase);

			// 成就
			BaseMgr<AchMgr>.Instance.UnRegisterOnClaimAchListener(Ach_OnClickGetAchReward);

			// 新手引导
			Sniper.Tutorial.TutorialInfoMgr.Do_OnCompleteTutorialStep(Guide_CompleteStep, false);

			// 视频
			BaseMgr<VideoMgr>.Instance.UnRegisterOnShowVideoListener(Video_OnShowVideo);
			BaseMgr<VideoMgr>.Instance.UnRegisterOnShowVideoSuccessListener(Video_OnShowVideoSuccess);
			BaseMgr<VideoMgr>.Instance.UnRegisterOnShowVideoIncentiveListener(Video_OnShowVideoIncentive);
			BaseMgr<VideoMgr>.Instance.UnRegisterOnShowVideoIncentiveSuccessListener(Video_OnShowVideoIncentiveSuccess);

		}

		#endregion

		#region	竞速赛

		/// <summary>
		/// Arena_s the unlock_ full cup.
		/// </summary>
		/// <param name="arenaId">Arena identifier.</param>
		/// <param name="unlock">If set to <c>true</c> unlock.</param>
		/// <param name="fullCup">If set to <c>true</c> full cup.</param>
		public void Arena_Unlock_FullCup(int arenaId, bool unlock, bool fullCup){
			// The two flags are checked independently, so an event with both set records index 0
			// and then index 1.
			if (unlock) {
				FlurryMgr.FlurryRecord(FlurryTitleID.Arena, 0, arenaId);
			}

			if (fullCup) {
				FlurryMgr.FlurryRecord(FlurryTitleID.Arena, 1, arenaId);
			}
		}

		/// <summary>
		/// Index 2 is recorded for AI opponents and 5 otherwise. Indexes 10, 11 and 12 follow on
		/// every entry.
		/// </summary>
		public void Arena_OnEnterGame(int arenaId, bool isAI, float windExceedValue, float rangeExceedValue, int quality_gun, int quality_sight){
			if (isAI) {
				FlurryMgr.FlurryRecord(FlurryTitleID.Arena, 2, arenaId);
			}else{
				FlurryMgr.FlurryRecord(FlurryTitleID.Arena, 5, arenaId);
			}

			FlurryMgr.FlurryRecord(FlurryTitleID.Arena, 10, arenaId, windExceedValue);	// 风比较小值
			FlurryMgr.FlurryRecord(FlurryTitleID.Arena, 11, arenaId, rangeExceedValue);	// 距离落点比较小值

			FlurryMgr.FlurryRecord(FlurryTitleID.Arena, 12, arenaId, quality_gun, quality_sight);	// 武器装备的品质
		}

		public void Arena_OnCompleteGame(int arenaId, bool isAI, bool isWin)
		{
			// The match count (3 for AI, 6 otherwise) is recorded on every completion. A win also
			// records 4 or 7 just before it, e.g. an AI win yields 4 then 3, and a non-AI loss
			// yields only 6.
			if (isAI) {
				if (isWin) {
					FlurryMgr.FlurryRecord(FlurryTitleID.Arena, 4, arenaId);
				}

				FlurryMgr.FlurryRecord(FlurryTitleID.Arena, 3, arenaId);
			}else{
				if (isWin) {
					FlurryMgr.FlurryRecord(FlurryTitleID.Arena, 7, arenaId);
				}

				FlurryMgr.FlurryRecord(FlurryTitleID.Arena, 6, arenaId);
			}

		}

		public void Arena_OnSingleScore(int arenaId, bool isSelf, int targetId, int carrierId, int positionIndex, int scoreTime, int score){
			// Index 8 records a single scoring event, and index 9 records the total for the same
			// arena and target.
			FlurryMgr.FlurryRecord(FlurryTitleID.Arena, 8, arenaId, targetId, carrierId, positionIndex, scoreTime, score);
		}

		public void Arena_OnTotalScore(int arenaId, bool isSelf, int targetId, int carrierId, int positionIndex, int score){
			FlurryMgr.FlurryRecord(FlurryTitleID.Arena, 9, arenaId, targetId, carrierId, positionIndex, score);
		}

		#endregion

		#region 闯关

		private void Offline_EnterOfflineGame(int stageId, int quality_gun, int quality_sight)
		{
			// Every entry records both index 0 and index 2 for the stage, plus the equipment
			// quality under index 4.
			FlurryMgr.FlurryRecord(FlurryTitleID.OfflineGame, 0, stageId);
			FlurryMgr.FlurryRecord (FlurryTitleID.OfflineGame, 2, stageId);

			FlurryMgr.FlurryRecord(FlurryTitleID.OfflineGame, 4, stageId, quality_gun, quality_sight);	// 武器装备的品质
		}

		private void Offline_CompleteOfflineGame(int stageId, int starNum)
		{
			// A run with zero stars records nothing. Otherwise the star count goes to both index 1
			// and index 3.
			if (starNum > 0) {
				FlurryMgr.FlurryRecord(FlurryTitleID.OfflineGame, 1, stageId, starNum);
				FlurryMgr.FlurryRecord(FlurryTitleID.OfflineGame, 3, stageId, starNum);
			}

		}

		#endregion

		#region 武器库

		private void Attribute(float range_value, float accuracy_value, float speed_value, float zoomIn_value, float stamina_value, float stability_value)
		{
			// One record per attribute, with indexes 0 to 5 following the parameter order.
			FlurryMgr.FlurryRecord(FlurryTitleID.Attribute, 0, range_value);
			FlurryMgr.FlurryRecord(FlurryTitleID.Attribute, 1, accuracy_value);
			FlurryMgr.FlurryRecord(FlurryTitleID.Attribute, 2, speed_value);
			FlurryMgr.FlurryRecord(FlurryTitleID.Attribute, 3, zoomIn_value);
			FlurryMgr.FlurryRecord(FlurryTitleID.Attribute, 4, stamina_value);
			FlurryMgr.FlurryRecord(FlurryTitleID.Attribute, 5, stability_value);
		}

		/// <summary>
		/// Arsenal_s the unlock.
		/// </summary>
		/// <param name="itemType">Item type.</param>
		/// <param name="weaponId">Weapon identifier.</param>
		public void Arsenal_Unlock(Item.ItemType itemType, int weaponId){
			// The item type goes out as its integer value next to the weapon id.
			FlurryMgr.FlurryRecord(FlurryTitleID.Arsenal, 0, (int)itemType, weaponId);
		}

		#endregion

		#region 宝箱
		/// <summary>
		/// Box_s the vs box_ get count.
		/// </summary>
		/// <param name="boxId">Box identifier.</param>
		public void Box_VsBox_GetCount(int boxId){
			FlurryMgr.FlurryRecord(FlurryTitleID.Box, 0, boxId);
		}

		public void Box_VsBox_Open(int boxId, BoxTimeOpenType boxTimeOpenType, bool isAds){
			// Only the two listed open types record anything. Index 2 marks an ad-assisted open on
			// either path, e.g. an immediate open with an ad records 3 then 2.
			switch (boxTimeOpenType){
				case BoxTimeOpenType.Open_Box_Open:
					FlurryMgr.FlurryRecord(FlurryTitleID.Box, 1, boxId);
					if (isAds) {
						FlurryMgr.FlurryRecord(FlurryTitleID.Box, 2, boxId);
					}
					break;
				case BoxTimeOpenType.Open_Box_Imm_Open:
					FlurryMgr.FlurryRecord(FlurryTitleID.Box, 3, boxId);
					if (isAds) {
						FlurryMgr.FlurryRecord(FlurryTitleID.Box, 2, boxId);
					}
					break;
			}
		}

		public void Box_ComBox_OnPurchase(int type, int id, int num){
			// The shared purchase event also carries store purchases; only combat boxes are
			// recorded here.
			if ((Item.ItemType)type == Item.ItemType.Box_Combat) {
				FlurryMgr.FlurryRecord(FlurryTitleID.Box, 4, id);
			}
		}
		#endregion

		#region 商店

		public void Store_OnDailyClick(int id){
			// Store clicks use even indexes 0, 2, 4 and 6. The purchases handled below use the odd
			// index one higher for the same section.
			FlurryMgr.FlurryRecord(FlurryTitleID.Store, 0, id);
		}
		public void Store_OnGoldClick(int id){
			FlurryMgr.FlurryRecord(FlurryTitleID.Store, 2, id);
		}
		public void Store_OnDiamondClick(int id){
			FlurryMgr.FlurryRecord(FlurryTitleID.Store, 4, id);
		}
		public void Store_OnBulletClick(int id){
			FlurryMgr.FlurryRecord(FlurryTitleID.Store, 6, id);
		}

		public void Store_OnPurchase(int type, int id, int num){
			// Purchase types outside these four record nothing.
			if (Item.ItemType.StoreSpecialOffer == (Item.ItemType)type) {
				FlurryMgr.FlurryRecord(FlurryTitleID.Store, 1, id);
			}else if (Item.ItemType.StoreCoin == (Item.ItemType)type) {
				FlurryMgr.FlurryRecord(FlurryTitleID.Store, 3, id);
			}else if (Item.ItemType.StoreGem == (Item.ItemType)type) {
				FlurryMgr.FlurryRecord(FlurryTitleID.Store, 5, id);
			}else if (Item.ItemType.Bullet == (Item.ItemType)type) {
				FlurryMgr.FlurryRecord(FlurryTitleID.Store, 7, id);
			}
		}
		#endregion

		#region 超值礼包

		public void SuperSale_OnPopShow(int superSaleId){
			FlurryMgr.FlurryRecord(FlurryTitleID.SuperSale, 0, superSaleId);
		}

		public void SuperSale_OnPurchase(int type, int id, int num, int pop_or_store){
			// Only the three promotion package types are recorded. pop_or_store 0 maps to index 2,
			// 1 maps to index 1, and any other value records nothing.
			switch((Item.ItemType)type){
				case Item.ItemType.StoreTrigPmtPkg:
				case Item.ItemType.StoreComPmtPkg:
				case Item.ItemType.StoreFestPmtPkg:
					if (pop_or_store == 0) {
						FlurryMgr.FlurryRecord(FlurryTitleID.SuperSale, 2, id);
					}else if (pop_or_store == 1) {
						FlurryMgr.FlurryRecord(FlurryTitleID.SuperSale, 1, id);
					}
				break;
			}		
		}
		#endregion

		#region 成就

		public void Ach_OnClickGetAchReward(int achId){
			FlurryMgr.FlurryRecord(FlurryTitleID.Achievement, 0, achId);
		}
		#endregion

		#region 引导

		public void Guide_CompleteStep(string nameId, string valueId){
			// Tutorial records pass string name and value ids rather than numeric indexes.
			FlurryMgr.FlurryRecord(FlurryTitleID.Guide, nameId, valueId);
		}

		#endregion

		#region 视频
		public void Video_OnShowVideo(Item.ItemId.Video item_Video, int videoRewardId) {
			// Show records use indexes 0, 2 and 4, and the matching success records below use 1, 3
			// and 5. Other video kinds record nothing.
			switch(item_Video){
				case Item.ItemId.Video.Gold:
					FlurryMgr.FlurryRecord(FlurryTitleID.Video, 0);		// 政府女刷视频
					break;
				case Item.ItemId.Video.Diamond:
					FlurryMgr.FlurryRecord(FlurryTitleID.Video, 2);		// 钻石获得刷视频
					break;
				case Item.ItemId.Video.Box:
					FlurryMgr.FlurryRecord(FlurryTitleID.Video, 4);		// 勋章满， 刷视频七次获得一次免费宝箱
					break;
			}
		}

		public void Video_OnShowVideoSuccess(Item.ItemId.Video item_Video, int videoRewardId) {
			switch(item_Video){
				case Item.ItemId.Video.Gold:
					FlurryMgr.FlurryRecord(FlurryTitleID.Video, 1);		// 政府女刷视频
					break;
				case Item.ItemId.Video.Diamond:
					FlurryMgr.FlurryRecord(FlurryTitleID.Video, 3);		// 钻石获得刷视频
					break;
				case Item.ItemId.Video.Box:
					FlurryMgr.FlurryRecord(FlurryTitleID.Video, 5);		// 勋章满， 刷视频七次获得一次免费宝箱
					break;
			}
		}

		public void Video_OnShowVideoIncentive(Item.ItemId.VideoIncentive item_VideoIncentive, int videoIncentiveId, Sniper.FileType.UserItem.ComItem videoIncentiveItem) {
			// Incentive shows use 6, 8 and 10, and successes use 7, 9 and 11. Only the
			// FreeEnterTour case reads videoIncentiveItem, for its m_Id.
			switch(item_VideoIncentive){
				case Item.ItemId.VideoIncentive.DailyBonus:
					FlurryMgr.FlurryRecord(FlurryTitleID.Video, 6);		// 每日签到双倍奖励
					break;
				case Item.ItemId.VideoIncentive.FreeEnterTour:
					FlurryMgr.FlurryRecord(FlurryTitleID.Video, 10, videoIncentiveItem.m_Id);	// 视频免费参加一次拉力赛，播放拉力赛id	
					break;
				case Item.ItemId.VideoIncentive.ReduceVsTime:
					FlurryMgr.FlurryRecord(FlurryTitleID.Video, 8);		// 宝箱倒计时视频
					break;
			}
		}

		public void Video_OnShowVideoIncentiveSuccess(Item.ItemId.VideoIncentive item_VideoIncentive, int videoIncentiveId, Sniper.FileType.UserItem.ComItem videoIncentiveItem) {
			switch(item_VideoIncentive){
				case Item.ItemId.VideoIncentive.DailyBonus:
					FlurryMgr.FlurryRecord(FlurryTitleID.Video, 7);		// 每日签到双倍奖励
					break;
				case Item.ItemId.VideoIncentive.FreeEnterTour:
					FlurryMgr.FlurryRecord(FlurryTitleID.Video, 11, videoIncentiveItem.m_Id);	// 视频免费参加一次拉力赛，播放拉力赛id
					break;
				case Item.ItemId.VideoIncentive.ReduceVsTime:
					FlurryMgr.FlurryRecord(FlurryTitleID.Video, 9);		// 宝箱倒计时视频
					break;
			}
		}
		#endregion

	}

	/// <summary>
	/// Defaults are id -1 with both flags false. UpdateData overwrites all three fields, so one
	/// instance can be reused.
	/// </summary>
	public class Arena_Unlock{
		public bool m_Unlock = false;
		public bool m_FullCup = false;
		public int m_Id = -1;

		public Arena_Unlock(){}
		public Arena_Unlock(int id, bool unlock, bool fullCup){
			m_Id = id;
			m_Unlock = unlock;
			m_FullCup = fullCup;
		}

		public void UpdateData(int id, bool unlock, bool fullCup){
			m_Id = id;
			m_Unlock = unlock;
			m_FullCup = fullCup;
		}
	}

	/// <summary>
	/// Same pattern with one flag: id -1 and unlocked false by default, and both fields are
	/// replaced on update.
	/// </summary>
	public class WeaponItem_Unlock{
		public bool m_Unlock = false;
		public int m_Id = -1;

		public WeaponItem_Unlock(){}
		public WeaponItem_Unlock(int id, bool unlock){
			m_Id = id;
			m_Unlock = unlock;
		}

		public void UpdateData(int id, bool unlock){
			m_Id = id;
			m_Unlock = unlock;
		}
	}

	/// <summary>
	/// Holds first-enter and first-win flags for a stage id. The defaults and update behaviour
	/// match the other two holders.
	/// </summary>
	public class Stage_First{
		public bool m_FirstEnter = false;
		public bool m_FirstWin = false;
		public int m_Id = -1;

		public Stage_First(){}
		public Stage_First(int id, bool firstEnter, bool firstWin){
			m_Id = id;
			m_FirstEnter = firstEnter;
			m_FirstWin = firstWin;
		}

		public void UpdateData(int id, bool firstEnter, bool firstWin){
			m_Id = id;
			m_FirstEnter = firstEnter;
			m_FirstWin = firstWin;
		}
	}
}
