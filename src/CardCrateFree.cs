/*
 * Drives a free-supply crate card. SetCrateState reads the player's cycle-time reward status,
 * picks Loading, Waitting or CanOpen, and restyles the sprites, tweens and labels to match. Update
 * counts down to the refresh time while waiting, and calls SetCrateState again once that time has
 * passed. A click sends a reward request when the crate can be opened, or shows a reward preview
 * at tAnchorReward while waiting. Init must run first because it caches the child components.
 * Update does nothing until SetCrateState has set the status field.
 */
using UnityEngine;
using Sniper;
using Sniper.Mgr;

public class CardCrateFree : CardCrate
{
    Transform tOpen;
    Transform tRemainTime;
    UILabel labRemainTime;
    UISprite sprBg;
    UISprite sprCrateIcon_01;
    UISprite sprCrateIcon_02;
    TweenLoopHelper tweenLoopHelper_01;
    TweenLoopHelper tweenLoopHelper_02;
    Transform tAnchorReward;

    Sniper.FileType.UserItem.CycleTimeRewardStatusItem User_CycleTimeRewardStatus;
    FreeSupplyState Free_Supply_State;
    /// <summary>
    /// Starts at long.MaxValue so the first positive countdown always differs and gets written.
    /// After that, the label is rewritten only when the whole second changes.
    /// </summary>
    private long lastRemainTime = long.MaxValue;
    protected override void Init()
    {
        InitComponents();
        InitGenerateButtons();
    }
    void Update()
    {
        if (Free_Supply_State == FreeSupplyState.Waitting)
        {
            // The refresh time is divided by 1000 to compare it with server seconds. For example,
            // m_RefreshTime 5,000,000 with a server time of 4,990 gives j = 10.
            long j = User_CycleTimeRewardStatus.m_RefreshTime / 1000 - TimeUtil.CurrentTimeSeconds_Server();

            if (lastRemainTime != j && j > 0) // <h>/<m>/<s> left.
            {
                lastRemainTime = j;
                labRemainTime.text = TimeUtil.GetTimeString_hms(j);
            }
            // When j is exactly 0 neither branch runs, so the state changes on the first frame
            // where j is negative.
            if (j < 0)
            {
                SetCrateState();
            }
        }
        // With one owned crate, the state is rechecked once the refresh time has passed.
        // SetCrateState sends the refresh message in that case, so it repeats every frame while
        // the stored status stays the same.
        if (Free_Supply_State == FreeSupplyState.CanOpen && User_CycleTimeRewardStatus.m_OwnCnt == 1)
        {
            long j = User_CycleTimeRewardStatus.m_RefreshTime / 1000 - TimeUtil.CurrentTimeSeconds_Server();

            if (j < 0)
            {
                SetCrateState();
                return;
            }
        }
    }

    private void InitComponents()
    {
        // These child paths must exist: the first child is the container, and its first child
        // holds the Open and RemainTime nodes.
        Transform tContainer = transform.GetChild(0);
        tOpen = tContainer.GetChild(0).Find("Open");
        tRemainTime = tContainer.GetChild(0).Find("RemainTime");
        labRemainTime = tRemainTime.Find("Time").GetComponent<UILabel>();

        sprBg = tContainer.Find("FreeSupply").GetComponent<UISprite>();
        sprCrateIcon_01 = tContainer.Find("FreeSupply/FreeCrate1").GetComponent<UISprite>();
        sprCrateIcon_02 = tContainer.Find("FreeSupply/FreeCrate2").GetComponent<UISprite>();

        tAnchorReward = tContainer.Find("Anchor Reward");
        tweenLoopHelper_01 = sprCrateIcon_01.gameObject.GetComponent<TweenLoopHelper>();
        tweenLoopHelper_02 = sprCrateIcon_02.gameObject.GetComponent<TweenLoopHelper>();
    }
    private void InitGenerateButtons()
    {
        // The whole card is the click target, with a scale tween.
        ButtonBase.SetClickEvent(gameObject, OnClickCrateFreeSupply, ButtonBase.TweenType.TweenScale);
    }

