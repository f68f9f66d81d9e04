/*
 * A network-error dialog that offers to retry the connection or to continue offline. Either button
 * closes and destroys the panel through UIMgr. After a short delay it then either switches the
 * network state machine to its connect state or starts offline play. Fade timing comes from a
 * BubbleMgr on the same object.
 */
using UnityEngine;
using System.Collections;
using Sniper.Util;
public class UINetWorkError : PanelBase {
    private BubbleMgr bubbleMgr;

    /// <summary>
    /// Static and started through MonoHelper rather than by this panel, whose close is queued in
    /// the same click.
    /// </summary>
    private static IEnumerator DelayFadeOut (float dealy, bool isYes) {
        yield return new WaitForSeconds(dealy);
        if (isYes) {
            SniperNetWork.Instance.NetMgr.M_NetSM.ChangeState(NetSM.connectState);
        } else {
            UILoadingLogic.PlayOffline();
        }
    }
    protected override void Init () {
        if (isInit)
            return;
        isInit = true;
        InitNetworkErrorInfo();
        InitGenerateButtons();
    }

    /// <summary>
    /// Staggers the bubbles once, on the first fade-in: bubble 0 starts at once and bubble i waits
    /// 0.2 + 0.03·i seconds, for example 0.29 s for the fourth.
    /// </summary>
    public override float FadeIn () {
        if (null == bubbleMgr) {
            bubbleMgr = base.gameObject.GetComponent<BubbleMgr>();
            bubbleMgr.bubbleList[0].delayTime = 0;
            for (int i = 1; i < bubbleMgr.bubbleList.Count; ++i) {
                bubbleMgr.bubbleList[i].delayTime = 0.2f + i * 0.03f;
            }
        }

        return bubbleMgr.FadeIn();
    }

    /// <summary>
    /// The returned delay is how long UIMgr stays locked; the path without a fade returns 0 so the
    /// close finishes at once.
    /// </summary>
    public override float FadeOut (bool dontDestroy = false) {
        Debug.Log("FadeOut");
        if (isFadeOut) {
            float delay = bubbleMgr.FadeOut() + 0.2f;
            // The delay is handed to DestroySelf negated when dontDestroy is true.
            int index = dontDestroy == true ? -1 : 1;
            DestroySelf(delay * index);
            return delay;
        } else {
            DestroySelf(dontDestroy ? UnFadeOutTime : 0);
            return 0f;
        }
    }

    private void InitNetworkErrorInfo () {

    }

    private void InitGenerateButtons () {
        Transform container = transform.Find("Adapte_S/Container");

        ButtonBase.SetClickEvent(container.Find("BtnPlayInOffline"), OnClickPlayInOffline, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(container.Find("BtnRetry"), OnClickRetry, ButtonBase.TweenType.TweenScale);
        
    }

    private void OnClickPlayInOffline (ButtonBase button) {
		MonoHelper.MyStartCoroutine(DelayFadeOut(0.3f, false));
		// Queues this panel's close with dontDestroy false, so UIMgr drops it from its list.
		UIMgr.Instance.DisablePanel(type, false);
    }

    private void OnClickRetry (ButtonBase button) {
		MonoHelper.MyStartCoroutine(DelayFadeOut(0.1f, true));
        UIMgr.Instance.DisablePanel(type, false);
    }

	public override void UpdateLanguage() {
        Transform container = transform.Find("Adapte_S/Container");
        SetText(container.Find("Title Anchor/biaotikuang/wenzi"), "Title_Network_Error");
        SetText(container.Find("UnableConnect/UnableConnectInfo"), "Info_Offline_Unable_Connect");
        SetText(container.Find("BtnPlayInOffline/BtnIcon/BtnInfo"), "BT_Play_In_Offline");
        SetText(container.Find("BtnRetry/BtnIcon/BtnInfo"), "BT_Retry");
    }
}
