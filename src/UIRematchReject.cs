/*
 * Tells the player the opponent refused the rematch, with a single OK button that closes the
 * panel. Closing runs through FadeOut, which records RematchReject as the current rematch state
 * and refreshes the UI before the bubble fade or the immediate destroy.
 */
using UnityEngine;

public class UIRematchReject : PanelBase
{
    private BubbleMgr bubbleMgr;

    protected override void Init()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");
        ButtonBase.SetClickEvent(tContainer.Find("BtnOk"),
            OnOkBtnClick, ButtonBase.TweenType.TweenColor);
    }

    private void OnOkBtnClick(ButtonBase btnBase)
    {
        UIMgr.Instance.DisablePanel(this.type);
    }

    public override float FadeIn()
    {
        if (bubbleMgr == null)
        {
            bubbleMgr = transform.GetComponent<BubbleMgr>();
        }

        return bubbleMgr.FadeIn(0) + .3f;
    }

    public override float FadeOut(bool dontDestroy)
    {
        // Written here rather than in OnOkBtnClick, so every FadeOut call records it, not only a
        // press of the OK button.
        Game_GameStateMgr.CurRematchState = State.RematchState.RematchReject;
        if (null != UIMgr.Instance)
        {
            UIMgr.Instance.UpdateUI();
        }

        if (isFadeOut)
        {
            // Same timing as the rematch prompt: bubble fade plus 0.3, negated when dontDestroy is
            // true.
            float FadeOutTime = bubbleMgr.FadeOut() + .3f;
            DestroySelf(FadeOutTime * (dontDestroy ? -1 : 1));
            return FadeOutTime;
        }
        else
        {
            DestroySelf(dontDestroy ? UnFadeOutTime : 0);
            return 0;
        }
    }


    public override void UpdateLanguage()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");
        LanguageUtil.SetText(tContainer.Find("Title Anchor/biaotikuang/wenzi"), "Title_Rematch_Reject");
        LanguageUtil.SetText(tContainer.Find("RematchRejectInfo"), "Info_Rematch_Enemy_Reject_Rematch");
        LanguageUtil.SetText(tContainer.Find("BtnOk/BtnIcon/BtnInfo"), "BT_OK");
    }
}
