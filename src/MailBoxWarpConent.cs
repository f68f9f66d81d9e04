/*
 * Animates removal of a cell from a wrapping scroll list. The removed cell shrinks, the cells
 * after it slide up one slot, and the removed cell is recycled into the last slot. Removeing and
 * the disabled scroll view block new removals and dragging until the child list is rebuilt.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MailBoxWarpConent : MyWrapContent
{
	[HideInInspector]
	public bool Removeing = false;
	
	private IEnumerator UnlockTouch (float delay)
	{
		yield return new WaitForSeconds(delay);
		// Clearing and rebuilding the child list picks up the renamed and moved cells; the scroll
		// view is re-enabled a frame later.
		mChildren.Clear();
		RefreshChildData();
		
		yield return null;
		Removeing = false;
		mScroll.enabled = true;
	}
	
	private IEnumerator DelayMoveChild (List<Transform> list_MoveChilren, Transform t, float delay)
	{
		yield return new WaitForSeconds(delay);
		
		Vector3 lastPosition = Vector3.zero;
		string lastName = string.Empty;
		
		if (list_MoveChilren.Count > 0)
		{
			lastPosition = list_MoveChilren[list_MoveChilren.Count - 1].localPosition;
			lastName = list_MoveChilren[list_MoveChilren.Count - 1].gameObject.name;
		}
		
		// This walks from the last slot toward the first. Each cell takes the position and name of
		// the cell before it, and the first moving cell takes the removed cell's place. With cells
		// at y 0, -100 and -200 and the cell at 0 removed, -200 moves to -100 and -100 moves to 0.
		for (int inx = list_MoveChilren.Count - 1; inx >= 0; --inx)
		{
			
			Vector3 pos = Vector3.zero;
			string name = string.Empty;
			if (0 == inx)
			{
				pos = t.localPosition;
				name = t.gameObject.name;
			}
			else
			{
				pos = list_MoveChilren[inx - 1].localPosition;
				name = list_MoveChilren[inx - 1].gameObject.name;
			}
			list_MoveChilren[inx].gameObject.name = name;
			
			if (list_MoveChilren[inx].gameObject.activeInHierarchy)
			{
				TweenPosition.Begin(list_MoveChilren[inx].gameObject, 0.2f, pos);
			}
			else
			{
				list_MoveChilren[inx].gameObject.transform.localPosition = pos;
			}
		}
		// The removed cell takes over the old last slot and name, and its shrink tween is stopped
		// and its scale restored so it can be reused.
		if (list_MoveChilren.Count > 0)
		{
			t.name = lastName;
			t.localPosition = lastPosition;
		}
		TweenScale tScale = t.GetComponent<TweenScale>();
		if (null != tScale)
		{
			tScale.enabled = false;
		}
		t.localScale = Vector3.one;
	}
	
	public void Move_RemoveChild (Transform t)
	{
		if (Removeing)
		{
			return;
		}
		
		TweenScale.Begin(t.gameObject, 0.2f, 0.005f * Vector3.one);
		
		StartCoroutine(DelayMoveChild(FindMoveChild(t), t, 0.2f));
		mScroll.enabled = false;
		Removeing = true;
		// The 0.4 s unlock outlasts the 0.2 s shrink plus the 0.2 s slide.
		StartCoroutine(UnlockTouch(0.5f - 0.1f));
	}
	
	private List<Transform> FindMoveChild (Transform t)
	{
		List<Transform> moveList = new List<Transform>();
		
		// get from down
		int index = getIndexWithLocalPos(t.localPosition);
		// Scans circularly from the cell after t, wrapping to 0, until it comes back to t's index.
		// It collects cells below t in a vertical list or to its right in a horizontal one.
		for (int inx = index + 1; inx != index ; ++inx)
		{
			if (inx >= MChildren.Count)
			{
				inx = 0;
				if (inx == index)
				{
					break;
				}
			}
			
			if (mHorizontal ? MChildren[inx].localPosition.x > t.localPosition.x : MChildren[inx].localPosition.y < t.localPosition.y)
			{
				moveList.Add(MChildren[inx]);
			}
		}
		
		// sort
		if (mHorizontal)
		{
			moveList.Sort(CompareH);
		}
		else
		{
			moveList.Sort(CompareV);
		}
		
		return moveList;
	}
	/// <summary>
	/// Sorts higher y first, so moving cells go top to bottom; CompareH orders by rising x.
	/// </summary>
	private static int CompareV(Transform a, Transform b)
	{
		if (a.localPosition.y > b.localPosition.y) return -1;
		if (a.localPosition.y < b.localPosition.y) return 1;
		return 0;
	}

	private static int CompareH(Transform a, Transform b)
	{
		if (a.localPosition.x < b.localPosition.x) return -1;
		if (a.localPosition.x > b.localPosition.x) return 1;
		return 0;
	}
}
