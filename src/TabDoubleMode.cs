/*
 * Drives a two-tab switch. Init runs from Awake, finds each tab's two icon variants, and routes
 * each tab's click to its own forwarding method. That method invokes whatever listeners were added
 * through Do_OnClickTab1 or Do_OnClickTab2. SetTabDoubleMode picks which variant of each tab is
 * visible. UpdateLanguage writes one text key into both variants of a tab so either variant shows
 * the same caption.
 */
using System;
using UnityEngine;

public class TabDoubleMode : MonoBehaviour
{
	public enum En_TabDoubleMode
	{
		/// <summary>
		/// Values start at 1; SetTabDoubleMode ignores any other value and leaves the icons
		/// unchanged.
		/// </summary>
		TabMode1 = 1,
		TabMode2
	}

	private Transform tModeTab1;

	private Transform tModeTab2;

	private Transform tTab1TabIcon1;

	private Transform tTab1TabIcon2;

	private Transform tTab2TabIcon1;

	private Transform tTab2TabIcon2;

	private Action<ButtonBase> onClickTab1;

	private Action<ButtonBase> onClickTab2;

	private void Awake()
	{
		Init();
	}

	private void Init()
	{
		Transform root = base.transform;
		tModeTab1 = root.Find("Tab 1");
		tModeTab2 = root.Find("Tab 2");
		tTab1TabIcon1 = tModeTab1.Find("TabIcon/TabIcon 1");
		tTab1TabIcon2 = tModeTab1.Find("TabIcon/TabIcon 2");
		tTab2TabIcon1 = tModeTab2.Find("TabIcon/TabIcon 1");
		tTab2TabIcon2 = tModeTab2.Find("TabIcon/TabIcon 2");
		ButtonBase.SetClickEvent(tModeTab1, OnClickTab1, ButtonBase.TweenType.TweenScale);
		ButtonBase.SetClickEvent(tModeTab2, OnClickTab2, ButtonBase.TweenType.TweenScale);
	}

	public void OnClickTab1(ButtonBase button)
	{
		if (onClickTab1 != null)
		{
			onClickTab1(button);
		}
	}

	public void OnClickTab2(ButtonBase button)
	{
		if (onClickTab2 != null)
		{
			onClickTab2(button);
		}
	}

	public void SetTabDoubleMode(En_TabDoubleMode en_TabDoubleMode)
	{
		// Each mode shows icon 1 of the chosen tab and icon 2 of the other, e.g. TabMode2 shows
		// Tab 2's icon 1 and Tab 1's icon 2.
		switch (en_TabDoubleMode)
		{
		case En_TabDoubleMode.TabMode1:
			NGUITools.SetActive(((Component)tTab1TabIcon1).gameObject, true);
			NGUITools.SetActive(((Component)tTab1TabIcon2).gameObject, false);
			NGUITools.SetActive(((Component)tTab2TabIcon1).gameObject, false);
			NGUITools.SetActive(((Component)tTab2TabIcon2).gameObject, true);
			break;
		case En_TabDoubleMode.TabMode2:
			NGUITools.SetActive(((Component)tTab1TabIcon1).gameObject, false);
			NGUITools.SetActive(((Component)tTab1TabIcon2).gameObject, true);
			NGUITools.SetActive(((Component)tTab2TabIcon1).gameObject, true);
			NGUITools.SetActive(((Component)tTab2TabIcon2).gameObject, false);
			break;
		}
	}

	public void UpdateLanguage(string tabInfo1_key, string tabInfo2_key)
	{
		LanguageUtil.SetText(tTab1TabIcon1.Find("TabInfo"), tabInfo1_key);
		LanguageUtil.SetText(tTab1TabIcon2.Find("TabInfo"), tabInfo1_key);
		LanguageUtil.SetText(tTab2TabIcon1.Find("TabInfo"), tabInfo2_key);
		LanguageUtil.SetText(tTab2TabIcon2.Find("TabInfo"), tabInfo2_key);
	}

	/// <summary>
	/// A null listener returns false and changes nothing. Otherwise the listener is combined into
	/// or removed from the delegate, and the method returns true. Removing a listener that was
	/// never added leaves the delegate unchanged.
	/// </summary>
	public bool Do_OnClickTab1(Action<ButtonBase> listener, bool isRegister)
	{
		if (listener == null)
		{
			return false;
		}
		if (isRegister)
		{
			onClickTab1 = (Action<ButtonBase>)Delegate.Combine(onClickTab1, listener);
		}
		else
		{
			onClickTab1 = (Action<ButtonBase>)Delegate.Remove(onClickTab1, listener);
		}
		return true;
	}

	public bool Do_OnClickTab2(Action<ButtonBase> listener, bool isRegister)
	{
		if (listener == null)
		{
			return false;
		}
		if (isRegister)
		{
			onClickTab2 = (Action<ButtonBase>)Delegate.Combine(onClickTab2, listener);
		}
		else
		{
			onClickTab2 = (Action<ButtonBase>)Delegate.Remove(onClickTab2, listener);
		}
		return true;
	}
}
