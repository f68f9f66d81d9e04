/*
 * A store section for daily special offers, whose content waits on the network status
 * Event_CCStoreSpecialStatus. Init builds three offer cards from a template and appends them to
 * BubbleMgr's list. Until the status is SUCCESS, needWaitForSpecialOffer stays true: the loading
 * indicator shows, only bubbles before startCardItemIndex fade in, and the offer bubbles are reset
 * every frame. Once the status succeeds, PanelUpdate fills the cards and fades them in. It also
 * counts down to the refresh time each frame, and when that time is reached it requests the offers
 * again through StoreMgr and goes back to waiting.
 */
using UnityEngine;


using Sniper.FileType.ConfigItem;
using static State;

using Sniper.Mgr;
using Sniper.Tutorial;


public class UIStoreDaily : PanelBase
{
	/// <summary>
	/// Three offer cards are built; the special-offer tutorial highlights the third.
	/// </summary>
	private const int ALl_SPECIAL_OFFER_COUNT = 3;
	private BubbleMgr bubbleMgr;

	private CardItem[] CardStoreSpecialOfferList;
	private Transform tLoading;
	private UISprite sprRedPoint;

	/// <summary>
	/// Shows the time left until offers refresh, or --:--:-- when it is unknown or has run out.
	/// </summary>
	public UILabel labRemainSpecialOfferTime;

	// Special offer
	private long lastShowTime;
	/// <summary>
	/// Starts true, so the first frames check the network status before showing offers.
	/// </summary>
	private bool needWaitForSpecialOffer = true;
	/// <summary>
	/// Bubbles from this index onward are reset while offer data is missing, and faded in once it
	/// arrives.
	/// </summary>
	private int startCardItemIndex = 1;

	#region Overload

	protected override void Init()
	{
		if (isInit) return;
		isInit = true;

		bubbleMgr = transform.GetComponent<BubbleMgr>();

		tLoading = transform.GetChild(0).Find("Loading");

		InitStoreDailyInfo();
	}

	public override void UpdateVal()
	{
		SetStoreDailyInfo();
	}

	protected override void PanelUpdate()
	{
		if (needWaitForSpecialOffer)
		{
			// On success, SetStoreDailyInfo clears needWaitForSpecialOffer, so this fill and fade
			// happens once per wait.
			if (NetDataState.SUCCESS == Game_NetData.Event_CCStoreSpecialStatus.Real_NetDataState)
			{
				NGUITools.SetActive(tLoading.gameObject, false);
				SetStoreDailyInfo();
				bubbleMgr.FadeIn(startCardItemIndex);
			}
			else
			{
				if (!NGUITools.GetActive(tLoading.gameObject))
				{
					NGUITools.SetActive(tLoading.gameObject, true);
				}
			}
		}

		if (NetDataState.SUCCESS == Game_NetData.Event_CCStoreSpecialStatus.Real_NetDataState)
		{
			// Remaining whole seconds, truncated: a gap of 5999 ms gives 5.
			long remainTime = (Game_PlayerAssetData.RefreshTime_StoreSpecialOffer - TimeUtil.CurrentTimeMills_Server()) / 1000;
			if (remainTime > 0)
			{
				if (lastShowTime != remainTime)
				{
					labRemainSpecialOfferTime.text = TimeUtil.GetTimeString_hms(remainTime);
					lastShowTime = remainTime;
				}
			}
			else
			{
				if (lastShowTime != long.MinValue)
				{
					labRemainSpecialOfferTime.text = "--:--:--";
					lastShowTime = long.MinValue;
				}
				// This branch repeats on every frame in which the status is SUCCESS and the
				// refresh time is not ahead of server time.
				needWaitForSpecialOffer = true;
				StoreMgr.Instance.SendStoreSpeicalOffer();
			}
		}
		else
		{
			labRemainSpecialOfferTime.text = "--:--:--";

			// While the status is not SUCCESS, offer bubbles are reset every frame so they stay
			// hidden until data arrives.
			for (int i = startCardItemIndex; i < bubbleMgr.bubbleList.Count; ++i)
			{
				bubbleMgr.bubbleList[i].ResetFade();
			}
		}
	}

	#endregion

	#region Animation

