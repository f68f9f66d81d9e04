/*
 * Lays out the table's children in rows of `columns` cells, with each column as wide as its widest
 * child and each row as tall as its tallest child. Reposition places the children at once, and
 * Move_Reposition tweens them into place. Both first check the same guard, then run a layout pass,
 * keep the table inside its panel if asked, and raise onReposition. Each layout pass has two
 * loops: the first measures every child and grows the column and row bounds, and the second turns
 * those bounds into positions.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UITable that can also tween its children into their new positions.
/// </summary>
public class TableStore: UITable
{
     public AnimationCurve animationCurvePosition = new AnimationCurve();
    #region Private Trigger Methods
    protected void RepositionVariableSize(List<Transform> children)
    {
        float xOffset = 0;
        float yOffset = 0;
        // Row count is children.Count / columns + 1, so 5 children in 2 columns give 3 rows, and
        // so do 4. With columns at 0, every child goes into a single row of children.Count cells.
        int w = columns > 0 ? children.Count / columns + 1 : 1;
        int h = columns > 0 ? columns : children.Count;
        // Indexed [row, column], so the first dimension counts rows.
        Bounds[,] boundsArray = new Bounds[w, h];			// bounds of each child cell
        // Each entry starts as a zero-size box at the origin, so after Encapsulate every column
        // and row bounds spans the origin as well as its children.
        Bounds[] widths = new Bounds[h];					// max bounds of all children of each column
        Bounds[] heights = new Bounds[w];					// max bounds of all children of each row

        int x = 0, y = 0;
        for (int index = 0, cnt = children.Count; index < cnt; ++index)
        {
            Transform t = children[index];
            Bounds b;
            
            // Get bounds relatively to parent
            
            UIWidget widget = t.GetComponent<UIWidget>();
            // A widget's four world corners are mapped back into the child's own space. A disabled
            // widget counts as an empty box at the origin. A child without a widget is measured by
            // NGUIMath.CalculateRelativeWidgetBounds, which includes inactive objects only when
            // hideInactive is off.
            if (null != widget)
            {
                if (widget.enabled)
                {
                    Matrix4x4 m = t.worldToLocalMatrix;
                    Vector3[] corners = widget.worldCorners;
                    Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                    Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
                    for (int i = 0; i < 4; i++)
                    {
                        Vector3 v = m.MultiplyPoint3x4(corners[i]);
                        max = Vector3.Max(v, max);
                        min = Vector3.Min(v, min);
                    }
                    b = new Bounds(min, Vector3.zero);
                    b.Encapsulate(max);
                } else {
                    b = new Bounds(Vector3.zero, Vector3.zero);
                }
            } else {
                b = NGUIMath.CalculateRelativeWidgetBounds(t, !hideInactive);
            }

            // The bounds are unscaled, so they are multiplied by localScale to get the space the
            // child takes in the table.
            Vector3 scale = t.localScale;
            b.min = Vector3.Scale(b.min, scale);
            b.max = Vector3.Scale(b.max, scale);

            boundsArray[y,x] = b;
            widths[x].Encapsulate(b);
            heights[y].Encapsulate(b);

            // x wraps only when columns is positive; with 0 columns every child stays in row 0.
            if (++x >= columns && columns > 0)
            {
                x = 0;
                ++y;
            }
        }

        x = 0;
        y = 0;

        for (int index = 0, cnt = children.Count; index < cnt; ++index)
        {
            Transform t = children[index];
            Bounds b = boundsArray[y,x];
            Bounds wb = widths[x];
            Bounds hb = heights[y];

            Vector3 pos = t.localPosition;
            // extents.x - center.x equals -b.min.x, so the b.min.x terms cancel and pos.x =
            // xOffset - wb.min.x + padding.x. Every child in a column therefore lines up on the
            // column's left edge: xOffset 0, column min -50 and padding 4 give 54.
            pos.x = xOffset + b.extents.x - b.center.x;
            pos.x += (b.min.x - wb.min.x + padding.x);

            if ( Direction.Down == direction )
            {
                // Rows grow toward negative y. The child's top goes to -yOffset, then moves by
                // half of (child height - row height), which is zero or negative, and then down by
                // padding.y.
                pos.y = -yOffset - b.extents.y - b.center.y;
                pos.y += ((b.max.y - b.min.y) - (hb.max.y - hb.min.y)) * 0.5f - padding.y;
            } else {
                // This mirrors the Down case: the child's bottom sits at yOffset and is raised by
                // padding.y plus half the height by which the row exceeds the child.
                pos.y = yOffset + (b.extents.y - b.center.y);
                pos.y -= ((b.max.y - b.min.y) - (hb.max.y - hb.min.y)) * 0.5f - padding.y;
            }

            // Advance the position
            xOffset += wb.max.x - wb.min.x + padding.x * 2f;
            

            // Each column step adds padding on both sides, so neighbouring cells are 2 * padding.x
            // apart. Here the child jumps straight to its place.
            t.localPosition = pos;

            // At the end of a row, xOffset restarts and yOffset grows by the row's height plus
            // padding above and below. With 0 columns this never runs.
            if (++x >= columns && columns > 0)
            {
                x = 0;
                ++y;

                xOffset = 0f;
                yOffset += hb.size.y + padding.y * 2f;
            }
        }
    }
    #endregion
	
	#region T4P Reposition
    [ContextMenu("Execute")]
    public override void Reposition ()
    {
        // While playing, if Init has not yet run on an active table, the call only sets
        // mReposition and nothing moves.
        if (Application.isPlaying && !mInitDone && NGUITools.GetActive(this))
        {
            mReposition = true;
            return;
        }
        if (!mInitDone) Init();

        mReposition = false;
        Transform myTrans = transform;
        mChildren.Clear();
		
        List<Transform> children = this.children;

        // An empty table skips layout but is still constrained, and onReposition is still raised.
        if (children.Count > 0) RepositionVariableSize(children);
		

        // This runs after layout so that the constraint sees the new child positions, and the
        // scrollbars are then refreshed to match.
        if (keepWithinPanel && mPanel != null)
        {
            mPanel.ConstrainTargetToBounds(myTrans, true);
            UIScrollView drag = mPanel.GetComponent<UIScrollView>();
            if (drag != null) drag.UpdateScrollbars(true);
        }

        if (onReposition != null)
        {
            onReposition();
        }
    }

    /// <summary>
    /// Same sequence as Reposition, but the children are tweened. ConstrainTargetToBounds and
    /// onReposition therefore run while the tweens have only just started.
    /// </summary>
    public void Move_Reposition()
    {
        if (Application.isPlaying && !mInitDone && NGUITools.GetActive(this))
        {
            mReposition = true;
            return;
        }
        if (!mInitDone) Init();

        mReposition = false;
        Transform myTrans = transform;
        mChildren.Clear();

        List<Transform> children = this.children;

        if (children.Count > 0) Move_RepositionVariableSize(children);
        

        if (keepWithinPanel && mPanel != null)
        {
            mPanel.ConstrainTargetToBounds(myTrans, true);
            UIScrollView drag = mPanel.GetComponent<UIScrollView>();
            if (drag != null) drag.UpdateScrollbars(true);
        }

        if (onReposition != null)
        {
            onReposition();
        }
    }
    
    protected void Move_RepositionVariableSize(List<Transform> children)
    {
        float xOffset = 0;
        float yOffset = 0;
        int w = columns > 0 ? children.Count / columns + 1 : 1;
        int h = columns > 0 ? columns : children.Count;
        Bounds[,] boundsArray = new Bounds[w, h];			// bounds of each child cell
        Bounds[] widths = new Bounds[h];					// max bounds of all children of each column
        Bounds[] heights = new Bounds[w];					// max bounds of all children of each row
        
        int x = 0, y = 0;
        for (int index = 0, cnt = children.Count; index < cnt; ++index)
        {
            Transform t = children[index];
            Bounds b;

            // Get bounds relatively to parent

            UIWidget widget = t.GetComponent<UIWidget>();
            if (null != widget)
            {
                if (widget.enabled)
                {
                    Matrix4x4 m = t.worldToLocalMatrix;
                    Vector3[] corners = widget.worldCorners;
                    Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                    Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
                    for (int i = 0; i < 4; i++)
                    {
                        Vector3 v = m.MultiplyPoint3x4(corners[i]);
                        max = Vector3.Max(v, max);
                        min = Vector3.Min(v, min);
                    }
                    b = new Bounds(min, Vector3.zero);
                    b.Encapsulate(max);
                } else {
                    b = new Bounds(Vector3.zero, Vector3.zero);
                }
            } else {
                b = NGUIMath.CalculateRelativeWidgetBounds(t, !hideInactive);
            }
            
            Vector3 scale = t.localScale;
            b.min = Vector3.Scale(b.min, scale);
            b.max = Vector3.Scale(b.max, scale);

            boundsArray[y,x] = b;
            widths[x].Encapsulate(b);
            heights[y].Encapsulate(b);

            if (++x >= columns && columns > 0)
            {
                x = 0;
                ++y;
            }
        }
        
        x = 0;
        y = 0;
        
        for (int index = 0, cnt = children.Count; index < cnt; ++index)
        {
            Transform t = children[index];
            Bounds b = boundsArray[y,x];
            Bounds wb = widths[x];
            Bounds hb = heights[y];
            
            Vector3 pos = t.localPosition;
            pos.x = xOffset + b.extents.x - b.center.x;
            pos.x += (b.min.x - wb.min.x + padding.x);

            if ( Direction.Down == direction )
            {
                pos.y = -yOffset - b.extents.y - b.center.y;
                pos.y += ((b.max.y - b.min.y) - (hb.max.y - hb.min.y)) * 0.5f - padding.y;
            } else {
                pos.y = yOffset + (b.extents.y - b.center.y);
                pos.y -= ((b.max.y - b.min.y) - (hb.max.y - hb.min.y)) * 0.5f - padding.y;
            }

            // Advance the position
            xOffset += wb.max.x - wb.min.x + padding.x * 2f;

            // Each child tweens from where it stands to the computed position over 0.3 seconds,
            // shaped by animationCurvePosition.
            TweenPosition tweenPosition = TweenPosition.Begin(t.gameObject, 0.3f, pos);
            tweenPosition.animationCurve = animationCurvePosition;
            
            if (++x >= columns && columns > 0)
            {
                x = 0;
                ++y;
                
                xOffset = 0f;
                yOffset += hb.size.y + padding.y * 2f;
            }
        }
    }
    #endregion
}
