// Replaces NGUI's UITable (written for this project from its callers): lays its children out in a table of
// `columns` columns (0: one row), each cell as big as its widgets (column width and row height are the largest
// in that column / row) plus `padding` on every side, rows going down (or up) from this object's origin.
// The children are sorted unless sorting is None: by name, or as a subclass's Sort says.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public enum Direction { Down, Up }
    public enum Sorting { None, Alphabetic, Custom }

    public delegate void OnReposition();

    public int columns;
    public Direction direction = Direction.Down;
    public Sorting sorting = Sorting.None;
    public bool hideInactive = true;
    public bool keepWithinPanel;
    public Vector2 padding = Vector2.zero;
    public OnReposition onReposition;

    protected UIPanel mPanel;
    protected bool mInitDone;
    protected bool mReposition;
    protected List<Transform> mChildren = new List<Transform>();

    /// <summary>The children that take part in the layout, in layout order.</summary>
    public List<Transform> children
    {
        get
        {
            if (mChildren.Count == 0)
            {
                Transform myTrans = transform;
                for (int i = 0; i < myTrans.childCount; ++i)
                {
                    Transform t = myTrans.GetChild(i);
                    if (t != null && t.gameObject != null && (!hideInactive || NGUITools.GetActive(t.gameObject))) mChildren.Add(t);
                }
                if (sorting != Sorting.None) Sort(mChildren);
            }
            return mChildren;
        }
    }

    protected virtual void Sort(List<Transform> list)
    {
        list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
    }

    protected virtual void Start()
    {
        Init();
        Reposition();
    }

    protected virtual void LateUpdate()
    {
        if (mReposition) Reposition();
    }

    protected virtual void Init()
    {
        mInitDone = true;
        mPanel = NGUITools.FindInParents<UIPanel>(transform);
    }

    public virtual void Reposition()
    {
        if (Application.isPlaying && !mInitDone && NGUITools.GetActive(this))
        {
            mReposition = true;
            return;
        }
        if (!mInitDone) Init();
        mReposition = false;
        mChildren.Clear();
        List<Transform> ch = children;
        if (ch.Count > 0) RepositionVariableSize(ch);
        if (keepWithinPanel && mPanel != null) mPanel.ConstrainTargetToBounds(transform, true);
        onReposition?.Invoke();
    }

    protected void RepositionVariableSize(List<Transform> list)
    {
        int cols = columns > 0 ? columns : list.Count;
        int rows = (list.Count + cols - 1) / cols;
        Bounds[] cell = new Bounds[list.Count];
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[rows];
        for (int i = 0; i < list.Count; ++i)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(list[i], !hideInactive);
            Vector3 scale = list[i].localScale;
            b.min = Vector3.Scale(b.min, scale);
            b.max = Vector3.Scale(b.max, scale);
            cell[i] = b;
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], b.size.x);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], b.size.y);
        }
        float y = 0f;
        for (int row = 0; row < rows; ++row)
        {
            float x = 0f;
            for (int col = 0; col < cols && row * cols + col < list.Count; ++col)
            {
                int i = row * cols + col;
                Bounds b = cell[i];
                Vector3 pos = list[i].localPosition;
                // the cell's bounds go to the cell's left edge, centred in the row's height
                pos.x = x + padding.x - b.min.x;
                float mid = padding.y + y + rowHeight[row] * 0.5f;
                pos.y = direction == Direction.Down ? -mid - b.center.y : mid - b.center.y;
                list[i].localPosition = pos;
                x += colWidth[col] + padding.x * 2f;
            }
            y += rowHeight[row] + padding.y * 2f;
        }
    }
}
