/*
 * Lays out an NGUI table's children in a grid whose cells follow each child's bounds. Reposition
 * (also run from the Execute context menu) places them at once, while Move_Reposition tweens them
 * there over 0.4 seconds with animationCurvePosition. Both run Init if needed, measure and place
 * the children, then optionally keep the table inside its panel, refresh scrollbars and raise
 * onReposition. Each layout pass first collects per-child, per-column and per-row bounds, then
 * walks the children again, giving every child in a column the same x and centring each child
 * vertically in its row.
 */
using System.Collections.Generic;
using UnityEngine;

public class TableArsenal : UITable
{
  /// <summary>
  /// AnimationCurve.
  /// </summary>
  public AnimationCurve animationCurvePosition = new AnimationCurve();

  protected void RepositionVariableSize(List<Transform> children)
  {
    float x = 0f;
    float y = 0f;

    // For example, 7 children and 3 columns give 7 / 3 + 1 = 3 rows of 3 slots; with columns 0,
    // all children sit in one row.
    int cols = columns > 0 ? children.Count / columns + 1 : 1;
    int rows = columns > 0 ? columns : children.Count;

    Bounds[,] bounds = new Bounds[cols, rows];
    Bounds[] boundsRows = new Bounds[rows];
    Bounds[] boundsCols = new Bounds[cols];

    int cellX = 0;
    int cellY = 0;

    for (int i = 0, imax = children.Count; i < imax; ++i)
    {
      Transform t = children[i];

      Bounds b;

      UIWidget w = t.GetComponent<UIWidget>();

      // An enabled widget is measured from its four world corners mapped into its own local space;
      // a disabled one gets zero-size bounds at the origin.
      if (null != w)
      {
        if(w.enabled)
        {
          Matrix4x4 worldToLocal = t.worldToLocalMatrix;
          Vector3[] worldCorners = w.worldCorners;

          Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
          Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);

          for(int j=0;j<4;j++)
          {
            Vector3 v = worldToLocal.MultiplyPoint3x4(worldCorners[j]);
            max = Vector3.Max(v, max);
            min = Vector3.Min(v, min);
          }

          b = new Bounds(min, Vector3.zero);
          b.Encapsulate(max);
        }
        else
        {
          b = new Bounds(Vector3.zero, Vector3.zero);
        }
      }
      else
      {
        b = NGUIMath.CalculateRelativeWidgetBounds(t, !hideInactive);
      }

      Vector3 localScale = t.localScale;

      // Scaled by the child's local scale so the sizes are in the parent's space before positions
      // are set.
      b.min = Vector3.Scale(b.min, localScale);
      b.max = Vector3.Scale(b.max, localScale);

      bounds[cellY, cellX] = b;
      // boundsRows is indexed by column and boundsCols by row. Both start as zero-size Bounds at
      // the origin, so every accumulated box also contains the origin.
      boundsRows[cellX].Encapsulate(b);
      boundsCols[cellY].Encapsulate(b);

      if (++cellX >= columns && columns > 0)
      {
        cellX = 0;
        ++cellY;
      }
    }

    cellX = 0;
    cellY = 0;