	public override float FadeIn()
	{
		Init();
		bubbleMgr.bubbleList[0].delayTime = 0;
		for (int i = 1; i < bubbleMgr.bubbleList.Count; ++i)
		{
			bubbleMgr.bubbleList[i].delayTime = (i * 0.03f) + 0.2f;
		}

		SetStoreDailyInfo();

		// When waiting, startCardItemIndex is passed instead of the full bubble count, so only the
		// leading bubbles fade in.
		int num = bubbleMgr.bubbleList.Count;
		if (needWaitForSpecialOffer)
		{
			num = startCardItemIndex;
			NGUITools.SetActive(tLoading.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(tLoading.gameObject, false);
		}

		return bubbleMgr.FadeIn(0, num);
	}

	public override float FadeOut(bool dontDestroy)
	{
		float time = bubbleMgr.FadeOut() + 0.2f;
		return time;
	}

	#endregion

	#region Init

	private void InitStoreDailyInfo()
	{
		Transform tContainer = transform.GetChild(0);

		CardStoreSpecialOfferList = new CardItem[ALl_SPECIAL_OFFER_COUNT];
		GameObject obj = tContainer.Find("Daily/CardStoreSpecialOffer").gameObject;
		// The template is renamed so that the clones continue the numbering at 2 and 3.
		obj.name = "CardStoreSpecialOffer 1";
		CardStoreSpecialOfferList[0] = obj.GetComponent<CardItem>();

		// Offer bubbles are appended after any bubbles already in the list.
		bubbleMgr.bubbleList.Add(obj.GetComponent<BubbleCell>());

		for (int i = 1; i < ALl_SPECIAL_OFFER_COUNT; i++)
		{
			GameObject cardItem = Instantiate(obj) as GameObject;
			cardItem.name = "CardStoreSpecialOffer " + (i + 1);
			cardItem.transform.SetParent(obj.transform.parent);
			cardItem.transform.localPosition = Vector3.zero;
			cardItem.transform.localScale = Vector3.one;
			CardStoreSpecialOfferList[i] = cardItem.GetComponent<CardItem>();
			bubbleMgr.bubbleList.Add(cardItem.GetComponent<BubbleCell>());
		}

		MyTable tCard = tContainer.Find("Daily").GetComponent<MyTable>();
		tCard.Reposition();
	}

	#endregion

	private void SetStoreDailyInfo()
	{
		if (NetDataState.SUCCESS != Game_NetData.Event_CCStoreSpecialStatus.Real_NetDataState)
		{
			needWaitForSpecialOffer = true;
		}
		else
		{
			needWaitForSpecialOffer = false;
			for (int i = 0; i <CardStoreSpecialOfferList.Length; i++)
			{
				// Card i shows the offer state at index i.
				CardStoreSpecialOfferList[i].SetStoreSpecialOfferID(Game_PlayerAssetData.GetStoreSpecialOfferState(i));
			}
		}
	}

	#region Language

	public override void UpdateLanguage()
	{
		LanguageUtil.SetText(transform.Find ("Container/FloorTitel/Titel"), "Title_Store_Daily_Shop");
		LanguageUtil.SetText(transform.Find ("Container/InfoTime/lab_Refresh"), "Info_Store_Daily_Refresh_In");
	}

	#endregion

	#region Guide

	public override void UpdateTutorial()
	{
		Transform tContainer = transform.Find("Container");
		var mask = tContainer.Find("TutorialMask").GetComponent<UIWidget>();	

		bool isActive = false;

		if (Sniper.Tutorial.TutorialInfoMgr.GetTutorialStep() == Sniper.Tutorial.TutorialStep.tutorial_buy_specialoffer)
		{
			isActive = true;
			
			if (Sniper.Tutorial.TutorialInfoMgr.GetTutorialSpecialOfferStep() == Sniper.Tutorial.TutorialSpecialOfferStep.go_specialOffer)
			{
				// In the go_specialOffer sub-step the third card is raised to the mask's depth;
				// other sub-steps restore it.
				if (CardStoreSpecialOfferList.Length >= 3)
				{
					MaskUtil.SetWidgetDepth(CardStoreSpecialOfferList[2].transform, mask.depth);
				}
			}
			else
			{
				if (CardStoreSpecialOfferList.Length >= 3)
				{
					MaskUtil.ResetWidgetDepth(CardStoreSpecialOfferList[2].transform, mask.depth);
				}
			}
		}
		else if (Sniper.Tutorial.TutorialInfoMgr.GetTutorialStep() == Sniper.Tutorial.TutorialStep.tutorial_equip_upgrade)
		{
			isActive = true;
		}

		// The mask shows only during the special-offer and equip-upgrade steps, and is toggled
		// only when its state changes.
		if (isActive != NGUITools.GetActive(mask.gameObject))
		{
			NGUITools.SetActive(mask.gameObject, isActive);
		}
	}
	#endregion

	public override void UpdateNotify()
	{
		// Found lazily on first use; the red point follows StoreMgr.IsCurrencyNoCollect.
		if( null == sprRedPoint )
			sprRedPoint = transform.Find("Container/RedPoint").GetComponent<UISprite>();
		
		sprRedPoint.enabled = StoreMgr.Instance.IsCurrencyNoCollect();
	}

}
