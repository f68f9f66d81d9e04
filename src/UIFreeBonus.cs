/*
 * Hosts a two-tab bonus panel that switches between the daily bonus and free gift sub-panels. The
 * chosen tab is held in the static FREE_BONUS_MODE, so it carries over to the next opening.
 * UpdateAfterStart raises the sub-panel depths and reapplies the saved mode. Fading runs the
 * active sub-panel's fade nested inside this panel's own BubbleMgr fade. Value refreshes go to
 * both sub-panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIFreeBonus : PanelBase
{
    public enum FreeBonusMode
    {
        DailyBonus = 0,
        FreeGift = 1,
        /// <summary>
        /// These two names are aliases equal to DailyBonus (0) and FreeGift (1).
        /// </summary>
        FreeBonusMode_Available = DailyBonus, FreeBonusMode_Over = FreeGift,    // 其他版本的叫法: 今日奖励可领 / 已领
    }
    public static FreeBonusMode FREE_BONUS_MODE = FreeBonusMode.DailyBonus;

    private Transform tModeTabDailyBonus;
    private Transform tModeTabFreeBonus;
    private Transform tTab1TabIcon1;
    private Transform tTab1TabIcon2;
    private Transform tTab2TabIcon1;
    private Transform tTab2TabIcon2;

    private UIDailyBonus m_UIDailyBonus;
    private UIFreeGift m_UIFreeGift;

    private BubbleMgr bubbleMgr;

    /// <summary>
    /// After the delay, only the sub-panel of the current mode fades in.
    /// </summary>
    private IEnumerator DealyFadeIn(float delay)
    {
        yield return new WaitForSeconds(delay);

        if (FreeBonusMode.DailyBonus == FREE_BONUS_MODE)
        {
            m_UIDailyBonus.FadeIn();
        }
        else if (FreeBonusMode.FreeGift == FREE_BONUS_MODE)
        {
            m_UIFreeGift.FadeIn();
        }
    }

    private IEnumerator DealyFadeOut(float delay)
    {
        yield return new WaitForSeconds(delay);

        bubbleMgr.FadeOut();
    }

    protected override void Init()
    {
        if (isInit) { return; }
        isInit = true;

        bubbleMgr = transform.GetComponent<BubbleMgr>();
        
        InitFreeBonusInfo();
        InitGenerateButtons();
    }

    public override void UpdateVal()
    {
        if (null != m_UIDailyBonus) { m_UIDailyBonus.UpdateVal(); }
        if (null != m_UIFreeGift) { m_UIFreeGift.UpdateVal(); }
    }

    protected override void UpdateAfterStart()
    {
        // Both sub-panels sit two above this panel. UpdatePanelDepth then places the gift scroll
        // view two above that, at Depth + 4.
        m_UIDailyBonus.GetComponent<UIPanel>().depth = Depth + 2;
        m_UIFreeGift.GetComponent<UIPanel>().depth = Depth + 2;

        m_UIFreeGift.UpdatePanelDepth();

        // Forced so that the saved mode is applied on first show even though it already equals
        // FREE_BONUS_MODE, without replaying a sub-panel fade.
        SetFreeBonusMode(FREE_BONUS_MODE, true);
    }

    public override float FadeIn()
    {
        Init();
        StartCoroutine(DealyFadeIn(0.2f));
        // The returned duration is this panel's bubble fade plus a fixed 0.4 s. The sub-panel
        // starts fading in 0.2 s after this call.
        return bubbleMgr.FadeIn() + 0.4f;
    }

    public override float FadeOut(bool dontDestroy = false)
    {
        if (isFadeOut)
        {
            // The 0.1 s value is kept only if FREE_BONUS_MODE holds neither known mode.
            float fadeoutTime = 0.1f;
            if (FreeBonusMode.DailyBonus == FREE_BONUS_MODE)
            {
                fadeoutTime = m_UIDailyBonus.FadeOut(dontDestroy);
            }
            else if (FreeBonusMode.FreeGift == FREE_BONUS_MODE)
            {
                fadeoutTime = m_UIFreeGift.FadeOut(dontDestroy);
            }

            // The outer frame fades only after the sub-panel's fade, and the panel is destroyed
            // 0.2 s after that. Example: a 0.5 s sub-panel fade starts the outer fade at 0.5 s and
            // returns 0.7.
            StartCoroutine(DealyFadeOut(fadeoutTime));

            // As in the sub-panels, the sign of the delay carries dontDestroy.
            int destroyFactor = (dontDestroy ? -1 : 1);
            DestroySelf((fadeoutTime + 0.2f) * destroyFactor);

            return fadeoutTime + 0.2f;
        }
        else
        {
            DestroySelf(dontDestroy ? UnFadeOutTime : 0);
            return 0;
        }
    }

    private void InitFreeBonusInfo()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");
        // If the container is missing, no sub-panel or tab is looked up.
        if (null == tContainer)
        {
            Debug.Log("UIFreeBonus Container is null !!!");
            return;
        }

        m_UIDailyBonus = tContainer.Find("UIDailyBonus").GetComponent<UIDailyBonus>();
        m_UIFreeGift = tContainer.Find("UIFreeGift").GetComponent<UIFreeGift>();

        tModeTabDailyBonus = tContainer.Find("FreeBonus Tab/Tab 1");
        tModeTabFreeBonus = tContainer.Find("FreeBonus Tab/Tab 2");

        tTab1TabIcon1 = tModeTabDailyBonus.Find("TabIcon/TabIcon 1");
        tTab1TabIcon2 = tModeTabDailyBonus.Find("TabIcon/TabIcon 2");
        tTab2TabIcon1 = tModeTabFreeBonus.Find("TabIcon/TabIcon 1");
        tTab2TabIcon2 = tModeTabFreeBonus.Find("TabIcon/TabIcon 2");
    }

    private void InitGenerateButtons()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");
        ButtonBase.SetClickEvent(tContainer.Find("Title Anchor/CrossBtn"), OnCrossBtnClick, ButtonBase.TweenType.TweenScale);

        ButtonBase.SetClickEvent(tModeTabDailyBonus, OnClickDailyBonus, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tModeTabFreeBonus, OnClickFreeGift, ButtonBase.TweenType.TweenScale);
    }

    private void SetFreeBonusMode(FreeBonusMode freeBonusMode, bool isForce = false)
    {
        // Tapping the already selected tab does nothing. isForce bypasses this check and also
        // skips the UnFadeIn replay.
        if (FREE_BONUS_MODE == freeBonusMode && !isForce)
        {
            return;
        }

        FREE_BONUS_MODE = freeBonusMode;

        if (FreeBonusMode.DailyBonus == FREE_BONUS_MODE)
        {
            NGUITools.SetActive(m_UIDailyBonus.gameObject, true);
            NGUITools.SetActive(m_UIFreeGift.gameObject, false);

            if (!isForce) { m_UIDailyBonus.UnFadeIn(); }
        }
        else if (FreeBonusMode.FreeGift == FREE_BONUS_MODE)
        {
            NGUITools.SetActive(m_UIDailyBonus.gameObject, false);
            NGUITools.SetActive(m_UIFreeGift.gameObject, true);

            if (!isForce) { m_UIFreeGift.UnFadeIn(); }
        }

        // Icon 1 shows on the tab of the active mode and Icon 2 on the other tab, so exactly one
        // icon of each pair is visible.
        if (FreeBonusMode.DailyBonus == FREE_BONUS_MODE)
        {
            NGUITools.SetActive(tTab1TabIcon1.gameObject, true);
            NGUITools.SetActive(tTab1TabIcon2.gameObject, false);
            NGUITools.SetActive(tTab2TabIcon1.gameObject, false);
            NGUITools.SetActive(tTab2TabIcon2.gameObject, true);
        }
        else if (FreeBonusMode.FreeGift == FREE_BONUS_MODE)
        {
            NGUITools.SetActive(tTab1TabIcon1.gameObject, false);
            NGUITools.SetActive(tTab1TabIcon2.gameObject, true);
            NGUITools.SetActive(tTab2TabIcon1.gameObject, true);
            NGUITools.SetActive(tTab2TabIcon2.gameObject, false);
        }
    }

    private void OnCrossBtnClick(ButtonBase btnBase)
    {
        OnEscapeKeyPressed();
    }

    private void OnClickDailyBonus(ButtonBase btnBase)
    {
        SetFreeBonusMode(FreeBonusMode.DailyBonus);
    }

    private void OnClickFreeGift(ButtonBase btnBase)
    {
        SetFreeBonusMode(FreeBonusMode.FreeGift);
    }

    public override void UpdateLanguage()
    {
        // Both icon variants of a tab get the same text, so the label stays the same when the tab
        // changes state.
        LanguageUtil.SetText(tTab1TabIcon1.Find("TabInfo"), "BT_Tab_DailyBonus");
        LanguageUtil.SetText(tTab1TabIcon2.Find("TabInfo"), "BT_Tab_DailyBonus");
        LanguageUtil.SetText(tTab2TabIcon1.Find("TabInfo"), "BT_Tab_FreeGift");
        LanguageUtil.SetText(tTab2TabIcon2.Find("TabInfo"), "BT_Tab_FreeGift");

        LanguageUtil.SetText(transform.Find("Adapte_S/Container/Title Anchor/biaotikuang/wenzi"), "Title_FreeBonus");
    }
}
