/*
 * Shows one dot per page of a wrapped scroll view and highlights the current page. After the first
 * frame ends, it clones the grid's first dot until there are maxIndex dots. It then recolors the
 * dots on every clip move of the scroll view's panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollViewPagePoint : MonoBehaviour
{
    public UIScrollView m_uiScrollView;
    private MyWrapContent m_wrapContent;

    private UIGrid m_uiGridPoint;

    List<UISprite> list_pointSpr = new List<UISprite>();

    /// <summary>
    /// Channels are written in 0–255 and divided by 255 into the 0–1 range that Color uses.
    /// </summary>
    private readonly Color normalColor = new Color(128, 128, 128, 255) / 255;
    private readonly Color selectColor = new Color(242, 200, 22, 255) / 255;

    void Start()
    {
        if (null == m_uiScrollView)
        {
            return;
        }

        m_uiGridPoint = gameObject.GetComponent<UIGrid>();
        StartCoroutine("AfterStart");
    }

    private System.Collections.IEnumerator AfterStart()
    {
        yield return new WaitForEndOfFrame();

        m_wrapContent = m_uiScrollView.gameObject.GetComponentInChildren<MyWrapContent>();

        if (null != m_wrapContent)
        {
            GameObject perfab = m_uiGridPoint.transform.GetChild(0).gameObject;
            list_pointSpr.Add(perfab.GetComponent<UISprite>());
            for (int i = 1; i < m_wrapContent.maxIndex; ++i)
            {
                GameObject point = Object.Instantiate(perfab) as GameObject;
                point.transform.SetParent(m_uiGridPoint.transform);
                point.name = i.ToString();
                point.transform.localPosition = Vector3.zero;
                point.transform.localEulerAngles = Vector3.zero;
                point.transform.localScale = Vector3.one;

                list_pointSpr.Add(point.GetComponent<UISprite>());
            }

            m_uiGridPoint.Reposition();
        }
        else
        {
            // Without a MyWrapContent, no onClipMove handler is added, so the dots are never
            // recolored.
            yield break;
        }

        m_uiScrollView.panel.onClipMove += OnMove;

        // Called once directly so the starting page is lit before any scrolling.
        OnMove(null);
    }

    private void OnMove(UIPanel _mPanel)
    {
        // The scroll view's position is negated before conversion. The result is clamped so that
        // an out-of-range page maps to the first or last dot.
        int index = m_wrapContent.getRealIndex(-m_uiScrollView.transform.localPosition);
        int maxNum = list_pointSpr.Count;
        index = Mathf.Clamp(index, 0, maxNum - 1);

        for (int i = 0; i < maxNum; ++i)
        {
            if (index == i)
            {
                list_pointSpr[i].color = selectColor;
            }
            else
            {
                list_pointSpr[i].color = normalColor;
            }
        }
    }
}
