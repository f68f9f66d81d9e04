/*
 * Builds one page-indicator dot per cell of a UIScrollViewSelf and colours the dot of the centered
 * cell. The first child of this object is the template: StartFrame waits until the end of the
 * first frame, clones it up to cellCount, lays out the grid and subscribes OnMove to the scroll
 * view's OnFinish. Reset unsubscribes, destroys the clones, keeps the template and runs Start
 * again to rebuild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScrollViewSelfPagePoint : MonoBehaviour
{
    public UIScrollViewSelf m_uiScrollViewSelf;
    private UIGrid m_uiGridPoint = null;
    private List<GameObject> list_point = new List<GameObject>();

    /// <summary>
    /// Channels are written on a 0–255 scale and divided by 255 into Unity's 0–1 range: grey for
    /// idle dots, yellow for the selected one.
    /// </summary>
    private readonly Color normalColor = new Color(128, 128, 128, 255) / 255f;
    private readonly Color selectColor = new Color(242, 200, 22, 255) / 255f;

    /// <summary>
    /// 初始化控件
    /// </summary>
    void Start()
    {
        if (null == m_uiScrollViewSelf)
        {
            return;
        }

        m_uiGridPoint = gameObject.GetComponent<UIGrid>();
        StartCoroutine("StartFrame");
    }

    IEnumerator StartFrame()
    {
        yield return new WaitForEndOfFrame();

        //添加第一个元素
        GameObject perfab = transform.GetChild(0).gameObject;
        // The template becomes dot "0" and each clone is named by its index, so names match list
        // positions.
        perfab.name = "0";
        list_point.Add(perfab);

        //从第二个元素添加
        for (int i = 1; i < m_uiScrollViewSelf.cellCount; ++i)
        {
            GameObject temp = Instantiate(perfab) as GameObject;
            temp.name = string.Empty + i;
            temp.transform.parent = transform;
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localScale = Vector3.one;
            list_point.Add(temp);
            m_uiGridPoint.AddChild(temp.transform);
        }

        m_uiScrollViewSelf.OnFinish += OnMove;

        m_uiGridPoint.Reposition();

        OnMove();
    }

    /// <summary>
    /// 代码中需要时进行重置操作
    /// </summary>
    void Reset()
    {
        if (null != m_uiScrollViewSelf)
        {
            m_uiScrollViewSelf.OnFinish -= OnMove;
        }
        // Starts at 1 so the template at index 0 survives for the next build.
        for (int i = 1; i < list_point.Count; ++i)
        {
            Destroy(list_point[i]);
        }
        list_point.Clear();
        Start();
    }

    protected virtual void OnMove()
    {
        int index = m_uiScrollViewSelf.centerIndex;
        // Clamping keeps the selection on a real dot; centerIndex 7 with 5 dots selects dot 4.
        index = Mathf.Clamp(index, 0, list_point.Count - 1);

        for (int i = 0; i < list_point.Count; i++)
        {
            UISprite temp = list_point[i].GetComponent<UISprite>();
            if (null != temp)
            {
                temp.color = index == i ? selectColor : normalColor;
            }
        }
    }
}
