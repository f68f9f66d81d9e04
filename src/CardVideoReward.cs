/*
 * Renders one watch-a-video reward card with its watch button. Init caches the crate and money
 * info panels and icons, wires the button's click and sets its caption. SetVideoRewardInfo then
 * shows either the crate panel, with the player's watched progress toward the required count, or
 * the money panel with a gold or cash amount. It enables the button only while the player's total
 * watch count is under this entry's limit and Platform.IsUnityAdsReady returns true. A click asks
 * VideoMgr to show an ad for the stored entry's type and id.
 */
using static Item;
using Sniper;
using Sniper.FileType.ConfigItem;
using Sniper.Mgr;
using Sniper.Util;
using UnityEngine;

public class CardVideoReward : CardItem
{
	/// <summary>
	/// 观看视频 按钮物体
	/// </summary>
	private Transform tBtnWatchVideo;
	private ButtonBase btnWatchVideo;
	private UISprite sprWatchVideoIcon;
    private UISprite sprWatchVideoAd;
	private UILabel labWatchVideoInfo;
    /// <summary>
    /// Static so the localized caption is looked up once and shared by every card; while it is
    /// empty, Init looks it up again.
    /// </summary>
    private static string Text_BT_WatchVideo = string.Empty;

	private Transform tInfoCrate;
	private Transform tInfoMoney;
	
	private UISprite sprIconCrate;
	private UISprite sprIconMoney;
	
	private UILabel labGrateName;
	private UISlider sldProgress;
	private UILabel labProgress;
	
	private UILabel labMoneyName;
	private UILabel labMoneyNum;

	/// <summary>
	/// Null until SetVideoRewardInfo succeeds; OnClickWatchVideo reads its type and id.
	/// </summary>
	private VideoRewardCfgItem m_VideoRewardInfo;

	protected override void Init ()
	{
		Transform tContainer = transform.Find ("Container");
		//---------------------------------------
		tBtnWatchVideo = tContainer.Find ("BtnWatchVideo");

		sprWatchVideoIcon = tBtnWatchVideo.Find ("BtnIcon").GetComponent<UISprite> ();

        sprWatchVideoAd = tBtnWatchVideo.Find("BtnIcon/Ad").GetComponent<UISprite>();

		labWatchVideoInfo = tBtnWatchVideo.Find ("BtnIcon/BtnInfo").GetComponent<UILabel> ();

		tInfoCrate = tContainer.Find ("Infos/InfoCrate");
		tInfoMoney = tContainer.Find ("Infos/InfosMoney");

		sprIconCrate = tContainer.Find ("Icons/IconCrate").GetComponent<UISprite> ();
		sprIconMoney = tContainer.Find ("Icons/IconMoney").GetComponent<UISprite> ();

		labGrateName = tInfoCrate.Find ("Name").GetComponent<UILabel> ();
		sldProgress = tInfoCrate.Find ("Progress").GetComponent<UISlider> ();
		labProgress = tInfoCrate.Find ("Progress/LabProgress").GetComponent<UILabel> ();

		labMoneyName = tInfoMoney.Find ("Name").GetComponent<UILabel> ();
		labMoneyNum = tInfoMoney.Find ("Num").GetComponent<UILabel> ();
        //----------------------------------------------------------------
		btnWatchVideo = ButtonBase.SetClickEvent (tBtnWatchVideo.gameObject, OnClickWatchVideo, ButtonBase.TweenType.TweenScale);
        if (string.IsNullOrEmpty(Text_BT_WatchVideo)) {
            Text_BT_WatchVideo = LanguageUtil.GetValue("BT_WatchVideo");
        }
        labWatchVideoInfo.text = Text_BT_WatchVideo;
	}



