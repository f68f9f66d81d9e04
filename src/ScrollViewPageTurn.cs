/*
 * Binds the BackBtn and ForwardBtn children to click handlers once a scroll view has been
 * assigned, then starts a coroutine that waits for the end of the frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 滚动视图翻页
public class ScrollViewPageTurn : UnityEngine.MonoBehaviour
{
    public UIScrollView m_uiScrollView;

    private Transform tranBtnBack;
    private Transform tranBtnForward;

    private void Awake()
    {
        // With no scroll view assigned, neither button is looked up or bound.
        if (null == m_uiScrollView)
        {
            return;
        }

        tranBtnBack = this.transform.Find("BackBtn");
        tranBtnForward = this.transform.Find("ForwardBtn");

        ButtonBase.SetClickEvent(tranBtnBack.gameObject, OnBackClick);
        ButtonBase.SetClickEvent(tranBtnForward.gameObject, OnForwardClick);

        StartCoroutine("AfterStart");
    }

    private System.Collections.IEnumerator AfterStart()
    {
        yield return new WaitForEndOfFrame();
    }

    void OnBackClick(ButtonBase buttonBase)
    {
    }

    void OnForwardClick(ButtonBase buttonBase)
    {
    }

    protected virtual void OnFinish()
    {
    }
}
