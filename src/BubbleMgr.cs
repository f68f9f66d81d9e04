using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pops a panel's bubbles (BubbleCell) in and out, each after its delayTime, and says how long that takes.
/// The list is the Inspector's; left empty it is the BubbleCells under this object, and with none there (a
/// placeholder panel) this object itself is the one cell, so that a panel always has a first bubble.
/// </summary>
public class BubbleMgr : MonoBehaviour
{
    [SerializeField]
    private List<BubbleCell> cells = new List<BubbleCell>();
    private bool collected;

    public List<BubbleCell> bubbleList
    {
        get
        {
            if (!collected)
            {
                collected = true;
                if (cells.Count == 0)
                {
                    cells.AddRange(GetComponentsInChildren<BubbleCell>(true));
                }
                if (cells.Count == 0)
                {
                    BubbleCell self = gameObject.AddComponent<BubbleCell>();
                    self.UseEnableFollow = false;
                    cells.Add(self);
                }
            }
            return cells;
        }
    }

    /// <summary>Pops in the cells from start up to (not including) end, -1 meaning all; returns the seconds it takes.</summary>
    public float FadeIn(int start = 0, int end = -1)
    {
        float time = 0f;
        List<BubbleCell> list = bubbleList;
        int last = end < 0 ? list.Count : Mathf.Min(end, list.Count);
        for (int i = Mathf.Max(start, 0); i < last; ++i)
        {
            BubbleCell cell = list[i];
            if (null == cell)
            {
                continue;
            }
            if (cell.UseEnableFollow)
            {
                cell.gameObject.SetActive(true);
            }
            if (cell.gameObject.activeInHierarchy)
            {
                time = Mathf.Max(time, cell.FadeIn());
            }
        }
        return time;
    }

    /// <summary>Pops out every cell; returns the seconds it takes.</summary>
    public float FadeOut()
    {
        float time = 0f;
        foreach (BubbleCell cell in bubbleList)
        {
            if (null != cell)
            {
                time = Mathf.Max(time, cell.FadeOut(true, cell.UseEnableFollow));
            }
        }
        return time;
    }

    /// <summary>Shows every cell in place at once.</summary>
    public void UnFadeIn()
    {
        foreach (BubbleCell cell in bubbleList)
        {
            if (null != cell)
            {
                cell.StartUnFadeIn();
            }
        }
    }

    /// <summary>Hides the cells from start up to (not including) end, -1 meaning all, at once.</summary>
    public void UnFadeOut(int start, int end)
    {
        List<BubbleCell> list = bubbleList;
        int last = end < 0 ? list.Count : Mathf.Min(end, list.Count);
        for (int i = Mathf.Max(start, 0); i < last; ++i)
        {
            BubbleCell cell = list[i];
            if (null == cell)
            {
                continue;
            }
            cell.Show(false);
            if (cell.UseEnableFollow)
            {
                cell.gameObject.SetActive(false);
            }
        }
    }
}
