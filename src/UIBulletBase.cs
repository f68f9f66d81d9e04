/*
 * A bullet detail popover that runs in one of two modes, chosen by the static POPOVER_MODE before
 * the panel initialises. Info mode shows the bullet of the currently selected weapon, with a
 * select control. Purchase mode shows a special-offer card and a purchase button for the offer id
 * held in Game_InteractData. Init finds the widgets first and wires the buttons second, because
 * the purchase subscription needs the card found in the first step. The cross button, select and a
 * successful purchase all close the panel through OnEscapeKeyPressed.
 */
using UnityEngine;


using Sniper.FileType.ConfigItem;
using static State;
using Sniper;

public class UIBulletBase : PanelBase
{
	public enum PopoverMode
	{
		Info = 1,
		Purchase,
	}

	private CardStoreSpecialOffer cardStoreSpecialOffer;

	private CardWeaponPopover cardWeaponPopover;

	private WeaponInfo weaponInfo;

	private BubbleMgr bubbleMgr;

	/// <summary>
	/// Static, so it is shared by every instance and outlives the panel; a caller sets it before
	/// opening, and OnClickPurchase and UpdateLanguage read it again later.
	/// </summary>
	public static PopoverMode POPOVER_MODE = PopoverMode.Info;

	protected override void Init()
	{
		// InitGenerateButtons subscribes to cardStoreSpecialOffer, which is only assigned here, so
		// this call must come first.
		InitPurchaseInfo();
		InitGenerateButtons();
	}

	private void InitPurchaseInfo()
	{
		Transform tContainer = transform.Find("Adapte_S/Container");
		cardStoreSpecialOffer = tContainer.Find("Cell 1/CardStoreSpecialOffer").GetComponent<CardStoreSpecialOffer>();
		cardWeaponPopover = tContainer.Find("Cell 1/CardWeaponPopover").GetComponent<CardWeaponPopover>();
		weaponInfo = tContainer.Find("Cell 2/WeaponInfo").GetComponent<WeaponInfo>();

		Transform tButtonPurchase = tContainer.Find("Cell 3/BtnPurchase");
		Transform tSelect = tContainer.Find("Cell 3/Select");

		// Each mode turns on one of the two Cell 1 cards and one of the two Cell 3 controls, and
		// hides the other two.
		switch (POPOVER_MODE)
		{
			case PopoverMode.Info:
			{
				NGUITools.SetActive(cardStoreSpecialOffer.gameObject, false);
				NGUITools.SetActive(cardWeaponPopover.gameObject, true);
				NGUITools.SetActive(tButtonPurchase.gameObject, false);
				NGUITools.SetActive(tSelect.gameObject, true);

				// Info mode reads Game_InteractData.m_SelectedWeaponItem, so a weapon must already
				// be selected.
				cardWeaponPopover.SetArsenalCollectionInfo(Game_ConfigFileMgr.BulletCfg[Game_InteractData.m_SelectedWeaponItem.m_Bullet.m_Id]);
				weaponInfo.SetBulletInfo(Game_InteractData.m_SelectedWeaponItem.m_Bullet.m_Id, false);
				cardWeaponPopover.onSelect += OnSelect;
			}
			break;

			case PopoverMode.Purchase:
			{
				NGUITools.SetActive(cardStoreSpecialOffer.gameObject, true);
				NGUITools.SetActive(cardWeaponPopover.gameObject, false);
				NGUITools.SetActive(tButtonPurchase.gameObject, true);
				NGUITools.SetActive(tSelect.gameObject, false);

				// The offer state is looked up twice by the same id: once to fill the card, and
				// once to reach the config entry whose goods item gives the bullet shown in
				// WeaponInfo.
				cardStoreSpecialOffer.SetStoreSpecialOfferID(Game_PlayerAssetData.GetStoreSpecialOfferState(Game_InteractData.Purchase_UserStoreSpecialOfferId));
				StoreSpecialOfferCfgItem cfg_data = Game_ConfigFileMgr.StoreSpecialOfferCfg[Game_PlayerAssetData.GetStoreSpecialOfferState(Game_InteractData.Purchase_UserStoreSpecialOfferId).m_ComItem.m_Id];
				weaponInfo.SetBulletInfo(cfg_data.m_GoodsItem.m_Id, false);
			}
			break;
		}

		// Checked after the switch, once weaponInfo has been filled for the chosen bullet; any
		// access mode other than Umlimited moves Cell 1 to its parent's origin.
		if (BulletAccessMode.Umlimited != weaponInfo.BULLET_ACCESS_MODE)
		{
			Transform tBulletName = tContainer.Find("Cell 1");
			if (null != tBulletName)
			{
				tBulletName.localPosition = Vector3.zero;
			}
		}
	}

