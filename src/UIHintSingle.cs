/*
 * A one-button notice panel. Its setup, its bubble fade timing and the way it fills its labels
 * match the two-button hint. The OK button sends its click through OnEscapeKeyPressed, so pressing
 * OK and pressing escape do the same thing: run the onClickOk callbacks, close the panel through
 * the base class, and then clear all the static callbacks.
 */
using UnityEngine;
using Event = UIEventListener.Event;

public class UIHintSingle : UIHint {
	
	private const float fadeTime = 0.2f;
	
	private BubbleMgr bubbleMgr;
	
	/// <summary>
	/// Init this instance.
	/// </summary>
	protected override void Init() {
		InitHintInfo();
		
		InitGeneageButtons();
		
		SetHintInfo();
	}
	
	/// <summary>
	/// Fades the in with bubble animation.
	/// </summary>
	/// <returns>The in.</returns>
	public override float FadeIn() {
		if (bubbleMgr == null) {
			bubbleMgr = transform.GetComponent<BubbleMgr>();
			
			bubbleMgr.bubbleList[0].delayTime = 0f;
			
			for (int i = 1; i < bubbleMgr.bubbleList.Count; i++)  {
				// Bubble i waits i*0.03+0.1 seconds; for example, bubble 2 starts at 0.16 s.
				// Bubble 0 starts at once.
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
			
			// When dontDestroy is true, the delay is passed as a negative value.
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

	private void InitGeneageButtons() {
		Transform adapte_S = transform.Find("Adapte_S/Container");
		
		ButtonBase.SetClickEvent(adapte_S.Find("BtnYes"), OnClickButtonOK, ButtonBase.TweenType.TweenScale);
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
			// Without a second text, the second label is flattened to zero height.
			labHintInfo_2.transform.localScale = new Vector3(1, 0, 1);
		}
	}
	#endregion
	
	private void OnClickButtonOK(ButtonBase button) {
		OnEscapeKeyPressed();
	}

	/// <summary>
	/// Both escape and the OK button come through here. The OK callbacks run before the base close,
	/// and ClearAction comes last so that they fire only once.
	/// </summary>
	public override void OnEscapeKeyPressed()
	{
		if (UIHint.onClickOk != null)
        {
            UIHint.onClickOk();
        }
        base.OnEscapeKeyPressed();
        ClearAction();
	}
	
	public override void UpdateLanguage() {
		
	}
}
