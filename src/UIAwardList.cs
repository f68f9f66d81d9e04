/*
 * Plays a staggered bubble fade for the award list panel. FadeIn fetches the BubbleMgr on first
 * use, orders its cells and sets their delays before fading. FadeOut relies on a prior FadeIn,
 * since only FadeIn assigns bubbleMgr.
 */
using UnityEngine;

public class UIAwardList : PanelBase
{
	private BubbleMgr bubbleMgr;

	public override float FadeIn()
	{
		if (bubbleMgr == null)
		{
			bubbleMgr = ((Component)base.transform).GetComponent<BubbleMgr>();
		}
		SetBubbleList();
		return bubbleMgr.FadeIn(0, -1);
	}

	public override float FadeOut(bool dontDestroy)
	{
		float time = bubbleMgr.FadeOut();
		// Destroys the panel 0.3 seconds after the reported bubble fade time.
		DestroySelf(time + 0.3f);
		return time + 0.3f;
	}

	private void SetBubbleList()
	{
		// The cell named "Award" goes first, then the rest from highest to lowest local y. The
		// first cell starts at once and cell i waits 0.2 + 0.05·i seconds, e.g. cell 2 waits 0.3
		// s.
		bubbleMgr.bubbleList.Sort(Compare);
		bubbleMgr.bubbleList[0].delayTime = 0f;
		for (int i = 1; i < bubbleMgr.bubbleList.Count; i++)
		{
			bubbleMgr.bubbleList[i].delayTime = 0.2f + 0.05f * (float)i;
		}
	}

	private int Compare(BubbleCell x, BubbleCell y)
	{
		Transform cellTransform = ((Component)x).transform;
		if (cellTransform.name == "Award")
		{
			return -1;
		}
		cellTransform = ((Component)y).transform;
		if (cellTransform.name == "Award")
		{
			return 1;
		}
		if (((Component)x).transform.localPosition.y > ((Component)y).transform.localPosition.y)
		{
			return -1;
		}
		if (((Component)x).transform.localPosition.y < ((Component)y).transform.localPosition.y)
		{
			return 1;
		}
		return 0;
	}
}
