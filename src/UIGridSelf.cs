/*
 * A wrap-content grid that reuses a fixed set of child transforms to show up to maxIndex logical
 * cells as the parent UIScrollViewSelf scrolls. Start lays children out at indices 0..n-1 and
 * subscribes OnMove to the scroll view's OnScroll. OnMove works out the first visible index from
 * this grid's own local position, then moves each child onto its new logical index. It then calls
 * onInitializeItem so the caller can fill in that child's content.
 */
using UnityEngine;

public class UIGridSelf : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal = 1,
        Vertical = 2,
    }
    public Arrangement arrangement = Arrangement.Horizontal;
    /// <summary>
    /// The callback receives the child object, the logical index modulo the child count, and the
    /// logical index itself.
    /// </summary>
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);
    public OnInitializeItem onInitializeItem;

    Transform[] children;
    /// <summary>
    /// Filled lazily on first access and then cached, so children added later are not included.
    /// </summary>
    public Transform[] mChildren
    {
        get
        {
            if (children == null)
            {
                children = new Transform[transform.childCount];

                for (int i = 0; i < transform.childCount; i++)
                {
                    children[i] = transform.GetChild(i);
                }
            }
            return children;
        }
    }

    private int[] childerenIndex;
    /// <summary>
    /// Records which logical index each child currently shows; -1 means none has been assigned yet,
    /// so the first OnMove updates every child.
    /// </summary>
    public int[] mChildrenIndex
    {
        get
        {
            if (childerenIndex == null)
            {
                childerenIndex = new int[mChildren.Length];

                for (int i = 0; i < childerenIndex.Length; i++)
                {
                    childerenIndex[i] = -1;
                }
            }
            return childerenIndex;
        }
    }

    public int length;

    public float cellWidth = 100;
    public float cellHeight = 100;

    public bool OnWarpContent = true;
    /// <summary>
    /// Number of logical cells; logical indices run from 0 to maxIndex-1 in OnMove.
    /// </summary>
    public int maxIndex = 2;

    UIScrollViewSelf scrollViewSelf;
    public UIScrollViewSelf mScrollViewSelf
    {
        get
        {
            if (null == scrollViewSelf)
            {
                scrollViewSelf = gameObject.GetComponentInParent<UIScrollViewSelf>();
            }
            return scrollViewSelf;
        }
    }

    void Start()
    {
        length = mChildren.Length;
        ResetPosition();

        mScrollViewSelf.OnScroll += OnMove;
    }

    protected virtual void UpdateItem(Transform item, int index)
    {
        if (null == item)
            return;

        // Clamping keeps items within the range 0 to maxIndex.
        index = Mathf.Clamp(index, 0, maxIndex);

        // Horizontal cells go along positive x and vertical cells along positive y, each spaced
        // one cell apart.
        if (arrangement == Arrangement.Horizontal)
            item.localPosition = new Vector3(index * cellWidth, 0, 0);
        else
            item.localPosition = new Vector3(0, index * cellHeight, 0);

        if (onInitializeItem != null)
        {
            onInitializeItem(item.gameObject, index % length, index);
        }
    }

    public void OnMove()
    {
        if(!OnWarpContent)
        {
            return;
        }

        int start = 0;
        if (arrangement == Arrangement.Horizontal)
        {
            // The first visible cell is the scrolled distance divided by the cell size, both
            // truncated to ints. For example, x = -250 with cellWidth 100 gives start 2.
            start = (int)(-transform.localPosition.x) / (int)cellWidth;
            start = Mathf.Clamp(start, 0, maxIndex - 1);
        }
        else
        {
            start = (int)(-transform.localPosition.y) / (int)cellHeight;
            start = Mathf.Clamp(start, 0, maxIndex - 1);
        }

        // Child slot (index % length) shows logical index start+i. With 3 children and start 2,
        // indices 2, 3 and 4 go to children 2, 0 and 1, and indices at or past maxIndex are
        // skipped.
        for (int i = 0; i < length; i++)
        {
            int index = start + i;
            if (index >= maxIndex)
                continue;

            // Only children whose logical index changed are moved and re-initialised.
            if (mChildrenIndex[index % length] != index)
            {
                mChildrenIndex[index % length] = index;
                UpdateItem(mChildren[index % length], index);
            }
        }
    }

    public void ResetPosition()
    {
        if (mChildren == null)
            return;

        // Lays every child at its own index without updating mChildrenIndex, so the next OnMove
        // re-initialises them.
        for (int i = 0; i < mChildren.Length; i++)
        {
            UpdateItem(mChildren[i], i);
        }
    }
}
