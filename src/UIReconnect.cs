/*
 * A reconnect prompt. Yes closes it, moves the network state machine to its connect state and
 * shows the connecting panel unless one is already active; No closes it and reloads the game. Both
 * buttons have UIMgr destroy the panel.
 */
using UnityEngine;

public class UIReconnect : PanelBase {
    private BubbleMgr bubbleMgr;
    protected override void Init()
    {
        if (isInit)
            return;
        isInit = true;
        Transform container = transform.Find("Adapte_S/Container");
        ButtonBase.SetClickEvent(container.Find("YesBtn"), OnYesBtnClick, ButtonBase.TweenType.TweenColor);
        ButtonBase.SetClickEvent(container.Find("NoBtn"), OnNoBtnClick, ButtonBase.TweenType.TweenColor);
       
    }

    private void OnYesBtnClick(ButtonBase btnBase){
        UIMgr.Instance.DisablePanel(this.type, false);
        SniperNetWork.Instance.NetMgr.M_NetSM.ChangeState(NetSM.connectState);
        // IsPanelExist looks only at active panels, so the connecting panel is requested only when
        // none is visible.
        if( !UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIConnecting) ){
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIConnecting);            
        }   
    }

    private void OnNoBtnClick(ButtonBase btnBase){
        UIMgr.Instance.DisablePanel(this.type, false);
        UILoadingLogic.ReloadGame();
	}

    public override float FadeIn () {
		if (null == bubbleMgr) {
			bubbleMgr = transform.GetComponent<BubbleMgr>();
		}
		// The extra 0.3 s keeps UIMgr locked a little past the bubble animation.
		return bubbleMgr.FadeIn() + 0.3f;
    }

    /// <summary>
    /// When not fading, a kept panel is only deactivated and a dropped one is destroyed at once. 0
    /// is returned so that UIMgr unlocks straight away.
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
                DestroySelf(0f);
            }
            return 0f;
        }
    }

    public override void UpdateLanguage() {
        Transform container = transform.Find("Adapte_S/Container");
        SetText(container.Find("Title Anchor/biaotikuang/wenzi"), "Title_Reconnect");
        SetText(container.Find("FailedToConnect"), "Info_NetWork_Failed_To_Connect_Want_To_Retry");
        SetText(container.Find("YesBtn/BtnIcon/BtnInfo"), "BT_Yes");
        SetText(container.Find("NoBtn/BtnIcon/BtnInfo"), "BT_No");
    }
}
