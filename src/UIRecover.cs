/*
 * A prompt that asks whether to resume an interrupted game. Yes clears the recover state, shows
 * the wait indicator if present, sends a recover request and records the choice, leaving the panel
 * open. No leaves the room and cancels matching when a network manager is present, clears the
 * recover state, closes and destroys the panel, and records the refusal.
 */
using UnityEngine;

public class UIRecover : PanelBase {
	private BubbleMgr bubbleMgr;
	protected override void Init() {
		if (isInit)
			return;
		isInit = true;
		Transform container = transform.Find("Adapte_S/Container");
		ButtonBase.SetClickEvent(container.Find("YesBtn"), OnYesBtnClick, ButtonBase.TweenType.TweenColor);
		ButtonBase.SetClickEvent(container.Find("NoBtn"), OnNoBtnClick, ButtonBase.TweenType.TweenColor);
	}
	
	public override float FadeIn () {
		if (null == bubbleMgr) {
			bubbleMgr = transform.GetComponent<BubbleMgr>();
		}
		// The extra 0.2 s keeps UIMgr locked briefly after the bubble animation.
		return bubbleMgr.FadeIn() + 0.2f;
	}
	
	/// <summary>
	/// When not fading, a kept panel is only deactivated and a dropped one destroyed, and 0 lets
	/// UIMgr unlock at once.
	/// </summary>
	public override float FadeOut(bool dontDestroy) {
		if (isFadeOut) {
			float delay = bubbleMgr.FadeOut() + 0.2f;
			int index = dontDestroy == true ? -1 : 1;
			DestroySelf(delay * index);
			return delay;
		} else {
			if (dontDestroy) {
				NGUITools.SetActive(gameObject, false);
			} else {
				DestroySelf(0f );
			}
			return 0f;
        }
    }
    /// <summary>
    /// Empty, so if this panel is registered for Escape and on top, Escape does nothing beyond
    /// UIMgr's global handler.
    /// </summary>
    public override void OnEscapeKeyPressed() {
        
    }
    private void OnYesBtnClick(ButtonBase btnBase) {
        Game_GameStateMgr.CurRecoverState = State.RecoverState.None;
        Debug.Log("OnYesBtnClick " + Time.realtimeSinceStartup);
        if (null != UIWaitResponse.Instance) {
			UIWaitResponse.Instance.ShowWait();
        }

        m_NetMgr.SendRecoverRequest();

        Game_InteractData.IsClickOk_UIRecover = true;
    }
    private void OnNoBtnClick(ButtonBase btnBase) {
        if (null != m_NetMgr) {
            m_NetMgr.LeaveRoom();
            m_NetMgr.SendMatchCancel();
        }
        Game_GameStateMgr.CurRecoverState = State.RecoverState.None;
        UIMgr.Instance.DisablePanel(type, false);

        Game_InteractData.IsClickOk_UIRecover = false;

    }



	public override void UpdateLanguage() {
		Transform container  = this.transform.Find("Adapte_S/Container");
		LanguageUtil.SetText(container.Find("Floor/Title/Ttitle"), "Title_Recover");
		LanguageUtil.SetText(container.Find("Floor/Label"), "Info_Recover_Ask_Continue_Game");
		LanguageUtil.SetText(container.Find("NoBtn/BtnIcon/BtnInfo"), "BT_No");
		LanguageUtil.SetText(container.Find("YesBtn/BtnIcon/BtnInfo"), "BT_Yes");
	}

}
