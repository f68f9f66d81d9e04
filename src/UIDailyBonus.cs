/*
 * Runs the daily login bonus panel. One-time setup gathers the day cards under
 * Container/DailyBonus and binds the claim button, the ad-double button and each card. Claiming
 * sends a reward request to the server; doubling plays a rewarded ad chosen from the daily-reward
 * config by day and tier. Once the login-reward status has arrived, UpdateVal restyles both
 * buttons and refreshes each card. Fading runs through the attached BubbleMgr with staggered
 * delays.
 */
using System.Collections.Generic;
using UnityEngine;
using Sniper.Mgr;
using Sniper.Util;
using Sniper.FileType.ConfigItem;

public class UIDailyBonus : PanelBase
{
    private List<CardDailyBonus> list_CardDailyBonus;
    private BubbleMgr bubbleMgr;

    protected override void Init()
    {
        // isInit keeps setup to one run. FadeIn and UnFadeIn both call Init, so whichever runs
        // first does the setup.
        if (isInit) { return; }
        isInit = true;

        bubbleMgr = transform.GetComponent<BubbleMgr>();

        InitDailyBonusInfo();
        InitAllButtons();
    }

    private void InitDailyBonusInfo()
    {
        Transform tDailyBonusInfo = transform.Find("Container/DailyBonus");

        list_CardDailyBonus = new List<CardDailyBonus>();
        // Children are expected to be named Cell 1 to Cell N, where N is the child count. Each
        // card gets its 1-based position as its day index.
        for (int i = 1; i <= tDailyBonusInfo.childCount; ++i)
        {
            CardDailyBonus cardDailyBonus = tDailyBonusInfo.Find("Cell " + i + "/CardDailyBonus").GetComponent<CardDailyBonus>();
            if (null != cardDailyBonus)
            {
                cardDailyBonus.SetDailyBonusIndex(i);
                list_CardDailyBonus.Add(cardDailyBonus);
            }
            else
            {
                Debug.LogError("CardDailyBonus id = " + i + " error!!!");
            }
        }
    }

    private void InitAllButtons()
    {
        Transform tContainer = transform.Find("Container");
        ButtonBase.SetClickEvent(tContainer.Find("Cell 21/BtnClaim"), OnClickDailyBonus, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tContainer.Find("Cell 22/BtnAdDouble"), OnClickAdDouble, ButtonBase.TweenType.TweenScale);

        // Tapping any card does the same as the claim button.
        for (int i = 0; i < list_CardDailyBonus.Count; ++i)
        {
            ButtonBase.SetClickEvent(list_CardDailyBonus[i].gameObject, OnClickDailyBonus, ButtonBase.TweenType.TweenScale);
        }
    }

    private void OnClickDailyBonus(ButtonBase btnBase)
    {
        StoreMgr.Instance.IsDailyLoginRewarding = true;
        m_NetMgr.SendGetDailyLoginRewardRequest();

        if (null != UINotify.Instance)
        {
            // m_NthDay is used as a 0-based card index. With m_NthDay 2, the card with day index 3
            // becomes the origin of the currency particle.
            UINotify.Instance.m_TOriginCurrenryParticle = list_CardDailyBonus[Game_PlayerComData.DailyLoginRewardStatus.m_NthDay].transform;
        }
    }

    private void OnClickAdDouble(ButtonBase btnBase)
    {
        StoreMgr.Instance.IsDailyLoginRewarding = true;
        int nthDay = Game_PlayerComData.DailyLoginRewardStatus.m_NthDay;
        // dayId is 1-based, and after the first week the config day id is shifted by 7. Example:
        // m_NthDay 2 and m_WeekCount 2 give dayId 3, config day 10 and tier m_Tiers[2].
        int dayId = nthDay + 1;
        int dayIdTosend = dayId;
        if (Game_PlayerComData.DailyLoginRewardStatus.m_WeekCount > 1)
        {
            dayIdTosend += 7;
        }

        DailyLoginRewardCfgItem dailyLoginRewardCfg = Game_ConfigFileMgr.DailyLoginRewardCfg.IndexOfDayAndTier(dayIdTosend, Game_PlayerComData.DailyLoginRewardStatus.m_Tiers[dayId - 1]);
        int videoIncentive = dailyLoginRewardCfg.m_VideoIncentiveId;

        // The config row's reward type, id and count are passed to the ad call along with its
        // video incentive id.
        VideoMgr.Instance.ShowUnityAds(Item.ItemId.VideoIncentive.DailyBonus, videoIncentive, dailyLoginRewardCfg.m_RewardsItem.m_Type, dailyLoginRewardCfg.m_RewardsItem.m_Id, (int)dailyLoginRewardCfg.m_RewardsItem.m_Num);

        if (null != UINotify.Instance)
        {
            UINotify.Instance.m_TOriginCurrenryParticle = list_CardDailyBonus[Game_PlayerComData.DailyLoginRewardStatus.m_NthDay].transform;
        }
    }

