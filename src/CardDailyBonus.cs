/*
 * Shows one day's cell in a daily login reward strip. Init caches the child widgets and three icon
 * atlases. UpdateVal runs SetDailyBonusInfo, which looks up the day's reward config by day number
 * and the player's tier for that day, then fills the name, count, icon and frame according to the
 * item type. It then derives the cell's state by comparing the day with the player's current day,
 * and that state recolours the frame, shows or hides the tick and selection frame, and toggles the
 * collider. SetDailyBonusIndex should be called before UpdateVal, since the index otherwise stays
 * at 1. Daily_Day7 is read only when a box reward is drawn.
 */
using static Item;
using Sniper.FileType.ConfigItem;
using Sniper.Util;
using UnityEngine;

public class CardDailyBonus : CardItem
{
    private Transform tSelected;                    // 选中外围框

    private Transform tHook;                        // 打勾 -- 表示这个物品已经领取
    
    private UILabel labDay;                         // 显示这是第几天的奖励 
    
    private UIAtlas atlasAssert;                    // 图片来自武器与配件的图集
    private UIAtlas atlasStore;                     // 货币属性的图集
    private UIAtlas atlasCrate;                     // 宝箱图标的图集

    private UIWidget widQualityFloor;               // 底框                 --1.颜色->物品领取完,黑色
    
    /// <summary>
    /// Enabled only in the CanReward state, so the claimable day is the only cell that takes
    /// clicks.
    /// </summary>
    private BoxCollider boxCollider;
    
    
    public enum DailyBonusState             //物品的3种状态--1.已经领取     2.可领取     3.未领取
    {
        Rewarded = 1,                               // 当天已经领取
        CanReward = 2,                              // 可领取
        NotReward = 3,                              // 未领取
    }
    /// <summary>
    /// Recomputed on every SetDailyBonusInfo call; the initial value matters only before the first
    /// call.
    /// </summary>
    private DailyBonusState DAILYBONUSSTATE = DailyBonusState.NotReward;

    /// <summary>
    /// One-based; SetDailyBonusInfo subtracts 1 to index m_Tiers and to compare with the zero-based
    /// m_NthDay, so a value below 1 would read outside the tier array.
    /// </summary>
    private int m_DailyBonusIndex = 1;          // 第几天
    public bool Daily_Day7 =false;				//是否是第7天，是箱子的话需要放大

    protected override void Init()
    {
        // Every widget is looked up under the first child, while the collider sits on this object
        // itself.
        Transform tContainer = transform.GetChild(0);

        tHook = tContainer.Find("Hook");

        sprQualityFloor = tContainer.GetComponent<UISprite>();								// 装备品质框
        sprNameFloor = tContainer.Find("NameFloor").GetComponent<UISprite>();               // 装备名称背景 -- 小批物品需要
        labName = tContainer.Find("NameFloor/Name").GetComponent<UILabel>();                // 装备的名称  --货币属性的名称
        labGoodsNum = tContainer.Find("GoodsNum").GetComponent<UILabel>();					// 数量

        widQualityFloor = tContainer.GetComponent<UIWidget>();                              // 底框

        labDay = tContainer.Find("DayFloor/Day").GetComponent<UILabel>();									// 第几天

        // Only the atlas of each of these sprites is kept, so the reward setters can swap
        // sprGoodsIcon's atlas per reward type.
        atlasAssert = tContainer.Find("AtlasAssert").GetComponent<UISprite>().atlas;
        atlasStore = tContainer.Find("AtlasStore").GetComponent<UISprite>().atlas;
        atlasCrate = tContainer.Find("AtlasCrate").GetComponent<UISprite>().atlas;
        sprGoodsIcon = tContainer.Find("GoodsIcon").GetComponent<UISprite>();               // 装备的图标或货币属性的图标

        tSelected = tContainer.Find("Selected");

        boxCollider = transform.GetComponent<BoxCollider>();
    }

    public override void UpdateVal()
    {
        SetDailyBonusInfo();
    }

