/*
 * A scrollable store page that holds its sections in panelBase_ItemStore, inside a UITable under a
 * UIScrollView. It forwards fade, value, tutorial and notify calls to every section. FadeIn
 * activates and fades in all sections, then one frame later scrolls to the section named by the
 * static current_ItemUIType. PanelUpdate marks new daily offers as seen once the scroll view's y
 * falls below a threshold worked out for the Daily section.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using Sniper.FileType.ConfigItem;
using Sniper.Mgr;
using static State;

public class UIStore : PanelBase
{
	/// <summary>
	/// The values double as indices into panelBase_ItemStore, from Daily = 0 to Gold = 5, so the
	/// inspector array must follow the same order.
	/// </summary>
	public enum ItemUIType
	{
		Daily = 0,
		SuperSale,
		Battle,
		Bullet,
		Coin,
		Gold,
	}

	/// <summary>
	/// True after each disable, so the first UpdateVal after the panel reopens does not reach the
	/// sections.
	/// </summary>
	private bool isInitUpdateVal = true;
	private UIScrollView m_scrollViewShop;
	private UITable m_tableShop;
	public PanelBase[] panelBase_ItemStore;

	/// <summary>
	/// The section to scroll to on the next open. SetStoreItemType resets it to Daily after every
	/// call.
	/// </summary>
	public static ItemUIType current_ItemUIType = ItemUIType.Daily;
	/// <summary>
	/// The y threshold for treating the Daily section as viewed. It stays zero until
	/// SetStoreItemType first runs.
	/// </summary>
	private Vector3 v3_Look_Daliy_Max = Vector3.zero;

	#region Delay

	private IEnumerator DelayFadeIn()
	{
		// Scrolls only after the end of the frame in which FadeIn activated the sections, and
		// jumps there without the spring animation.
		yield return new WaitForEndOfFrame();
		SetStoreItemType(current_ItemUIType, false);
	}
	#endregion

	#region Overload

	protected override void OnPanelDisable()
	{
		// Clears the pay reason in StoreMgr and re-arms the skip for the first UpdateVal.
		StoreMgr.Instance.ResetPurchaseDiamondPayReasone();
		isInitUpdateVal = true;
	}

	protected override void Init()
	{
		InitGenerateButtons();
	}

	public override void UpdateVal()
	{
		if (!isInitUpdateVal)
		{
			for (int i = 0, length = panelBase_ItemStore.Length; i < length; ++i)
			{
				panelBase_ItemStore[i].UpdateVal();
			}
		}
		isInitUpdateVal = false;
	}


	#endregion

	#region Init

	private void InitGenerateButtons()
	{
		Transform tContainer = transform.Find("Adapte_S");
	
		// Depends on child order: child 0 of Adapte_S is the scroll view, and its child 0 is the
		// table.
		m_scrollViewShop = tContainer.GetChild(0).GetComponent<UIScrollView>();
		m_tableShop = m_scrollViewShop.transform.GetChild(0).GetComponent<UITable>();

		m_tableShop.transform.localPosition = new Vector3(-360f,640f, 0f);

		m_tableShop.Reposition();
	}

	#endregion

	#region Animation

	public override float FadeIn()
	{
		float t = 0;
		for (int i = 0, length = panelBase_ItemStore.Length; i < length; ++i)
		{
			panelBase_ItemStore[i].gameObject.SetActive(true);
			float temp = panelBase_ItemStore[i].FadeIn();
			// The result is the longest section fade-in; for sections taking 0.5, 0.8 and 0.3 s it
			// returns 0.8.
			if (t < temp)
			{
				t = temp;
			}
		}
		StartCoroutine(DelayFadeIn());
		return t;
	}

	public override float FadeOut(bool dontDestroy)
	{
		float t = 0;
		for (int i = 0; i < panelBase_ItemStore.Length; ++i)
		{
			// Sections are faded with dontDestroy false. The total is the longest section fade
			// plus 0.3 s, and its sign passed to DestroySelf carries dontDestroy.
			float temp = panelBase_ItemStore[i].FadeOut(false);
			if (t < temp)
			{
				t = temp;
			}
		}
		t += 0.3f;
		int add = dontDestroy ? -1 : 1;
		DestroySelf(t * add);
		return t;
	}

	#endregion

	protected override void PanelUpdate()
	{
		if (StoreMgr.Instance.IsAppearNewDaily())
		{
			// The threshold is -(Daily widget y) - 30; with the Daily widget at local y -100 it is
			// 70, so any scroll view y below 70 counts as viewed.
			if (m_scrollViewShop.transform.localPosition.y < v3_Look_Daliy_Max.y)
			{
				StoreMgr.Instance.LookedAppearNewDaily();
				UIMgr.Instance.UpdateUINotify();
			}
		}
	}

	public void SetStoreItemType(ItemUIType itemUIType, bool isPlaying = true)
	{
		UnityEngine.Vector3 v3pos = UnityEngine.Vector3.zero;
		// Target y = -(widget y) - (height / 2 + 240), using integer division. A widget at y -1200
		// with height 401 gives 1200 - (200 + 240) = 760.
		if (itemUIType == ItemUIType.Coin ||
			itemUIType == ItemUIType.Gold ||
			itemUIType == ItemUIType.SuperSale)
		{
			UIWidget widget = panelBase_ItemStore[(int)itemUIType].transform.parent.GetComponent<UIWidget>();
			v3pos = widget.transform.localPosition;
			v3pos.x = 0;
			v3pos.y = -v3pos.y;
			v3pos.y -= (widget.height / 2) + 240;

			// When playing, the scroll springs to the target with strength 8; otherwise it jumps
			// by the difference from the current position.
			if(isPlaying)
				SpringPanel.Begin(m_scrollViewShop.gameObject, v3pos, 8f);
			else
				m_scrollViewShop.MoveRelative(v3pos - m_scrollViewShop.transform.localPosition);
		}
		else if (itemUIType == ItemUIType.Battle)
		{
			UIWidget widget = panelBase_ItemStore[(int)itemUIType].transform.parent.GetComponent<UIWidget>();
			v3pos = widget.transform.localPosition;
			v3pos.x = 0;
			v3pos.y = -v3pos.y;
			// Battle uses the same formula as above but with a 360 offset.
			v3pos.y -= (widget.height / 2) + 360;

			if(isPlaying)
				SpringPanel.Begin(m_scrollViewShop.gameObject, v3pos, 8f);
			else
				m_scrollViewShop.MoveRelative(v3pos - m_scrollViewShop.transform.localPosition);
		}
		else
		{
			// Daily, Bullet and any other value re-lay out the table and reset the scroll view
			// position.
			m_tableShop.Reposition();
			m_scrollViewShop.ResetPosition();
		}

		current_ItemUIType = ItemUIType.Daily;
		UIWidget m_widget = panelBase_ItemStore[0].transform.parent.GetComponent<UIWidget>();
		v3_Look_Daliy_Max = m_widget.transform.localPosition;
		v3_Look_Daliy_Max.x = 0;
		v3_Look_Daliy_Max.y = -v3_Look_Daliy_Max.y;
		v3_Look_Daliy_Max.y -= 30f;
	}

	#region Guide
	public override void UpdateTutorial()
	{
		// Scrolling is turned back on at every tutorial update and turned off again only in the
		// special-offer and equip-upgrade steps. When the tutorial is off, the method returns
		// before the sections are updated.
		if (!m_scrollViewShop.enabled)
		{
			m_scrollViewShop.enabled = true;
		}

		if (Sniper.Tutorial.TutorialInfoMgr.GetTutorialStep() == Sniper.Tutorial.TutorialStep.off)
			return;

		if (Sniper.Tutorial.TutorialInfoMgr.GetTutorialStep() == Sniper.Tutorial.TutorialStep.tutorial_buy_specialoffer ||
			Sniper.Tutorial.TutorialInfoMgr.GetTutorialStep() == Sniper.Tutorial.TutorialStep.tutorial_equip_upgrade)
		{
			m_scrollViewShop.enabled = false;
		}

		foreach (var item in panelBase_ItemStore)
		{
			item.UpdateTutorial();
		}
	}
#endregion

	public override void UpdateNotify()
	{
		foreach (var item in panelBase_ItemStore)
		{
			item.UpdateNotify();
		}
	}
}
