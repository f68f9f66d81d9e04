// Replaces NGUI's UIGrid (written for this project from its callers): lays its children out in cells of
// cellWidth x cellHeight, in order (by name when sorting is Alphabetic), maxPerLine to a line (0: one line),
// rows going right then down (Horizontal) or columns going down then right (Vertical), the whole block placed
// by `pivot` (TopLeft: the first cell's centre at the origin). animateSmoothly springs the children there.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool animateSmoothly;

    protected bool mReposition;

    protected virtual void Start() { Reposition(); }

    protected virtual void Update()
    {
        if (mReposition) Reposition();
    }

    /// <summary>The children in layout order.</summary>
    public BetterList<Transform> GetChildList()
    {
        Transform myTrans = transform;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < myTrans.childCount; ++i) list.Add(myTrans.GetChild(i));
        if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        BetterList<Transform> result = new BetterList<Transform>();
        foreach (Transform t in list) result.Add(t);
        return result;
    }

    public Transform GetChild(int index)
    {
        BetterList<Transform> list = GetChildList();
        return index < list.size ? list[index] : null;
    }

    /// <summary>The place of t in the layout order, or -1.</summary>
    public int GetIndex(Transform t)
    {
        BetterList<Transform> list = GetChildList();
        for (int i = 0; i < list.size; ++i) if (list[i] == t) return i;
        return -1;
    }

    public void AddChild(Transform trans)
    {
        if (trans == null) return;
        trans.parent = transform;
        ResetPosition(GetChildList());
    }

    public bool RemoveChild(Transform t)
    {
        BetterList<Transform> list = GetChildList();
        if (!list.Remove(t)) return false;
        ResetPosition(list);
        return true;
    }

    public virtual void Reposition() { ResetPosition(GetChildList()); }

    protected void ResetPosition(BetterList<Transform> list)
    {
        mReposition = false;
        int x = 0, y = 0, maxX = 0, maxY = 0;
        Vector3[] positions = new Vector3[list.size];
        for (int i = 0; i < list.size; ++i)
        {
            float depth = list[i].localPosition.z;
            positions[i] = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            maxX = Mathf.Max(maxX, x);
            maxY = Mathf.Max(maxY, y);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
        if (pivot != UIWidget.Pivot.TopLeft)
        {
            Vector2 po = NGUIMath.GetPivotOffset(pivot);
            int cols = arrangement == Arrangement.Horizontal ? maxX : maxY;
            int rows = arrangement == Arrangement.Horizontal ? maxY : maxX;
            float fx = Mathf.Lerp(0f, cols * cellWidth, po.x);
            float fy = Mathf.Lerp(-rows * cellHeight, 0f, po.y);
            for (int i = 0; i < positions.Length; ++i) { positions[i].x -= fx; positions[i].y -= fy; }
        }
        for (int i = 0; i < list.size; ++i)
        {
            if (animateSmoothly && Application.isPlaying) SpringPosition.Begin(list[i].gameObject, positions[i], 15f);
            else list[i].localPosition = positions[i];
        }
    }
}