    /// <summary>
    /// 设置这是第几天的奖励
    /// </summary>
    /// <param name="dailyBonusIndex"></param>
    public void SetDailyBonusIndex(int dailyBonusIndex)
    {
        this.m_DailyBonusIndex = dailyBonusIndex;
    }

    /// <summary>
    /// 设置显示信息
    /// </summary>
    public void SetDailyBonusInfo()
    {
        int dayIndex = m_DailyBonusIndex;
        // Any week after the first reads config days 8 to 14: day 3 in week 2 looks up day 10. The
        // tier, however, is still read with the unshifted index, so day 3 uses m_Tiers[2].
        if (Game_PlayerComData.DailyLoginRewardStatus.m_WeekCount > 1)
        {
            dayIndex += 7;
        }
        SetDailyBonusData(Game_ConfigFileMgr.DailyLoginRewardCfg.IndexOfDayAndTier(dayIndex,
            Game_PlayerComData.DailyLoginRewardStatus.m_Tiers[m_DailyBonusIndex - 1]));
        int nth_day = Game_PlayerComData.DailyLoginRewardStatus.m_NthDay;

        // m_NthDay is zero-based against the one-based index. With m_NthDay 2, day 3 is today
        // (Rewarded or CanReward depending on m_Rewarded), days 1 and 2 are Rewarded, and days 4
        // onward are NotReward.
        if (nth_day == m_DailyBonusIndex - 1)
        {
            if (Game_PlayerComData.DailyLoginRewardStatus.m_Rewarded)        // 当天已经领取
            {
                DAILYBONUSSTATE = DailyBonusState.Rewarded;
            }
            else                                    // 当天还没领取
            {
                DAILYBONUSSTATE = DailyBonusState.CanReward;
            }
        }
        else if (nth_day > m_DailyBonusIndex - 1)      // 当天之前领取的
        {
            DAILYBONUSSTATE = DailyBonusState.Rewarded;
        }
        else                                        // 当天之后的
        {
            DAILYBONUSSTATE = DailyBonusState.NotReward;
        }
        // Visuals are applied only after the reward data is set and the state is decided, so the
        // frame colour overrides whatever the setters left.
        SetDailyBonusState();
    }


    /// <summary>
    /// 按奖品类型设置图片和数量
    /// </summary>
    /// <param name="dailyLoginRewardCfgInfo"></param>
    private void SetDailyBonusData(DailyLoginRewardCfgItem dailyLoginRewardCfgInfo)
    {
        ComItem comItem = dailyLoginRewardCfgInfo.m_RewardsItem;
        // The label uses the localized prefix plus the one-based index, not the shifted dayIndex,
        // so a later week still shows days 1 to 7.
        labDay.text = LanguageUtil.GetValue("Topic_Day") + this.m_DailyBonusIndex;
        // A count of 1 or less shows no text; a count of 5 shows "x5".
        labGoodsNum.text = comItem.m_Num > 1 ? ("x" + comItem.m_Num) : string.Empty;
        switch ((ItemType)comItem.m_Type)
        {
            case ItemType.Currency:
                SetCurrency(comItem);
                break;
            case ItemType.Gun:
                SetGun(comItem);
                break;
            case ItemType.Bullet:
                SetBullet(comItem);
                break;
            case ItemType.Sight:
            case ItemType.SupportPlate:
            case ItemType.Handle:
            case ItemType.Muzzle:
                SetPart(comItem);
                break;
            case ItemType.VsBox:
            case ItemType.AccWinBox:
            case ItemType.FreeBox:
            case ItemType.ComBox:
				SetBox (comItem);
                break;
            // Any other type leaves the name, icon and frame as they were from an earlier call.
            default:
                break;
        }

    }

    #region 设置物品显示和文字颜色

