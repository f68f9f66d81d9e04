/*
 * Shows a yes/no hint dialog built on UIHint. Init finds the two labels and two buttons under
 * Adapte_S/Container and fills the labels from UIHint's static strings. FadeIn caches BubbleMgr on
 * first use and staggers its bubbles. FadeOut schedules DestroySelf. Each button runs UIHint's
 * static callbacks around the base escape handling, then calls ClearAction.
 */
using UnityEngine;
using Event = UIEventListener.Event;

public class UIHintDouble : UIHint {

	private const float fadeTime = 0.2f;
		
	private BubbleMgr bubbleMgr;
	
	/// <summary>
	/// Init this instance.
	/// </summary>
	protected override void Init() {
		InitHintInfo();

		InitGenerageButtons();

		SetHintInfo();
	}
	/// <summary>
	/// Fades the in with bubble animation.
	/// </summary>
	/// <returns>The in.</returns>
	public override float FadeIn() {
		if (bubbleMgr == null) {
			bubbleMgr = transform.GetComponent<BubbleMgr>();
			
			// Delays are set only on the first FadeIn because bubbleMgr is cached afterwards.
			// Bubble 0 starts at once, and bubble i waits i*0.03+0.1 seconds, so bubble 2 waits
			// 0.16.
			bubbleMgr.bubbleList[0].delayTime = 0f;
			
			for (int i = 1; i < bubbleMgr.bubbleList.Count; i++)  {
				bubbleMgr.bubbleList[i].delayTime = i * 0.03f + 0.1f;
			}
		}
		
		return bubbleMgr.FadeIn(0, -1);
	}
	/// <summary>
	/// Fades the out with bubble animation.
	/// </summary>
	/// <returns>The out.</returns>
	public override float FadeOut(bool dontDestroy) {
		if(isFadeOut)
		{
			float time = bubbleMgr.FadeOut() + fadeTime;

			// The sign carries dontDestroy into DestroySelf. A bubble fade of 0.5 gives time 0.7,
			// which is passed as -0.7 when dontDestroy is true.
			int cacheType = (dontDestroy) ? -1: 1;
			DestroySelf(time * cacheType);

			return time;
		}
		else
		{
			DestroySelf(dontDestroy ? UnFadeOutTime : 0);

			return 0;
		}
	}
	
	#region Init UI
	private void InitHintInfo() {
		Transform adapte_S = transform.Find("Adapte_S/Container");

		labHintInfo_1 = adapte_S.Find("HintInfo_1").GetComponent<UILabel>();
		labHintInfo_2 = adapte_S.Find("HintInfo_2").GetComponent<UILabel>();
	}

	private void InitGenerageButtons() {
		Transform adapte_S = transform.Find("Adapte_S/Container");
		
		ButtonBase.SetClickEvent(adapte_S.Find("BtnNo"), OnClickNo, ButtonBase.TweenType.TweenScale);
		ButtonBase.SetClickEvent(adapte_S.Find("BtnYes"), OnCliclYes, ButtonBase.TweenType.TweenScale);
	}

	private void SetHintInfo() {
		if(!string.IsNullOrEmpty(UIHint.strHintInfo_1))
		{
			labHintInfo_1.text = UIHint.strHintInfo_1;
		}

		if(!string.IsNullOrEmpty(UIHint.strHintInfo_2))
		{
			labHintInfo_2.text = UIHint.strHintInfo_2;
		}
		else
		{
			// With no second string, the label is flattened to zero height rather than disabled.
			labHintInfo_2.transform.localScale = new Vector3(1, 0, 1);
		}
	}
	#endregion

	private void OnClickNo(ButtonBase button) {
		base.OnEscapeKeyPressed();

        if (UIHint.onClickNo != null)
        {
            UIHint.onClickNo();
        }

        ClearAction();
    }

	private void OnCliclYes(ButtonBase button) {
        // The before callback runs ahead of the base escape handling and the after callback
        // follows it. ClearAction runs last, after both callbacks have been read.
        if (UIHint.onClickYesBefore != null)
        {
            UIHint.onClickYesBefore();
        }

        base.OnEscapeKeyPressed();

        if (UIHint.onClickYesAfter != null)
        {
            UIHint.onClickYesAfter();
        }
        ClearAction();
    }

	public override void OnEscapeKeyPressed() {
		base.OnEscapeKeyPressed();
		ClearAction();
	}
	
	public override void UpdateLanguage() {
		
	}
}