    private void OnClickCrateFreeSupply(ButtonBase button)
    {
        // Clicks in the Loading state do nothing.
        if (Free_Supply_State == FreeSupplyState.CanOpen)
        {
            m_NetMgr.SendGetCycleTimeRewardRequest();
        }
        if (Free_Supply_State == FreeSupplyState.Waitting)
        {
            UINotify.Instance.EnableCrateReward(UINotify.CrateRewardType.FreeCrate, tAnchorReward, null, UINotify.CrateRewardAdapteMode.AnchorPoint);
        }
    }

    public void SetCrateState()
    {
        // Re-reads the shared player data on each call, so the card shows the latest status
        // received.
        User_CycleTimeRewardStatus = Game_PlayerComData.CycleTimeRewardStatus;

        if (User_CycleTimeRewardStatus == null)
        {
            Free_Supply_State = FreeSupplyState.Loading;
        }
        else
        {
            // Any owned crate makes the card openable, whatever the refresh time.
            if (User_CycleTimeRewardStatus.m_OwnCnt > 0)
            {
                Free_Supply_State = FreeSupplyState.CanOpen;
                //时间到了，下发协议看是否确实可以打开了，这里也是客户端一直请求这条协议的时机
                if (User_CycleTimeRewardStatus.m_OwnCnt == 1 && (User_CycleTimeRewardStatus.m_RefreshTime / 1000 - TimeUtil.CurrentTimeSeconds_Server() < 0) && CrateOpenMgr.Instance != null)
                {
                    CrateOpenMgr.Instance.SendRefreshCycleTimeMsg();
                }
            }
            else
            {
                // With nothing owned, a future refresh time means waiting. A refresh time at or
                // before now shows the crate as openable and asks the server for fresh status.
                if (User_CycleTimeRewardStatus.m_RefreshTime / 1000 > TimeUtil.CurrentTimeSeconds_Server())
                {
                    Free_Supply_State = FreeSupplyState.Waitting;
                }
                else
                {
                    Free_Supply_State = FreeSupplyState.CanOpen;
                    //时间到了，下发协议看是否确实可以打开了，这里也是客户端一直请求这条协议的时机
                    if (CrateOpenMgr.Instance != null)
                    {
                        CrateOpenMgr.Instance.SendRefreshCycleTimeMsg();
                    }
                }
            }
        }

        switch (Free_Supply_State)
        {
            case FreeSupplyState.Loading:
                // Chained assignment tints all three sprites black, and the tweens are stopped.
                sprBg.color = sprCrateIcon_01.color = sprCrateIcon_02.color = Color.black;
                tweenLoopHelper_02.TweenEnable = tweenLoopHelper_01.TweenEnable = false;
                NGUITools.SetActive(tOpen.gameObject, false);
                NGUITools.SetActive(tRemainTime.gameObject, true);
                // Placeholder text, because no refresh time is known yet.
                labRemainTime.text = "--:--:--";
                break;

            case FreeSupplyState.Waitting:
                sprBg.color = sprCrateIcon_01.color = sprCrateIcon_02.color = Color.black;
                tweenLoopHelper_02.TweenEnable = tweenLoopHelper_01.TweenEnable = false;
                NGUITools.SetActive(tOpen.gameObject, false);
                NGUITools.SetActive(tRemainTime.gameObject, true);
                break;

            case FreeSupplyState.CanOpen:
                sprBg.color = sprCrateIcon_01.color = Color.white;
                // The second icon is lit and animated only at two or more crates. With OwnCnt 1,
                // or 0 after the refresh time, only the first icon is white.
                sprCrateIcon_02.color = User_CycleTimeRewardStatus.m_OwnCnt >= 2 ? Color.white : Color.black;
                tweenLoopHelper_01.TweenEnable = true;
                tweenLoopHelper_02.TweenEnable = User_CycleTimeRewardStatus.m_OwnCnt >= 2;
                NGUITools.SetActive(tOpen.gameObject, true);
                NGUITools.SetActive(tRemainTime.gameObject, false);
                break;
        }
    }

    public void UpdateLanguage()
    {
        // Looks up the Open label by path from the card root and sets it from a localization key.
        LanguageUtil.SetText(transform.Find("Container/FreeSupply/Open"), "Topic_Free_Open_After");
    }
}
