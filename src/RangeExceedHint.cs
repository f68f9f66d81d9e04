/*
 * Shows a localized out-of-range hint with a close button that hides it. isShowed stays true after
 * hiding, recording that it was shown at least once.
 */
using UnityEngine;
using Sniper;

public class RangeExceedHint : MonoBehaviour {

	public bool isShowed;

	public void Init () {
		Transform t = transform;
		LanguageUtil.SetText (t.Find ("Info"), "Info_PlayGame_Range_Exceed_Hint");
		ButtonBase.SetClickEvent (t.Find ("BtnCross"), OnClickCross, ButtonBase.TweenType.TweenScale);
	}

	public void OnClickCross (ButtonBase buttonBase) {
		HideUI ();
	}

	public void ShowUI () {
		isShowed = true;
		BubbleTools.SetActive (gameObject, true, true, false);
	}

	public void HideUI () {
		BubbleTools.SetActive (gameObject, false, true, false);
	}
}
