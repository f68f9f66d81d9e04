/*
 * Drives the ranked leaderboard panel. FadeIn always asks RankMgr for fresh leaderboard data, then
 * shows either a loading bubble or the filled rank list, depending on whether the leaderboard
 * response state already reads SUCCESS. PanelUpdate polls that state each frame. When data arrives
 * it fills the list once and fades in the rest of the bubbles, and it ticks the season countdown.
 * The needWaitForLadderInfo flag ties these steps together: SetRankInfo sets and clears it, and
 * PanelUpdate, FadeIn, FadeOut and the wrap-content callback all read it. Init must run before
 * SetRankInfo, because SetRankInfo uses the labels, cells and wrap content that Init looks up and
 * builds.
 */
using UnityEngine;
using System.Collections.Generic;
using Sniper.Mgr;
using Sniper.FileType.UserItem;
using Sniper.FileType.ConfigItem;
using Google.ProtocolBuffers;

public class UIRank : PanelBase
{
    private UIScrollView scrollView;

    private Transform tloading;
    private Transform tRankContainer;
    private Transform tAwardBtn;
    private Transform tAwardNull;
    private UILabel labSeasonTime;
    private UILabel labSeasonTimes;
    private UISprite sprAwardIcon;

    public GameObject ladderCell;

    private List<LadderInfo> ladderInfoList;
    private LadderInfo ladderInfoYou;

    private MyWrapContent content;

    private BubbleMgr bubbleMgr;

    /// <summary>
    /// True until SetRankInfo finds a SUCCESS response. While true, the loading bubble shows
    /// instead of the rank container, and recycled cells are not filled.
    /// </summary>
    private bool needWaitForLadderInfo = true;

    /// <summary>
    /// Seconds last written to the timer label, so the label changes only when the whole-second
    /// value changes. The starting value of -1 forces the first write.
    /// </summary>
    private long lastSeasonTime = -1;

    protected override void Init()
    {
        // FadeIn calls Init on every fade-in. This guard stops later calls from cloning cells and
        // wiring buttons again.
        if (isInit)
            return;
        isInit = true;

        bubbleMgr = transform.GetComponent<BubbleMgr>();

        InitRankInfo();
        InitGenerateButtons();
        InitGenerateRankCells();
    }

    protected override void PanelUpdate()
    {
        // SetRankInfo clears needWaitForLadderInfo on success, so this block runs once per arrival
        // of data until the flag is set again.
        if (needWaitForLadderInfo && Game_NetData.Event_CCGetLeaderboardResponse.Real_NetDataState == NetDataState.SUCCESS)
        {
            BubbleTools.SetActive(tloading.gameObject, false);
            BubbleTools.SetActive(tRankContainer.gameObject);

            SetRankInfo();
            SetBubbleList(true);

            // Starts from index 1 because, while waiting, FadeIn faded in only index 0 (the
            // sorted-first bubble). The rest appear now.
            bubbleMgr.FadeIn(1, bubbleMgr.bubbleList.Count);
        }

        if (Game_NetData.Event_CCGetLeaderboardResponse.Real_NetDataState == NetDataState.SUCCESS)
        {
            // Integer division truncates to whole seconds. For example, an end time 90,500 ms
            // ahead gives 90.
            var leftTimeInSecond = (Game_PlayerComData.LocelLeaderboardState.m_SeasonEndTime - TimeUtil.CurrentTimeMills_Server()) / 1000;
            if (leftTimeInSecond > 0 && lastSeasonTime != leftTimeInSecond)
            {
                lastSeasonTime = leftTimeInSecond;
                labSeasonTime.text = TimeUtil.GetTimeString_dhm(lastSeasonTime);
            }

            // Once the season has run out, the flag is set and a new request is forced. The first
            // block then calls SetRankInfo again when the state reads SUCCESS.
            if (leftTimeInSecond <= 0)
            {
                needWaitForLadderInfo = true;
                RankMgr.Instance.SendMsg_Froce();
            }
        }
    }

    protected override void UpdateAfterStart()
    {
        // Keeps the scroll view's panel drawn one layer above this panel's depth.
        scrollView.panel.depth = Depth + 1;
    }

