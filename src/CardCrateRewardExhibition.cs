/*
 * Fills a small static reward tile with no timing or animation. SetCrateRewardInfo shows either
 * the New label or a count such as "x3". It then picks the icon atlas and sprite and the quality
 * floor by item type. Init finds every part under the first child transform and takes the two icon
 * atlases from hidden holder sprites.
 */
using Sniper.FileType.ConfigItem;
using ComItem = Sniper.FileType.UserItem.ComItem;
using Sniper.FileType.UserItem;
using UnityEngine;

public class CardCrateRewardExhibition : CardItem
{
	private UISprite sprAtlStore;

	private UISprite sprAtlGun;

	private UIAtlas atlStore;

	private UIAtlas atlGun;

	private UILabel labNew;

	/// <summary>
	/// Needs at least one child, since all lookups run under GetChild(0). The holder sprites are
	/// hidden so that only their atlases are used.
	/// </summary>
	protected override void Init()
	{
		Transform child = base.transform.GetChild(0);
		this.sprGoodsIcon = child.Find("GoodsIcon").GetComponent<UISprite>();
		this.sprQualityFloor = child.Find("QualityFloor").GetComponent<UISprite>();
		this.labGoodsNum = child.Find("GoodsNum").GetComponent<UILabel>();
		this.labNew = child.Find("New").GetComponent<UILabel>();
		this.sprAtlStore = child.Find("AtlStore").GetComponent<UISprite>();
		this.sprAtlGun = child.Find("AtlGun").GetComponent<UISprite>();
		this.sprAtlStore.enabled = (this.sprAtlGun.enabled = false);
		this.atlStore = this.sprAtlStore.atlas;
		this.atlGun = this.sprAtlGun.atlas;
	}

	/// <summary>
	/// A new card shows New in place of the count, so the count text is only written for cards
	/// already owned.
	/// </summary>
	public void SetCrateRewardInfo(RewardItem rewardItem)
	{
		if (rewardItem == null)
		{
			Debug.LogError(" rewardItem is null !!! ");
			return;
		}
		ComItem comItem = rewardItem.m_WantComItem;
		if (rewardItem.m_IsNewCard)
		{
			this.labNew.enabled = true;
			this.labGoodsNum.enabled = false;
		}
		else
		{
			this.labNew.enabled = false;
			this.labGoodsNum.enabled = true;
			this.labGoodsNum.text = "x" + comItem.m_Num.ToString();
		}
		switch ((Item.ItemType)comItem.m_Type)
		{
		case Item.ItemType.Currency:
			this.SetCurrency(comItem);
			break;
		case Item.ItemType.Gun:
			this.SetGun(comItem);
			break;
		case Item.ItemType.Bullet:
			this.SetBullet(comItem);
			break;
		case Item.ItemType.Sight:
		case Item.ItemType.SupportPlate:
		case Item.ItemType.Handle:
		case Item.ItemType.Muzzle:
			this.SetPart(comItem);
			break;
		}
		// Runs for every item type, including types the switch does not handle, which keep their
		// previous icon.
		CardItemUtil.SetGoodsIconOffsetAngle(this.sprGoodsIcon, (Item.ItemType)comItem.m_Type);
	}

	/// <summary>
	/// Id 1 picks a diamond sprite and any other id picks a gold sprite. Both are chosen by amount
	/// and drawn from the store atlas.
	/// </summary>
	private void SetCurrency(ComItem comItem)
	{
		this.sprGoodsIcon.atlas = this.atlStore;
		if (comItem.m_Id == 1u)
		{
			this.sprGoodsIcon.spriteName = CardItem.GetStrDiamondName(comItem.m_Num);
		}
		else
		{
			this.sprGoodsIcon.spriteName = CardItem.GetStrGoldName(comItem.m_Num);
		}
		this.sprQualityFloor.spriteName = CardItem.strQualityCoinName;
		this.sprGoodsIcon.MakePixelPerfect();
	}

	/// <summary>
	/// Indexes strQualityName directly by the config quality, without clamping.
	/// </summary>
	private void SetGun(ComItem comItem)
	{
		GunCfgItem gunCfgItem = CardItem.Game_ConfigFileMgr.GunCfg[comItem.m_Id];
		this.sprGoodsIcon.atlas = this.atlGun;
		this.sprGoodsIcon.spriteName = CardItem.Game_ConfigFileMgr.PictureCfg[gunCfgItem.m_IconId].m_Name;
		this.sprQualityFloor.spriteName = CardItem.strQualityName[gunCfgItem.m_Quality];
		this.sprGoodsIcon.MakePixelPerfect();
	}

	private void SetBullet(ComItem comItem)
	{
		BulletCfgItem bulletCfgItem = CardItem.Game_ConfigFileMgr.BulletCfg[comItem.m_Id];
		this.sprGoodsIcon.atlas = this.atlGun;
		this.sprGoodsIcon.spriteName = CardItem.Game_ConfigFileMgr.PictureCfg[bulletCfgItem.m_IconId].m_Name;
		this.sprQualityFloor.spriteName = CardItem.strQualityName[bulletCfgItem.m_Quality];
		this.sprGoodsIcon.MakePixelPerfect();
	}

	private void SetPart(ComItem comItem)
	{
		PartCfgItem partCfgItem = CardItem.Game_ConfigFileMgr.PartCfg[comItem.m_Id];
		this.sprGoodsIcon.atlas = this.atlGun;
		this.sprGoodsIcon.spriteName = CardItem.Game_ConfigFileMgr.PictureCfg[partCfgItem.m_IconId].m_Name;
		this.sprQualityFloor.spriteName = CardItem.strQualityName[partCfgItem.m_Quality];
		this.sprGoodsIcon.MakePixelPerfect();
	}
}
