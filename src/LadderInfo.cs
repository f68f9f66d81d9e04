/*
 * Shows one world leaderboard row. Init runs once, caches the row's children and wires the
 * optional gClickLadder button. SetLadderInfo either shows the "Missing" placeholder or fills in
 * name, score, rank and avatar. When the row's id matches the local player, it uses the player's
 * own base data and a highlight tint. Clicking a filled row opens the player-info panel for that
 * row's id.
 */
using Sniper;
using Sniper.Avatar;
using Sniper.FileType.UserItem;
using UnityEngine;

public class LadderInfo : CardItem
{
	private UISprite sprPlayerSplit;
	private UISprite sprRankIcon;
	private UILabel labRank;
	private UILabel labScore;
	private Transform tMissing;
	private Transform tLadder;
	private AvatarNodeSc avatarNodeSc;
	private static Color colorSelf = new Color(159f, 247f, 255f, 255f) / 255f;
	private static string[] strRankIcon = new string[3]
	{
		"NO_1",
		"NO_2",
		"NO_3"
	};
	public GameObject gClickLadder;
	private WorldLeaderboardItem m_WorldLeaderboardItem;
	/// <summary>
	/// Stops Init from caching children and registering the click handler more than once.
	/// </summary>
	private bool isInit;

	protected override void Init()
	{
		if (!isInit)
		{
			isInit = true;
			Transform ladder = base.transform.Find("Ladder");
			avatarNodeSc = ((Component)ladder.Find("AvatarNodeSc")).GetComponent<AvatarNodeSc>();
			// labName is not declared in this class, so it is inherited from CardItem.
			labName = ((Component)ladder.Find("ID")).GetComponent<UILabel>();
			labRank = ((Component)ladder.Find("Rank")).GetComponent<UILabel>();
			labScore = ((Component)ladder.Find("MMR")).GetComponent<UILabel>();
			sprRankIcon = ((Component)ladder.Find("RankIcon")).GetComponent<UISprite>();
			tLadder = ladder;
			tMissing = base.transform.Find("Missing");
			sprPlayerSplit = base.transform.GetComponent<UISprite>();
			if (null != gClickLadder)
			{
				ButtonBase.SetClickEvent(gClickLadder.gameObject, OnClickLadderInfo, ButtonBase.TweenType.None);
			}
		}
	}

	public void SetLadderInfo(WorldLeaderboardItem worldLeaderboardItem)
	{
		if (worldLeaderboardItem == null)
		{
			Debug.LogError((object)"WorldLeaderboardItem is null !!!");
			return;
		}
		// Stored before the missing-data branch so OnClickLadderInfo can later check m_MissingData
		// on the same entry.
		m_WorldLeaderboardItem = worldLeaderboardItem;
		if (worldLeaderboardItem.m_MissingData)
		{
			BubbleTools.SetActive(((Component)tMissing).gameObject, true, true, false);
			BubbleTools.SetActive(((Component)tLadder).gameObject, false, true, false);
			sprPlayerSplit.color = Color.white;
		}
		else
		{
			BubbleTools.SetActive(((Component)tMissing).gameObject, false, true, false);
			BubbleTools.SetActive(((Component)tLadder).gameObject, true, true, false);
			// For the local player, name and avatar come from Game_PlayerData.BaseItem rather than
			// from the leaderboard entry.
			if (m_WorldLeaderboardItem.m_Id.Equals(Game_PlayerData.BaseItem.m_Id))
			{
				SetLadderInfo(Game_PlayerData.BaseItem.m_Name, m_WorldLeaderboardItem.m_Score, m_WorldLeaderboardItem.m_Rank);
				sprPlayerSplit.color = colorSelf;
				avatarNodeSc.UpdateInfo(Game_PlayerData.BaseItem, true);
			}
			else
			{
				SetLadderInfo(m_WorldLeaderboardItem.m_Name, m_WorldLeaderboardItem.m_Score, m_WorldLeaderboardItem.m_Rank);
				sprPlayerSplit.color = Color.white;
				avatarNodeSc.UpdateInfo(m_WorldLeaderboardItem.m_Id, m_WorldLeaderboardItem.GetRealSocialId(), m_WorldLeaderboardItem.m_AvatarId, m_WorldLeaderboardItem.IsBindFackbook(), true);
			}
		}
	}

	private void SetLadderInfo(string name, long score, int rank)
	{
		labName.text = name.ToString();
		labScore.text = score.ToString();
		// Rank is zero-based. A negative rank shows the unranked text. Ranks 0–2 index strRankIcon
		// to show an icon. From 3 on, the label shows rank+1, e.g. rank 3 displays "4".
		if (rank < 0)
		{
			((Behaviour)labRank).enabled = true;
			((Behaviour)sprRankIcon).enabled = false;
			labRank.text = "No ranking";
		}
		else if (rank < 3)
		{
			((Behaviour)labRank).enabled = false;
			((Behaviour)sprRankIcon).enabled = true;
			sprRankIcon.spriteName = strRankIcon[rank];
		}
		else
		{
			((Behaviour)labRank).enabled = true;
			((Behaviour)sprRankIcon).enabled = false;
			labRank.text = (rank + 1).ToString();
		}
	}

	private void OnClickLadderInfo(ButtonBase buttonBase)
	{
		// Skips placeholder rows, and does nothing while the player-info panel already exists; the
		// target id is stored before the panel is enabled.
		if (m_WorldLeaderboardItem != null && !m_WorldLeaderboardItem.m_MissingData && !UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIPlayerInfo))
		{
			Game_InteractData.PlayerInfoTargetId = m_WorldLeaderboardItem.m_Id;
			UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIPlayerInfo, UIMgr.UIPanelMode.SubPanel_Cache);
		}
	}
}