    /// <summary>
    /// Rewarded blacks out the frame and name floor, shows the tick and turns clicks off. CanReward
    /// is white with the selection frame and is the only state that turns the collider on.
    /// NotReward is white with neither tick nor selection.
    /// </summary>
    private void SetDailyBonusState()
    {
        switch (DAILYBONUSSTATE)
        {
            case DailyBonusState.Rewarded:
                widQualityFloor.color = Color.black;
                if (null != sprNameFloor)
                {
                    sprNameFloor.color = Color.black;
                }
                BubbleTools.SetActive(tHook.gameObject, true, true, false);
                NGUITools.SetActive(tSelected.gameObject, false);
                boxCollider.enabled = false;
                break;
            case DailyBonusState.CanReward:
                widQualityFloor.color = Color.white;
                if (null != sprNameFloor)
                {
                    sprNameFloor.color = Color.white;
                }
                BubbleTools.SetActive(tHook.gameObject, false, true, false);
                NGUITools.SetActive(tSelected.gameObject, true);
                boxCollider.enabled = true;
                break;
            case DailyBonusState.NotReward:
                widQualityFloor.color = Color.white;
                if (null != sprNameFloor)
                {
                    sprNameFloor.color = Color.white;
                }
                BubbleTools.SetActive(tHook.gameObject, false, true, false);
                NGUITools.SetActive(tSelected.gameObject, false);
                boxCollider.enabled = false;
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// 货币属性的道具--钻石和金币
    /// </summary>
    /// <param name="comItem"></param>
    private void SetCurrency(ComItem comItem)
    {
        sprGoodsIcon.atlas = atlasStore;
        if (comItem.m_Type == (int)ItemType.Currency)
        {
            // Any currency id other than Diamond is shown as gold.
            if (comItem.m_Id == (int)ItemId.Currency.Diamond)
            {
                LanguageUtil.SetText(labName, "Topic_Cash");
                // The sprite is picked from the amount by the base class helper, then sized to its
                // native pixel size.
                sprGoodsIcon.spriteName = GetStrDiamondName(comItem.m_Num);
                sprGoodsIcon.MakePixelPerfect();

            }
            else
            {
                LanguageUtil.SetText(labName, "Topic_Coin");
                sprGoodsIcon.spriteName = GetStrGoldName(comItem.m_Num);
                sprGoodsIcon.MakePixelPerfect();
            }
            // Both currencies use the same coin frame regardless of amount.
            sprQualityFloor.spriteName = strQualityCoinName;									//设置底框
            CardItemUtil.SetGoodsIconOffsetAngle(sprGoodsIcon, (ItemType)comItem.m_Type);

        }
    }

    /// <summary>
    /// 设置武器的相关信息
    /// </summary>
    /// <param name="comItem"></param>
    private void SetGun(ComItem comItem)
    {
        if ((ItemType)comItem.m_Type == ItemType.Gun)
        {
            GunCfgItem gunCfgItem = Game_ConfigFileMgr.GunCfg[comItem.m_Id];
            labName.text = gunCfgItem.m_Name;
            // Quality is clamped into the name arrays, so an out-of-range quality shows the lowest
            // or highest frame rather than indexing past the array.
            sprQualityFloor.spriteName = strQualityName[Mathf.Clamp(gunCfgItem.m_Quality, 0, strQualityName.Length - 1)];				    //设置底框
            sprNameFloor.spriteName = strQualityNameFloor[Mathf.Clamp(gunCfgItem.m_Quality, 0, strQualityNameFloor.Length - 1)];			//设置小批文字底的图案
            sprGoodsIcon.atlas = atlasAssert;
            // The gun's icon id maps through PictureCfg to a sprite name in the weapon and part
            // atlas.
            sprGoodsIcon.spriteName = Game_ConfigFileMgr.PictureCfg[gunCfgItem.m_IconId].m_Name;
            sprGoodsIcon.MakePixelPerfect();
            CardItemUtil.SetGoodsIconOffsetAngle(sprGoodsIcon, (ItemType)comItem.m_Type);
        }
    }

    /// <summary>
    /// Same steps as SetGun, but reading BulletCfg for the name, quality and icon.
    /// </summary>
    private void SetBullet(ComItem comItem)
    {
        if ((ItemType)comItem.m_Type == ItemType.Bullet)
        {
            BulletCfgItem bulletCfgItem = Game_ConfigFileMgr.BulletCfg[comItem.m_Id];
            labName.text = bulletCfgItem.m_Name;
            sprQualityFloor.spriteName = strQualityName[Mathf.Clamp(bulletCfgItem.m_Quality, 0, strQualityName.Length - 1)];				    //设置底框
            sprNameFloor.spriteName = strQualityNameFloor[Mathf.Clamp(bulletCfgItem.m_Quality, 0, strQualityNameFloor.Length - 1)];			//设置小批文字底的图案
            sprGoodsIcon.atlas = atlasAssert;
            sprGoodsIcon.spriteName = Game_ConfigFileMgr.PictureCfg[bulletCfgItem.m_IconId].m_Name;
            sprGoodsIcon.MakePixelPerfect();
            CardItemUtil.SetGoodsIconOffsetAngle(sprGoodsIcon, (ItemType)comItem.m_Type);
        }
    }

    /// <summary>
    /// 设置配件的相关信息
    /// </summary>
    /// <param name="comItem"></param>
    private void SetPart(ComItem comItem)
    {
        if ((ItemType)comItem.m_Type == ItemType.Sight
            || (ItemType)comItem.m_Type == ItemType.SupportPlate
            || (ItemType)comItem.m_Type == ItemType.Handle
            || (ItemType)comItem.m_Type == ItemType.Muzzle)
        {
            // All four part types share PartCfg, keyed by the item id.
            PartCfgItem partCfgItem = Game_ConfigFileMgr.PartCfg[comItem.m_Id];
            labName.text = partCfgItem.m_Name;
            sprQualityFloor.spriteName = strQualityName[Mathf.Clamp(partCfgItem.m_Quality, 0, strQualityName.Length - 1)];				    //设置底框
            sprNameFloor.spriteName = strQualityNameFloor[Mathf.Clamp(partCfgItem.m_Quality, 0, strQualityNameFloor.Length - 1)];			//设置小批文字底的图案
            sprGoodsIcon.atlas = atlasAssert;
            sprGoodsIcon.spriteName = Game_ConfigFileMgr.PictureCfg[partCfgItem.m_IconId].m_Name;
            sprGoodsIcon.MakePixelPerfect();
            CardItemUtil.SetGoodsIconOffsetAngle(sprGoodsIcon, (ItemType)comItem.m_Type);
        }
    }

    /// <summary>
    /// 设置箱子的相关信息
    /// </summary>
    /// <param name="comItem"></param>
    private void SetBox(ComItem comItem)
    {
        if ((ItemType)comItem.m_Type == ItemType.VsBox
            || (ItemType)comItem.m_Type == ItemType.AccWinBox
            || (ItemType)comItem.m_Type == ItemType.FreeBox
			|| (ItemType)comItem.m_Type == ItemType.ComBox)
        {
            BoxCfgItem boxCfgItem = Game_ConfigFileMgr.BoxCfg[comItem.m_Id];
            labName.text = boxCfgItem.m_Name;
			
            // Boxes use their own atlas and are not made pixel-perfect; the standard sizing below
            // handles their scale.
            sprGoodsIcon.atlas = atlasCrate;
            sprGoodsIcon.spriteName = Game_ConfigFileMgr.PictureCfg[boxCfgItem.m_IconId].m_Name;
            CardItemUtil.SetGoodsIconOffsetAngle(sprGoodsIcon, (ItemType)comItem.m_Type);
			// 完成第七天的奖励，需要这里特殊处理一下。因为这里 做的设置会影响箱子图片的缩放。如果保持默认的设置，根本不会缩小
			if (!Daily_Day7) {
				sprQualityFloor.spriteName = strQualityName[Mathf.Clamp(boxCfgItem.m_Quality, 0, strQualityName.Length - 1)];
				if (null != sprNameFloor) {
					sprNameFloor.spriteName = strQualityNameFloor [Mathf.Clamp (boxCfgItem.m_Quality, 0, strQualityNameFloor.Length - 1)];    //设置小批文字底的图案
				}
				// Fits the icon by width to MaxLength_Crate. On day 7 this is skipped together
				// with the frame and name floor, which keep what they held before.
				CardItemUtil.StandardGoodsIcon(sprGoodsIcon, CardItemUtil.AspectRatio.BasedOnWidth, CardItemUtil.MaxLength_Crate, 100);
			}
        }
    }

    #endregion
}
