/*
 * Shows a chain of popup panels after the player returns to the main menu, one at a time. The
 * order is an optional deferred Recover or GetReward panel, then AlterName, Rate, RankAward,
 * GiftPkg and DailyBonus, ending at None. Each X_To_Y method first sets currentPopoverStep to its
 * own stage. It then either opens that stage's panel and waits, or calls the next method at once.
 * When a panel closes, OnWindowClose (registered in the constructor) calls the matching Complete_
 * method. That method advances only if currentPopoverStep still names that stage, so closing a
 * panel outside the chain changes nothing.
 */
using UnityEngine;
using Sniper.Tutorial;
using Sniper.FileType.UserItem;
using Sniper.ProtoBuf;
using Sniper.Util;

namespace Sniper.Mgr
{
		public class PopWindowMgr : BaseMgr<PopWindowMgr>
		{
				/// <summary>
				/// Chain stages in the order they run; None means no chain is in progress.
				/// </summary>
				public enum PopoverStep
				{
						Recover,
						GetReward,
						AlterName,
						Rate,
						RankAward,
						GiftPkg,
						DailyBonus,
						None
				}

				/// <summary>
				/// Counts every Arrive_MainMenu call, offline ones included; GiftPkg_To_DailyBonus
				/// needs at least 2, so the daily bonus never pops on the first arrival.
				/// </summary>
				private int ArriveMainMenuTims = 0;


				/// <summary>
				/// Holds the stage whose panel is open or being checked; because each step method
				/// sets it before deciding, a panel that is shown always finds its own stage here.
				/// </summary>
				private PopoverStep currentPopoverStep = PopoverStep.None;//当前执行的第几步。

				/// <summary>
				/// Becomes Recover when Go_Recover could not open its panel; Arrive_MainMenu
				/// replays it, and a successful Go_Recover or Cancel_Recover clears it.
				/// </summary>
				private PopoverStep recoverPopoverStep = PopoverStep.None;
				private PopoverStep getRewardPopoverStep = PopoverStep.None;
				/// <summary>
				/// Only the rename-tutorial branch sets this to true; while it stays true the daily
				/// bonus is skipped.
				/// </summary>
				private bool isTutorialing = false;

				public PopWindowMgr ()
				{
						PanelBase.Do_OnWindowClose (OnWindowClose, true);
				}

				//当返回主菜单的时候，调用
				public void Arrive_MainMenu ()
				{
						ArriveMainMenuTims++;
						// Offline mode still counts the arrival but shows no popups.
						if (Game_InteractData.EnterGameMode == State.EnterGameMode.OfflineMode) {
								return;
						}
						// A pending Recover wins over a pending GetReward, and only one of them is
						// replayed per arrival; both need the tutorial_category step.
						if (TutorialInfoMgr.GetTutorialStep () == Tutorial.TutorialStep.tutorial_category && recoverPopoverStep == PopoverStep.Recover) {
								currentPopoverStep = PopoverStep.Recover;
								Go_Recover ();
						} else if (TutorialInfoMgr.GetTutorialStep () == Tutorial.TutorialStep.tutorial_category && getRewardPopoverStep == PopoverStep.GetReward) {
								currentPopoverStep = PopoverStep.GetReward;
								Go_GetReward ();
						} else {
								Init_To_AlterName ();
						}


				}

				/// <summary>
				/// With tutorial step tutorial_alter_name, the tutorial drives renaming and the
				/// chain resumes when UIPlayerProfile closes. With any other step except
				/// tutorial_category, the chain ends at once. With tutorial_category, renaming is
				/// skipped and the chain goes straight to the rating stage.
				/// </summary>
				public void Init_To_AlterName ()
				{
						currentPopoverStep = PopoverStep.AlterName;//下一步
						if (TutorialInfoMgr.GetTutorialStep () == TutorialStep.tutorial_alter_name) {
								isTutorialing = true;
								TutorialCtrl.Instance.Go_AlterName ();

						} else if (TutorialInfoMgr.GetTutorialStep () != Tutorial.TutorialStep.tutorial_category) {
								DailyBonus_To_None ();
						} else {
								isTutorialing = false;
								AlterName_To_Rate ();
						}
				}