    public override void OnEscapeKeyPressed()
    {
        UIMgr.Instance.DisablePanel(type);
    }

    public override void UpdateVal()
    {
        // Nothing is refreshed until the login-reward status request has succeeded.
        if (Game_NetData.State_CCDailyLoginRewardStatus == NetDataState.SUCCESS)
        {
            SetDailyBonusInfo();
            for (int i = 0; i < list_CardDailyBonus.Count; ++i)
            {
                list_CardDailyBonus[i].UpdateVal();
            }
        }
    }

    public override float FadeIn()
    {
        Init();

        SetBubbleList();
        return bubbleMgr.FadeIn();
    }

    public override float FadeOut(bool dontDestroy)
    {
        if (isFadeOut)
        {
            SetBubbleList();
            float fadeoutTime = bubbleMgr.FadeOut();

            // The sign of the delay carries dontDestroy to DestroySelf: it is negative when the
            // object is to be kept.
            int destroyFactor = (dontDestroy ? -1 : 1);
            DestroySelf(fadeoutTime * destroyFactor);

            return fadeoutTime;
        }
        else
        {
            // Without a fade, keeping the panel only deactivates it; otherwise the panel is
            // destroyed at once.
            if (dontDestroy)
            {
                NGUITools.SetActive(gameObject, false);
            }
            else
            {
                DestroySelf(0);
            }

            return 0;
        }
    }

    public void UnFadeIn()
    {
        Init();

        bubbleMgr.UnFadeIn();
    }

    private void SetBubbleList()
    {
        for (int i = 0; i < bubbleMgr.bubbleList.Count; ++i)
        {
            // Bubble i waits 0.3 + 0.03·i seconds (0.3 s, 0.33 s, 0.36 s…), so cells pop in one
            // after another.
            bubbleMgr.bubbleList[i].delayTime = ((i) * 0.03f + 0.3f);
        }
    }

    private void SetDailyBonusInfo()
    {
        Transform tContainer = transform.Find("Container");
        Transform tBtnClaim = tContainer.Find("Cell 21/BtnClaim");
        UISprite btnIcon = tBtnClaim.Find("BtnIcon").GetComponent<UISprite>();
        UILabel btnInfo = tBtnClaim.Find("BtnIcon/BtnInfo").GetComponent<UILabel>();
        // Once today's reward is taken, the claim button is disabled and drawn black with
        // blue-gray text.
        tBtnClaim.GetComponent<ButtonBase>().isActive = !Game_PlayerComData.DailyLoginRewardStatus.m_Rewarded;
        btnIcon.color = Game_PlayerComData.DailyLoginRewardStatus.m_Rewarded ? Color.black : Color.white;
        btnInfo.SetTextColor(Game_PlayerComData.DailyLoginRewardStatus.m_Rewarded ? TextColorUtil.IconColorType.Blue_Gray : TextColorUtil.IconColorType.White);

        Transform tBtnAdDouble = tContainer.Find("Cell 22/BtnAdDouble");
        UISprite iconAd = tBtnAdDouble.Find("BtnIcon/Ad").GetComponent<UISprite>();
        btnIcon = tBtnAdDouble.Find("BtnIcon").GetComponent<UISprite>();
        btnInfo = tBtnAdDouble.Find("BtnIcon/BtnInfo").GetComponent<UILabel>();
        if (Game_PlayerComData.DailyLoginRewardStatus.m_Rewarded)
        {
            ButtonBase btnBase = tBtnAdDouble.GetComponent<ButtonBase>();
            btnBase.isActive = false;

            btnIcon.color = iconAd.color = Color.black;
            btnInfo.SetTextColor(TextColorUtil.IconColorType.Blue_Gray);
        }
        else
        {
            // Before the reward is taken, the double button works only when an ad is ready.
            // Otherwise it is dimmed with black icons and gray text.
            bool isUnityAdsReady = Platform.IsUnityAdsReady();
            ButtonBase btnBase = tBtnAdDouble.GetComponent<ButtonBase>();
            btnBase.isActive = isUnityAdsReady;

            btnIcon.color = iconAd.color = isUnityAdsReady ? Color.white : Color.black;
            btnInfo.SetTextColor(isUnityAdsReady ? TextColorUtil.IconColorType.Black : TextColorUtil.IconColorType.Gray);
        }
    }

    public override void UpdateLanguage()
    {
        Transform tContainer = transform.Find("Container");
        LanguageUtil.SetText(tContainer.Find("Cell 21/BtnClaim/BtnIcon/BtnInfo"), "BT_Claim");
        LanguageUtil.SetText(tContainer.Find("Cell 22/BtnAdDouble/BtnIcon/BtnInfo"), "BT_Double");
        LanguageUtil.SetText(tContainer.Find("ClaimRewards"), "Info_DailyBonus_Claim_Rewards");
    }
}
