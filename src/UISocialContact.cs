/*
 * Container panel for a Facebook connect subpanel and a mailbox subpanel, fading itself and both
 * children together. UpdateVal forwards to the children except on its first call after creation or
 * after OnPanelDisable resets the flag. FadeIn returns the longer of the two children's fade
 * times. FadeOut fades the children first and starts the container's own bubble fade-out once the
 * mailbox's fade time has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Sniper.Mgr;
using Sniper.FileType.UserItem;

public class UISocialContact : PanelBase
{
    public PanelBase panel_ConnectFackBook;
    public PanelBase panel_MailBox;

    private BubbleMgr bubbleMgr = null;

    private bool isInitUpdateVal = true;

    /// <summary>
    /// Starts the container's bubble fade-out after the given delay.
    /// </summary>
    IEnumerator DelayFadeOut(float delay)
    {
        yield return new WaitForSeconds(delay);
        bubbleMgr.FadeOut();
    }

    protected override void OnPanelDisable()
    {
        isInitUpdateVal = true;
    }

    #region 继承与接口实现

    protected override void Init()
    {
        if (isInit) return;
        isInit = true;

        InitSocialContactInfo();
        InitGenerateButtons();
    }

    public override void UpdateVal()
    {
        //更新子界面
        if (!isInitUpdateVal)
        {
            panel_ConnectFackBook.UpdateVal();
            panel_MailBox.UpdateVal();
        }
        isInitUpdateVal = false;
    }

    public override float FadeIn()
    {
        Init();
        // Turns on the animated path that FadeOut checks.
        isFadeOut = true;
        if (bubbleMgr == null)
        {
            bubbleMgr = transform.GetComponent<BubbleMgr>();
            bubbleMgr.bubbleList[0].delayTime = 0;
            // Staggered start: bubble i begins at 0.2 + 0.02·i s, so bubble 3 starts at 0.26 s;
            // delays are set only when bubbleMgr is first fetched.
            for (int i = 1; i < bubbleMgr.bubbleList.Count; ++i)
            {
                bubbleMgr.bubbleList[i].delayTime = i * 0.02f + 0.2f;
            }
        }
        bubbleMgr.FadeIn(0, -1);

        #region 容器渐入动画
        float tweenTime = float.MinValue;
        // The container's own bubble fade time is not part of the returned value.
        tweenTime = Mathf.Max(panel_ConnectFackBook.FadeIn(), panel_MailBox.FadeIn());
        return tweenTime;
        #endregion
    }

    public override float FadeOut(bool dontDestroy)
    {
        // Both children follow the container's fade-out mode.
        panel_ConnectFackBook.m_IsFadeOut = isFadeOut;
        panel_MailBox.m_IsFadeOut = isFadeOut;
        if (isFadeOut)
        {
            float tweenTime = float.MinValue;
            //子界面的消失
            tweenTime = panel_MailBox.FadeOut(dontDestroy);
            panel_ConnectFackBook.FadeOut(dontDestroy);

            //父界面的消失
            StartCoroutine(DelayFadeOut(tweenTime));
            tweenTime += 0.2f;
            int destroyFlag = dontDestroy ? (-1) : (1);
            DestroySelf(tweenTime * destroyFlag);
            return tweenTime;
        }
        else
        {
            panel_MailBox.FadeOut(dontDestroy);
            panel_ConnectFackBook.FadeOut(dontDestroy);

            // On the non-animated path the container bubbles are restored at once instead of
            // fading.
            bubbleMgr.UnFadeOut(0, -1);
            DestroySelf((dontDestroy) ? UnFadeOutTime : 0);
            return 0;
        }
    }

    #endregion

    private void InitSocialContactInfo()
    {
    }

    private void InitGenerateButtons()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");
        ButtonBase.SetClickEvent(tContainer.Find("Title Anchor/CrossBtn"), OnClickCross, ButtonBase.TweenType.TweenScale);
    }

    private void OnClickCross(ButtonBase button)
    {
        OnEscapeKeyPressed();

    }

    /// <summary>
    /// 对界面国际化
    /// </summary>
    public override void UpdateLanguage()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");
        LanguageUtil.SetText(tContainer.Find("Title Anchor/biaotikuang/wenzi"), "Title_Social");
    }
}
