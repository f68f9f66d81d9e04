/*
 * Asks the player to give five stars. OK marks rating as complete in RateMgr, calls
 * Platform.Rating, and closes. The cross only closes.
 */
using UnityEngine;
using Sniper.Mgr;

public class UIRateFiveStars : PanelBase
{
    private BubbleMgr bubbleMgr;
    protected override void Init()
    {
        InitRateFiveStarsInfo();
    }

    public override float FadeIn()
    {
        if (null == bubbleMgr)
            bubbleMgr = transform.GetComponent<BubbleMgr>();

        return bubbleMgr.FadeIn(0, -1);
    }

    public override float FadeOut(bool dontDestroy = false)
    {
        if (isFadeOut)
        {
            float time = bubbleMgr.FadeOut() + 0.2f;

            // The sign of the destroy delay carries dontDestroy: negative when true.
            int flag = dontDestroy ? -1 : 1;
            DestroySelf(time * flag);
            return time;
        }
        else
        {
            DestroySelf(dontDestroy ? UnFadeOutTime : 0);
            return 0;
        }
    }

    void InitRateFiveStarsInfo()
    {
        var tOurView = transform.Find("Adapte_S/Container");

        ButtonBase.SetClickEvent(tOurView.Find("BtnOk"), OnClickOk, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tOurView.Find("Title Anchor/CrossBtn"), OnClickCross, ButtonBase.TweenType.TweenScale);
    }

    void OnClickOk(ButtonBase button)
    {
        // Stores the completed state first, then calls Platform.Rating, then closes.
        RateMgr.Instance.SetCompleteRateState();

        Platform.Rating();
        OnEscapeKeyPressed();
    }

    void OnClickCross(ButtonBase button)
    {
        OnEscapeKeyPressed();
    }

    public override void UpdateLanguage()
    {
        var tOurView = transform.Find("Adapte_S/Container");

        LanguageUtil.SetText(tOurView.Find("Title Anchor/Title/Ttitle"), "Title_Rate_Five_Star");
        LanguageUtil.SetText(tOurView.Find("GiveFiveStars"), "Info_Rate_Give_Us_Five_Stars");
        LanguageUtil.SetText(tOurView.Find("BtnOk/BtnIcon/BtnInfo"), "BT_OK");
    }
}
