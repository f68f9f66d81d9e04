/*
 * Runs a ranked-league panel that switches between a league view and a rules view through a
 * two-tab control, and animates its cells with a bubble manager. Init finds the child views and
 * wires the tab and close buttons once. FadeIn refreshes the league data, resets the mode to
 * League and rebuilds the bubble list before playing it. FadeOut rebuilds the list again and
 * schedules the panel's destruction after the bubbles finish.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIRankLeague : PanelBase
{
    public enum RankLeagueMode
    {
        League,
        Rules,
    }
    /// <summary>
    /// Static, so it is shared by every instance. FadeIn resets it to League, so each opening
    /// starts on the league tab.
    /// </summary>
    public static RankLeagueMode RANK_LEAGUE_MODE = RankLeagueMode.League;

    private TabDoubleMode tabDoubleMode;

    private RL_League rl_League;
    private RL_Rules rl_Rules;

    private BubbleMgr bubbleMgr;

    protected override void Init()
    {
        if (isInit)
            return;
        // Guards the lookups and click wiring so they run only once per panel.
        isInit = true;

        InitRankLeagueInfo();
        InitGenerateButtons();
    }

    public override float FadeIn()
    {
        InitGenerateCells();
        RANK_LEAGUE_MODE = RankLeagueMode.League;

        SetBubbleList();
        return bubbleMgr.FadeIn(0, -1);
    }

    public override float FadeOut(bool dontDestroy = false)
    {
        if (isFadeOut)
        {
            SetBubbleList();

            // Waits an extra 0.2 seconds beyond the bubble fade-out before destruction.
            float time = bubbleMgr.FadeOut() + 0.2f;

            // The delay is negated when dontDestroy is set, so DestroySelf receives the same
            // length with its sign carrying that flag.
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

    protected override void UpdateAfterStart()
    {
        // Forcing applies the tabs and views even though FadeIn already set the mode to League,
        // and skips rl_League.UnFadeIn because the panel's own bubbles animate those cells.
        SetRankLeagueMode(RankLeagueMode.League, true);
    }

    void InitRankLeagueInfo()
    {
        var tOurView = transform.Find("Adapte_S/Container");

        rl_League = tOurView.Find("RL_League").GetComponent<RL_League>();
        rl_Rules = tOurView.Find("RL_Rules").GetComponent<RL_Rules>();

        tabDoubleMode = tOurView.Find("RankLeague Tab").GetComponent<TabDoubleMode>();
    }

    void InitGenerateButtons()
    {
        var tOurView = transform.Find("Adapte_S/Container");

        tabDoubleMode.Do_OnClickTab1(OnClickLeague, true);
        tabDoubleMode.Do_OnClickTab2(OnClickRules, true);

        ButtonBase.SetClickEvent(tOurView.Find("Title Anchor/CrossBtn"), OnClickCross, ButtonBase.TweenType.TweenScale);
    }

    void InitGenerateCells()
    {
        // Looks up rl_League again in case FadeIn runs before Init has found it.
        if (null == rl_League)
        {
            var tOurView = transform.Find("Adapte_S/Container");
            rl_League = tOurView.Find("RL_League").GetComponent<RL_League>();
        }
        
        rl_League.InitGenerateLeagueInfo();
    }

    void OnClickLeague(ButtonBase button)
    {
        SetRankLeagueMode(RankLeagueMode.League);
    }

    void OnClickRules(ButtonBase button)
    {
        SetRankLeagueMode(RankLeagueMode.Rules);
    }

    void OnClickCross(ButtonBase button)
    {
        OnEscapeKeyPressed();
    }

    void SetRankLeagueMode(RankLeagueMode freeBonusMode, bool isForce = false)
    {
        // Clicking the tab that is already shown does nothing unless forced.
        if (RANK_LEAGUE_MODE == freeBonusMode && ! isForce)
        {
            return;
        }

        RANK_LEAGUE_MODE = freeBonusMode;

        switch (RANK_LEAGUE_MODE)
        {
            case RankLeagueMode.League:
                tabDoubleMode.SetTabDoubleMode(TabDoubleMode.En_TabDoubleMode.TabMode1);
                NGUITools.SetActive(rl_League.gameObject, true);
                NGUITools.SetActive(rl_Rules.gameObject, false);
                if (!isForce)
                    rl_League.UnFadeIn();
                break;
            case RankLeagueMode.Rules:
                tabDoubleMode.SetTabDoubleMode(TabDoubleMode.En_TabDoubleMode.TabMode2);
                NGUITools.SetActive(rl_League.gameObject, false);
                NGUITools.SetActive(rl_Rules.gameObject, true);
                break;
        }
    }

    private void SetBubbleList()
    {
        if (null == bubbleMgr)
            bubbleMgr = transform.GetComponent<BubbleMgr>();

        // Keeps only the first entry so repeated calls do not pile up duplicate cells. In Rules
        // mode nothing is added back.
        if (bubbleMgr.bubbleList.Count > 1)
            bubbleMgr.bubbleList.RemoveRange(1, bubbleMgr.bubbleList.Count - 1);

        if (RANK_LEAGUE_MODE == RankLeagueMode.League)
        {
            bubbleMgr.bubbleList.AddRange(rl_League.list_BubbleCell);

            bubbleMgr.bubbleList.Sort(Compare);
            // Staggers the delays: the first cell starts at 0, then cells at index 1 and 2 start
            // at 0.25 and 0.30 seconds.
            bubbleMgr.bubbleList[0].delayTime = 0;

            for (int i = 1; i < bubbleMgr.bubbleList.Count; i++)
            {
                bubbleMgr.bubbleList[i].delayTime = i * 0.05f + 0.2f;
            }
        }
    }

    /// <summary>
    /// Puts cells named "Container" first. The rest are ordered by their parent's local y, highest
    /// first, so upper rows animate earlier.
    /// </summary>
    int Compare(BubbleCell x, BubbleCell y)
    {
        if (x.transform.name == "Container" && y.transform.name != "Container")
            return -1;
        else if (x.transform.name != "Container" && y.transform.name == "Container")
            return 1;
        else
        {
            if (x.transform.parent.localPosition.y > y.transform.parent.localPosition.y)
                return -1;
            else if (x.transform.parent.localPosition.y < y.transform.parent.localPosition.y)
                return 1;
            else
                return 0;
        }
    }
    public override void UpdateLanguage()
    {
        var tOurView = transform.Find("Adapte_S/Container");

        LanguageUtil.SetText(tOurView.Find("Title Anchor/biaotikuang/wenzi"), "Title_Rank_League");
        // Label keys are passed in tab order, league first and rules second.
        tabDoubleMode.UpdateLanguage("BT_Tab_Leauge", "BT_Tab_Rules");
    }
}
