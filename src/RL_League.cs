/*
 * Builds a recycled scroll list of league reward tiers. InitGenerateLeagueInfo copies every tier
 * from the reward config and clones the grid's first child into a pool of six rows. It then gives
 * MyWrapContent a callback and the tier count. MyWrapContent calls SetLeagueInfo, which fills the
 * pooled card at realIndex with the tier at infoIndex. UnFadeIn restarts the fade on every pooled
 * cell.
 */
using System.Collections.Generic;
using Sniper.FileType.ConfigItem;
using UnityEngine;

public class RL_League : MonoBehaviour
{
	/// <summary>
	/// Pool size: the template row plus five clones.
	/// </summary>
	private const int CARDLEAGUEINFO_COUNT = 6;

	public UIScrollView m_Scroll;

	public MyWrapContent m_MyWrapContent;

	public UIGrid m_Grid;

	public List<BubbleCell> list_BubbleCell;

	private List<CardLeagueInfo> list_CardLeagueInfo;

	private List<WorldLdbdRewardCfgItem> list_WorldLdbdRewardCfgItem;

	public void InitGenerateLeagueInfo()
	{
		if (list_WorldLdbdRewardCfgItem == null)
		{
			list_WorldLdbdRewardCfgItem = new List<WorldLdbdRewardCfgItem>();
			// The tiers keep the dictionary's value order; nothing here sorts them by rank.
			list_WorldLdbdRewardCfgItem.AddRange(GameData.Instance().ConfigFileMgr.WorldLdbdRewardCfg.Dict.Values);
		}
		if (list_CardLeagueInfo == null)
		{
			list_CardLeagueInfo = new List<CardLeagueInfo>();
		}
		if (list_BubbleCell == null)
		{
			list_BubbleCell = new List<BubbleCell>();
		}
		m_Scroll = ((Component)base.transform.Find("Scroll View")).GetComponent<UIScrollView>();
		m_Grid = ((Component)((Component)m_Scroll).transform.GetChild(0)).GetComponent<UIGrid>();
		m_MyWrapContent = ((Component)((Component)m_Scroll).transform.GetChild(0)).GetComponent<MyWrapContent>();
		GameObject templateItem = ((Component)((Component)m_Grid).transform.GetChild(0)).gameObject;
		// The template itself becomes index 0 in both lists, so each row has the same index in
		// list_BubbleCell and list_CardLeagueInfo.
		list_BubbleCell.Add(((Component)templateItem.transform.Find("Cell")).GetComponent<BubbleCell>());
		list_CardLeagueInfo.Add(((Component)templateItem.transform.Find("Cell/CardLeagueInfo")).GetComponent<CardLeagueInfo>());
		for (int i = 1; i < 6; i++)
		{
			GameObject cloneItem = Object.Instantiate(templateItem) as GameObject;
			cloneItem.name = i.ToString();
			cloneItem.transform.SetParent(templateItem.transform.parent);
			// Vector2.zero converts implicitly to a Vector3, clearing any rotation copied from the
			// template.
			cloneItem.transform.localEulerAngles = Vector2.zero;
			cloneItem.transform.localScale = Vector3.one;
			list_BubbleCell.Add(((Component)cloneItem.transform.Find("Cell")).GetComponent<BubbleCell>());
			list_CardLeagueInfo.Add(((Component)cloneItem.transform.Find("Cell/CardLeagueInfo")).GetComponent<CardLeagueInfo>());
		}
		m_Grid.Reposition();
		m_MyWrapContent.onInitializeItem = SetLeagueInfo;
		m_MyWrapContent.maxIndex = list_WorldLdbdRewardCfgItem.Count;
		m_MyWrapContent.ResetChildPositions();
		m_Scroll.ResetPosition();
	}

	private void SetLeagueInfo(GameObject obj, int realIndex, int infoIndex)
	{
		list_CardLeagueInfo[realIndex].SetLeagueInfo(list_WorldLdbdRewardCfgItem[infoIndex]);
	}

	public void UnFadeIn()
	{
		int i = 0;
		for (int count = list_BubbleCell.Count; i < count; i++)
		{
			list_BubbleCell[i].StartUnFadeIn();
		}
	}
}