    public override float FadeIn()
    {
        // The request goes out before SetRankInfo reads the state. If an earlier response has
        // already left the state at SUCCESS, the list shows at once with no loading step.
        RankMgr.Instance.SendMsg_Froce();
        Init();

        SetRankInfo();
        SetBubbleList(true);

        int indexFrom = 0;
        int indexTo = bubbleMgr.bubbleList.Count;

        // While waiting, only the first sorted bubble fades in. PanelUpdate fades in the others
        // when data lands.
        if (needWaitForLadderInfo)
            indexTo = 1;

        BubbleTools.SetActive(tloading.gameObject, needWaitForLadderInfo);
        BubbleTools.SetActive(tRankContainer.gameObject, !needWaitForLadderInfo);

        // Marks that a full fade-out animation should play. OnAwardListBtnClick clears it so that
        // opening the crate panel takes the quick branch in FadeOut.
        isFadeOut = true;
        var time = bubbleMgr.FadeIn(indexFrom, indexTo);
        return time + 0.2f;
    }

    public override float FadeOut(bool dontDestroy)
    {
        scrollView.enabled = false;

        if (isFadeOut)
        {
            SetBubbleList(false);

            if (needWaitForLadderInfo)
            {
                // If data never arrived, the cells never appeared, so their delays are zeroed and
                // they leave without a stagger.
                for (int i = 0; i < bubbleMgr.bubbleList.Count; i++)
                    bubbleMgr.bubbleList[i].delayTime = 0.0f;
            }

            var time = bubbleMgr.FadeOut();

            // The sign of the delay passed to DestroySelf carries dontDestroy: negative when true,
            // positive when false.
            int flag = dontDestroy ? -1 : 1;
            DestroySelf((time + 0.2f) * flag);

            return time + 0.2f;
        }
        else
        {
            bubbleMgr.UnFadeOut(0, -1);
            DestroySelf(dontDestroy ? UnFadeOutTime : 0);
            return 0f;
        }
    }

    void InitRankInfo()
    {
        scrollView = transform.Find("Adapte_S/Scroll View").GetComponent<UIScrollView>();
        content = scrollView.transform.GetChild(0).GetComponent<MyWrapContent>();
        // MyWrapContent calls SetLadderInfo when it reuses a cell for another leaderboard entry.
        content.onInitializeItem = SetLadderInfo;

        var tOurView = transform.Find("Adapte_S/Container");
        tRankContainer = tOurView.Find("RankContainer");
        tloading = tOurView.Find("Loading");

        labSeasonTimes = tOurView.Find("SeasonTimes").GetComponent<UILabel>();
        labSeasonTime = tRankContainer.Find("SeasonTime/Timer").GetComponent<UILabel>();

        sprAwardIcon = tRankContainer.Find("RankAward/AwardBtn/BtnIcon/BtnIcon").GetComponent<UISprite>();

        tAwardBtn = tRankContainer.Find("RankAward/AwardBtn");
        tAwardNull = tRankContainer.Find("RankAward/AwardNull");

        ladderInfoYou = tRankContainer.Find("You").gameObject.GetComponent<LadderInfo>();
    }

    void InitGenerateButtons()
    {
        var tOurView = transform.Find("Adapte_S/Container");
        ButtonBase.SetClickEvent(tOurView.Find("RankContainer/RankAward/AwardBtn"), OnAwardListBtnClick, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tOurView.Find("RankContainer/You"), OnClickYou, ButtonBase.TweenType.None);
        ButtonBase.SetClickEvent(tOurView.Find("RankContainer/BtnRankLeagueInfo"), OnClickRankLeagueInfo, ButtonBase.TweenType.TweenScale);
    }

