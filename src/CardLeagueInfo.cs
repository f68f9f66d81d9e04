/*
 * Fills one reward-tier card in a league list. Init caches the card's sprites and label and wires
 * the crate button. SetLeagueInfo paints a tier's badge, rank text and crate icon, and keeps the
 * tier's box config. OnClickCrate uses that box config to show a reward popup at "AnchorCrate".
 */
using Sniper;
using Sniper.FileType.ConfigItem;
using UnityEngine;

public class CardLeagueInfo : CardItem
{
	private UISprite sprBadgeIcon;
	private UISprite sprCrateIcon;
	private UILabel labRankRange;
	private UISprite sprBg;
	private UISprite sprBadgeLv;
	/// <summary>
	/// Channels are written as 0–255 and divided by 255 to get Unity's 0–1 range, e.g. 159/255 ≈
	/// 0.62.
	/// </summary>
	private static Color colSelf = new Color(159f, 247f, 255f, 255f) / 255f;
	private static Color colCom = new Color(210f, 210f, 210f, 255f) / 255f;
	private Transform tAnchorCrate;
	private BoxCfgItem m_BoxCfgItem;

	protected override void Init()
	{
		Transform container = base.transform.Find("Container");
		sprBadgeIcon = ((Component)container.Find("BadgeIcon")).GetComponent<UISprite>();
		sprBadgeLv = ((Component)container.Find("BadgeIcon/Lv")).GetComponent<UISprite>();
		sprCrateIcon = ((Component)container.Find("BtnCrate/BtnIcon/CrateIcon")).GetComponent<UISprite>();
		labRankRange = ((Component)container.Find("RankRange")).GetComponent<UILabel>();
		sprBg = container.GetComponent<UISprite>();
		tAnchorCrate = container.Find("AnchorCrate");
		ButtonBase.SetClickEvent(container.Find("BtnCrate"), OnClickCrate, ButtonBase.TweenType.TweenScale);
	}

	public void SetLeagueInfo(WorldLdbdRewardCfgItem worldLdbdRewardCfgItem)
	{
		if (worldLdbdRewardCfgItem == null)
		{
			return;
		}
		// Finds the tier holding the player's own world rank so the matching card can be tinted; a
		// null lookup leaves every card in the common color.
		WorldLdbdRewardCfgItem selfRewardCfgItem = Game_ConfigFileMgr.WorldLdbdRewardCfg.IndexOfRank((int)Game_PlayerComData.LocelLeaderboardState.m_SelfWorldRank);
		if (selfRewardCfgItem != null && selfRewardCfgItem.m_Id == worldLdbdRewardCfgItem.m_Id)
		{
			sprBg.color = colSelf;
		}
		else
		{
			sprBg.color = colCom;
		}
		sprBadgeIcon.spriteName = TextureUtil.GetTextureName(worldLdbdRewardCfgItem.m_BadgeIcon);
		sprBadgeLv.spriteName = TextureUtil.GetTextureName(worldLdbdRewardCfgItem.m_BadgeLevel);
		// Ranks are stored zero-based and shown one-based: MinRank 0 with MaxRank 0 reads as 1,
		// MinRank 10 with MaxRank -1 as 11+, and MinRank 3 with MaxRank 9 as 4~10.
		if (worldLdbdRewardCfgItem.m_MinRank == worldLdbdRewardCfgItem.m_MaxRank)
		{
			labRankRange.text = LanguageUtil.GetValue("Topic_Rank_No") + (worldLdbdRewardCfgItem.m_MinRank + 1L);
		}
		else if (worldLdbdRewardCfgItem.m_MaxRank < 0)
		{
			labRankRange.text = LanguageUtil.GetValue("Topic_Rank_No") + (worldLdbdRewardCfgItem.m_MinRank + 1L) + "+";
		}
		else
		{
			labRankRange.text = LanguageUtil.GetValue("Topic_Rank_No") + (worldLdbdRewardCfgItem.m_MinRank + 1L) + "~" + (worldLdbdRewardCfgItem.m_MaxRank + 1L);
		}
		// Only box rewards set the crate icon and m_BoxCfgItem; other reward types leave both as
		// an earlier call left them.
		switch ((Item.ItemType)worldLdbdRewardCfgItem.m_RewardsItem.m_Type)
		{
		case Item.ItemType.ComBox:
			m_BoxCfgItem = Game_ConfigFileMgr.BoxCfg[worldLdbdRewardCfgItem.m_RewardsItem.m_Id];
			sprCrateIcon.spriteName = Game_ConfigFileMgr.PictureCfg[m_BoxCfgItem.m_IconId].m_Name;
			break;
		}
	}

	public void OnClickCrate(ButtonBase buttonBase)
	{
		// Does nothing until SetLeagueInfo has stored a box reward.
		if (m_BoxCfgItem != null)
		{
			UINotify.Instance.EnableCrateReward(UINotify.CrateRewardType.ComCrate, tAnchorCrate, m_BoxCfgItem, UINotify.CrateRewardAdapteMode.SetPos);
		}
	}
}
