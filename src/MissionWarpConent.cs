/*
 * Animates removing one row from a recycled scrolling list. Move_RemoveChild shrinks the row and,
 * 0.3 s later, DelayMoveChild shifts each row lying after it one slot back, then moves the removed
 * row into the freed last slot under that row's name. Scrolling stays off and Removeing stays set
 * until UnlockTouch rebuilds the child data at 0.4 s and releases both a frame later.
 * FindMoveChild picks the rows to shift, nearest first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Sniper;
using Sniper.Mgr;

/// <summary>
/// 循环ListView
/// </summary>
public class MissionWarpConent : MyWrapContent {

    /// <summary>
    /// While true, Move_RemoveChild returns without acting, so a second removal cannot start
    /// mid-animation.
    /// </summary>
    [HideInInspector]
    public bool Removeing = false;

    IEnumerator UnlockTouch(float delay) {
        yield return new WaitForSeconds(delay);
        // Cleared before RefreshChildData, once the rows have already been renamed and moved.
        mChildren.Clear();
        RefreshChildData();

        yield return null;
        Removeing = false;
        mScroll.enabled = true;
    }

    IEnumerator DelayMoveChild(List<Transform> list_MoveChilren, Transform t, float delay) {
        yield return new WaitForSeconds(delay);

        Vector3 lastPosition = Vector3.zero;
        string lastName = string.Empty;
        if (list_MoveChilren.Count > 0) {
            lastPosition = list_MoveChilren[list_MoveChilren.Count - 1].localPosition;
            lastName = list_MoveChilren[list_MoveChilren.Count - 1].gameObject.name;
        }
        // Runs from last to first so row j-1 still holds its old name and position when row j
        // copies them. Example (vertical): removed "2" at y -100, list ["3" at -200, "4" at -300]:
        // "4" becomes "3" at -200, "3" becomes "2" at -100, and the removed row becomes "4" at
        // -300.
        for (int j = list_MoveChilren.Count - 1; j >= 0; j--) {
            Vector3 pos = Vector3.zero;
            string name = string.Empty;
            if (j == 0) {
                pos = t.localPosition;
                name = t.gameObject.name;
            } else {
                pos = list_MoveChilren[j - 1].localPosition;
                name = list_MoveChilren[j - 1].gameObject.name;
            }
            list_MoveChilren[j].gameObject.name = name;
            // Inactive rows are placed directly instead of tweened.
            if (list_MoveChilren[j].gameObject.activeInHierarchy) {
                TweenPosition.Begin(list_MoveChilren[j].gameObject, 0.2f, pos);
            } else {
                list_MoveChilren[j].gameObject.transform.localPosition = pos;
            }
        }
        if (list_MoveChilren.Count > 0) {
            t.name = lastName;
            t.localPosition = lastPosition;
        }

        // Undo the 0.005 shrink so the recycled row shows at full size.
        TweenScale tweenScale = t.GetComponent<TweenScale>();
        if (null != tweenScale) {
            tweenScale.enabled = false;
        }
        t.localScale = Vector3.one;
    }

    public void Move_RemoveChild(Transform t) {
		if (Removeing)
        {
			return;
		}

        TweenScale.Begin(t.gameObject, 0.3f, 0.005f * Vector3.one);
        StartCoroutine(DelayMoveChild(FindMoveChild(t), t, 0.3f));
        mScroll.enabled = false;
        Removeing = true;
        StartCoroutine(UnlockTouch(0.4f));
    }

    private List<Transform> FindMoveChild(Transform t) {
        List<Transform> list = new List<Transform>();
        int index = getIndexWithLocalPos(t.localPosition);
        // Visits every other index once, wrapping to 0 past the end; with 7 children and index 5
        // it visits 6, 0, 1, 2, 3, 4.
        for (int i = index + 1; i != index; i++) {
            if (i >= MChildren.Count) {
                i = 0;
                if (i == index) {
                    break;
                }
            }
            // Keeps rows after t: further right when horizontal, lower (smaller y) when vertical.
            if ((mHorizontal && (MChildren[i].localPosition.x > t.localPosition.x)) || 
                       (mHorizontal == false && (MChildren[i].localPosition.y < t.localPosition.y))) {
                       list.Add(MChildren[i]);
            }
        }
        // Nearest first (ascending x, or descending y), the order DelayMoveChild depends on.
        if (mHorizontal) {
            list.Sort(new Comparison<Transform>(CompareH));
        } else {
            list.Sort(new Comparison<Transform>(CompareV));
        }
        return list;
    }

    private static int CompareV(Transform a, Transform b) {
        if (a.localPosition.y > b.localPosition.y) {
            return -1;
        } else {
            if (a.localPosition.y < b.localPosition.y) {
                return 1;
            } else {
                return 0;
            }
        }
    }

    private static int CompareH(Transform a, Transform b) {
        if (a.localPosition.x < b.localPosition.x) {
            return -1;
        } else {
            if (a.localPosition.x > b.localPosition.x) {
                return 1;
            } else {
                return 0;
            }
        }
    }
}
