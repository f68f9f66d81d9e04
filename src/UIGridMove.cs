/*
 * Adds or removes grid children, then lays out the whole list again with motion instead of
 * snapping. Every change goes through Move_ResetPosition. It reparents the children in list order,
 * gives each a cell position from its index, and starts a spring or a tween toward it. It then
 * shifts every target when the pivot is not TopLeft.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grid that moves its children into their grid positions when children are added or removed.
/// </summary>

[AddComponentMenu("NGUI/Interaction/GridMove")]
public class UIGridMove: UIGrid
{
    public void Move_AddChild (Transform trans, bool sort)
    {
        if (trans != null)
        {
            BetterList<Transform> list = GetChildList();
            list.Add(trans);
            Move_ResetPosition(list);
        }
    }
    
    public void Move_AddChild(Transform trans, int index)
    {
        if (trans != null)
        {
            // The warning is only logged and the insert still happens; later children move one
            // cell along.
            if (sorting != Sorting.None) Debug.LogWarning("The Grid has sorting enabled, so AddChild at index may not work as expected.", this);
            BetterList<Transform> list = GetChildList();
            list.Insert(index, trans);
            Move_ResetPosition(list);
        }
    }
    
    /// <summary>
    /// Remove the specified child gameObject.
    /// </summary>
    public Transform Move_RemoveChild (int index)
    {
        BetterList<Transform> list = GetChildList();
        // Returns the removed transform, or null when index is at or past the end.
        if (index < list.size)
        {
            Transform t = list[index];
            list.RemoveAt(index);
            Move_ResetPosition(list);
            return t;
        }
        return null;
    }
    
    /// <summary>
    /// Remove a specific child widget.
    /// </summary>
    public bool Move_RemoveChild (Transform t)
    {
        BetterList<Transform> list = GetChildList();
        // Returns false and leaves the layout untouched when t is not in the list.
        if (list.Remove(t))
        {
            Move_ResetPosition(list);
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Position the grid's contents.
    /// </summary>
    protected void Move_ResetPosition (BetterList<Transform> list)
    {
        // Disable the reposition flag in case it was set, since we're repositioning everything right now
        mReposition = false;
        
        // Detach every child before re-parenting them in order
        for (int i = 0, imax = list.size; i < imax; ++i)
        {
            list[i].parent = null;
        }
        
        int x = 0;
        int y = 0;
        int maxX = 0;
        int maxY = 0;
        Transform myTrans = transform;

        for (int i = 0, imax = list.size; i < imax; ++i)
        {
            Transform t = list[i];
            // Reparenting one child at a time in list order makes the sibling order follow the
            // list.
            t.parent = myTrans;
            
            float depth = t.localPosition.z;
            // Horizontal fills rows of maxPerLine cells and Vertical fills columns. With
            // maxPerLine 3 and Horizontal, index 4 lands at x 1, y 1, which is (cellWidth,
            // -cellHeight). The z value keeps the child's current depth.
            Vector3 pos = (arrangement == Arrangement.Horizontal) ?
                          new Vector3(cellWidth * x, -cellHeight * y, depth) :
                          new Vector3(cellWidth * y, -cellHeight * x, depth);

           // Outside play mode, or without animateSmoothly, a 0.4 second tween is used instead.
           // The spring updates the scroll view as the child moves.
           if(animateSmoothly && Application.isPlaying)
            {
                
             SpringPosition.Begin(t.gameObject, pos, 15f).updateScrollView = true;   
            }
            else
            {
                TweenPosition.Begin(t.gameObject, 0.4f, pos);
            }
            
            maxX = Mathf.Max(maxX,x);
            maxY = Mathf.Max(maxY,y);
            
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
        
        
        
        // GetPivotOffset gives (0, 1) for TopLeft, which yields zero shifts, so only other pivots
        // adjust. With Horizontal, maxX 2, cellWidth 100 and a centred pivot, fw = 100, which
        // moves every child 100 to the left.
        if (pivot != UIWidget.Pivot.TopLeft)
        {
            Vector2 po = NGUIMath.GetPivotOffset(pivot);
            
            float fw,fh;

            if (arrangement == Arrangement.Horizontal)
            {
                fw = Mathf.Lerp(0f, maxX * cellWidth, po.x);
                fh = Mathf.Lerp(-maxY * cellHeight, 0f, po.y);
            }
            else
            {
                fw = Mathf.Lerp(0f, maxY * cellWidth, po.x);
                fh = Mathf.Lerp(-maxX * cellHeight, 0f, po.y);
            }
            
            for (int i = 0; i < myTrans.childCount; ++i)
            {
                Transform t = myTrans.GetChild(i);
                SpringPosition sp = t.GetComponent<SpringPosition>();
                        
                // A child with a spring only has its target moved. Otherwise the shift is applied
                // to the tween's end point, or to localPosition if there is no tween, and a new
                // 0.4 second tween starts.
                if(sp != null)
                {
                    sp.target.x -= fw;
                    sp.target.y -= fh;
                }
                else
                {
                    TweenPosition tp = t.GetComponent<TweenPosition>();
                    Vector3 pos = (tp != null) ? tp.to : t.localPosition;
                    pos.x -= fw;
                    pos.y -= fh;
                    TweenPosition.Begin(t.gameObject, 0.4f, pos);
                }
            }
        }
    }   
}
