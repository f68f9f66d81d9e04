/*
 * UITable that shows bullet store cards one page at a time from a config list, and sorts its
 * children with a custom comparer when one is set.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Sniper.FileType.ConfigItem;

public class TableStoreBullet : UITable
{
    public IComparer<Transform> comp;

    public List<CardStoreBullet> list_CardStore = new List<CardStoreBullet>();

    /// <summary>
    /// Fills the inherited mChildren list from direct children only while that list is empty; after
    /// that the cached list is returned unchanged.
    /// </summary>
    public List<Transform> children
    {
        get
        {
            if (mChildren.Count == 0)
            {
                Transform myTrans = transform;
                mChildren.Clear();

                for (int i = 0; i < myTrans.childCount; ++i)
                {
                    Transform t = myTrans.GetChild(i);
                    if (t && t.gameObject)
                    {
                        mChildren.Add(t);
                    }
                }
            }

            return mChildren;
        }
    }

    /// <summary>
    /// Built once from children, one entry per child; a child without CardStoreBullet adds null.
    /// </summary>
    public List<CardStoreBullet> m_listCardStore
    {
        get
        {
            if (null == list_CardStore || list_CardStore.Count <= 0)
            {
                for (int i = 0; i < children.Count; ++i)
                {
                    CardStoreBullet tempBtn = children[i].gameObject.GetComponent<CardStoreBullet>();
                    list_CardStore.Add(tempBtn);
                }
            }

            return list_CardStore;
        }
    }

    public List<Transform> BtnList
    {
        get
        {
            return children;
        }
    }

    protected override void Sort(List<Transform> list)
    {
        // Falls back to UITable's own sort when no comparer is assigned.
        if (comp != null) list.Sort(comp);
        else base.Sort(list);
    }

    public void SetIndex(int index, List<StoreBulletCfgItem> storeBulletInfoList)
    {
        // Only every third config entry is used, so a page of n cards spans 3n entries; with 4
        // cards, page 1 shows entries 12, 15, 18 and 21.
        int effectiveIndex = index * m_listCardStore.Count * 3;

        // 使用集合
        int i = 0;
        for (i = 0; i < m_listCardStore.Count && effectiveIndex < storeBulletInfoList.Count; effectiveIndex += 3, ++i)
        {
            m_listCardStore[i].gameObject.SetActive(true);
            m_listCardStore[i].SetStoreBulletID(storeBulletInfoList[effectiveIndex]);
        }
        // Cards left over once the data runs out are hidden.
        for (; i < m_listCardStore.Count; ++i)
        {
            m_listCardStore[i].gameObject.SetActive(false);
        }
    }
}
