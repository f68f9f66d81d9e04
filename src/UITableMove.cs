/*
 * A variant of NGUI's UITable reposition that animates each child to its new place with a
 * 0.4-second TweenPosition instead of setting it at once. It lays children out in a grid of
 * `columns` per row, sized from each child's widget bounds multiplied by its local scale. After
 * layout it can keep the table within its panel, refresh any scroll bars, and call onReposition.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITableMove : UITable
{
    [ContextMenu("Execute")]
    public virtual void Move_Reposition()
    {
        // While playing, a call made before initialisation only sets mReposition and returns,
        // deferring the layout.
        if (Application.isPlaying && !mInitDone && NGUITools.GetActive(this))
        {
            mReposition = true;
            return;
        }
        if (!mInitDone)
        {
            Init();
        }
        mReposition = false;

        Transform myTrans = transform;
        mChildren.Clear();
        List<Transform> ch = children;

        if (ch.Count > 0)
        {
            Move_RepositionVariableSize(ch);                              
        }

        if (keepWithinPanel && mPanel != null)
        {
            mPanel.ConstrainTargetToBounds(myTrans, true);

            UIScrollView drag = mPanel.GetComponent<UIScrollView>();

            if (drag != null)
            {
                drag.UpdateScrollbars(true);
            }
        }

        if (onReposition != null)
            onReposition();
    }

    protected void Move_RepositionVariableSize(List<Transform> children)
    {
        float width = 0f;
        float height = 0f;

        // One spare row is allocated: 6 children in 3 columns give 3 rows. With columns 0,
        // everything goes in a single row of children.Count.
        int rows = (columns > 0) ? children.Count / columns + 1 : 1;
        int cols = (columns > 0) ? columns : children.Count;

        Bounds[,] bounds = new Bounds[rows, cols];
        Bounds[] boundsRowHeight = new Bounds[cols];
        Bounds[] boundsColWidth = new Bounds[rows];

        int x = 0, y = 0;

        for (int i = 0, imax = children.Count; i < imax; ++i)
        {
            Transform t = children[i];
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, !hideInactive);
            Vector3 scale = t.localScale;
            b.min = Vector3.Scale(b.min, scale);
            b.max = Vector3.Scale(b.max, scale);
            bounds[y, x] = b;
            // boundsRowHeight is indexed by column x and boundsColWidth by row y, so each holds
            // the union of bounds for that column and that row respectively.
            boundsRowHeight[x].Encapsulate(b);
            boundsColWidth[y].Encapsulate(b);

            // With columns at 0 the wrap never happens and every child stays in row 0.
            if (++x >= columns && columns > 0)
            {
                x = 0;
                ++y;
            }
        }

        x = 0;
        y = 0;

        for (int i = 0; i < children.Count; ++i)
        {
            Transform t = children[i];
            Bounds b = bounds[y, x];
            Bounds br = boundsRowHeight[x];
            Bounds bc = boundsColWidth[y];
            Vector3 pos = t.localPosition;

            // This places the child's left edge at the running width, then shifts it by how far
            // its bounds start right of its column's minimum, plus padding.
            pos.x = width + b.extents.x - b.center.x;
            pos.x += b.min.x - br.min.x + padding.x;

            // Down stacks rows toward negative y; otherwise rows grow upward.
            if (direction == Direction.Down)
            {
                pos.y = -height - b.extents.y - b.center.y;
                pos.y += (((b.max.y - b.min.y) - (bc.max.y - bc.min.y)) * 0.5f - padding.y);
            }
            else
            {
                pos.y = height + (b.extents.y - b.center.y);
                pos.y -= (((b.max.y - b.min.y) - (bc.max.y - bc.min.y)) * 0.5f - padding.y);
            }

            // Each column advances the running width by its full width plus padding on both sides.
            width += br.max.x - br.min.x + padding.x * 2f;

            // The target position is tweened rather than assigned, so the move is visible over 0.4
            // seconds.
            TweenPosition.Begin(t.gameObject, 0.4f, pos);

            if (++x >= columns && columns > 0)
            {
                x = 0;
                ++y;

                // At the end of a row the width resets and height grows by that row's height plus
                // padding on both sides.
                width = 0f;
                height += bc.size.y + padding.y * 2f;
            }
        }
    }
}
