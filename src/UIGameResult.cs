/*
 * Builds and animates the post-match results panel for a two-player match, then manages whether
 * the player can rematch, start a new match or leave. Init caches widget references, checks
 * whether the player can pay the arena entry fee and wires up the buttons. UpdateAfterStart runs
 * SetResultInfo, which reads the match result and room status and fills both player columns. It
 * then chains coroutines whose delays are sums of shared timings, so cups, hints, rewards and
 * buttons appear in sequence. PanelUpdate counts down the rematch window and turns a timeout into
 * a reject. SetRematchStatus redraws the buttons whenever the rematch state changes.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Sniper;
using Sniper.Avatar;
using Sniper.FileType.ConfigItem;
using Sniper.FileType.UserItem;
using Sniper.Mgr;
using Sniper.ProtoBuf;
using Sniper.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Panel lifecycle: Init builds references before UpdateAfterStart fills them, and UpdateVal is the
/// hook that refreshes the buttons when the rematch state changes elsewhere.
/// </summary>
public class UIGameResult : PanelBase
{
    /// <summary>
    /// Last whole-second countdown value written to the label; starting at -1 guarantees the first
    /// tick always differs and writes the label.
    /// </summary>
    private long lastShowTime = -1;
    /// <summary>
    /// Channels are written on a 0–255 scale and divided by 255 to get Unity's 0–1 range, e.g.
    /// 65/255 ≈ 0.255.
    /// </summary>
    private Color greenColor = new Color(0, 255, 65, 255) / 255.0f;
    private Color redColor = new Color(255, 2, 2, 255) / 255.0f;
    /// <summary>
    /// Tint for the side gradient of the local player; the opponent's side uses the colour below.
    /// </summary>
    private readonly Color colGradient_Self = new Color(2, 205, 255, 255) / 255.0f;
    private readonly Color colGradient_Oppo = new Color(255, 2, 2, 255) / 255.0f;

    UILabel leftPlayerName; // 名字
    UILabel leftPlayerCup;  // 奖杯数量
    Transform leftWinTitle; // win字样
    Transform leftWinLight; // 胜利光效
    UILabel leftTotalScore;   // 总得分
    UILabel leftCupChangeNum; // 奖杯变化数量
    AvatarNodeSc leftAvatarNodeSc;    // Avatar
    UISprite leftGradient;  // 渐变
    Transform leftHintInfo;
    Transform leftMMR;
    UILabel leftTotalScoreDis;   // 删节后的总得分

    UILabel rightPlayerName; // 名字
    UILabel rightPlayerCup;  // 奖杯数量
    UISprite sprRightPlayerAcatar;     // Avatar
    Transform rightWinTitle; // win字样
    Transform rightWinLight; // 胜利光效
    UILabel rightTotalScore;   // 总得分
    UILabel rightCupChangeNum; // 奖杯变化数量
    AvatarNodeSc rightAvatarNodeSc;    // Avatar
    UISprite rightGradient;  // 渐变
    Transform rightHintInfo;
    Transform rightMMR;
    UILabel rightTotalScoreDis;   // 删节后的总得分

    GameObject gAward;

    UISprite sprAwardBox;
    Transform tAwardBoxFull;

    Transform tAwardGoldFrom;
    Transform tAwardGoldTo;
    UILabel labAwardGoldFrom;
    UILabel labAwardGoldTo;

    UISprite sprSceneType;

    GameObject gBtnLeave;
    GameObject gBtnRematch;
    GameObject gBtnNewMatch;
    GameObject gCrateIcon;
    GameObject gGoldNotEnough;
    UILabel labRematchRemainTime;

    Transform tBtnCell1;
    Transform tBtnCell2;

    /// <summary>
    /// Set once in InitGameResultInfo from entry fee versus coin balance; when false, rematch is
    /// unavailable for the whole life of the panel.
    /// </summary>
    bool IsGoldEnough = false;
    /// <summary>
    /// Only becomes true when a box config was found for the win, which delays the crate icon's
    /// reveal.
    /// </summary>
    bool IsShowCrate = false;
    /// <summary>
    /// Coin reward shown on a win; filled while scanning the reward items.
    /// </summary>
    int awardCoinNum = 0;

    /// <summary>
    /// After SetResultInfo this holds the server reason, with quit reasons remapped to which player
    /// actually quit.
    /// </summary>
    private State.EuGameEndReason euGameEndReason;

    //===================
    // State
    //===================
    private bool isStartRematchTiming = false;

    /// <summary>
    /// Base delay before the first cup animation starts; every later step in SetResultInfo is
    /// offset from it.
    /// </summary>
    public float delayTime = 0.8f;

    private Sniper.Audio.Sound_Result soundResult;

    private GameStateMgr Game_GameStateMgr
    {
        get { return GameData.Instance().GameStateManager; }
    }

    //===================
    // Function
    //===================
    IEnumerator DelayOnAction(float delay, Action onAction)
    {
        yield return new WaitForSeconds(delay);
        if (onAction != null)
            onAction();
    }

    private IEnumerator DelayAwardAppear(float delay)
    {
        yield return new WaitForSeconds(delay);
        BubbleTools.SetActive(transform.Find("Adapte_S/Container/Award").gameObject, true, true);
    }

    /// <summary>
    /// Scrolls the source gold label and the destination gold label in opposite directions over the
    /// same 1.2s, and spawns coin particles between the two nodes; only the first scroll reports
    /// completion.
    /// </summary>
    private IEnumerator DelayRewardGold(float delay)
    {
        yield return new WaitForSeconds(delay);
        TweenNumber.StartScroll(labAwardGoldFrom, 0, awardCoinNum, 1.2f).OnFinishScroll = OnFinishGoldFly;
        TweenNumber.StartScroll(labAwardGoldTo, awardCoinNum, 0, 1.2f);
        UINotify.Instance.EnableCurrenryParticle(Item.ItemId.Currency.Coin, awardCoinNum, tAwardGoldFrom, tAwardGoldTo);
    }

    private IEnumerator DelayRewardCrate(float delay)
    {
        yield return new WaitForSeconds(delay);
        BubbleTools.SetActive(gCrateIcon, true, true);
    }

    /// <summary>
    /// Reveals the given nodes and the label, then starts a number scroll between the two values
    /// with the given format. Completion is routed to OnFinishNumberScroll, which tells the two
    /// cup-change labels apart by GameObject.
    /// </summary>
    private IEnumerator DelayLabScroll(float delay, Transform[] neetActiveTrans, UILabel lab, int endNum, int startNum, float scrollTime, string format)
    {
        yield return new WaitForSeconds(delay);
        SetActiveTrans(neetActiveTrans, true);
        lab.enabled = true;
        TweenNumberScroll tweenNumber = TweenNumber.StartScroll(lab, endNum, startNum, scrollTime);
        tweenNumber.SetFormat(format);
        tweenNumber.OnFinishScrollObj += OnFinishNumberScroll;

    }
    /// <summary>
    /// Reveals both button rows, then two seconds later starts the rematch countdown and, if gold
    /// is short, the warning. During the box-opening tutorial step it also opens the tutorial
    /// panel.
    /// </summary>
    private IEnumerator DelayBtnAppear(float delay)
    {
        yield return new WaitForSeconds(delay);
        BubbleTools.SetActive(tBtnCell1.gameObject, true, true);
        BubbleTools.SetActive(tBtnCell2.gameObject, true, true);

        StartCoroutine(DelayOnAction(2.0f, StartRematchTiming));

        StartCoroutine(DelayOnAction(2.0f, SetGoldNotEnough));

        if (Sniper.Tutorial.TutorialInfoMgr.GetTutorialStep() == Sniper.Tutorial.TutorialStep.tutorial_open_box)
        {
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UITutorial_BackMainMenu, UIMgr.UIPanelMode.Panel);
            UpdateTutorial();
        }
    }
    /// <summary>
    /// Only a quit by player 2 shows a hint, on the second transform passed in; the hint closes
    /// itself two seconds later. Any other reason does nothing.
    /// </summary>
    private IEnumerator DelayHintInfo(float delay, Transform tHintInfo1, Transform tHintInfo2, State.EuGameEndReason euGameEndReason)
    {
        yield return new WaitForSeconds(delay);
        switch (euGameEndReason)
        {
            case State.EuGameEndReason.eu_quit_game_p2:
                {
                    LanguageUtil.SetText(tHintInfo2.Find("Info"), "Info_PlayGame_Your_Oppo_Has_Surrendered");
                    BubbleTools.SetActive(tHintInfo2.gameObject, true, true);
                    StartCoroutine(DelayOnAction(2.0f, OnCloseHintInfo));
                }
                break;
        }
    }

    //===================
    // Virtual Function
    //===================
    protected override void PanelAwake()
    {
        // Resets the time scale on wake, presumably because gameplay may have left it altered; the
        // WaitForSeconds delays in this panel depend on the time scale.
        BaseMgr<TimeMgr>.Instance.ResetTimeScale();
    }

    protected override void Init()
    {
        InitGameResultInfo();
        InitGenerateButtons();
    }

    public override void UpdateVal()
    {
        // 设置重赛状态
        SetRematchStatus();
    }

    /// <summary>
    /// Countdown runs only while no rematch answer exists and the timer has been started by
    /// StartRematchTiming.
    /// </summary>
    protected override void PanelUpdate()
    {
        if (Game_GameStateMgr.CurRematchState == State.RematchState.RematchNone)
        {
            if (isStartRematchTiming == true)
            {
                // Remaining milliseconds against server time; example: 9500ms left gives 9500/1000
                // = 9 by integer division, shown as "9s".
                long remainTime = Game_InteractData.RematchEndTime - TimeUtil.CurrentTimeMills_Server();
                if (remainTime >= 0)     // 倒计时
                {
                    // Writes the label only when the whole-second value changes, not every frame.
                    if (lastShowTime != remainTime / 1000)
                    {
                        lastShowTime = remainTime / 1000;
                        labRematchRemainTime.text = lastShowTime.ToString() + "s";
                    }
                }
                else if (remainTime < 0) // 重赛超时，视为拒绝
                {
                    // Timeout counts as a reject, and SetRematchStatus swaps Rematch for New
                    // Match.
                    Game_GameStateMgr.CurRematchState = State.RematchState.RematchReject;
                    SetRematchStatus();
                }
            }
        }
    }

    protected override void UpdateAfterStart()
    {
        SetResultInfo();
    }

    //===================
    // Init & Create
    //===================
    private void InitGameResultInfo()
    {
        // Caches every widget by hierarchy path; renaming a node in the prefab breaks the matching
        // Find here.
        Transform container = transform.Find("Adapte_S/Container");

        Transform tPlayerLeft = container.Find("PlayerLeft");
        Transform tPlayerRight = container.Find("PlayerRight");
        Transform tAward = container.Find("Award");
        Transform tAdapteH = transform.Find("Adapte_H");

        leftPlayerName = tPlayerLeft.Find("PlayerName").GetComponent<UILabel>();
        leftPlayerCup = tPlayerLeft.Find("Cup").GetComponent<UILabel>();
        leftAvatarNodeSc = tPlayerLeft.Find("AvatarNodeSc").GetComponent<AvatarNodeSc>();
        leftWinTitle = tPlayerLeft.Find("Winner");
        leftWinLight = tPlayerLeft.Find("WinnerLight");
        leftTotalScore = tPlayerLeft.Find("Score").GetComponent<UILabel>();
        leftCupChangeNum = tPlayerLeft.Find("CupChangeNum").GetComponent<UILabel>();
        leftHintInfo = tPlayerLeft.Find("HintInfo");
        leftMMR = tPlayerLeft.Find("MMR");
        leftTotalScoreDis = tPlayerLeft.Find("ScoreDis").GetComponent<UILabel>();

        leftGradient = tAdapteH.Find("Gradient/GradientLeft").GetComponent<UISprite>();
        rightPlayerName = tPlayerRight.Find("PlayerName").GetComponent<UILabel>();
        rightPlayerCup = tPlayerRight.Find("Cup").GetComponent<UILabel>();
        rightAvatarNodeSc = tPlayerRight.Find("AvatarNodeSc").GetComponent<AvatarNodeSc>();
        rightWinTitle = tPlayerRight.Find("Winner");
        rightWinLight = tPlayerRight.Find("WinnerLight");
        rightTotalScore = tPlayerRight.Find("Score").GetComponent<UILabel>();
        rightCupChangeNum = tPlayerRight.Find("CupChangeNum").GetComponent<UILabel>();
        rightHintInfo = tPlayerRight.Find("HintInfo");
        rightMMR = tPlayerRight.Find("MMR");
        rightTotalScoreDis = tPlayerRight.Find("ScoreDis").GetComponent<UILabel>();
        rightGradient = tAdapteH.Find("Gradient/GradientRight").GetComponent<UISprite>();

        sprAwardBox = tAward.Find("CrateIcon/GoodsIcon").GetComponent<UISprite>();
        tAwardBoxFull = tAward.Find("BoxFull");
        gCrateIcon = tAward.Find("CrateIcon").gameObject;

        tAwardGoldFrom = tAward.Find("Reward/Gold");
        labAwardGoldFrom = tAwardGoldFrom.Find("GoldNum").GetComponent<UILabel>();
        tAwardGoldTo = tAward.Find("Gold");
        labAwardGoldTo = tAwardGoldTo.Find("GoldNum").GetComponent<UILabel>();

        // tAdapteH is reused as a cursor for the top anchor and then the bottom anchor.
        tAdapteH = transform.Find("Adapte_S/Anchor_Top");
        sprSceneType = tAdapteH.Find("Title").GetComponent<UISprite>();
        tAdapteH = transform.Find("Adapte_S/Anchor_Bottom");
        tBtnCell1 = tAdapteH.Find("BtnCell 1");
        tBtnCell2 = tAdapteH.Find("BtnCell 2");
        gBtnRematch = tBtnCell2.Find("BtnRematch").gameObject;
        gBtnNewMatch = tBtnCell2.Find("BtnNewMatch").gameObject;
        gBtnLeave = tBtnCell1.Find("BtnLeave").gameObject;
        gGoldNotEnough = tBtnCell2.Find("GoldNotEnough").gameObject;
        // Gold warning, countdown label and both button rows start hidden; DelayBtnAppear and the
        // rematch timer reveal them later.
        BubbleTools.SetActive(gGoldNotEnough, false);
        labRematchRemainTime = tBtnCell2.Find("RematchRemainTime").GetComponent<UILabel>();
        SetRematchRemainTime(false);
        BubbleTools.SetActive(tBtnCell1.gameObject, false);
        BubbleTools.SetActive(tBtnCell2.gameObject, false);

        m_NetMgr.SeneGameResultShowRequest();

        // A recovered session is finished once results are shown, so the recover flag is cleared.
        if (Game_GameStateMgr.CurRecoverState == State.RecoverState.Recovering)
        {
            Game_GameStateMgr.CurRecoverState = State.RecoverState.None;
        }

        ArenaCfgItem arenaCfgItem = Game_ConfigFileMgr.ArenaCfg[Game_GameStateMgr.ArenaId];
        // Rematch needs the arena entry fee; example: fee 100 with 80 coins leaves IsGoldEnough
        // false.
        if (arenaCfgItem.m_EntryFeesItem.m_Num <= Game_PlayerData.coin)
        {
            IsGoldEnough = true;
        }

        // Without enough gold the rematch is rejected up front and the room is left immediately.
        if (!IsGoldEnough)
        {
            Game_GameStateMgr.CurRematchState = State.RematchState.RematchReject;
            m_NetMgr.LeaveRoom();
        }
    }

    /// <summary>
    /// All three buttons use scale-tween click feedback.
    /// </summary>
    private void InitGenerateButtons()
    {
        ButtonBase.SetClickEvent(gBtnLeave, OnLeaveBtnClick, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(gBtnNewMatch, OnClickNewMatch, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(gBtnRematch, OnRematchBtnClick, ButtonBase.TweenType.TweenScale);
    }

    /// <summary>
    /// 设置UI结果信息
    /// </summary>
    private void SetResultInfo()
    {
        // Title sprite comes from the arena config's picture id.
        ArenaCfgItem arenaCfgItem = Game_ConfigFileMgr.ArenaCfg[Game_GameStateMgr.ArenaId];
        sprSceneType.spriteName = Game_ConfigFileMgr.PictureCfg[arenaCfgItem.m_TitlePId].m_Name;

        // Defaults used when the result carries no matching reward item; -1 for the box key means
        // no advanced reward was found.
        int selfAdvancedScore = -1;
        int selfExtraScore = 0;
        int opponExtraScore = 0;
        float selfExtraShootDis = -1f;
        float opponExtraShootDis = -1f;

        int selfArenaTotalCup = 0;
        int selfCupChangeNum = 0;
        int opponArenaTotalCup = 0;
        int opponCupChangeNum = 0;

        bool isSelfWin = false;
        bool isOppoWin = false;
        bool isDraw = false;

        CCGameResultStatus result = GameData.Instance().playSceneData.GameResult;
        CCRoomStatus room = GameData.Instance().playSceneData.RoomStatus;

        // Reward items of Type 0 and Id 0 are coins, shown doubled (Num 50 displays 100). Type 100
        // carries the box config key in its Id.
        for (int i = 0; i < result.RewardItemsCount; ++i)
        {
            CCItem item = result.GetRewardItems(i);
            if (item.Type == 0 && item.Id == 0)
                awardCoinNum = (int)item.Num * 2;
            else if (item.Type == 100)
                selfAdvancedScore = item.Id;
        }

        GameMgr.CalTotalScore(room, out selfExtraScore, out opponExtraScore, GameData.Instance().GameStateManager.GameMode == State.GameMode.Round);
        GameMgr.CalExtraShootDis(room, out selfExtraShootDis, out opponExtraShootDis, GameData.Instance().GameStateManager.GameMode == State.GameMode.Round);

        // Result state 0 means self won, 1 means opponent won, 2 means draw; on a draw neither win
        // flag is set.
        isSelfWin = (result.State == 0) ? true : false;
        isOppoWin = (result.State == 1) ? true : false;
        isDraw = (result.State == 2) ? true : false;

        selfArenaTotalCup = result.PlayerArenaTotalCup;
        selfCupChangeNum = result.PlayerArenaCurGainCup;
        opponArenaTotalCup = result.OpponArenaTotalCup;
        opponCupChangeNum = result.OpponArenaCurGainCup;
        euGameEndReason = (State.EuGameEndReason)result.Reason;
        // Either quit reason is re-derived from the author id: if the author is the P1 id it
        // becomes p1, otherwise p2.
        if (euGameEndReason == State.EuGameEndReason.eu_quit_game_p1 || euGameEndReason == State.EuGameEndReason.eu_quit_game_p2)
        {
            euGameEndReason = result.AuthorId == room.P1Data.BaseData.Id ? State.EuGameEndReason.eu_quit_game_p1 : State.EuGameEndReason.eu_quit_game_p2;
        }
        // Larger cup swings scroll longer; example: a change of -12 gives 1s, +5 gives 0.8s.
        float selfScroTime = Mathf.Abs(selfCupChangeNum) >= 10 ? 1f : 0.8f;
        float oppoScroTime = Mathf.Abs(opponCupChangeNum) >= 10 ? 1f : 0.8f;

        UnityEngine.Debug.Log("result.PlayerArenaTotalCup = " + selfArenaTotalCup);
        UnityEngine.Debug.Log("result.PlayerArenaCurGainCup = " + selfCupChangeNum);

        UnityEngine.Debug.Log("result.OpponArenaTotalCup = " + opponArenaTotalCup);
        UnityEngine.Debug.Log("result.OpponArenaCurGainCup = " + opponCupChangeNum);

        UnityEngine.Debug.Log(" Game_GameStateMgr.CurRematchState  = " + euGameEndReason);

        // A quit by player 2 makes a rematch impossible, so the state is set to rejected before
        // the buttons appear.
        if (euGameEndReason == State.EuGameEndReason.eu_quit_game_p2)
        {
            Game_GameStateMgr.CurRematchState = State.RematchState.RematchReject;   // 重赛失败
        }

        // Hides MMR, cup and cup-change nodes on both sides; DelayLabScroll reveals them when each
        // side's scroll begins.
        SetActiveTrans(new Transform[] { leftMMR, leftPlayerCup.transform, leftCupChangeNum.transform,
      rightMMR, rightPlayerCup.transform, rightCupChangeNum.transform}, false);

        // Position 0 places self as P1 on the left; otherwise self is P2 on the right. The
        // opponent always scrolls first at delayTime and self after the opponent's scroll.
        // Example: delay 0.8 with oppo 0.8 starts self at 1.6, and with self 1.0 the hint shows at
        // 2.6.
        if ((int)GameMgr.Instance.SelfPosition == 0)
        {
            SetLeftPlayerInfo(new UserBaseItem(room.P1Data.BaseData), true, isSelfWin, selfExtraScore, selfExtraShootDis, selfArenaTotalCup, selfCupChangeNum, oppoScroTime + delayTime, selfScroTime);
            SetRightPlayerInfo(new UserBaseItem(room.P2Data.BaseData), false, isOppoWin, opponExtraScore, opponExtraShootDis, opponArenaTotalCup, opponCupChangeNum, delayTime, oppoScroTime);

            StartCoroutine(DelayHintInfo(delayTime + selfScroTime + oppoScroTime, leftHintInfo, rightHintInfo, euGameEndReason));
        }
        else
        {
            SetLeftPlayerInfo(new UserBaseItem(room.P2Data.BaseData), false, isOppoWin, opponExtraScore, opponExtraShootDis, opponArenaTotalCup, opponCupChangeNum, delayTime, oppoScroTime);
            SetRightPlayerInfo(new UserBaseItem(room.P1Data.BaseData), true, isSelfWin, selfExtraScore, selfExtraShootDis, selfArenaTotalCup, selfCupChangeNum, oppoScroTime + delayTime, selfScroTime);

            StartCoroutine(DelayHintInfo(delayTime + selfScroTime + oppoScroTime, rightHintInfo, leftHintInfo, euGameEndReason));
        }

        // Rewards exist only on a win; loss and draw skip straight to buttons and sound.
        if (isSelfWin)
        {
            labAwardGoldFrom.text = awardCoinNum.ToString();

            // 设置Box奖励  
            BoxCfgItem boxCfgItem = Game_ConfigFileMgr.BoxCfg[selfAdvancedScore];
            // With a box config the crate is hidden and revealed later by DelayRewardCrate.
            // Without one, the icon turns black and the slots-full text shows at once.
            if (boxCfgItem != null)
            {
                sprAwardBox.color = Color.white;
                sprAwardBox.spriteName = Game_ConfigFileMgr.PictureCfg[boxCfgItem.m_IconId].m_Name;
                NGUITools.SetActive(tAwardBoxFull.gameObject, false);
                IsShowCrate = true;
                BubbleTools.SetActive(gCrateIcon, false);
            }
            else
            {
                sprAwardBox.color = Color.black;
                NGUITools.SetActive(tAwardBoxFull.gameObject, true);
                BubbleTools.SetActive(gCrateIcon, true);
            }

            // Reward reveal is staggered from the end of both cup scrolls: award at T, gold at
            // T+0.4, crate at T+0.8; with T = 2.6 that is 2.6, 3.0 and 3.4.
            StartCoroutine(DelayAwardAppear(delayTime + selfScroTime + oppoScroTime));
            StartCoroutine(DelayRewardGold(delayTime + selfScroTime + oppoScroTime + 0.4f));
            if (IsShowCrate)
            {
                StartCoroutine(DelayRewardCrate(delayTime + selfScroTime + oppoScroTime + 0.8f));
            }

            if (boxCfgItem != null && BaseMgr<BoxMgr>.Instance != null)
            {
                BaseMgr<BoxMgr>.Instance.OnVsBoxGet(boxCfgItem.m_Id);
            }
        }

        // Buttons appear before the reward finishes: on a win T-0.4 (2.2 for T = 2.6), otherwise
        // T-1.2 (1.4).
        StartCoroutine(DelayBtnAppear(delayTime + selfScroTime + oppoScroTime - (isSelfWin ? 0.4f : 1.2f)));

        // Reports the outcome and both scores to the arena manager when that manager exists.
        if (BaseMgr<ArenaMgr>.Instance != null)
        {
            BaseMgr<ArenaMgr>.Instance.OnCompleteGame(isSelfWin);
            BaseMgr<ArenaMgr>.Instance.OnTotalScore(true, selfExtraScore);
            BaseMgr<ArenaMgr>.Instance.OnTotalScore(false, opponExtraScore);
        }

        PlaySound(isSelfWin);

    }
    /// <summary>
    /// Redraws the buttons from IsGoldEnough and the current rematch state. Lack of gold overrides
    /// every state: New Match is shown but greyed out, and the method returns early.
    /// </summary>
    private void SetRematchStatus()
    {
        if (IsGoldEnough == false)
        {
            BubbleTools.SetActive(gBtnRematch, false, true);
            BubbleTools.SetActive(gBtnNewMatch, true, true);
            NGUITools.SetActive(labRematchRemainTime.gameObject, false);
            WidgetUtil.SetButtonActive(gBtnNewMatch, false
                , TextColorUtil.IconColorType.Yellow
                , TextColorUtil.IconColorType.Yellow_Gray);
            return;
        }
        else
        {
            // 隐藏金币不足的提示按钮
            if (gGoldNotEnough.activeInHierarchy == true)
            {
                BubbleTools.SetActive(gGoldNotEnough, false);
            }
        }

        switch (Game_GameStateMgr.CurRematchState)
        {
            // No answer yet: Rematch is offered with the countdown visible.
            case State.RematchState.RematchNone:
                NGUITools.SetActive(gBtnRematch, true);
                NGUITools.SetActive(gBtnNewMatch, false);
                NGUITools.SetActive(labRematchRemainTime.gameObject, true);
                break;
            // Rematch requested: both Leave and Rematch are greyed out while the reply is awaited,
            // and the countdown is hidden.
            case State.RematchState.RematchAgree:
                NGUITools.SetActive(gBtnRematch, true);
                NGUITools.SetActive(gBtnNewMatch, false);
                NGUITools.SetActive(labRematchRemainTime.gameObject, false);
                WidgetUtil.SetButtonActive(gBtnLeave, false
                    , TextColorUtil.IconColorType.Blue
                    , TextColorUtil.IconColorType.Blue_Gray);
                WidgetUtil.SetButtonActive(gBtnRematch, false
                    , TextColorUtil.IconColorType.Yellow
                    , TextColorUtil.IconColorType.Yellow_Gray);
                break;
            // Reject or timeout: Rematch becomes New Match, and Leave is re-enabled in case an
            // earlier agree greyed it out.
            case State.RematchState.RematchReject:
                BubbleTools.SetActive(gBtnRematch, false, true);
                BubbleTools.SetActive(gBtnNewMatch, true, true);
                NGUITools.SetActive(labRematchRemainTime.gameObject, false);
                WidgetUtil.SetButtonActive(gBtnLeave, true
                    , TextColorUtil.IconColorType.Blue
                    , TextColorUtil.IconColorType.Blue_Gray);
                break;
        }
    }
    /// <summary>
    /// Called when the source gold scroll ends: moves the Reward/Reward node to x = 0, keeping y
    /// and z, and hides the gold source node.
    /// </summary>
    private void OnFinishGoldFly()
    {
        Transform container = transform.Find("Adapte_S/Container");
        Transform tAward = container.Find("Award");

        Transform tReward = tAward.Find("Reward/Reward");
        Vector3 v = tReward.localPosition;
        v.x = 0;
        tReward.localPosition = v;

        NGUITools.SetActive(tAwardGoldFrom.gameObject, false);
    }

    /// <summary>
    /// 设置隐藏/显示
    /// </summary>
    private void SetActiveTrans(Transform[] trans, bool isActive)
    {
        // Null entries are skipped, so a missing optional node does not stop the rest from
        // toggling.
        foreach (Transform tran in trans)
        {
            if (null != tran)
                BubbleTools.SetActive(tran.gameObject, isActive, true);
        }
    }

    /// <summary>
    /// Enables only the label component; the GameObject's active state is handled separately by
    /// SetRematchStatus.
    /// </summary>
    private void SetRematchRemainTime(bool isEnable)
    {
        labRematchRemainTime.enabled = isEnable;
    }

    /// <summary>
    /// Hides whichever side's hint is currently active; either may be the one shown by
    /// DelayHintInfo.
    /// </summary>
    private void OnCloseHintInfo()
    {
        if (NGUITools.GetActive(leftHintInfo.gameObject))
        {
            BubbleTools.SetActive(leftHintInfo.gameObject, false, true);
        }
        if (NGUITools.GetActive(rightHintInfo.gameObject))
        {
            BubbleTools.SetActive(rightHintInfo.gameObject, false, true);
        }
    }

    /// <summary>
    /// Fixes the deadline when the buttons appear. If player 2 quit, the deadline is "now", so
    /// PanelUpdate quickly treats it as a timeout, and the countdown label is never enabled.
    /// </summary>
    private void StartRematchTiming()
    {

        if (euGameEndReason == State.EuGameEndReason.eu_quit_game_p2)
        {
            Game_InteractData.RematchEndTime = TimeUtil.CurrentTimeMills_Server();
        }
        else
        {
            SetRematchRemainTime(true);
            Game_InteractData.RematchEndTime = Game_GameStateMgr.RematchWaitTime + TimeUtil.CurrentTimeMills_Server();
        }

        // Arms PanelUpdate; until this is set, no countdown or timeout can happen.
        isStartRematchTiming = true;
    }

    private void SetGoldNotEnough()
    {
        if (IsGoldEnough == false)
        {
            BubbleTools.SetActive(gGoldNotEnough, true, true);
        }
    }

    /// <summary>
    /// Fills the left column. The cup label scrolls between totalCup and totalCup - curGainCup,
    /// clamped at 0: total 110 with gain 15 gives 95, and total 10 with gain 20 gives 0. The change
    /// label scrolls between 0 and |curGainCup|, with its sign taken from isWin.
    /// </summary>
    private void SetLeftPlayerInfo(UserBaseItem userBaseItem, bool isSelf, bool isWin
    , int intTotalScore, float totalScoreDis, int totalCup, int curGainCup, float labScrollDelayTime, float labScrollTime)
    {
        NGUITools.SetActive(leftWinTitle.gameObject, isWin);
        NGUITools.SetActive(leftWinLight.gameObject, isWin);
        // A distance label shows only for a positive distance; a value of 0 or -1 hides it.
        NGUITools.SetActive(leftTotalScoreDis.gameObject, totalScoreDis > 0);

        leftAvatarNodeSc.UpdateInfo(userBaseItem, true);
        // Name resolution passes the shared opponent name fields by reference for both sides.
        leftPlayerName.text = userBaseItem.GetRealName(ref Game_InteractData.Oppo_UsingName, ref Game_InteractData.Oppo_UsingRobotName);
        leftTotalScore.text = intTotalScore.ToString();
        // Three decimal places: 12.5 shows as "12.500".
        leftTotalScoreDis.text = string.Format("{0:0.000}", totalScoreDis);

        leftPlayerCup.text = totalCup.ToString();
        StartCoroutine(DelayLabScroll(labScrollDelayTime, new Transform[] { leftMMR, leftPlayerCup.transform }, leftPlayerCup, totalCup, Mathf.Max(0, totalCup - curGainCup), labScrollTime, "{0:0}"));
        // A draw has isWin false, so its change is prefixed "-".
        StartCoroutine(DelayLabScroll(labScrollDelayTime, new Transform[] { leftMMR, leftCupChangeNum.transform }, leftCupChangeNum, 0, Mathf.Abs(curGainCup), labScrollTime, isWin ? "+{0:0}" : "-{0:0}"));
        leftCupChangeNum.color = isWin ? redColor : greenColor;

        leftGradient.color = isSelf ? colGradient_Self : colGradient_Oppo;
    }

    /// <summary>
    /// Mirror of SetLeftPlayerInfo for the right column; keep the two in step when editing either.
    /// </summary>
    private void SetRightPlayerInfo(UserBaseItem userBaseItem, bool isSelf, bool isWin
    , int intTotalScore, float totalScoreDis, int totalCup, int curGainCup, float labScrollDelayTime, float labScrollTime)
    {
        NGUITools.SetActive(rightWinTitle.gameObject, isWin);
        NGUITools.SetActive(rightWinLight.gameObject, isWin);
        NGUITools.SetActive(rightTotalScoreDis.gameObject, totalScoreDis > 0);

        rightAvatarNodeSc.UpdateInfo(userBaseItem, true);
        rightPlayerName.text = userBaseItem.GetRealName(ref Game_InteractData.Oppo_UsingName, ref Game_InteractData.Oppo_UsingRobotName);
        rightTotalScore.text = intTotalScore.ToString();
        rightTotalScoreDis.text = string.Format("{0:0.000}", totalScoreDis);

        rightPlayerCup.text = totalCup.ToString();
        StartCoroutine(DelayLabScroll(labScrollDelayTime, new Transform[] { rightMMR, rightPlayerCup.transform }, rightPlayerCup, totalCup, Mathf.Max(0, totalCup - curGainCup), labScrollTime, "{0:0}"));
        StartCoroutine(DelayLabScroll(labScrollDelayTime, new Transform[] { rightMMR, rightCupChangeNum.transform }, rightCupChangeNum, 0, Mathf.Abs(curGainCup), labScrollTime, isWin ? "+{0:0}" : "-{0:0}"));
        
        rightCupChangeNum.color = isWin ? redColor : greenColor;

        rightGradient.color = isSelf ? colGradient_Self : colGradient_Oppo;
    }

    /// <summary>
    /// Leaving also drops the room before loading the main scene.
    /// </summary>
    private void OnLeaveBtnClick(ButtonBase btnBase)
    {
        m_NetMgr.LeaveRoom();
        UILoadingLogic.LoadToMainScene();
    }

    /// <summary>
    /// Optimistically sets the state to agree and greys out the buttons; a later reject or timeout
    /// flips them back.
    /// </summary>
    private void OnRematchBtnClick(ButtonBase btnBase)
    {
        // 发送重赛申请, 等待返回
        m_NetMgr.SendRematchRequest(State.RematchState.RematchAgree);
        Game_GameStateMgr.CurRematchState = State.RematchState.RematchAgree;

        SetRematchStatus();
    }

    /// <summary>
    /// Marks a new match so the main scene can react after loading.
    /// </summary>
    private void OnClickNewMatch(ButtonBase btnBase)
    {
        m_NetMgr.LeaveRoom();
        Game_InteractData.IsNewMatch = true;
        UILoadingLogic.LoadToMainScene();

    }

    /// <summary>
    /// Hides a cup-change label once its scroll completes; cup-total scrolls also land here but
    /// match neither branch.
    /// </summary>
    private void OnFinishNumberScroll(GameObject obj)
    {
        if (object.ReferenceEquals(obj, leftCupChangeNum.gameObject))
        {
            leftCupChangeNum.enabled = false;
        }
        else if (object.ReferenceEquals(obj, rightCupChangeNum.gameObject))
        {
            rightCupChangeNum.enabled = false;
        }
    }

    //===================
    // Inherted Function
    //===================
    public override float FadeIn()
    {
        return 0;
    }

    /// <summary>
    /// Destroys the panel immediately, or after UnFadeOutTime when dontDestroy is set; it reports
    /// no fade duration.
    /// </summary>
    public override float FadeOut(bool dontDestroy = false)
    {

        Debug.Log("---------------------------------- UIGameResult FadeOut -------------------------------------------");
        DestroySelf(dontDestroy ? UnFadeOutTime : 0);

        return 0;
    }

    //===================
    // Self Function
    //===================
    private void OppoScore()
    {

    }

    private void OppoScore_To_SelfScore()
    {

    }

    private void SelftScore_To_Glod()
    {

    }

    /// <summary>
    /// Localises the three button captions and the slots-full text by hierarchy path.
    /// </summary>
    public override void UpdateLanguage()
    {
        Transform tAdapteH = transform.Find("Adapte_S/Anchor_Bottom");
        LanguageUtil.SetText(tAdapteH.Find("BtnCell 1/BtnLeave/BtnIcon/BtnInfo"), "BT_Leave");
        LanguageUtil.SetText(tAdapteH.Find("BtnCell 2/BtnRematch/BtnIcon/BtnInfo"), "BT_Rematch");
        LanguageUtil.SetText(tAdapteH.Find("BtnCell 2/BtnNewMatch/BtnIcon/BtnInfo"), "BT_New_Match");

        LanguageUtil.SetText(tAwardBoxFull, "Info_Box_Crate_Slots_Full");
    }
    /// <summary>
    /// During the box-opening step, shows the tutorial mask and gives the Leave button the mask's
    /// depth value; otherwise it hides the mask.
    /// </summary>
    public override void UpdateTutorial()
    {
        Transform tAdapteF = transform.Find("Adapte_F");
        UIWidget uiTutorialMask = tAdapteF.Find("TutorialMask").gameObject.GetComponent<UIWidget>();
        if (Sniper.Tutorial.TutorialInfoMgr.GetTutorialStep() == Sniper.Tutorial.TutorialStep.tutorial_open_box)
        {
            NGUITools.SetActive(uiTutorialMask.gameObject, true);
            tAdapteF = transform.Find("Adapte_S/Anchor_Bottom");
            MaskUtil.SetWidgetDepth(tAdapteF.Find("BtnCell 1/BtnLeave"), uiTutorialMask.depth);
        }
        else
        {
            NGUITools.SetActive(uiTutorialMask.gameObject, false);
        }
    }

    /// <summary>
    /// 播放打开界面时的结果相关的音乐
    /// </summary>
    public void PlaySound(bool isWin)
    {
        if (this.soundResult == null)
        {
            this.soundResult = new Sniper.Audio.Sound_Result();
        }

        if (isWin)
        {
            this.soundResult.PlayWin();
        }
        else
        {
            this.soundResult.PlayLose();
        }
    }
}
