/*
 * Drives the matchmaking panel from the match request to loading the match scene. Init sends the
 * match-enter request, gathers widgets and wires the cancel button, and UpdateAfterStart builds a
 * column of avatar cells from MatchAvatarMgr data for MatchSearchingCtrl to scroll. FadeIn plays
 * the enter sound and, after 0.3 s, clears isWaitFadeIn so that PanelUpdate starts the scroll and
 * cycles the Searching label. UpdateVal reacts to the match state. On success the opponent's data
 * is written into the cell at wanted_Index. When MatchSearchingCtrl raises onCompleteSearching,
 * the enemy name and versus strip are shown, the entry fees and reward are animated, the panel
 * fades and the game scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sniper;
using Sniper.Mgr;
using Sniper.FileType;
using Sniper.FileType.ConfigItem;
using Sniper.FileType.UserItem;
using Sniper.Avatar;
using Sniper.Util;
using Sniper.Audio;

public class UIMatching : PanelBase
{
    AvatarNodeSc enemyAvatarNodeSc = null;
    List<AvatarNodeSc> searching_AvatarNodeSc = new List<AvatarNodeSc>();
    List<SimpleUserData> searching_SimpleUserData = new List<SimpleUserData>();
    GameObject cancelBtn = null;
    UIPanel m_PanelEnemyAvatar = null;
    MatchSearchingCtrl matchSearchingCtrl = null;
    UIGrid m_UIGrid = null;
    public BubbleCellBase[] bubbleCellBases;
    private float changeAvatarTime = 0.0f;

    bool isSearching = true;
    bool isMatchSuccess = false;
    bool isWaitFadeIn = true;

    /// <summary>
    /// Seconds each Searching text stays on screen. PanelUpdate indexes strSearch with searchTime
    /// divided by this value, wrapping every four steps.
    /// </summary>
    float refreshInterval = 0.8f;
    string[] strSearch = { "Searching", "Searching.", "Searching..", "Searching..." };
    UILabel labSearch = null;
    float searchTime = 0.0f;
    int currentSearchIndex = 0;
    Sound_Match soundMatch;

    /// <summary>
    /// Runs the reveal sequence after the opponent is shown. After delay (0.8 s from ShowEnemyInfo)
    /// the fee panels appear. 0.3 s later the fee and reward numbers animate over 1.6 s and coin
    /// particles fly from both players' gold to the reward gold. After another 2 s the panel fades
    /// over 0.3 s, and 0.2 s later the game scene for the current arena is loaded, 3.3 s after the
    /// call in total.
    /// </summary>
    IEnumerator DelayTweenNumber(float delay)
    {
        yield return new WaitForSeconds(delay);

        ArenaCfgItem arenalInfo = Game_ConfigFileMgr.ArenaCfg[Game_GameStateMgr.ArenaId];
        Transform tContainer = transform.Find("Adapte_S");
        Transform tEnemy = tContainer.Find("Anchor_R/Enemy");
        Transform tPlayer = tContainer.Find("Anchor_L/Player");
        Transform tPlayerFree = tPlayer.Find("Free");
        if (null != tPlayerFree)
        {
            NGUITools.SetActive(tPlayerFree.gameObject, true);
        }
        Transform tEnemyFree = tEnemy.Find("Free");
        if (null != tEnemyFree)
        {
            NGUITools.SetActive(tEnemyFree.gameObject, true);
        }

        yield return new WaitForSeconds(0.3f);

        UILabel labFreePlayer = tPlayer.Find("Free/GoldNum").GetComponent<UILabel>();
        if (null != labFreePlayer)
        {
            TweenNumber.StartScroll(labFreePlayer, 0, (int)arenalInfo.m_EntryFeesItem.m_Num, 1.6f);
        }
        UILabel labFreeEnemy = tEnemy.Find("Free/GoldNum").GetComponent<UILabel>();
        if (null != labFreeEnemy)
        {
            TweenNumber.StartScroll(labFreeEnemy, 0, (int)arenalInfo.m_EntryFeesItem.m_Num, 1.6f);
        }
        UILabel labRewardNum = tContainer.Find("Anchor_Bottom/Reward/GoldNum").GetComponent<UILabel>();
        if (null != labRewardNum)
        {
            // The reward is both entry fees together, for example 200 for a fee of 100.
            TweenNumber.StartScroll(labRewardNum, (int)arenalInfo.m_EntryFeesItem.m_Num * 2, 0, 1.6f);
        }
        Transform tReward = tContainer.Find("Anchor_Bottom/Reward");
        NGUITools.SetActive(tReward.gameObject, true);
        Transform tGold = tContainer.Find("Anchor_Bottom/Reward/Gold");
        Transform tPlayerGold = tPlayer.Find("Free/Gold");
        Transform tEnemyGold = tEnemyFree.Find("Gold");
        UINotify.Instance.EnableCurrenryParticle(Item.ItemId.Currency.Coin, (int)arenalInfo.m_EntryFeesItem.m_Num, tPlayerGold, tGold);
        UINotify.Instance.EnableCurrenryParticle(Item.ItemId.Currency.Coin, (int)arenalInfo.m_EntryFeesItem.m_Num, tEnemyGold, tGold);

        yield return new WaitForSeconds(2f);

        TweenPanelAlpha.StartScroll(GetComponent<UIPanel>(), 0f, 1f, 0.3f);

        yield return new WaitForSeconds(0.2f);
        Game_InteractData.Match_ArenalId = Game_GameStateMgr.ArenaId;
        UILoadingLogic.LoadToGameScene(SceneNameUtil.GetSceneTypeByRoomId(Game_GameStateMgr.ArenaId).ToString());
    }

    IEnumerator DelayFadeIn(float delay)
    {
        yield return new WaitForSeconds(delay);
        isWaitFadeIn = false;
        soundMatch.PlaySearch();
    }

    /// <summary>
    /// Removes RefreshAvatar from MatchAvatarMgr, where InitGenerateEnemyAvatar registered it.
    /// OnDestroy calls this so the manager stops calling into this panel.
    /// </summary>
    void Disable()
    {
        BaseMgr<MatchAvatarMgr>.Instance.Do_OnRefresh(RefreshAvatar, false);
    }

    void OnDestroy()
    {
        Disable();
    }
    /// <summary>
    /// StartMatch sends the request first. InitMatchingInfo must precede InitGenerateButtons and
    /// SetMatchingInfo, which use the cancelBtn it finds.
    /// </summary>
    protected override void Init()
    {
        StartMatch();
        InitMatchingInfo();
        InitGenerateButtons();

        SetMatchingInfo();
    }

    protected override void UpdateAfterStart()
    {
        // Keeps the enemy avatar scroll panel two depth steps above this panel before its cells
        // are built.
        m_PanelEnemyAvatar.depth = Depth + 2;
        InitGenerateEnemyAvatar();
    }

    public override void UpdateVal()
    {
        // Only MatchComplete and MatchNone are handled; other states leave the panel as it is.
        switch (GameData.Instance().GameStateManager.g_euMatchState)
        {
            case State.MatchState.MatchComplete:
                OnMatchSuccess();
                break;
            case State.MatchState.MatchNone:
                OnMatchFail();
                break;
        }
    }
    protected override void PanelUpdate()
    {
        // Nothing runs until DelayFadeIn clears isWaitFadeIn, and it stops once
        // OnCompleteSearching clears isSearching. The scroll tween is re-enabled each frame until
        // a match succeeds.
        if (isSearching && !isWaitFadeIn)
        {
            if (!isMatchSuccess)
            {
                if (!matchSearchingCtrl.m_TweenPosition.enabled)
                {
                    matchSearchingCtrl.m_TweenPosition.enabled = true;
                }
            }
            searchTime += Time.deltaTime;
            // For searchTime 2.5: 2.5 / 0.8 = 3.125, giving index 3; at 3.3 the quotient 4 wraps
            // to index 0.
            currentSearchIndex = (int)(searchTime / refreshInterval) % strSearch.Length;
            labSearch.text = strSearch[currentSearchIndex];
        }
    }

    public override void OnEscapeKeyPressed()
    {
        // Escape cancels only while the cancel button is visible, so not in the tutorial match and
        // not after a match has succeeded.
        if (NGUITools.GetActive(cancelBtn.gameObject))
        {
            OnCancelBtnClick();
        }
    }

    public override float FadeIn()
    {
        // Created lazily here, so FadeIn must run before anything else uses soundMatch.
        if (soundMatch == null)
        {
            soundMatch = new Sound_Match();
        }
        soundMatch.PlayEnter();

        for (int i = 0, max = bubbleCellBases.Length; i < max; i++)
        {
            BubbleTools.SetActive(bubbleCellBases[i].gameObject, true);
        }
        StartCoroutine(DelayFadeIn(0.3f));
        return 0.5f;
    }

    public override float FadeOut(bool dontDestroy = false)
    {
        return base.FadeOut(dontDestroy);
    }

    void OnCancelBtnClick(ButtonBase btnBase = null)
    {
        Debug.LogError("OnCancelBtnClick-> " + GameData.Instance().GameStateManager.g_euMatchState);
        // A cancel request is sent only while the match is neither complete nor confirmed. The
        // search sound is stopped and the panel disabled in every case.
        if (GameData.Instance().GameStateManager.g_euMatchState != State.MatchState.MatchComplete)
        {
            if (GameData.Instance().GameStateManager.g_euMatchState != State.MatchState.MatchConfirm)
            {
                m_NetMgr.SendMatchCancel();
            }
        }

        soundMatch.StopSearch();
        UIMgr.Instance.DisablePanel(type, false);
    }

    void InitMatchingInfo()
    {
        ArenaCfgItem arenaData = Game_ConfigFileMgr.ArenaCfg[Game_GameStateMgr.ArenaId];
        // Without arena config the method returns early, leaving the enemy widgets and cancelBtn
        // unset.
        if (arenaData == null)
        {
            Debug.LogError("Tour " + Game_GameStateMgr.ArenaId + "   error");
            return;
        }

        Transform tf = transform.Find("Adapte_S");

        //Player Info
        Transform playerAnchor = tf.Find("Anchor_L/Player");
        AvatarNodeSc playerAvatarNodeSc = playerAnchor.Find("Avatar/AvatarNodeSc").GetComponent<AvatarNodeSc>();
        if (null != playerAvatarNodeSc)
        {
            playerAvatarNodeSc.UpdateInfo(Game_PlayerData.BaseItem, true);
        }

        UILabel labPlayerName = playerAnchor.Find("PlayerInfoContainer/Name").GetComponent<UILabel>();
        if (null != labPlayerName)
        {
            labPlayerName.text = GameData.Instance().PlayerData.name;
        }
        Transform playerFreeAnchor = playerAnchor.Find("Free");
        if (null != playerFreeAnchor)
        {
            NGUITools.SetActive(playerFreeAnchor.gameObject, false);
        }

        //Enemy Info
        Transform enemyAnchor = tf.Find("Anchor_R/Enemy");
        UILabel labEnemyName = enemyAnchor.Find("PlayerInfoContainer/Name").GetComponent<UILabel>();
        // The enemy name stays hidden and the Searching label visible until ShowEnemyInfo swaps
        // them.
        labEnemyName.enabled = false;
        labSearch = enemyAnchor.Find("PlayerInfoContainer/Searching").GetComponent<UILabel>();
        labSearch.enabled = true;
        Transform enemyFreeAnchor = enemyAnchor.Find("Free");
        if (null != enemyFreeAnchor)
        {
            NGUITools.SetActive(enemyFreeAnchor.gameObject, false);
        }

        enemyAvatarNodeSc = enemyAnchor.Find("Avatar/Panel/AvatarNodeSc").GetComponent<AvatarNodeSc>();
        enemyAvatarNodeSc.SetEnablePlayerTex(false);
        m_PanelEnemyAvatar = enemyAnchor.Find("Avatar/Scroll View").GetComponent<UIPanel>();
        m_UIGrid = enemyAnchor.Find("Avatar/Scroll View/Grid").GetComponent<UIGrid>();

        cancelBtn = tf.Find("Anchor_Bottom/CancelBtn").gameObject;

        changeAvatarTime = 0.0f;

        UISprite sprStageTitle = tf.Find("Anchor_Top/FieldTitle").GetComponent<UISprite>();
        sprStageTitle.spriteName = Game_ConfigFileMgr.PictureCfg[arenaData.m_TitlePId].m_Name;
        // The stage title sprite is enabled only in the tutorial match scene.
        sprStageTitle.enabled = (SceneNameUtil.TutorialMatch == Application.loadedLevelName);

        Transform reward = tf.Find("Anchor_Bottom/Reward");
        NGUITools.SetActive(reward.gameObject, false);

        tf = transform.Find("Adapte_H");
        NGUITools.SetActive(tf.Find("Strip/VsCtrl").gameObject, false);

        // Starting at one interval makes the first shown text index 1 rather than 0.
        searchTime = refreshInterval;
    }

    void InitGenerateEnemyAvatar()
    {
        // Needs at least one search entry, since the last cell copies entry 0.
        BaseMgr<MatchAvatarMgr>.Instance.Shuffle();

        SimpleUserData[] searchDatas = BaseMgr<MatchAvatarMgr>.Instance.GetSearchMatchSimpleUserData();
        for (int i = 0, imax = searchDatas.Length; i < imax; i++)
        {
            searching_SimpleUserData.Add(searchDatas[i]);
        }

        // The existing first grid cell becomes 001 and is cloned N times with three-digit names,
        // so N entries give N+1 cells; for N = 4 they are 001 to 005.
        GameObject cell1st = m_UIGrid.transform.GetChild(0).gameObject;
        cell1st.name = "001";
        searching_AvatarNodeSc.Add(cell1st.transform.Find("AvatarNodeSc").GetComponent<AvatarNodeSc>());

        for (int i = 1, imax = searching_SimpleUserData.Count + 1; i < imax; i++)
        {
            GameObject newCell = Instantiate(cell1st) as GameObject;
            newCell.name = string.Format("{0:000}", i + 1);            
            newCell.transform.parent = cell1st.transform.parent;
            newCell.transform.localScale = Vector3.one;
            searching_AvatarNodeSc.Add(newCell.transform.Find("AvatarNodeSc").GetComponent<AvatarNodeSc>());
        }
        m_UIGrid.Reposition();


        for (int i = 0, imax = searching_SimpleUserData.Count; i < imax; i++)
        {
            searching_AvatarNodeSc[i].UpdateInfo(searching_SimpleUserData[i], true);
            searching_AvatarNodeSc[i].SetActiveFrame(false);
        }

        // The extra last cell repeats entry 0, so after the tween moves the grid by N cell heights
        // the first slot shows the same avatar it started with.
        searching_AvatarNodeSc[searching_AvatarNodeSc.Count - 1].UpdateInfo(searching_SimpleUserData[0], true);
        searching_AvatarNodeSc[searching_AvatarNodeSc.Count - 1].SetActiveFrame(false);


        matchSearchingCtrl = m_UIGrid.gameObject.GetComponent<MatchSearchingCtrl>();
        matchSearchingCtrl.Init();
        matchSearchingCtrl.onCompleteSearching += OnCompleteSearching;
        matchSearchingCtrl.cellHeight = (int)m_UIGrid.cellHeight;
        matchSearchingCtrl.maxIndex = searching_SimpleUserData.Count;

        matchSearchingCtrl.m_TweenPosition.enabled = false;
        // The scroll covers N cell heights at 0.2 s per entry, for example 0.8 s for four entries.
        // It stays disabled until PanelUpdate enables it after fade-in.
        matchSearchingCtrl.m_TweenPosition.duration = searching_SimpleUserData.Count * 0.2f;
        matchSearchingCtrl.m_TweenPosition.from = Vector3.zero;
        matchSearchingCtrl.m_TweenPosition.to = new Vector3(0, m_UIGrid.cellHeight * searching_SimpleUserData.Count, 0);

        BaseMgr<MatchAvatarMgr>.Instance.Do_OnRefresh(RefreshAvatar, true);
    }

    void InitGenerateButtons()
    {
        ButtonBase.SetClickEvent(cancelBtn, OnCancelBtnClick);
    }

    void SetMatchingInfo()
    {
        if (Application.loadedLevelName.Equals(SceneNameUtil.TutorialMatch))
        {
            NGUITools.SetActive(cancelBtn.gameObject, false);
        }
    }

    void StartMatch()
    {
        m_NetMgr.SendMatchEnterRequest(Game_GameStateMgr.RoomType, Game_GameStateMgr.ArenaId);
    }

    void OnMatchSuccess()
    {
        isMatchSuccess = true;
        matchSearchingCtrl.OnMatchSuccess();
        // The opponent's data overwrites the cell at MatchSearchingCtrl's wanted_Index, read after
        // its OnMatchSuccess call.
        searching_AvatarNodeSc[matchSearchingCtrl.wanted_Index].UpdateInfo(Game_PlaySceneData.RoomStatus.P2Data.BaseData, true);
        cancelBtn.SetActive(false);
        if (BaseMgr<ArenaMgr>.Instance != null)
        {
            UserBaseItem BaseItem = new UserBaseItem(Game_PlaySceneData.RoomStatus.P2Data.BaseData);
            // ArenaMgr is told whether the opponent is an AI, as derived from the opponent's base
            // data.
            BaseMgr<ArenaMgr>.Instance.OnMatchSuccess(Game_GameStateMgr.ArenaId, BaseItem.IsAI());
        }
    }

    void OnMatchFail()
    {
        soundMatch.StopSearch();
    }

    void OnCompleteSearching()
    {
        soundMatch.StopSearch();
        soundMatch.PlayFindout();
        // Clearing isSearching stops the label cycling and scroll handling in PanelUpdate.
        isSearching = false;
        ShowEnemyInfo();
    }

    void ShowEnemyInfo()
    {
        Transform tf = transform.Find("Adapte_S");
        Transform enemyAnchor = tf.Find("Anchor_R/Enemy");
        Transform playerAnchor = tf.Find("Anchor_L/Player");
        labSearch.enabled = false;
        UILabel labEnemyName = enemyAnchor.Find("PlayerInfoContainer/Name").GetComponent<UILabel>();

        if (null != labEnemyName)
        {
            labEnemyName.enabled = true;
            // GetRealName also receives the opponent name fields of Game_InteractData by
            // reference.
            labEnemyName.text = new UserBaseItem(Game_PlaySceneData.RoomStatus.P2Data.BaseData).GetRealName(ref Game_InteractData.Oppo_UsingName, ref Game_InteractData.Oppo_UsingRobotName);
        }

        // Hide the former Strip Effect
        tf = transform.Find("Adapte_H");
        Transform stripLight1 = tf.Find("Strip/StripLight 1");
        if (null != stripLight1)
        {
            NGUITools.SetActive(stripLight1.gameObject, false);
        }
        Transform stripLight2 = tf.Find("Strip/StripLight 2");
        if (null != stripLight2)
        {
            NGUITools.SetActive(stripLight2.gameObject, false);
        }

        // Show the VsCtrl info
        NGUITools.SetActive(tf.Find("Strip/VsCtrl").gameObject, true);

        UITweener tweenAvatar = enemyAnchor.Find("Avatar").GetComponent<UITweener>();
        if (null != tweenAvatar)
        {
            // The enemy avatar tween is reset to its start and stopped before the fee animation
            // begins.
            tweenAvatar.ResetToBeginning();
            tweenAvatar.enabled = false;
        }
        StartCoroutine(DelayTweenNumber(0.8f));
    }

    void RefreshAvatar()
    {
        // Rewrites cells 0 to N-1 from the stored data when MatchAvatarMgr raises its refresh. The
        // extra last cell and the frame settings are left unchanged.
        for (int i = 0, imax = searching_SimpleUserData.Count; i < imax; i++)
        {
            searching_AvatarNodeSc[i].UpdateInfo(searching_SimpleUserData[i], true);            
        }
    }

    public override void UpdateLanguage()
    {
        // Sets the cancel button and reward caption texts from their language keys.
        Transform tContainer = transform.Find("Adapte_S/Anchor_Bottom");
        LanguageUtil.SetText(tContainer.Find("CancelBtn/BtnIcon/BtnInfo"), "BT_Cancel");
        LanguageUtil.SetText(tContainer.Find("Reward/Info"), "Topic_Rewards");
    }
}