				public void AlterName_To_Rate ()
				{
						currentPopoverStep = PopoverStep.Rate;//下一步
		
						// Marking the rating as shown before opening it moves RateMgr from its
						// first-show rule to its per-day rule for later checks.
						if (!RateMgr.Instance.GetCompleteRateState () && RateMgr.Instance.CanRateShow ()) {
								RateMgr.Instance.SetIsRateShowedState ();//可以弹的话，设置一次弹性状态。
								if (null != UIMgr.Instance) { 
										UIMgr.Instance.EnablePanel (UIMgr.UIPanelType.UIRate, UIMgr.UIPanelMode.SubPanel_NoCache);
								}

						} else {
								Rate_To_RankAward ();
						}
				}



				public void Rate_To_RankAward ()
				{
						currentPopoverStep = PopoverStep.RankAward;//下一步
						//按以下条件，决定是否弹。
						bool isCanShow = false;
						// Nothing shows until the leaderboard status is INITED. A ranked player
						// (rank 0 or higher) sees the panel until rewarded. An unranked player
						// sees it once, and the IsShowRankAward flag then blocks further showings
						// while it stays set.
						if (Game_NetData.State_CCLeaderboardStatus == NetDataState.INITED) {

								// win
								if (Game_PlayerComData.LWWorldState.m_Rank >= 0 && !Game_PlayerComData.LWWorldState.m_IsRewarded) {
										isCanShow = true;
								}

								// lose
								if (!Game_InteractData.IsShowRankAward && Game_PlayerComData.LWWorldState.m_Rank < 0 && !Game_PlayerComData.LWWorldState.m_IsResultShown) {
										isCanShow = true;
										Game_InteractData.IsShowRankAward = true;

								}
						}
						if (isCanShow) {
								UIMgr.Instance.EnablePanel (UIMgr.UIPanelType.UIRankAward, UIMgr.UIPanelMode.SubPanel_NoCache);
						} else {
								RankAward_To_GiftPkg ();
						}
				}


				public void RankAward_To_GiftPkg ()
				{
						currentPopoverStep = PopoverStep.GiftPkg;//下一步
						// The candidate is kept in shared interaction data; it may be null, which
						// sends the chain on to the daily bonus.
						Game_InteractData.Current_PromotionItem = Game_PlayerComData.FindGiftPkgCanPop ();
						// The config table is indexed by the item's m_Id only after the null
						// check, so a null item never reaches that lookup.
						if (Game_InteractData.Current_PromotionItem != null
								&& PrmtInfoUtil.IsPrmtRsReady (Game_ConfigFileMgr.GiftPkgCfg [Game_InteractData.Current_PromotionItem.m_Id])) {
								// Avoids opening a second SuperSale panel if one is already up;
								// the bookkeeping below still runs.
								if (!UIMgr.Instance.IsPanelExist (UIMgr.UIPanelType.UISuperSale)) {
										UIMgr.Instance.EnablePanel (UIMgr.UIPanelType.UISuperSale, UIMgr.UIPanelMode.SubPanel_NoCache);
								}


								// Records the showing locally, then reports the item's type, id
								// and m_ClientShowCnt to the server.
								Game_InteractData.IsloadingPopGiftPkg = true;
								Game_PlayerComData.SetGiftPkgShowTime (Game_InteractData.Current_PromotionItem.m_Id);
								Game_PlayerComData.UpdatePromotionItem (Game_InteractData.Current_PromotionItem);
								m_NetMgr.SendUpdatePromotionItemRequest (Game_InteractData.Current_PromotionItem.m_Type,
										Game_InteractData.Current_PromotionItem.m_Id,
										Game_InteractData.Current_PromotionItem.m_ClientShowCnt);
						} else {
								GiftPkg_To_DailyBonus ();
						}
				}


