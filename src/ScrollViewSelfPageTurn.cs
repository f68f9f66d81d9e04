/*
 * Back and forward buttons that step a UIScrollViewSelf one cell at a time. Back is hidden on the
 * first cell and forward on the last. Both are refreshed on each OnFinish of the scroll view, and
 * once at the end of the first frame after Awake.
 */
using UnityEngine;
using System.Collections;

public class ScrollViewSelfPageTurn : MonoBehaviour
{
    public UIScrollViewSelf m_uiScrollViewSelf;

    private Transform tranBtnBack;
    private Transform tranBtnForward;

    void Awake()
    {
        // Without a scroll view no buttons are wired and the coroutine never starts.
        if(null == m_uiScrollViewSelf)
        {
            return;
        }

        tranBtnBack = transform.Find("BackBtn");
        tranBtnForward = transform.Find("ForwardBtn");

        ButtonBase.SetClickEvent(tranBtnBack.gameObject, OnBackClick, ButtonBase.TweenType.None);
        ButtonBase.SetClickEvent(tranBtnForward.gameObject, OnForwardClick, ButtonBase.TweenType.None);

        StartCoroutine("StartFrame");
    }

    IEnumerator StartFrame()
    {
        yield return new WaitForEndOfFrame();

        m_uiScrollViewSelf.OnFinish += OnFinish;

        OnFinish();
    }

    void OnBackClick(ButtonBase buttonBase)
    {
        m_uiScrollViewSelf.MoveLastContent();
    }

    void OnForwardClick(ButtonBase buttonBase)
    {
        m_uiScrollViewSelf.MoveNextContent();
    }

    protected virtual void OnFinish()
    {
        int index = m_uiScrollViewSelf.centerIndex;
        if (index == 0)
        {
            NGUITools.SetActive(tranBtnBack.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(tranBtnBack.gameObject, true);
        }

        // Compares with cellCount - 1 as a float; with 5 cells, forward hides at index 4.
        if (index == m_uiScrollViewSelf.cellCount - 1f)
        {
            NGUITools.SetActive(tranBtnForward.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(tranBtnForward.gameObject, true);
        }
    }
}