	public void SetVideoRewardInfo(VideoRewardCfgItem videoRewardInfo)
	{
        // A null config only logs and returns, so the card keeps whatever it showed before.
        if (videoRewardInfo == null)
        {
            Debug.Log("VideoRewardCfgItem  is null !!!");
            return;
        }
		m_VideoRewardInfo = videoRewardInfo;

		// The crate panel and icon are shown only for the Box type; every other type shows the
		// money panel and icon instead.
		bool isAwardCrate = (int)Item.ItemId.Video.Box == m_VideoRewardInfo.m_Type;
		NGUITools.SetActive (tInfoCrate.gameObject, isAwardCrate);
		NGUITools.SetActive (tInfoMoney.gameObject, !isAwardCrate);
		sprIconCrate.enabled = isAwardCrate;
		sprIconMoney.enabled = !isAwardCrate;
		

		// 奖励类型为箱子
		if ((int)Item.ItemId.Video.Box == m_VideoRewardInfo.m_Type) {
			BoxCfgItem boxInfo = Game_ConfigFileMgr.BoxCfg[m_VideoRewardInfo.m_RewardsItem.m_Id];
			sprIconCrate.spriteName = Game_ConfigFileMgr.PictureCfg [boxInfo.m_IconId].m_Name;

			// Progress is watched over required, computed in floats: 3 watched of 5 required gives
			// 0.6 and the label "3/5". The watched count comes from the player's Box video entry.
			sldProgress.value = (float)Game_PlayerComData.GetVideoRewardItem ((Item.ItemId.Video.Box)).m_WatchedCnt / (float)m_VideoRewardInfo.m_RequireCnt;
			labProgress.text = Game_PlayerComData.GetVideoRewardItem ((Item.ItemId.Video.Box)).m_WatchedCnt + "/" + m_VideoRewardInfo.m_RequireCnt;

			// The localized format receives the required watch count as its first argument.
			labGrateName.text = string.Format (LanguageUtil.GetValue ("Info_FreeGift_Watch_Video_To_Get_Reward"), m_VideoRewardInfo.m_RequireCnt);
		} else if (m_VideoRewardInfo.m_Type == (int)Item.ItemId.Video.Gold) {
			labMoneyName.text = LanguageUtil.GetValue ("Topic_Free_Coin");
			// The amount picks the coin sprite, which is then fitted by width to the video reward
			// money size.
			sprIconMoney.spriteName = GetStrGoldName (m_VideoRewardInfo.m_RewardsItem.m_Num);
			
			CardItemUtil.StandardGoodsIcon (sprIconMoney,
			                                CardItemUtil.AspectRatio.BasedOnWidth,
			                                CardItemUtil.MaxLength_VideoReward_Money,
			                                100);

			labMoneyNum.text = m_VideoRewardInfo.m_RewardsItem.m_Num.ToString ();
		} else if (m_VideoRewardInfo.m_Type == (int)Item.ItemId.Video.Cash) {
			labMoneyName.text = LanguageUtil.GetValue ("Topic_Free_Cash");
			sprIconMoney.spriteName = GetStrDiamondName (m_VideoRewardInfo.m_RewardsItem.m_Num);
			
			CardItemUtil.StandardGoodsIcon (sprIconMoney,
			                                CardItemUtil.AspectRatio.BasedOnWidth,
			                                CardItemUtil.MaxLength_VideoReward_Money,
			                                100);

			labMoneyNum.text = m_VideoRewardInfo.m_RewardsItem.m_Num.ToString ();
		}
		// Compares the player's total watch count, across all video rewards, with this entry's own
		// limit.
		bool canWatch = Game_PlayerComData.VideoAllWatchedCnt < m_VideoRewardInfo.m_LimitCnt && Platform.IsUnityAdsReady ();
		btnWatchVideo.isActive = canWatch;
        // When watching is unavailable, both icons turn black and the caption turns grey.
        sprWatchVideoAd.color = sprWatchVideoIcon.color = canWatch ? Color.white : Color.black;
		Sniper.Util.TextColorUtil.SetTextColor (labWatchVideoInfo, canWatch ? TextColorUtil.IconColorType.White : TextColorUtil.IconColorType.Gray);
	}

	private void OnClickWatchVideo(ButtonBase button)
	{
		// The stored type is cast back to the video item id enum for VideoMgr.
		BaseMgr<VideoMgr>.Instance.ShowUnityAds ((Item.ItemId.Video)m_VideoRewardInfo.m_Type, m_VideoRewardInfo.m_Id);
        if (null != UINotify.Instance) {
            // When UINotify exists, the clicked button's transform is stored on it as
            // m_TOriginCurrenryParticle.
            UINotify.Instance.m_TOriginCurrenryParticle = button.transform;
        }
	}
}