	private void InitGenerateButtons()
	{
		Transform parent = transform.Find("Adapte_S/Container");
		ButtonBase.SetClickEvent(parent.Find("Title Anchor/BtnCross").gameObject, OnClickCross, ButtonBase.TweenType.TweenScale);
		// Subscribed in both modes, but OnClickPurchase ignores results unless the mode is
		// Purchase.
		cardStoreSpecialOffer.OnPurchase += OnClickPurchase;
	}

	private void OnClickCross(ButtonBase button)
	{
		OnEscapeKeyPressed();
	}

	/// <summary>
	/// A successful purchase closes the popover. A diamond or gold shortage clears isFadeOut, so
	/// the later FadeOut skips the bubble animation and takes the immediate branch.
	/// </summary>
	private void OnClickPurchase(CardStoreSpecialOffer cardStoreSpecialOffer, ConsumeResult consumeResult)
	{
		if (PopoverMode.Purchase == POPOVER_MODE)
		{
			switch (consumeResult)
			{
				case ConsumeResult.OK:
				{
					OnEscapeKeyPressed();
				}
					break;

				case ConsumeResult.ShortageDiamond:
				case ConsumeResult.ShortageGold:
				{
					isFadeOut = false;
				}
					break;

				case ConsumeResult.Error:
				{
				}
				break;
			}
		}
	}

	private void OnSelect()
	{
		OnEscapeKeyPressed();
	}

	public override float FadeIn()
	{
		// Runs only on the first FadeIn. It caches BubbleMgr and staggers the bubbles: bubble 0
		// starts at 0 s and bubble i at 0.2 + 0.03·i s, so bubble 3 starts at 0.29 s.
		if (null == bubbleMgr)
		{
			bubbleMgr = transform.GetComponent<BubbleMgr>();
			bubbleMgr.bubbleList[0].delayTime = 0;
			for (int i = 1; i < bubbleMgr.bubbleList.Count; ++i)
			{
				bubbleMgr.bubbleList[i].delayTime = (i * 0.03f) + 0.2f;
			}
		}
		return bubbleMgr.FadeIn();
	}

	public override float FadeOut(bool dontDestroy)
	{
		if (isFadeOut)
		{
			// Adds 0.2 s to the bubble fade time, so a 0.4 s fade gives 0.6. DestroySelf gets -0.6
			// when dontDestroy is true and 0.6 otherwise.
			float time = bubbleMgr.FadeOut() + 0.2f;
			int add = dontDestroy ? -1 : 1;
			DestroySelf(time * add);
			return time;
		}
		else
		{
			// When there is no fade, the method returns 0, and DestroySelf gets UnFadeOutTime when
			// dontDestroy is true, or 0 otherwise.
			DestroySelf(dontDestroy ? UnFadeOutTime : 0);
			return 0;
		}
	}

	public override void UpdateLanguage()
	{
		Transform tContainer = transform.Find("Adapte_S/Container");
		if (PopoverMode.Info == POPOVER_MODE)
		{
			SetText(tContainer.Find("Title Anchor/TitleFrame/Title"), "Title_BulletBase_Info");
		}
		else if (PopoverMode.Purchase == POPOVER_MODE)
		{
			SetText(tContainer.Find("Title Anchor/TitleFrame/Title"), "Title_BulletBase_Purchase");
		}
	}
}
