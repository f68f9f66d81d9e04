/*
 * Asks the player whether they enjoy the game. FadeIn clears Game_InteractData.IsClickOk_UIRate.
 * "Yeah" sets the flag, closes, and opens the five-star panel. "Not really" records a single-day
 * decline with RateMgr and closes.
 */
using UnityEngine;
using Sniper.Mgr;

public class UIRate : PanelBase
{
    private BubbleMgr bubbleMgr;

    protected override void Init()
    {
        InitRateInfo();
    }

    public override float FadeIn()
    {
        // Reset on each opening, so the flag is true only after "Yeah" is clicked during this
        // showing.
        Game_InteractData.IsClickOk_UIRate = false;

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

    void InitRateInfo()
    {
        var tOurView = transform.Find("Adapte_S/Container");

        ButtonBase.SetClickEvent(tOurView.Find("BtnNotReally"), OnClickNotReally, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tOurView.Find("BtnYeah"), OnClickYeah, ButtonBase.TweenType.TweenScale);
    }

    void OnClickNotReally(ButtonBase button)
    {
        // Records the decline in RateMgr before the panel closes.
        RateMgr.Instance.SetSingleDayNotReallyState();

        OnEscapeKeyPressed();
    }

    void OnClickYeah(ButtonBase button)
    {
        // Set before this panel closes and the five-star panel opens.
        Game_InteractData.IsClickOk_UIRate = true;

        OnEscapeKeyPressed();
        if (null != UIMgr.Instance)
        {
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIRateFiveStars, UIMgr.UIPanelMode.SubPanel_Cache);
        }
    }

    public override void UpdateLanguage()
    {
        var tOurView = transform.Find("Adapte_S/Container");

        LanguageUtil.SetText(tOurView.Find("Title Anchor/Title/Ttitle"), "Title_Rate");
        LanguageUtil.SetText(tOurView.Find("EnjoyGame"), "Info_Rate_Do_You_Enjoy_Our_Game");
        LanguageUtil.SetText(tOurView.Find("BtnNotReally/BtnIcon/BtnInfo"), "BT_Not_Really");
        LanguageUtil.SetText(tOurView.Find("BtnYeah/BtnIcon/BtnInfo"), "BT_Yeah");
    }
}
