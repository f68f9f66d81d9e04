/*
 * A bullet purchase popover that shows one bullet next to three purchase cards built from its
 * store entries. It runs in Store or Arsenal mode, chosen by the static POPOVERMODE. Init fills
 * the three cards from the StoreIdList of the bullet config for
 * Game_InteractData.Purchase_BulletId. The mode then decides the top card: a store card in Store
 * mode, or the arsenal popover with a select control in Arsenal mode. Arsenal mode takes the
 * bullet for that card and for WeaponInfo from the selected weapon. The cross button and select
 * close the panel through OnEscapeKeyPressed.
 */
using UnityEngine;


using Sniper.FileType.ConfigItem;
using static State;

public class UIBulletPurchaseCom : PanelBase
{
	public enum PopoverMode
	{
		Store = 1,
		Arsenal = 2,
	}

	/// <summary>
	/// Static and shared across instances; set before opening. It also gates UpdateVal and picks
	/// the title key.
	/// </summary>
	public static PopoverMode POPOVERMODE = PopoverMode.Store;


	private Transform tSelect;

	private BubbleMgr bubbleMgr;

	private CardWeaponPopover cardWeaponPopover;
	private CardStoreBullet cardStoreBullet;

	/// <summary>
	/// Three fixed cards in Cell 11, 12 and 13. Card i shows entry i of the bullet's StoreIdList.
	/// </summary>
	private CardStoreBullet[] cardPurchaseBullets;

	private WeaponInfo weaponInfo;

	protected override void Init()
	{
		InitPurchaseInfo();
		InitGenerateButtons();
	}

	#region Overload

	public override void UpdateVal()
	{
		// On value updates only the arsenal popover is refreshed; the store cards keep what Init
		// gave them.
		if (PopoverMode.Arsenal == POPOVERMODE)
		{
			cardWeaponPopover.UpdateVal();
		}
	}

	#endregion

	#region Animation

	public override float FadeIn()
	{
		// Delays are set once, on the first FadeIn: 0 s for bubble 0, then 0.2 + 0.03·i s, so
		// bubble 2 starts at 0.26 s.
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
			// The sign of the delay passed to DestroySelf carries dontDestroy: it is negative when
			// dontDestroy is true.
			float time = bubbleMgr.FadeOut() + 0.2f;
			int add = dontDestroy ? -1 : 1;
			DestroySelf(time * add);
			return time;
		}
		else
		{
			DestroySelf(dontDestroy ? UnFadeOutTime : 0);
			return 0;
		}
	}

	#endregion


	#region Init

	private void InitPurchaseInfo()
	{
		Transform tContainer = transform.Find("Adapte_S/Container");
		cardWeaponPopover = tContainer.Find("Card/CardWeaponPopover").GetComponent<CardWeaponPopover>();
		cardStoreBullet = tContainer.Find("Card/CardStoreBullet").GetComponent<CardStoreBullet>();
	
		weaponInfo = tContainer.Find("Cell 2/WeaponInfo").GetComponent<WeaponInfo>();
		tSelect = tContainer.Find("Card/Select");

		// The array length fixes how many StoreIdList entries are read. A StoreIdList with fewer
		// than three entries makes the indexing below fail.
		cardPurchaseBullets = new CardStoreBullet[3];
		cardPurchaseBullets[0] = tContainer.Find("Cell 11/CardStoreBullet").GetComponent<CardStoreBullet>();
		cardPurchaseBullets[1] = tContainer.Find("Cell 12/CardStoreBullet").GetComponent<CardStoreBullet>();
		cardPurchaseBullets[2] = tContainer.Find("Cell 13/CardStoreBullet").GetComponent<CardStoreBullet>();

		// The three purchase cards use Purchase_BulletId in both modes, even in Arsenal mode,
		// where the top card shows the selected weapon's bullet.
		BulletCfgItem c_bullet_store = Game_ConfigFileMgr.BulletCfg[Game_InteractData.Purchase_BulletId];
		for (int i = 0; i < cardPurchaseBullets.Length; ++i)
		{
			cardPurchaseBullets[i].SetStoreBulletID(Game_ConfigFileMgr.StoreBulletCfg[c_bullet_store.StoreIdList[i].m_Id]);
			// A new subscription is added on every Init of this instance.
			cardPurchaseBullets[i].OnPurchase += OnPurchaseBullet;
		}

		switch (POPOVERMODE)
		{
			case PopoverMode.Store:
				{
					NGUITools.SetActive(cardStoreBullet.gameObject, true);
					NGUITools.SetActive(tSelect.gameObject, false);
					NGUITools.SetActive(cardWeaponPopover.gameObject, false);
					// In Store mode the top card shows the first store entry, the same one shown
					// in cardPurchaseBullets[0].
					cardStoreBullet.SetStoreBulletID(Game_ConfigFileMgr.StoreBulletCfg[c_bullet_store.StoreIdList[0].m_Id]);
					weaponInfo.SetBulletInfo(Game_InteractData.Purchase_BulletId, false);
				}
				break;

			case PopoverMode.Arsenal:
				{
					NGUITools.SetActive(cardStoreBullet.gameObject, false);
					NGUITools.SetActive(tSelect.gameObject, true);
					NGUITools.SetActive(cardWeaponPopover.gameObject, true);
					cardWeaponPopover.SetArsenalCollectionInfo(Game_ConfigFileMgr.BulletCfg[Game_InteractData.m_SelectedWeaponItem.m_Bullet.m_Id]);
					weaponInfo.SetBulletInfo(Game_InteractData.m_SelectedWeaponItem.m_Bullet.m_Id, false);
					// Choosing the bullet in the arsenal popover closes this panel.
					cardWeaponPopover.onSelect += OnSelect;
				}
				break;
		}
	}

	private void InitGenerateButtons()
	{
		Transform parent = transform.Find("Adapte_S/Container");
		// Only the cross button is wired here; purchase results arrive through the card events
		// subscribed in InitPurchaseInfo.
		ButtonBase.SetClickEvent(parent.Find("Title Anchor/CrossBtn").gameObject, OnCrossBtnClick, ButtonBase.TweenType.TweenScale);
	}

	#endregion

	#region Click event

	private void OnCrossBtnClick(ButtonBase btnBase)
	{
		OnEscapeKeyPressed();
	}
	private void OnPurchaseBullet(CardStoreBullet cardStoreBullet, ConsumeResult consumeResult)
	{
	}

	private void OnSelect()
	{
		OnEscapeKeyPressed();
	}

	#endregion

	#region Language

	public override void UpdateLanguage()
	{
		Transform tContainer = transform.Find("Adapte_S/Container");
		if (PopoverMode.Store == POPOVERMODE)
		{
			SetText(tContainer.Find("Title Anchor/Title/Ttitle"), "Title_BulletCom_Store");
		}
		else if (PopoverMode.Arsenal == POPOVERMODE)
		{
			SetText(tContainer.Find("Title Anchor/Title/Ttitle"), "Title_BulletCom_Arsenal");
		}
	}

	#endregion
}