				public void GiftPkg_To_DailyBonus ()
				{
						currentPopoverStep = PopoverStep.DailyBonus;//下一步
						// For example, on the second arrival with no rename tutorial, no
						// daily-bonus load in progress and today's login reward not yet taken, the
						// panel opens. IsloadingPopDailyBonus then keeps later passes from
						// reopening it.
						if (!isTutorialing && ArriveMainMenuTims >= 2 && !Game_InteractData.IsloadingPopDailyBonus && !Game_PlayerComData.DailyLoginRewardStatus.m_Rewarded) {
								UIFreeBonus.FREE_BONUS_MODE = UIFreeBonus.FreeBonusMode.DailyBonus;
								if (!UIMgr.Instance.IsPanelExist (UIMgr.UIPanelType.UIFreeBonus)) {
										UIMgr.Instance.EnablePanel (UIMgr.UIPanelType.UIFreeBonus, UIMgr.UIPanelMode.SubPanel_NoCache);
								}

								Game_InteractData.IsloadingPopDailyBonus = true;
						} else {
								DailyBonus_To_None ();
						}
				}

				public void DailyBonus_To_None ()
				{
						currentPopoverStep = PopoverStep.None;
				}


				//命名画面关闭时，调用。
				public void Complete_AlterName ()
				{
						// Each Complete_ method advances only from its own stage, so a closing
						// panel that the chain did not open leaves the chain where it is.
						if (currentPopoverStep == PopoverStep.AlterName) {
								AlterName_To_Rate ();
						}
				}

				public void Complete_Rate ()
				{
						if (currentPopoverStep == PopoverStep.Rate) {
								Rate_To_RankAward ();
						}
				}

				public void Complete_RankAward ()
				{
						if (currentPopoverStep == PopoverStep.RankAward) {
								RankAward_To_GiftPkg ();
						}
				}

				//礼包关闭。
				public void Complete_GiftPkg ()
				{
						if (currentPopoverStep == PopoverStep.GiftPkg) {
								GiftPkg_To_DailyBonus ();
						}
				}

				public void Complete_DailyBonus ()
				{

						if (currentPopoverStep == PopoverStep.DailyBonus) {
								DailyBonus_To_None ();
						}
				}


				//处理弹出面板关闭的逻辑。
				public void OnWindowClose (UIMgr.UIPanelType type)
				{
						switch (type) {
						case UIMgr.UIPanelType.UIPlayerProfile:
								Complete_AlterName ();
								break;
						case UIMgr.UIPanelType.UIRate:
								// When the OK flag is set, closing UIRate does not advance; the
								// chain waits for UIRateFiveStars to close instead.
								if (!Game_InteractData.IsClickOk_UIRate) {
										Complete_Rate ();
								}
								break;
						case UIMgr.UIPanelType.UIRateFiveStars:
								Complete_Rate ();
								break;
						case UIMgr.UIPanelType.UIRankAward:
								Complete_RankAward ();
								break;
						case UIMgr.UIPanelType.UISuperSale:
								Complete_GiftPkg ();
								break;
						case UIMgr.UIPanelType.UIFreeBonus:
								Complete_DailyBonus ();
								break;
						case UIMgr.UIPanelType.UIRecover:
								// After Recover or GetReward closes, the chain restarts at
								// AlterName; a Recover closed with OK leaves the chain waiting.
								if (currentPopoverStep == PopoverStep.Recover && !Game_InteractData.IsClickOk_UIRecover) {
										Init_To_AlterName ();
								} 
								break;
						case UIMgr.UIPanelType.UIGetReward:
								if (currentPopoverStep == PopoverStep.GetReward) {
										Init_To_AlterName ();
								} 
								break;

						}
				}


				public void Go_Recover ()
				{
						// Recover opens only in the main UI scene, while GetReward opens in any
						// non-loading scene; otherwise the request is kept for the next
						// Arrive_MainMenu.
						if (SceneNameUtil.IsMianUI () && null != UIMgr.Instance) {
								UIMgr.Instance.EnablePanel (UIMgr.UIPanelType.UIRecover);
								recoverPopoverStep = PopoverStep.None;
						} else {
								recoverPopoverStep = PopoverStep.Recover;
						}
				}

				public void Cancel_Recover ()
				{
						recoverPopoverStep = PopoverStep.None;
				}

				public void Go_GetReward ()
				{
						if (!SceneNameUtil.IsLoading () && null != UIMgr.Instance) {
								UIMgr.Instance.EnablePanel (UIMgr.UIPanelType.UIGetReward);
								getRewardPopoverStep = PopoverStep.None;
						} else {
								getRewardPopoverStep = PopoverStep.GetReward;
						}
				}
		}
}
