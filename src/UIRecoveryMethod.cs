/*
 * The account recovery menu, with buttons to close it or to recover through Facebook, email, phone
 * or a guest account. Init runs only once. It wires the buttons and shows either a linked or an
 * unlinked icon, depending on whether the account is bound to any third-party account. Email and
 * phone recovery each open a cached sub-panel after setting the shared mode to Recovery. Guest
 * recovery either shows a notice, or resets the account, saves it and reloads the game.
 */
using UnityEngine;
using Event = UIEventListener.Event;

public class UIRecoveryMethod : PanelBase {
	
	private BubbleMgr bubbleMgr;

	/// <summary>
	/// Init this instance.
	/// </summary>
	protected override void Init() {
        // Because of the isInit flag, a repeat Init call does not wire the buttons a second time.
        if (isInit)
        {
            return;
        }
        isInit = true;

        InitSecuredAccountInfo();

		InitGenerateButtons();
		
		SetSecuredAccountInfo();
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
				// These delays are longer than in the hint panels: bubble 1 starts at 0.22 s and
				// bubble 2 at 0.24 s.
				bubbleMgr.bubbleList[i].delayTime = i * 0.02f + 0.2f;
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
			float time = bubbleMgr.FadeOut() + 0.2f;//0.2是bubble的隐藏时间
			
			// When dontDestroy is true, the delay is passed to DestroySelf as a negative value.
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
	
	private void InitSecuredAccountInfo() {
	}
	
	private void InitGenerateButtons() {
		Transform adapte_S = transform.Find("Adapte_S/Container");
		ButtonBase.SetClickEvent(adapte_S.Find("Title Anchor/CrossBtn"), OnClickCross, ButtonBase.TweenType.TweenScale);
		ButtonBase.SetClickEvent(adapte_S.Find("LinkArea/FacebookCell/BtnRecoverWithFacebook"), OnClickRecoverWithFacebook, ButtonBase.TweenType.TweenScale);
		ButtonBase.SetClickEvent(adapte_S.Find("LinkArea/EmailCell/BtnRecoverWithEmail"), OnClickRecoverWithEmail, ButtonBase.TweenType.TweenScale);
		ButtonBase.SetClickEvent(adapte_S.Find("LinkArea/PhoneCell/BtnRecoverWithPhone"), OnClickRecoverWithPhone, ButtonBase.TweenType.TweenScale);
		ButtonBase.SetClickEvent(adapte_S.Find("LinkArea/GuestAccountCell/BtnRecoverGuestAccount"), OnClickRecoverGuestAccount, ButtonBase.TweenType.TweenScale);
	}
	
	private void SetSecuredAccountInfo() {
		Transform adapte_S = transform.Find("Adapte_S/Container");

        UISprite icon_Linked = adapte_S.Find("Title Anchor/biaotikuang/Icon_Linked").GetComponent<UISprite>();
        UISprite icon_Unlinked = adapte_S.Find("Title Anchor/biaotikuang/Icon_Unlinked").GetComponent<UISprite>();

		// The two icons take opposite values from the same check, so exactly one of them is shown.
		icon_Linked.enabled = !Game_PlayerData.Account.IsNotBindAnyThirdAct();
		icon_Unlinked.enabled = Game_PlayerData.Account.IsNotBindAnyThirdAct();
    }
	#endregion

	private void OnClickCross(ButtonBase button) {
		OnEscapeKeyPressed();
	}
	
	private void OnClickRecoverWithFacebook(ButtonBase button) {
        // The restore callback from ThirdAccountMgr is handed to Platform.FacebookLink, which
        // receives the linking result.
        Platform.FacebookLink(ThirdAccountMgr.Instance.OnCallbackFacebookRestore);
	}
	
	private void OnClickRecoverWithEmail(ButtonBase button) {
		// If the email panel is already open, a repeated tap does nothing instead of opening a
		// second copy.
		if (UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UISecuredEmail)) {
			return ;
		}
		
		// The mode is set to Recovery before the shared panel is enabled, so the panel opens with
		// that mode already in place.
		Game_InteractData.SecuredMode = State.SecuredMode.Recovery;
		UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UISecuredEmail, UIMgr.UIPanelMode.SubPanel_Cache);
	}
	
	private void OnClickRecoverWithPhone(ButtonBase button) {
		if (UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UISecuredPhone)) {
			return ;
		}
		
		Game_InteractData.SecuredMode = State.SecuredMode.Recovery;
		UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UISecuredPhone, UIMgr.UIPanelMode.SubPanel_Cache);
	}
	
	private void OnClickRecoverGuestAccount(ButtonBase button) {
		// An account with no third-party binding is already a guest account, so a notice is shown
		// instead of a reset. Setting strHintInfo_1 also clears strHintInfo_2, so the notice shows
		// only one line.
		if (Game_PlayerData.Account.IsNotBindAnyThirdAct()) {
            if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIHintSingle))
            {
                UIHint.strHintInfo_1 = LanguageUtil.GetValue("Info_Guest_Already");
                UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIHintSingle, UIMgr.UIPanelMode.SubPanel_Cache);
            }
            return;
        }

        Debug.Log("Recover Guest Account");
        // The reset data is saved before the reload, so the reloaded game starts from the cleared
        // account.
        Game_PlayerData.Account.ResetData();
        GameData.Instance().Save();
        UILoadingLogic.ReloadGame();
    }
	
	public override void UpdateLanguage() {
		// Each label gets the localized text for its key, found by its path under the container.
		Transform tf_container = transform.Find("Adapte_S/Container");
		
		SetText(tf_container.Find("Title Anchor/biaotikuang/wenzi"), "Title_RecoveryMethod");
		SetText(tf_container.Find("LinkArea/LinkInfoCell/LinkInfo"), "Info_Recovery_Account");
		SetText(tf_container.Find("LinkArea/FacebookCell/BtnRecoverWithFacebook/BtnIcon/BtnInfo"), "BT_Recovery_With_Facebook");
		SetText(tf_container.Find("LinkArea/EmailCell/BtnRecoverWithEmail/BtnIcon/BtnInfo"), "BT_Recovery_With_Email");
		SetText(tf_container.Find("LinkArea/PhoneCell/BtnRecoverWithPhone/BtnIcon/BtnInfo"), "BT_Recovery_With_Phone");
		SetText(tf_container.Find("LinkArea/GuestAccountCell/BtnRecoverGuestAccount/BtnIcon/BtnInfo"), "BT_Recovery_Guest_Account");
	}
}