    for (int i = 0, imax = children.Count; i < imax; ++i)
    {
      Transform t = children[i];

      Bounds b = bounds[cellY, cellX];
      Bounds br = boundsRows[cellX];
      Bounds bc = boundsCols[cellY];

      Vector3 pos = t.localPosition;

      // The two lines reduce to x - br.min.x + padding.x, the same for every child in a column.
      // For example, x 0, column min -50 and padding 4 give 54.
      pos.x = x + b.extents.x - b.center.x;
      pos.x += b.min.x - br.min.x + padding.x;

      if(Direction.Down == direction)
      {
        // The child's top goes to -y - padding.y, then moves down by half the gap between its
        // height and the row's. For example, row 100, child 60 with max.y 30, y 0 and padding 5
        // give -30 - 20 - 5 = -55, the row centre.
        pos.y = -y - b.extents.y - b.center.y;
        pos.y += ((b.max.y - b.min.y - bc.max.y + bc.min.y) * 0.5f - padding.y);
      }
      else
      {
        // Upward case: the child's bottom starts at y + padding.y and is raised by the same half
        // gap.
        pos.y = y + (b.extents.y - b.center.y);
        pos.y -= ((b.max.y - b.min.y - bc.max.y + bc.min.y) * 0.5f - padding.y);
      }

      // The next column starts after this column's full width plus padding on both sides.
      x += br.max.x - br.min.x + padding.x * 2f;
      t.localPosition = pos;

      if (++cellX >= columns && columns > 0)
      {
        cellX = 0;
        ++cellY;

        x = 0f;
        // The next row starts below this row's height plus padding on both sides, with x back at
        // 0.
        y += (bc.size.y + padding.y * 2f);
      }
    }
  }

  [ContextMenu("Execute")]
  public override void Reposition()
  {
    // While playing, an active table that is not yet initialised only sets mReposition and returns
    // without moving anything.
    if (Application.isPlaying && !mInitDone && NGUITools.GetActive(this))
    {
      mReposition = true;
      return;
    }

    if (!mInitDone) Init();

    mReposition = false;

    Transform myTrans = transform;

    mChildren.Clear();

    List<Transform> ch = children;

    // With no children no layout runs, but the panel constraint and onReposition still do.
    if (ch.Count > 0) RepositionVariableSize(ch);

    if (keepWithinPanel && mPanel != null)
    {
      mPanel.ConstrainTargetToBounds(myTrans, true);

      UIScrollView sv = mPanel.GetComponent<UIScrollView>();

      if (sv != null)
      {
        sv.UpdateScrollbars(true);
      }
    }

    // Notify the listener that the order has changed.
    if (this.onReposition != null)
    {
      this.onReposition();
    }
  }

  /// <summary>
  /// Same steps as Reposition, but the children are tweened into place by
  /// Move_RepositionVariableSize.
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

    List<Transform> ch = children;

    if (ch.Count > 0) Move_RepositionVariableSize(ch);

    if (keepWithinPanel && mPanel != null)
    {
      mPanel.ConstrainTargetToBounds(myTrans, true);

      UIScrollView sv = mPanel.GetComponent<UIScrollView>();

      if (sv != null)
      {
        sv.UpdateScrollbars(true);
      }
    }

    // Notify the listener that the order has changed.
    if (this.onReposition != null)
    {
      this.onReposition();
    }
  }

  protected void Move_RepositionVariableSize(List<Transform> children)
  {
    float x = 0f;
    float y = 0f;

    int cols = columns > 0 ? children.Count / columns + 1 : 1;
    int rows = columns > 0 ? columns : children.Count;

    Bounds[,] bounds = new Bounds[cols, rows];
    Bounds[] boundsRows = new Bounds[rows];
    Bounds[] boundsCols = new Bounds[cols];

    int cellX = 0;
    int cellY = 0;

    for (int i = 0, imax = children.Count; i < imax; ++i)
    {
      Transform t = children[i];

      Bounds b;

      UIWidget w = t.GetComponent<UIWidget>();

      if (null != w)
      {
        if(w.enabled)
        {
          Matrix4x4 worldToLocal = t.worldToLocalMatrix;
          Vector3[] worldCorners = w.worldCorners;

          Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
          Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);

          for(int j=0;j<4;j++)
          {
            Vector3 v = worldToLocal.MultiplyPoint3x4(worldCorners[j]);
            max = Vector3.Max(v, max);
            min = Vector3.Min(v, min);
          }

          b = new Bounds(min, Vector3.zero);
          b.Encapsulate(max);
        }
        else
        {
          b = new Bounds(Vector3.zero, Vector3.zero);
        }
      }
      else
      {
        b = NGUIMath.CalculateRelativeWidgetBounds(t, !hideInactive);
      }

      Vector3 localScale = t.localScale;

      b.min = Vector3.Scale(b.min, localScale);
      b.max = Vector3.Scale(b.max, localScale);

      bounds[cellY, cellX] = b;
      boundsRows[cellX].Encapsulate(b);
      boundsCols[cellY].Encapsulate(b);

      if (++cellX >= columns && columns > 0)
      {
        cellX = 0;
        ++cellY;
      }
    }

    cellX = 0;
    cellY = 0;

    for (int i = 0, imax = children.Count; i < imax; ++i)
    {
      Transform t = children[i];

      Bounds b = bounds[cellY, cellX];
      Bounds br = boundsRows[cellX];
      Bounds bc = boundsCols[cellY];

      Vector3 pos = t.localPosition;

      pos.x = x + b.extents.x - b.center.x;
      pos.x += b.min.x - br.min.x + padding.x;

      if(Direction.Down == direction)
      {
        pos.y = -y - b.extents.y - b.center.y;
        pos.y += ((b.max.y - b.min.y - bc.max.y + bc.min.y) * 0.5f - padding.y);
      }
      else
      {
        pos.y = y + (b.extents.y - b.center.y);
        pos.y -= ((b.max.y - b.min.y - bc.max.y + bc.min.y) * 0.5f - padding.y);
      }

      x += br.max.x - br.min.x + padding.x * 2f;

      // Here the child is tweened to pos over 0.4 s instead of being placed directly; the curve is
      // assigned after Begin returns the tween.
      TweenPosition tempTweenPosition = TweenPosition.Begin(t.gameObject, 0.4f, pos);
      tempTweenPosition.animationCurve = animationCurvePosition;

      if (++cellX >= columns && columns > 0)
      {
        cellX = 0;
        ++cellY;

        x = 0f;
        y += (bc.size.y + padding.y * 2f);
      }
    }
  }
}
