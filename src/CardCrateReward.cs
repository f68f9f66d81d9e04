/*
 * Runs the reveal of one crate reward card on a timer. SetBoxInfo sets where the card pops in
 * from, based on the box type. SetCrateRewardInfo fills the card face and the info rows from the
 * reward item, and CardAppear starts a clock that LateUpdate advances. At time_Pop the card turns
 * from its back to its face and the info rows appear. At time_Arrive, OnCardRewardArrive animates
 * the counters up to the player's current totals and raises onCardRewardArrive. The "before"
 * values come from subtracting the reward amount from the player's current data, so that data must
 * already include the reward.
 */
using Google.ProtocolBuffers.Collections;
using Sniper.FileType.ConfigItem;
using ComItem = Sniper.FileType.UserItem.ComItem;
using Sniper.FileType.UserItem;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CardCrateReward : CardItem
{
	/// <summary>
	/// Root of the card visuals. Init finds the Positive (face), Opposite (back) and CardParticle
	/// children under it, and its BubbleCellPosition.
	/// </summary>
	public Transform tCardReward;

	private Transform tCardRewardPositive;

	private Transform tCardRewardOpposite;

	private Transform tCardParticle;

	private UILabel labCardNew;

	private UISprite sprBackground;

	public Transform tRewardInfo;

	/// <summary>
	/// Init reads at least three entries: [0] holds ItemName, [1] holds CardQuality, and [2] holds
	/// the CardGrade, Money and CardBullet groups, of which the setters show only one.
	/// </summary>
	public Transform[] list_TRewardInfos;

	private UILabel labItemName;

	private UILabel labCardQuality;

	private Transform tCardGrade;

	private UILabel labCardGrade;

	private UILabel labCardGradeRate;

	private UISlider sldGrade;

	private Transform tUpgradeArrow;

	private Transform tMoney;

	private UISprite sprMoneyGold;

	private UISprite sprMoneyDiamond;

	private UILabel labMoneyNum;

	private Transform tCardBullet;

	private UILabel labMagazineNum;

	private UILabel labCardBulletRate;

	private UISlider sldBullet;

	private UISprite sprAtlStore;

	private UISprite sprAtlGun;

	private UIAtlas atlStore;

	private UIAtlas atlGun;

	private TweenScale tweenScaleMoney;

	private TweenScale tweenScaleGrade;

	private BubbleCellPosition bubblePosition;

	/// <summary>
	/// Gates the timeline in LateUpdate. CardAppear sets it and the arrive stage or CardDisappear
	/// clears it.
	/// </summary>
	private bool isRunning;

	/// <summary>
	/// Each of these two flags makes its stage fire once per CardAppear, even though the clock
	/// keeps rising past the threshold.
	/// </summary>
	private bool isCarryOutPop;

	private bool isCarryOutArrive;

	/// <summary>
	/// Both thresholds are seconds since CardAppear, summed from RealTime.deltaTime: the card turns
	/// at 0.4 and the arrive animations start at 0.6.
	/// </summary>
	private float time_Pop = 0.4f;

	private float time_Arrive = 0.6f;

	private float time_Record;

	private RewardItem m_RewardItem;

	public Action onCardRewardArrive;

	/// <summary>
	/// Colour of the quality label for currency rewards, which always show the Normal quality text.
	/// </summary>
	private static Color colorCurrency = Color.white;

	/// <summary>
	/// Indexed by item quality. The channels are divided by 255 to give Unity's 0 to 1 range, so
	/// entry 2 becomes about (0.16, 0.86, 1, 1). Entries 0 and 1 are the same.
	/// </summary>
	private static Color[] colorQuality = new Color[]
	{
		new Color(190f, 255f, 41f, 255f) / 255f,
		new Color(190f, 255f, 41f, 255f) / 255f,
		new Color(41f, 220f, 255f, 255f) / 255f,
		new Color(255f, 196f, 41f, 255f) / 255f
	};

	/// <summary>
	/// Localization keys indexed by quality. SetGun and SetPart clamp the index to 0..3.
	/// </summary>
	private static readonly string[] strCardQualityName = new string[]
	{
		"Topic_CardQuality_Null",
		"Topic_CardQuality_Normal",
		"Topic_CardQuality_Rare",
		"Topic_CardQuality_Epic"
	};

	/// <summary>
	/// Pop-in start offsets per box type. A type not listed here leaves the bubble tween's existing
	/// start point untouched.
	/// </summary>
	private static Dictionary<Item.ItemType, Vector3> map_BoxTypePopPosition = new Dictionary<Item.ItemType, Vector3>
	{
		{
			Item.ItemType.VsBox,
			new Vector3(0f, -300f, 0f)
		},
		{
			Item.ItemType.AccWinBox,
			new Vector3(0f, -240f, 0f)
		},
		{
			Item.ItemType.FreeBox,
			new Vector3(0f, -240f, 0f)
		},
		{
			Item.ItemType.ComBox,
			new Vector3(0f, -300f, 0f)
		}
	};

	/// <summary>
	/// Both checks run in the same frame, so a frame long enough to cross 0.6 at once fires the
	/// turn and then the arrive, in that order. Disabling the component afterwards stops LateUpdate
	/// until the next CardAppear.
	/// </summary>
	private void LateUpdate()
	{
		if (this.isRunning)
		{
			this.time_Record += RealTime.deltaTime;
			if (this.time_Record >= this.time_Pop && !this.isCarryOutPop)
			{
				this.isCarryOutPop = true;
				this.OnCardRewardPopFinish();
			}
			if (this.time_Record >= this.time_Arrive && !this.isCarryOutArrive)
			{
				this.isCarryOutArrive = true;
				this.OnCardRewardArrive();
				this.enabled = (this.isRunning = false);
			}
		}
	}

	/// <summary>
	/// Every lookup is a fixed child path. A missing child makes Find return null, and the chained
	/// GetComponent then throws. The two atlas sprites are hidden and kept only so the goods icon
	/// can borrow their atlases.
	/// </summary>
	protected override void Init()
	{
		this.tCardRewardPositive = this.tCardReward.Find("Positive");
		this.tCardRewardOpposite = this.tCardReward.Find("Opposite");
		this.tCardParticle = this.tCardReward.Find("CardParticle");
		this.sprBackground = this.tCardRewardOpposite.Find("Background").GetComponent<UISprite>();
		this.sprGoodsIcon = this.tCardRewardPositive.Find("GoodsIcon").GetComponent<UISprite>();
		this.sprQualityFloor = this.tCardRewardPositive.Find("QualityFloor").GetComponent<UISprite>();
		this.labName = this.tCardRewardPositive.Find("NameFloor/Name").GetComponent<UILabel>();
		this.labGoodsNum = this.tCardRewardPositive.Find("GoodsNum").GetComponent<UILabel>();
		this.labCardNew = this.tCardRewardPositive.Find("New").GetComponent<UILabel>();
		this.labItemName = this.list_TRewardInfos[0].Find("ItemName").GetComponent<UILabel>();
		this.labCardQuality = this.list_TRewardInfos[1].Find("CardQuality").GetComponent<UILabel>();
		this.tCardGrade = this.list_TRewardInfos[2].Find("CardGrade");
		this.labCardGrade = this.tCardGrade.Find("GradeFloor/Grade").GetComponent<UILabel>();
		this.labCardGradeRate = this.tCardGrade.Find("CardFloor/CardRate").GetComponent<UILabel>();
		this.sldGrade = this.tCardGrade.Find("CardFloor").GetComponent<UISlider>();
		this.tUpgradeArrow = this.tCardGrade.Find("UpgradeArrow");
		this.tMoney = this.list_TRewardInfos[2].Find("Money");
		this.sprMoneyGold = this.tMoney.Find("MoneyID/Gold").GetComponent<UISprite>();
		this.sprMoneyDiamond = this.tMoney.Find("MoneyID/Diamond").GetComponent<UISprite>();
		this.labMoneyNum = this.tMoney.Find("MoneyNum").GetComponent<UILabel>();
		this.tCardBullet = this.list_TRewardInfos[2].Find("CardBullet");
		this.labMagazineNum = this.tCardBullet.Find("MagazineNum").GetComponent<UILabel>();
		this.labCardBulletRate = this.tCardBullet.Find("CardFloor/CardRate").GetComponent<UILabel>();
		this.sldBullet = this.tCardBullet.Find("CardFloor").GetComponent<UISlider>();
		this.sprAtlStore = this.tCardRewardPositive.Find("AtlasStore").GetComponent<UISprite>();
		this.sprAtlGun = this.tCardRewardPositive.Find("AtlasAssert").GetComponent<UISprite>();
		this.sprAtlStore.enabled = (this.sprAtlGun.enabled = false);
		this.atlStore = this.sprAtlStore.atlas;
		this.atlGun = this.sprAtlGun.atlas;
		this.tweenScaleMoney = this.tMoney.GetComponent<TweenScale>();
		this.tweenScaleGrade = this.tCardGrade.GetComponent<TweenScale>();
		this.bubblePosition = this.tCardReward.gameObject.GetComponent<BubbleCellPosition>();
	}

	/// <summary>
	/// Searches from this object upward, itself included, for the nearest UIAnchor. The box offset
	/// is then shifted by how far that anchor sits from (0, 640, 0). Example: VsBox gives (0, -300,
	/// 0); with the anchor at (0, 600, 0), the shift is (0, -40, 0), so from becomes (0, -260, 0).
	/// With the anchor exactly at (0, 640, 0), the offset is unchanged.
	/// </summary>
	public void SetBoxInfo(BoxCfgItem boxInfo)
	{
		if (boxInfo == null)
		{
			Debug.LogError("boxInfo is null !!!");
			return;
		}
		UIAnchor uIAnchor = null;
		Transform transform = base.transform;
		do
		{
			uIAnchor = transform.gameObject.GetComponent<UIAnchor>();
			if (null != uIAnchor)
			{
				break;
			}
			transform = transform.parent;
		}
		while (null != transform);
		if (CardCrateReward.map_BoxTypePopPosition.ContainsKey((Item.ItemType)boxInfo.m_BoxType))
		{
			Vector3 a = CardCrateReward.map_BoxTypePopPosition[(Item.ItemType)boxInfo.m_BoxType];
			if (null != uIAnchor)
			{
				a -= uIAnchor.transform.localPosition - new Vector3(0f, 640f, 0f);
			}
			this.bubblePosition.from = a;
		}
	}

	/// <summary>
	/// Keeps the reward for the arrive stage and hides New until then. The count reads, for
	/// example, "x5". An item type not handled by the switch keeps whatever the face showed before,
	/// but still gets the icon offset angle.
	/// </summary>
	public void SetCrateRewardInfo(RewardItem rewardItem)
	{
		if (rewardItem == null)
		{
			Debug.LogError(" CardCrateReward CCRewardItem is null ");
			return;
		}
		this.m_RewardItem = rewardItem;
		this.labCardNew.enabled = false;
		this.labGoodsNum.text = "x" + this.m_RewardItem.m_WantComItem.m_Num.ToString();
		switch ((Item.ItemType)this.m_RewardItem.m_WantComItem.m_Type)
		{
		case Item.ItemType.Currency:
			this.SetCurrency(this.m_RewardItem.m_WantComItem);
			break;
		case Item.ItemType.Gun:
			this.SetGun(this.m_RewardItem.m_WantComItem);
			break;
		case Item.ItemType.Bullet:
			this.SetBullet(this.m_RewardItem.m_WantComItem);
			break;
		case Item.ItemType.Sight:
		case Item.ItemType.SupportPlate:
		case Item.ItemType.Handle:
		case Item.ItemType.Muzzle:
			this.SetPart(this.m_RewardItem.m_WantComItem);
			break;
		}
		CardItemUtil.SetGoodsIconOffsetAngle(this.sprGoodsIcon, (Item.ItemType)this.m_RewardItem.m_WantComItem.m_Type);
	}

	/// <summary>
	/// Id 1 is shown as diamonds drawn from gem, and any other id as gold drawn from coin. The
	/// money label starts at balance minus reward: with gem 150 and a reward of 50 it shows "100",
	/// and SetCurrencyArrive later scrolls it toward 150.
	/// </summary>
	private void SetCurrency(ComItem comItem)
	{
		this.sprGoodsIcon.atlas = this.atlStore;
		if (comItem.m_Id == 1u)
		{
			this.labName.text = LanguageUtil.GetValue("Topic_Cash");
			this.sprGoodsIcon.spriteName = CardItem.GetStrDiamondName(comItem.m_Num);
			this.sprMoneyGold.enabled = false;
			this.sprMoneyDiamond.enabled = true;
			this.labMoneyNum.text = (CardItem.Game_PlayerData.gem - comItem.m_Num).ToString();
		}
		else
		{
			this.labName.text = LanguageUtil.GetValue("Topic_Coin");
			this.sprGoodsIcon.spriteName = CardItem.GetStrGoldName(comItem.m_Num);
			this.sprMoneyGold.enabled = true;
			this.sprMoneyDiamond.enabled = false;
			this.labMoneyNum.text = (CardItem.Game_PlayerData.coin - comItem.m_Num).ToString();
		}
		this.sprQualityFloor.spriteName = CardItem.strQualityCoinName;
		this.sprBackground.spriteName = CardItem.strQualityCoinBackName;
		this.sprGoodsIcon.MakePixelPerfect();
		this.labItemName.text = this.labName.text;
		this.labCardQuality.text = LanguageUtil.GetValue("Topic_CardQuality_Normal");
		this.labCardQuality.color = CardCrateReward.colorCurrency;
		BubbleTools.SetActive(this.tCardGrade.gameObject, false, true, false);
		BubbleTools.SetActive(this.tCardBullet.gameObject, false, true, false);
		BubbleTools.SetActive(this.tMoney.gameObject, true, true, false);
	}

	/// <summary>
	/// Quality indices are clamped to each array's length. The grade row shows level plus one, and
	/// the card count before this reward over the upgrade cost of the current level. Example: 12
	/// owned, 4 rewarded, cost 10 gives "8/10", a slider at 0.8 and a hidden arrow. The arrow
	/// appears from a ratio of 0.99.
	/// </summary>
	private void SetGun(ComItem comItem)
	{
		GunCfgItem gunCfgItem = CardItem.Game_ConfigFileMgr.GunCfg[comItem.m_Id];
		this.labName.text = gunCfgItem.m_Name;
		this.sprGoodsIcon.atlas = this.atlGun;
		this.sprGoodsIcon.spriteName = CardItem.Game_ConfigFileMgr.PictureCfg[gunCfgItem.m_IconId].m_Name;
		this.sprQualityFloor.spriteName = CardItem.strQualityName[Mathf.Clamp(gunCfgItem.m_Quality, 0, CardItem.strQualityName.Length - 1)];
		this.sprBackground.spriteName = CardItem.strQualityBackName[Mathf.Clamp(gunCfgItem.m_Quality, 0, CardItem.strQualityBackName.Length - 1)];
		this.sprGoodsIcon.MakePixelPerfect();
		this.labItemName.text = this.labName.text;
		this.labCardQuality.text = LanguageUtil.GetValue(CardCrateReward.strCardQualityName[Mathf.Clamp(gunCfgItem.m_Quality, 0, CardCrateReward.strCardQualityName.Length - 1)]);
		this.labCardQuality.color = CardCrateReward.colorQuality[Mathf.Clamp(gunCfgItem.m_Quality, 0, CardCrateReward.colorQuality.Length - 1)];
		BubbleTools.SetActive(this.tCardGrade.gameObject, true, true, false);
		BubbleTools.SetActive(this.tCardBullet.gameObject, false, true, false);
		BubbleTools.SetActive(this.tMoney.gameObject, false, true, false);
		WeaponItem gunInfoItem = CardItem.Game_PlayerAssetData.GetGunInfoItem(comItem.m_Id);
		int num = gunInfoItem.m_Num - (int)comItem.m_Num;
		this.labCardGrade.text = (gunInfoItem.m_Lv + 1).ToString();
		this.labCardGradeRate.text = num + "/" + gunCfgItem.UpgradeCostsCard((int)gunInfoItem.m_Lv).m_Num;
		float num2 = num / (float)gunCfgItem.UpgradeCostsCard((int)gunInfoItem.m_Lv).m_Num;
		this.sldGrade.value = num2;
		BubbleTools.SetActive(this.tUpgradeArrow.gameObject, num2 >= 0.99f, true, false);
	}

	/// <summary>
	/// Sets only the name, icon, quality floor and background. The atlas, quality label and info
	/// row groups stay as earlier calls left them. The quality index is not clamped here.
	/// </summary>
	private void SetBullet(ComItem comItem)
	{
		BulletCfgItem bulletCfgItem = CardItem.Game_ConfigFileMgr.BulletCfg[comItem.m_Id];
		this.labName.text = bulletCfgItem.m_Name;
		this.labItemName.text = this.labName.text;
		this.sprGoodsIcon.spriteName = CardItem.Game_ConfigFileMgr.PictureCfg[bulletCfgItem.m_IconId].m_Name;
		this.sprQualityFloor.spriteName = CardItem.strQualityName[bulletCfgItem.m_Quality];
		this.sprBackground.spriteName = this.sprQualityFloor.spriteName;
		this.sprGoodsIcon.MakePixelPerfect();
	}

	/// <summary>
	/// Same steps as SetGun, but reads the part config and the player's part entry for the grade
	/// row.
	/// </summary>
	private void SetPart(ComItem comItem)
	{
		PartCfgItem partCfgItem = CardItem.Game_ConfigFileMgr.PartCfg[comItem.m_Id];
		this.labName.text = partCfgItem.m_Name;
		this.labItemName.text = this.labName.text;
		this.sprGoodsIcon.atlas = this.atlGun;
		this.sprGoodsIcon.spriteName = CardItem.Game_ConfigFileMgr.PictureCfg[partCfgItem.m_IconId].m_Name;
		this.sprQualityFloor.spriteName = CardItem.strQualityName[Mathf.Clamp(partCfgItem.m_Quality, 0, CardItem.strQualityName.Length - 1)];
		this.sprBackground.spriteName = CardItem.strQualityBackName[Mathf.Clamp(partCfgItem.m_Quality, 0, CardItem.strQualityBackName.Length - 1)];
		this.sprGoodsIcon.MakePixelPerfect();
		this.labItemName.text = this.labName.text;
		this.labCardQuality.text = LanguageUtil.GetValue(CardCrateReward.strCardQualityName[Mathf.Clamp(partCfgItem.m_Quality, 0, CardCrateReward.strCardQualityName.Length - 1)]);
		this.labCardQuality.color = CardCrateReward.colorQuality[Mathf.Clamp(partCfgItem.m_Quality, 0, CardCrateReward.colorQuality.Length - 1)];
		BubbleTools.SetActive(this.tCardGrade.gameObject, true, true, false);
		BubbleTools.SetActive(this.tCardBullet.gameObject, false, true, false);
		BubbleTools.SetActive(this.tMoney.gameObject, false, true, false);
		WeaponItem partInfoItem = CardItem.Game_PlayerAssetData.GetPartInfoItem(comItem.m_Id);
		int num = partInfoItem.m_Num - (int)comItem.m_Num;
		this.labCardGrade.text = (partInfoItem.m_Lv + 1).ToString();
		this.labCardGradeRate.text = num + "/" + partCfgItem.UpgradeCostsCard((int)partInfoItem.m_Lv).m_Num;
		float num2 = num / (float)partCfgItem.UpgradeCostsCard((int)partInfoItem.m_Lv).m_Num;
		this.sldGrade.value = num2;
		BubbleTools.SetActive(this.tUpgradeArrow.gameObject, num2 >= 0.99f, true, false);
	}

	/// <summary>
	/// Resets to the card back with the info rows and particle hidden, then restarts the clock and
	/// both stage flags. Enabling the component lets LateUpdate drive the stages.
	/// </summary>
	public void CardAppear()
	{
		BubbleTools.SetActive(this.tCardReward.gameObject, true, true, false);
		BubbleTools.SetActive(this.tCardRewardOpposite.gameObject, true, true, false);
		BubbleTools.SetActive(this.tCardRewardPositive.gameObject, false, true, false);
		for (int i = 0; i < this.list_TRewardInfos.Length; i++)
		{
			BubbleTools.SetActive(this.list_TRewardInfos[i].gameObject, false, false, false);
		}
		NGUITools.SetActive(this.tCardParticle.gameObject, false);
		this.time_Record = 0f;
		this.isCarryOutArrive = (this.isCarryOutPop = false);
		this.enabled = (this.isRunning = true);
	}

	/// <summary>
	/// Stops the timeline, so any stage not yet fired will not run until CardAppear is called
	/// again.
	/// </summary>
	public void CardDisappear()
	{
		BubbleTools.SetActive(this.tCardReward.gameObject, false, false, false);
		for (int i = 0; i < this.list_TRewardInfos.Length; i++)
		{
			BubbleTools.SetActive(this.list_TRewardInfos[i].gameObject, false, false, false);
		}
		this.enabled = (this.isRunning = false);
	}

	/// <summary>
	/// Turns the card by hiding the back and showing the face, then shows every info row.
	/// </summary>
	private void OnCardRewardPopFinish()
	{
		BubbleTools.SetActive(this.tCardRewardOpposite.gameObject, false, true, false);
		BubbleTools.SetActive(this.tCardRewardPositive.gameObject, true, true, false);
		for (int i = 0; i < this.list_TRewardInfos.Length; i++)
		{
			BubbleTools.SetActive(this.list_TRewardInfos[i].gameObject, true, true, false);
		}
	}

	/// <summary>
	/// onCardRewardArrive is raised right after the number and slider tweens are started, not when
	/// they finish.
	/// </summary>
	private void OnCardRewardArrive()
	{
		switch ((Item.ItemType)this.m_RewardItem.m_WantComItem.m_Type)
		{
		case Item.ItemType.Currency:
			this.SetCurrencyArrive(this.m_RewardItem.m_WantComItem);
			break;
		case Item.ItemType.Gun:
			this.SetGunArrive(this.m_RewardItem.m_WantComItem);
			break;
		case Item.ItemType.Bullet:
			this.SetBulletArrive(this.m_RewardItem.m_WantComItem);
			break;
		case Item.ItemType.Sight:
		case Item.ItemType.SupportPlate:
		case Item.ItemType.Handle:
		case Item.ItemType.Muzzle:
			this.SetPartArrive(this.m_RewardItem.m_WantComItem);
			break;
		}
		this.labCardNew.enabled = this.m_RewardItem.m_IsNewCard;
		if (this.onCardRewardArrive != null)
		{
			this.onCardRewardArrive();
		}
	}

	/// <summary>
	/// Enables the money scale tween and scrolls the label to the current balance. OnFinish stops
	/// the scale tween when the scroll ends.
	/// </summary>
	private void SetCurrencyArrive(ComItem comItem)
	{
		if (comItem.m_Id == 1u)
		{
			this.tweenScaleMoney.enabled = true;
			TweenNumber.StartScroll(this.labMoneyNum, (int)CardItem.Game_PlayerData.gem, -1, 1f).OnFinishScroll = new Action(this.OnFinish);
		}
		else
		{
			this.tweenScaleMoney.enabled = true;
			TweenNumber.StartScroll(this.labMoneyNum, (int)CardItem.Game_PlayerData.coin, -1, 1f).OnFinishScroll = new Action(this.OnFinish);
		}
	}

	/// <summary>
	/// Example with 12 owned, 4 rewarded and cost 10: the label scrolls between 12 and 8 and is
	/// formatted as "n/10". num is 1.2 and num2 is 0.8. The slider is set to 0.8 before its tween,
	/// and OnFinishGradeSlider decides the arrow. Quality above 1 tints the particle tree with that
	/// quality's colour, unclamped, and shows it.
	/// </summary>
	private void SetGunArrive(ComItem comItem)
	{
		this.tweenScaleGrade.enabled = true;
		GunCfgItem gunCfgItem = CardItem.Game_ConfigFileMgr.GunCfg[comItem.m_Id];
		WeaponItem gunInfoItem = CardItem.Game_PlayerAssetData.GetGunInfoItem(comItem.m_Id);
		TweenNumberScroll tweenNumberScroll = TweenNumber.StartScroll(this.labCardGradeRate, gunInfoItem.m_Num, gunInfoItem.m_Num - (int)comItem.m_Num, 1f);
		tweenNumberScroll.SetFormat("{0}/" + gunCfgItem.UpgradeCostsCard((int)gunInfoItem.m_Lv).m_Num);
		tweenNumberScroll.OnFinishScroll = new Action(this.OnFinish);
		float num = gunInfoItem.m_Num / (float)gunCfgItem.UpgradeCostsCard((int)gunInfoItem.m_Lv).m_Num;
		float num2 = (float)(gunInfoItem.m_Num - comItem.m_Num) / (float)gunCfgItem.UpgradeCostsCard((int)gunInfoItem.m_Lv).m_Num;
		this.sldGrade.value = num2;
		TweenSlider.StartScroll(this.sldGrade, num, num2, TweenSlider.TweenSliderType.UniformTime, 1f, 0.5f).OnFinish = new Action(this.OnFinishGradeSlider);
		if (gunCfgItem.m_Quality > 1)
		{
			this.SetParticleColor(this.tCardParticle, CardCrateReward.colorQuality[gunCfgItem.m_Quality]);
			NGUITools.SetActive(this.tCardParticle.gameObject, true);
		}
	}

	/// <summary>
	/// Enables the grade scale tween and looks up the bullet config and the player's gun entry for
	/// the id. No scroll is started here.
	/// </summary>
	private void SetBulletArrive(ComItem comItem)
	{
		this.tweenScaleGrade.enabled = true;
		BulletCfgItem bulletCfgItem = CardItem.Game_ConfigFileMgr.BulletCfg[comItem.m_Id];
		WeaponItem gunInfoItem = CardItem.Game_PlayerAssetData.GetGunInfoItem(comItem.m_Id);
	}

	/// <summary>
	/// Same timeline as SetGunArrive, driven by the part config and the player's part entry.
	/// </summary>
	private void SetPartArrive(ComItem comItem)
	{
		this.tweenScaleGrade.enabled = true;
		PartCfgItem partCfgItem = CardItem.Game_ConfigFileMgr.PartCfg[comItem.m_Id];
		WeaponItem partInfoItem = CardItem.Game_PlayerAssetData.GetPartInfoItem(comItem.m_Id);
		TweenNumberScroll tweenNumberScroll = TweenNumber.StartScroll(this.labCardGradeRate, partInfoItem.m_Num, partInfoItem.m_Num - (int)comItem.m_Num, 1f);
		tweenNumberScroll.SetFormat("{0}/" + partCfgItem.UpgradeCostsCard((int)partInfoItem.m_Lv).m_Num);
		tweenNumberScroll.OnFinishScroll = new Action(this.OnFinish);
		float num = partInfoItem.m_Num / (float)partCfgItem.UpgradeCostsCard((int)partInfoItem.m_Lv).m_Num;
		float num2 = (float)(partInfoItem.m_Num - comItem.m_Num) / (float)partCfgItem.UpgradeCostsCard((int)partInfoItem.m_Lv).m_Num;
		this.sldGrade.value = num2;
		TweenSlider.StartScroll(this.sldGrade, num, num2, TweenSlider.TweenSliderType.UniformTime, 1f, 0.5f).OnFinish = new Action(this.OnFinishGradeSlider);
		if (partCfgItem.m_Quality > 1)
		{
			this.SetParticleColor(this.tCardParticle, CardCrateReward.colorQuality[partCfgItem.m_Quality]);
			NGUITools.SetActive(this.tCardParticle.gameObject, true);
		}
	}

	/// <summary>
	/// Shared end handler for the counter scrolls. It stops both scale tweens whichever one was
	/// running.
	/// </summary>
	private void OnFinish()
	{
		this.tweenScaleMoney.enabled = (this.tweenScaleGrade.enabled = false);
	}

	/// <summary>
	/// Recomputes the ratio from the current owned count after the slider tween. With 12 owned and
	/// cost 10 the ratio is 1.2, so the arrow shows. Currency and bullet leave the arrow as it was.
	/// </summary>
	private void OnFinishGradeSlider()
	{
		switch ((Item.ItemType)this.m_RewardItem.m_WantComItem.m_Type)
		{
		case Item.ItemType.Currency:
			break;
		case Item.ItemType.Gun:
		{
			GunCfgItem gunCfgItem = CardItem.Game_ConfigFileMgr.GunCfg[this.m_RewardItem.m_WantComItem.m_Id];
			WeaponItem gunInfoItem = CardItem.Game_PlayerAssetData.GetGunInfoItem(this.m_RewardItem.m_WantComItem.m_Id);
			float num = gunInfoItem.m_Num / (float)gunCfgItem.UpgradeCostsCard((int)gunInfoItem.m_Lv).m_Num;
			BubbleTools.SetActive(this.tUpgradeArrow.gameObject, num >= 0.99f, true, false);
			break;
		}
		case Item.ItemType.Bullet:
			break;
		case Item.ItemType.Sight:
		case Item.ItemType.SupportPlate:
		case Item.ItemType.Handle:
		case Item.ItemType.Muzzle:
		{
			PartCfgItem partCfgItem = CardItem.Game_ConfigFileMgr.PartCfg[this.m_RewardItem.m_WantComItem.m_Id];
			WeaponItem partInfoItem = CardItem.Game_PlayerAssetData.GetPartInfoItem(this.m_RewardItem.m_WantComItem.m_Id);
			float num2 = partInfoItem.m_Num / (float)partCfgItem.UpgradeCostsCard((int)partInfoItem.m_Lv).m_Num;
			BubbleTools.SetActive(this.tUpgradeArrow.gameObject, num2 >= 0.99f, true, false);
			break;
		}
		}
	}

	/// <summary>
	/// Walks the transform tree depth first and sets startColor on every ParticleSystem it finds. A
	/// null transform ends that branch.
	/// </summary>
	private void SetParticleColor(Transform tParticle, Color color)
	{
		if (null == tParticle)
		{
			return;
		}
		ParticleSystem particleSystem = tParticle.gameObject.GetComponent<ParticleSystem>();
		if (null != particleSystem)
		{
			particleSystem.startColor = color;
		}
		for (int i = 0; i < tParticle.childCount; i++)
		{
			this.SetParticleColor(tParticle.GetChild(i), color);
		}
	}
}
