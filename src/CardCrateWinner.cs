/*
 * Drives the accumulated-win crate card. SetCrateState asks the server for fresh status unless a
 * request is initializing or running. It then reads the cached status and the reward config for
 * the player's arena tier and derives one of four states: Loading, RefreshWaitting, Collecting or
 * CanOpen. That state sets the tint, progress slider, count label and highlight. While waiting for
 * a refresh, Update counts down on the time label. A click either shows the reward preview or
 * sends the reward claim, depending on the state.
 */
using UnityEngine;
using Sniper.FileType.UserItem;
using Sniper.FileType.ConfigItem;

public class CardCrateWinner : CardCrate
{
    private UISlider slider;
    private UISprite crateSprite;
    private UISprite bgSprite;
    private UILabel timeLabel;
    private UILabel winCountLabel;
    private TweenLoopHelper tweenLoopHelper;

    private Transform tSelected;
    private Transform tAnchorReward;

    /// <summary>
    /// Starts at long.MaxValue so the first countdown tick always writes the label.
    /// </summary>
    private long lastReminTime = long.MaxValue;

    private CardCrate.AccWinState Acc_Win_State = CardCrate.AccWinState.None;

    private AccWinStatusItem User_AccWinStatus;
    private PlayerData gamePlayerData;

    void Update()
    {
        if (Acc_Win_State == CardCrate.AccWinState.RefreshWaitting)
        {
            // m_RefreshTime is in milliseconds and is compared with server seconds. For example, a
            // refresh at 5,000,000 ms with the server at 4,700 s leaves 300 s.
            long remainTime = User_AccWinStatus.m_RefreshTime / 1000 - TimeUtil.CurrentTimeSeconds_Server();

            // The label is rewritten only when the second changes. Unlike the Vs crate, it still
            // updates at zero or below.
            if (lastReminTime != remainTime)
            {
                timeLabel.text = TimeUtil.GetTimeString_hms(remainTime);
                lastReminTime = remainTime;
            }
        }
    }

    protected override void Init()
    {
        gamePlayerData = GameData.Instance().PlayerData;
        

        InitComponents();
        InitGenerateButton();
    }

    private void InitComponents()
    {
        Transform t = transform.GetChild(0);

        bgSprite = t.Find("BackGround").GetComponent<UISprite>();
        slider = bgSprite.transform.Find("WinSlider").GetComponent<UISlider>();
        timeLabel = t.Find("TimeLabel").GetComponent<UILabel>();
        winCountLabel = bgSprite.transform.Find("WinCounts").GetComponent<UILabel>();
        crateSprite = bgSprite.transform.Find("Crate/Crate").GetComponent<UISprite>();
        tweenLoopHelper = crateSprite.gameObject.GetComponent<TweenLoopHelper>();

        tSelected = t.Find("Selected");
        tAnchorReward = t.Find("Anchor Reward");

        UpdateLanguge();
    }


    private void InitGenerateButton()
    {
        ButtonBase.SetClickEvent(transform, OnCardClick, ButtonBase.TweenType.TweenScale);
    }


    private void OnCardClick(ButtonBase btnBase)
    {
        // While collecting, the reward preview pops up at the "Anchor Reward" point. In every
        // other state except CanOpen, a click does nothing.
        if (Acc_Win_State == CardCrate.AccWinState.Collecting)
        {
            UINotify.Instance.EnableCrateReward(UINotify.CrateRewardType.AccWinCrate, tAnchorReward, null, UINotify.CrateRewardAdapteMode.AnchorPoint);
        }
        else if (Acc_Win_State == CardCrate.AccWinState.CanOpen)
        {
            CardItem.m_NetMgr.SendGetAccWinRewardRequest();
        }
    }

    public void SetCrateState()
    {

        // A status request is sent only when the status data is in neither the INIT nor the
        // RUNNING state. The rest of this method still uses whatever status is cached now.
        if (CardItem.Game_NetData.Event_CCAccWinStatus.Real_NetDataState != NetDataState.INIT 
            && CardItem.Game_NetData.Event_CCAccWinStatus.Real_NetDataState != NetDataState.RUNNING)
        {
            CardItem.m_NetMgr.SendGetAccWinRewardStatusRequest();
        }

        User_AccWinStatus = CardItem.Game_PlayerComData.AccWinStatus;

        // The reward config is looked up by the current arena tier. It is read only in the
        // Collecting and CanOpen branches.
        AccWinRewardCfgItem Cfg_AccWinReward = CardItem.Game_ConfigFileMgr.AccWinRewardCfg.IndexOfTier(CardItem.Game_PlayerComData.ArenaTier);
        if (User_AccWinStatus == null)
        {
            Acc_Win_State = CardCrate.AccWinState.Loading;
        }
        else if (!User_AccWinStatus.m_Active)
        {
            Acc_Win_State = CardCrate.AccWinState.RefreshWaitting;
        }
        else
        {

            // Progress at or above the tier's target makes the crate claimable. For example, 10
            // wins against a target of 10 gives CanOpen.
            if (Cfg_AccWinReward.m_TargetNum <= User_AccWinStatus.m_Progress)
            {
                Acc_Win_State = CardCrate.AccWinState.CanOpen;
            }
            else
            {
                Acc_Win_State = CardCrate.AccWinState.Collecting;
            }
        }

        switch (Acc_Win_State)
        {
            case CardCrate.AccWinState.Loading:
                {
                    crateSprite.color = Color.black;
                    bgSprite.color = Color.black;

                    winCountLabel.enabled = false;
                    timeLabel.gameObject.SetActive(true);
                    slider.value = 0;

                    // Loading shows a placeholder. In RefreshWaitting the text is left to Update's
                    // countdown.
                    timeLabel.text = "--:--:--";
                    
                }
                break;
            case CardCrate.AccWinState.RefreshWaitting:
                {
                    crateSprite.color = Color.black;
                    bgSprite.color = Color.black;
                    winCountLabel.enabled = false;
                    timeLabel.gameObject.SetActive(true);
                    slider.value = 0;
		        }
                break;
            case CardCrate.AccWinState.Collecting:
            case CardCrate.AccWinState.CanOpen:
                {
                    crateSprite.color = Color.white;
                    bgSprite.color = Color.white;
                    winCountLabel.enabled = true;
                    timeLabel.gameObject.SetActive(false);

                    // The shown count is capped at the target, so progress 12 with target 10 reads
                    // "10/10". Progress 3 reads "3/10" and sets the slider to 0.3.
                    winCountLabel.text = Mathf.Min(Cfg_AccWinReward.m_TargetNum, User_AccWinStatus.m_Progress).ToString() + "/" + Cfg_AccWinReward.m_TargetNum.ToString();
                    slider.value = (float)User_AccWinStatus.m_Progress / (float)Cfg_AccWinReward.m_TargetNum;
                }
                break;
        }

        // Only a claimable crate animates and shows the selection frame.
        tweenLoopHelper.TweenEnable = (CardCrate.AccWinState.CanOpen == Acc_Win_State);
        NGUITools.SetActive(tSelected.gameObject, (CardCrate.AccWinState.CanOpen == Acc_Win_State));
    }

    public void UpdateLanguge()
    {
        Transform t = transform.GetChild(0);
        LanguageUtil.SetText(t.Find("TimeLabel/Label"), "Topic_Winner_Refrash_In");
    }
}