    void InitGenerateRankCells()
    {
        // More than two children under the template's parent are taken to mean the cells were
        // already generated, so nothing is cloned again.
        if (ladderCell.transform.parent.childCount > 2)
            return;

        //world ranking
        ladderCell.gameObject.name = "0";

        ladderInfoList = new List<LadderInfo>();

        //第一个Cell从InitRank放到InitTable。因此这个Cell会随着UIRank的Fadeout或Fadein的状态来运动。如果放在文件看到地方，
        //会导致Fade动作，出现消失的现象。
        ladderInfoList.Add(ladderCell.transform.GetChild(0).GetChild(0).GetComponent<LadderInfo>());
        bubbleMgr.bubbleList.Add(ladderCell.transform.GetChild(0).GetComponent<BubbleCell>());
        ladderCell.transform.GetChild(0).GetComponent<BubbleCell>().UseEnableFollow = false;      //禁止部分气泡跟SwitchBtn变换状态.
        // Eight clones named "1" to "8" follow the template "0", making nine cells. Each cell's
        // LadderInfo and BubbleCell are appended in the same order.
        for (int i = 0; i < 8; i++)
        {
            var item = GameObject.Instantiate(ladderCell) as GameObject;
            item.name = (i + 1).ToString();
            item.transform.SetParent(ladderCell.transform.parent);
            item.transform.localScale = Vector3.one;

            ladderInfoList.Add(item.transform.GetChild(0).GetChild(0).GetComponent<LadderInfo>());
            bubbleMgr.bubbleList.Add(item.transform.GetChild(0).GetComponent<BubbleCell>());
            item.transform.GetChild(0).GetComponent<BubbleCell>().UseEnableFollow = false;      //禁止部分气泡跟SwitchBtn变换状态.
        }

        var grid = scrollView.transform.GetChild(0).GetComponent<UIGrid>();
        if (null != grid)
        {
            // The grid lays out the new clones before the wrap content resets child positions and
            // the scroll view resets.
            grid.Reposition();
        }

        content = scrollView.transform.GetChild(0).GetComponent<MyWrapContent>();
        content.onInitializeItem += SetLadderInfo;
        content.ResetChildPositions();
        scrollView.ResetPosition();
    }

    void SetRankInfo()
    {
        // Shows a "---" placeholder after the title until data is present.
        labSeasonTimes.text = LanguageUtil.GetValue("Title_Rank") + " ---";
        scrollView.enabled = NetDataState.SUCCESS == Game_NetData.Event_CCGetLeaderboardResponse.Real_NetDataState;

        if (Game_NetData.Event_CCGetLeaderboardResponse.Real_NetDataState != NetDataState.SUCCESS)
        {
            needWaitForLadderInfo = true;

            return;
        }

        needWaitForLadderInfo = false;

        // Shows the season count plus one. For example, RealSeasonTimes 4 produces the title
        // followed by " 5".
        labSeasonTimes.text = LanguageUtil.GetValue("Title_Rank") + " " + (Game_PlayerComData.LocelLeaderboardState.RealSeasonTimes + 1);

        //Award button
        var rankAR = Game_ConfigFileMgr.WorldLdbdRewardCfg.IndexOfRank((int)Game_PlayerComData.LocelLeaderboardState.m_SelfWorldRank);
        if (rankAR != null)
        {
            NGUITools.SetActive(tAwardBtn.gameObject, true);
            NGUITools.SetActive(tAwardNull.gameObject, false);

            var bidLog = Game_ConfigFileMgr.BoxCfg[rankAR.m_RewardsItem.m_Id];
            sprAwardIcon.spriteName = Game_ConfigFileMgr.PictureCfg[bidLog.m_IconId].m_Name;
        }
        else
        {
            NGUITools.SetActive(tAwardBtn.gameObject, false);
            NGUITools.SetActive(tAwardNull.gameObject, true);
        }

        // Stops at the shorter of the two lists. With nine cells and three entries, only the first
        // three cells are filled.
        for (int i = 0; i < ladderInfoList.Count && i < Game_PlayerComData.WorldLeaderboardItems.Count; i++)
        {
            ladderInfoList[i].SetLadderInfo(Game_PlayerComData.WorldLeaderboardItems[i]);
        }

        ladderInfoYou.SetLadderInfo(Game_PlayerComData.SelfLeaderboardItem);

        // Limits wrap-content recycling to the number of leaderboard entries before positions are
        // forced to reset.
        content.maxIndex = Game_PlayerComData.WorldLeaderboardItems.Count;
        content.ResetForceChildPositions();

        // Records the season and rank the player has now seen, then refreshes UI notifications.
        RankMgr.Instance.SetLastlookedRank(Game_PlayerComData.LocelLeaderboardState.m_CurSeasonTimes, Game_PlayerComData.LocelLeaderboardState.m_SelfWorldRank);
        UIMgr.Instance.UpdateUINotify();
    }

