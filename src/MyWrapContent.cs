using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scroll list that reuses a few cells for many items. The cells (this object's children, in the order
/// of their names) stand itemSize apart along the scroll view's direction (the UIGrid's cell size if this
/// object has a grid); the item a cell shows is its place on that line (realIndex). When the scroll view
/// moves, cells that leave one end go round to the other, and onInitializeItem(cell, cell's index,
/// realIndex) fills them. maxIndex is the number of items (cells past it are hidden); -1: no limit.
/// </summary>
public class MyWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    public OnInitializeItem onInitializeItem;

    protected List<Transform> mChildren = new List<Transform>();
    protected UIScrollView mScroll;
    protected UIPanel mPanel;
    protected bool mHorizontal;

    private int mMaxIndex = -1;

    public int maxIndex
    {
        get { return mMaxIndex; }
        set
        {
            if (mMaxIndex == value)
            {
                return;
            }
            mMaxIndex = value;
            RefreshChildData();
        }
    }

    public List<Transform> MChildren
    {
        get
        {
            CollectChildren();
            return mChildren;
        }
    }

    /// <summary>The first fill, as the cells stand when the list starts.</summary>
    protected virtual void Start()
    {
        ResetChildPositions();
    }

    /// <summary>Puts the cells back on the first places (cell i shows item i) and fills them.</summary>
    public void ResetChildPositions()
    {
        mChildren.Clear();
        CollectChildren();
        for (int i = 0; i < mChildren.Count; ++i)
        {
            mChildren[i].localPosition = PositionOf(i, mChildren[i].localPosition);
            UpdateItem(mChildren[i], i);
        }
    }

    /// <summary>ResetChildPositions, and the scroll view back at the start.</summary>
    public void ResetForceChildPositions()
    {
        ResetChildPositions();
        if (null != mScroll)
        {
            mScroll.ResetPosition();
        }
    }

    /// <summary>Fills every cell again for the place it is at.</summary>
    public void RefreshChildData()
    {
        CollectChildren();
        for (int i = 0; i < mChildren.Count; ++i)
        {
            UpdateItem(mChildren[i], i);
        }
    }

    /// <summary>Moves the cells that left the clip region round to the other end and fills them.</summary>
    public void WrapContent()
    {
        CollectChildren();
        if (null == mPanel || mChildren.Count == 0)
        {
            return;
        }
        Vector3[] corners = mPanel.worldCorners;
        Vector3 center = transform.InverseTransformPoint((corners[0] + corners[2]) * 0.5f);
        float centerPlace = mHorizontal ? center.x / Size : -center.y / Size;
        for (int i = 0; i < mChildren.Count; ++i)
        {
            Transform t = mChildren[i];
            int place = getIndexWithLocalPos(t.localPosition);
            int moved = place;
            while (moved - centerPlace > mChildren.Count * 0.5f)
            {
                moved -= mChildren.Count;
            }
            while (centerPlace - moved > mChildren.Count * 0.5f)
            {
                moved += mChildren.Count;
            }
            if (moved != place && moved >= 0 && (mMaxIndex < 0 || moved < mMaxIndex))
            {
                t.localPosition = PositionOf(moved, t.localPosition);
                UpdateItem(t, i);
            }
        }
    }

    /// <summary>WrapContent for where the scroll view is now.</summary>
    public void adjustWrapPos()
    {
        WrapContent();
    }

    /// <summary>The item place of a cell at that local position.</summary>
    public int getIndexWithLocalPos(Vector3 localPos)
    {
        return Mathf.RoundToInt(mHorizontal ? localPos.x / Size : -localPos.y / Size);
    }

    /// <summary>The item at the start of the clip region when the content is scrolled by offset (minus the scroll view's position).</summary>
    public int getRealIndex(Vector3 offset)
    {
        CollectChildren();
        return Mathf.RoundToInt(mHorizontal ? offset.x / Size : -offset.y / Size);
    }

    /// <summary>The scroll view position that brings item realIndex to the start of the clip region.</summary>
    public Vector3 getRealIndexShouldSpringPOS(int realIndex)
    {
        CollectChildren();
        realIndex = Mathf.Max(realIndex, 0);
        Vector3 pos = null != mScroll ? mScroll.transform.localPosition : Vector3.zero;
        if (mHorizontal)
        {
            pos.x = -realIndex * Size;
        }
        else
        {
            pos.y = realIndex * Size;
        }
        return pos;
    }

    private float Size
    {
        get { return itemSize > 0 ? itemSize : 100f; }
    }

    private Vector3 PositionOf(int place, Vector3 pos)
    {
        if (mHorizontal)
        {
            pos.x = place * Size;
        }
        else
        {
            pos.y = -place * Size;
        }
        return pos;
    }

    private void CollectChildren()
    {
        if (null == mScroll)
        {
            mScroll = NGUITools.FindInParents<UIScrollView>(transform);
            if (null != mScroll)
            {
                mPanel = mScroll.panel;
                mHorizontal = mScroll.movement == UIScrollView.Movement.Horizontal;
                mPanel.onClipMove += OnMove;
            }
            UIGrid[] grids = GetComponents<UIGrid>();
            if (grids.Length > 0)
            {
                itemSize = Mathf.RoundToInt(mHorizontal ? grids[0].cellWidth : grids[0].cellHeight);
            }
        }
        if (mChildren.Count > 0)
        {
            return;
        }
        for (int i = 0; i < transform.childCount; ++i)
        {
            mChildren.Add(transform.GetChild(i));
        }
        mChildren.Sort(CompareNames);
    }

    private void OnMove(UIPanel panel)
    {
        WrapContent();
    }

    protected virtual void OnDestroy()
    {
        if (null != mPanel)
        {
            mPanel.onClipMove -= OnMove;
        }
    }

    private void UpdateItem(Transform t, int wrapIndex)
    {
        int realIndex = getIndexWithLocalPos(t.localPosition);
        bool inRange = realIndex >= 0 && (mMaxIndex < 0 || realIndex < mMaxIndex);
        if (mMaxIndex >= 0)
        {
            NGUITools.SetActive(t.gameObject, inRange);
        }
        if (inRange && null != onInitializeItem)
        {
            onInitializeItem(t.gameObject, wrapIndex, realIndex);
        }
    }

    // names in number order where they end in numbers ("Cell 2" before "Cell 10"), else in text order
    private static int CompareNames(Transform a, Transform b)
    {
        int na, nb;
        string pa = SplitNumber(a.name, out na), pb = SplitNumber(b.name, out nb);
        int c = string.CompareOrdinal(pa, pb);
        return c != 0 ? c : na.CompareTo(nb);
    }

    private static string SplitNumber(string name, out int number)
    {
        int start = name.Length;
        while (start > 0 && char.IsDigit(name[start - 1]))
        {
            --start;
        }
        if (start == name.Length || !int.TryParse(name.Substring(start), out number))
        {
            number = -1;
            return name;
        }
        return name.Substring(0, start);
    }
}
