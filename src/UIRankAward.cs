/*
 * Shows the player's world leaderboard result with its reward. Init fills the view from
 * LWWorldState: a rank below zero shows an encouragement message and an OK button, and any other
 * rank shows that rank's reward crate and a Check button. The button claims the reward only when a
 * rank exists, then closes through OnEscapeKeyPressed. OnEscapeKeyPressed always sends a
 * ShowWorldLeaderboardResult request before the base close.
 */
using UnityEngine;
using Sniper.FileType.ConfigItem;
using Sniper.FileType.UserItem;

public class UIRankAward : PanelBase
{
    private UILabel labCheckReward;
    private UILabel labCheckAward;

    private UISprite sprCrate;

    private Transform tAwardCrate;
    private Transform tAwardNull;

    private BubbleMgr bubbleMgr;

    protected override void Init()
    {
        InitRankAwardInfo();
        InitGenerateButtons();

        SetRankAwardInfo();
    }

    public override float FadeIn()
    {
        // Runs only on the first FadeIn, because bubbleMgr is cached afterwards. The stagger is
        // 0.03 s per bubble after 0.2 s, so i = 2 starts at 0.26 s.
        if (null == bubbleMgr)
        {
            bubbleMgr = transform.GetComponent<BubbleMgr>();
            bubbleMgr.bubbleList[0].delayTime = 0;
            for (int i = 1; i < bubbleMgr.bubbleList.Count; i++)
            {
                bubbleMgr.bubbleList[i].delayTime = i * 0.03f + 0.2f;
            }
        }

        return bubbleMgr.FadeIn(0, -1);
    }

    public override float FadeOut(bool dontDestroy)
    {
        if (isFadeOut)
        {
            // Adds 0.2 s to the fade time. The sign of the destroy delay then carries dontDestroy.
            var time = bubbleMgr.FadeOut() + 0.2f;

            int flag = dontDestroy ? -1 : 1;
            DestroySelf(time * flag);
            return time;
        }
        else
        {
            DestroySelf(dontDestroy ? UnFadeOutTime : 0);
            return 0f;
        }
    }
    public override void OnEscapeKeyPressed()
    {
        // Runs on escape and on the award button alike, so every close sends this request before
        // the base close handling.
        m_NetMgr.SendShowWorldLeaderboardResultRequest();
        base.OnEscapeKeyPressed();
    }

    void InitRankAwardInfo()
    {
        var tOurView = transform.Find("Adapte_S/Container");

        tAwardCrate = tOurView.Find("Cell 2/AwardCrate");
        tAwardNull = tOurView.Find("Cell 2/AwardNull");

        labCheckReward = tOurView.Find("Cell 1/CheckReward").GetComponent<UILabel>();
        sprCrate = tAwardCrate.Find("Crate").GetComponent<UISprite>();

        labCheckAward = tOurView.Find("Cell 3/CheckBtn").GetChild(0).GetChild(0).GetComponent<UILabel>();
    }

    void InitGenerateButtons()
    {
        var tOurView = transform.Find("Adapte_S/Container");
        ButtonBase.SetClickEvent(tOurView.Find("Cell 3/CheckBtn").gameObject, OnClickAward, ButtonBase.TweenType.TweenScale);
    }

    void SetRankAwardInfo()
    {
        var st = Game_PlayerComData.LWWorldState;
        // A negative rank means no placement: the reward label hides, the empty slot shows, and
        // the button reads OK.
        if (st.m_Rank < 0)
        {
            labCheckReward.enabled = false;
            NGUITools.SetActive(tAwardCrate.gameObject, false);
            NGUITools.SetActive(tAwardNull.gameObject, true);
            labCheckAward.text = LanguageUtil.GetValue("BT_OK");
            LanguageUtil.SetText(tAwardNull.Find("ComeOn"), "Info_Rank_Come_On_This_Season");
        }
        else
        {
            labCheckReward.enabled = true;
            NGUITools.SetActive(tAwardCrate.gameObject, true);
            NGUITools.SetActive(tAwardNull.gameObject, false);
            // Chains rank to reward tier, reward tier to box config, and box config to picture
            // config, to get the crate sprite name.
            var rankAward = Game_ConfigFileMgr.WorldLdbdRewardCfg.IndexOfRank(st.m_Rank);
            var bidLog = Game_ConfigFileMgr.BoxCfg[rankAward.m_RewardsItem.m_Id];
            sprCrate.spriteName = Game_ConfigFileMgr.PictureCfg[bidLog.m_IconId].m_Name;
            // Shows the rank plus one. For example, m_Rank 0 is displayed as 1.
            labCheckReward.text = string.Format(LanguageUtil.GetValue("Info_Rank_Check_You_Reward"), st.m_Rank + 1);
            labCheckAward.text = LanguageUtil.GetValue("BT_Check");
        }
    }

    void OnClickAward(ButtonBase button)
    {
        WorldLeaderboardStateItem world = Game_PlayerComData.LWWorldState;
        // Requests the reward only for a real rank. A rank below zero just closes.
        if (world.m_Rank >= 0)
        {
            m_NetMgr.SendGetWorldLeaderboardRewardRequest();
        }

        OnEscapeKeyPressed();
    }

    public override void UpdateLanguage()
    {
        var tOurView = transform.Find("Adapte_S/Container");

        SetText(tOurView.Find("Title Anchor/biaotikuang/wenzi"), "Title_RankAward");
    }
}