    private void SetLadderInfo(GameObject obj, int realIndex, int infoIndex)
    {
        // Ignores recycle callbacks that arrive before data, since WorldLeaderboardItems is not
        // ready to read.
        if (needWaitForLadderInfo)
            return;

        // realIndex picks one of the nine cells, and infoIndex picks the leaderboard entry it now
        // shows.
        ladderInfoList[realIndex].SetLadderInfo(Game_PlayerComData.WorldLeaderboardItems[infoIndex]);
    }

    #region ButtonCallBack
    void OnAwardListBtnClick(ButtonBase btnBase)
    {
        // Clears isFadeOut so this panel's FadeOut takes the quick branch while the crate panel
        // opens.
        isFadeOut = false;

        UICrateInfo.BOXINFO_MODE = UICrateInfo.BoxInfoMode.Rank;
        // Sets the crate panel to rank mode before opening it, and opens it only if it is not
        // already present.
        if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UICrateInfo))
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UICrateInfo, UIMgr.UIPanelMode.SubPanel_Cache);
    }

    private void OnClickYou(ButtonBase btnBase)
    {
        // Requires a positive index. The spring target is three entries above the player, so index
        // 20 scrolls to 17 and the player's row appears with neighbours above it. 13 is the spring
        // strength.
        if (WorldLeaderboardItem.PalyerLocalIndex > 0)
        {
            SpringPanel.Begin(scrollView.gameObject, content.getRealIndexShouldSpringPOS(WorldLeaderboardItem.PalyerLocalIndex - 3), 13);
        }
    }

    void OnClickRankLeagueInfo(ButtonBase btnBase)
    {
        Debug.Log("OnClick RankLeagueInfo");
        if (null != UIMgr.Instance)
        {
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIRankLeague, UIMgr.UIPanelMode.SubPanel_Cache);
        }
    }
    #endregion

    void SetBubbleList(bool isBubbleFadeIn)
    {
        // Sorts the bubbles before assigning delays, so the stagger follows screen order from top
        // to bottom.
        bubbleMgr.bubbleList.Sort(Compare);
        bubbleMgr.bubbleList[0].delayTime = 0;

        int index = 1;

        for (int i = 1; i < bubbleMgr.bubbleList.Count; i++)
        {
            if (isBubbleFadeIn)
                bubbleMgr.bubbleList[i].delayTime = i * 0.05f + 0.2f;
            else
            {
                // On fade-out, only active bubbles advance the counter and inactive ones get zero,
                // so the visible stagger has no gaps. For example, active, inactive, active at i =
                // 1 to 3 get 0.25, 0, 0.3.
                if (bubbleMgr.bubbleList[i].gameObject.activeInHierarchy)
                    bubbleMgr.bubbleList[i].delayTime = index++ * 0.05f + 0.2f;
                else
                    bubbleMgr.bubbleList[i].delayTime = 0;
            }
        }
    }

    /// <summary>
    /// Puts any bubble named "Container" first, then orders the rest by their parent's local y,
    /// highest first. Equal heights compare as 0.
    /// </summary>
    int Compare(BubbleCell x, BubbleCell y)
    {
        if (x.transform.name == "Container" && y.transform.name != "Container")
            return -1;
        else if (x.transform.name != "Container" && y.transform.name == "Container")
            return 1;
        else
        {
            if (x.transform.parent.localPosition.y > y.transform.parent.localPosition.y)
                return -1;
            else if (x.transform.parent.localPosition.y < y.transform.parent.localPosition.y)
                return 1;
            else
                return 0;
        }
    }

    public override void UpdateLanguage()
    {
        // Sets the localized season-countdown caption and the three list column headers.
        LanguageUtil.SetText(tRankContainer.Find("SeasonTime/TimerInfo"), "Info_Rank_Season_Will_End_In");

        LanguageUtil.SetText(tRankContainer.Find("SeasonTitle/ListTitle_No"), "Topic_Rank_No");
        LanguageUtil.SetText(tRankContainer.Find("SeasonTitle/ListTitle_Player"), "Topic_Rank_Player");
        LanguageUtil.SetText(tRankContainer.Find("SeasonTitle/ListTitle_Cup"), "Topic_Rank_Cup");
    }
}
