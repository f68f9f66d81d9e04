/*
 * Lays out a page of level buttons, optionally ordered by a supplied comparer, and numbers them in
 * blocks of twenty per page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelTable : UITable
{
    private List<BtnInfo> btnList = new List<BtnInfo>();
    public IComparer<Transform> comp;

    public List<Transform> BtnList
    {
        get
        {
            return children;
        }
    }

    protected override void Sort(List<Transform> list)
    {
        if (comp != null)
        {
            list.Sort(comp);
        }
        else
        {
            base.Sort(list);
        }
    }

    public void SetIndex(int index)
    {
        if (btnList.Count == 0)
        {
            for (int i = 0; i < children.Count; i++)
            {
                btnList.Add(children[i].GetComponent<BtnInfo>());
            }
        }
        for (int i = 0; i < btnList.Count; i++)
        {
            // Page 0 gives levels 1–20 and page 1 gives 21–40. The BtnInfo cache holds the
            // children found on the first call.
            btnList[i].InitBtn(index * 20 + i + 1);
        }
    }
}
