/*
 * Runs the player information panel, showing either the local player's stats or another user's,
 * chosen by comparing the interaction target id with the local player's id. On the first FadeIn,
 * Init locates widgets, wires buttons, requests any missing server data and hides cells that do
 * not apply to the mode; fade delays are then set, and the stat widgets are filled if the response
 * is already present. Otherwise a loading marker stays up while PanelUpdate polls the network
 * state each update. Once the data arrives, it fills PlayerBaseInfo, ChallageCup and MatchScore
 * and fades in the waiting cell.
 */
using System.Collections.Generic;
 
using UnityEngine;

public class UIPlayerInfo : PanelBase
{
    public enum PlayerInfoMode
    {
        Self = 0,

        Other,
    }

    [HideInInspector]
    public PlayerInfoMode PLAYERINFO_MODE
    {
        get 
        {
            if (Game_InteractData.PlayerInfoTargetId.Equals(Game_PlayerData.BaseItem.m_Id))
                return PlayerInfoMode.Self;
            else
                return PlayerInfoMode.Other;
        }
    }

    /// Variables
    public PlayerBaseInfo playerBaseInfo;
    public ChallageCup challageCup;
    public MatchScore matchScore;

    public Transform tAchInfo;
    public Transform tFackbookInfo;
    Transform tLoading;
    UISprite sprAchRedPoint;

    UIScrollView scrollView;

    BubbleMgr bubbleMgr;

    /// <summary>
    /// Set by SetPlayerInfo: it stays true while the mode's server response is not yet REAL, which
    /// keeps PanelUpdate polling and the loading marker shown.
    /// </summary>
    bool needWaitForLadderInfo = true;

    /// <summary>
    /// Bubble index passed to bubbleMgr when the panel opens before its data is ready, and again
    /// when PanelUpdate finishes loading.
    /// </summary>
    int startCardItemIndex = 1;

    #region Init

    protected override void Init()
    {
        // Guards against repeated setup, since FadeIn calls Init on every open.
        if (isInit)
            return;

        isInit = true;

        InitPlayerInfo();
        InitGenerateButtons();

        // SendMsg and SetPlayerInfoMode both read PLAYERINFO_MODE, so the interaction target id
        // must be set before the panel first opens.
        SendMsg();

        SetPlayerInfoMode();
    }
    protected override void UpdateAfterStart()
    {
        scrollView.panel.depth = Depth + 2;

        UITable uITable = scrollView.transform.Find("AdapterTable/Table").GetComponent<UITable>();
        if (null != uITable)
        {
            uITable.transform.localPosition = new Vector3(-260f, 404f, 0);
        }

    }
    protected override void PanelUpdate()
    {
        if (needWaitForLadderInfo)
        {
            // This branch never clears needWaitForLadderInfo itself; SetPlayerInfo sets it to
            // false once the response is REAL, which ends the polling.
            switch (PLAYERINFO_MODE)
            {
                case PlayerInfoMode.Self:
                    if (NetDataState.REAL == Game_NetData.Event_CCMulMatchInfoResponse.Real_NetDataState)
                    {
                        NGUITools.SetActive(tLoading.gameObject, false);
                        SetPlayerInfo();
                        bubbleMgr.FadeIn(startCardItemIndex);
                    }
                    break;
                case PlayerInfoMode.Other:
                    if (NetDataState.REAL == Game_NetData.State_CCGetUserInfoResponse)
                    {
                        NGUITools.SetActive(tLoading.gameObject, false);
                        SetPlayerInfo();
                        bubbleMgr.FadeIn(startCardItemIndex);
                    }
                    break;
            }
        }
    }

    #endregion Init

    #region PlayerInfo implement

    public override float FadeIn()
    {
        // Refresh does nothing on the first open because isInit is still false. Init must run
        // before SetBubbleList so that cells removed for the mode are left out of the delay
        // assignment.
        Refresh();
        Init();
        SetBubbleList();
        SetPlayerInfo();

        int aniRecordIndex = -1;
        if (needWaitForLadderInfo)
        {
            aniRecordIndex = startCardItemIndex; 
        }

        NGUITools.SetActive(tLoading.gameObject, needWaitForLadderInfo);

        isFadeOut = true;
        // -1 is passed when the data is already shown; otherwise the index of the waiting cell is
        // passed.
        return bubbleMgr.FadeIn(0, aniRecordIndex);
    }

    public override float FadeOut(bool dontDestroy)
    {
        if (isFadeOut)
        {
            float fadeTime = bubbleMgr.FadeOut() + 0.2f;

            // The delay handed to DestroySelf is negated when dontDestroy is set, while the
            // returned time stays positive; for example, a 0.5 s bubble fade returns 0.7 and
            // passes -0.7.
            int sign = (dontDestroy) ? -1 : 1;
            DestroySelf(fadeTime * sign);

            return fadeTime;
        }
        else
        {
            DestroySelf((dontDestroy) ? UnFadeOutTime : 0f);
            return 0f;
        }
    }


    public override void UpdateNotify()
    {
        SetRedPoint();
    }

    public void Refresh()
    {
        if (isInit)
        {
            UpdateVal();
        }
    }


    private void InitPlayerInfo()
    {
        Transform tScorller = transform.Find("Adapte_S/Container");

        tLoading = tScorller.Find("BubbleCell/Loading");
        scrollView = tScorller.Find("Scroll View").GetComponent<UIScrollView>();
    }

    private void InitGenerateButtons()
    {
        Transform informationPage = transform.Find("Adapte_S/Container");

        ButtonBase.SetClickEvent(informationPage.Find("BubbleCell/Title Anchor/CrossBtn"), OnClickCross, ButtonBase.TweenType.TweenRotation);

        ButtonBase.SetClickEvent(tFackbookInfo.Find("FackBookBtn"), OnClickFackBook);
        ButtonBase.SetClickEvent(tAchInfo.Find("AchBtn"), OnClickAch);       
        ButtonBase.SetClickEvent(playerBaseInfo.transform.Find("ProfileBtn"), OnClickProfile);
    }


    private void SendMsg()
    {
        switch (PLAYERINFO_MODE)
        {
            case PlayerInfoMode.Self:
                // No new request is sent while one is RUNNING or a REAL response is held, so
                // reopening the panel does not issue duplicate requests.
                if (NetDataState.REAL != Game_NetData.Event_CCMulMatchInfoResponse.Real_NetDataState
                    && NetDataState.RUNNING != Game_NetData.Event_CCMulMatchInfoResponse.Real_NetDataState)
                {
                    Game_NetData.Event_CCMulMatchInfoResponse.Handle_Request();
                    m_NetMgr.SendMulMatchInfoRequest();
                }
                break;
            case PlayerInfoMode.Other:
                // A request is sent when no target is cached or the cached one has a different id.
                // Resetting the state to NONE first makes PanelUpdate wait for this new reply
                // instead of showing the old user's data.
                if (Game_PlayerComData.Target_UserInfoItem == null 
                    || ( Game_PlayerComData.Target_UserInfoItem != null && !Game_PlayerComData.Target_UserInfoItem.m_SimpleUserData.m_Id.Equals(Game_InteractData.PlayerInfoTargetId)))
                {
                    Game_NetData.State_CCGetUserInfoResponse = NetDataState.NONE;
                    m_NetMgr.SendGetUserInfoRequest(Game_InteractData.PlayerInfoTargetId);
                }
                break;
            default:
                break;
        }
    }

    private void SetPlayerInfoMode()
    {
        if (null == bubbleMgr)
            bubbleMgr = transform.GetComponent<BubbleMgr>();

        Transform directGrid = scrollView.transform.Find("AdapterTable/Table/Info 2");
        Transform refreashGrid = scrollView.transform.Find("AdapterTable/Table/Info 3");

        switch (PLAYERINFO_MODE)
        {
            case PlayerInfoMode.Self:
                // With Facebook bound, the Info 2 cell is hidden and also dropped from bubbleList,
                // so SetBubbleList and the bubble fades no longer include it.
                if (Game_PlayerData.BaseItem.IsBindFackbook())
                {
                    bubbleMgr.bubbleList.Remove(directGrid.Find("Cell").gameObject.GetComponent<BubbleCell>());
                    NGUITools.SetActive(directGrid.gameObject, false);
                }
                break;
            case PlayerInfoMode.Other:
                // Viewing another user removes both Info 2 and Info 3 and hides the profile
                // button; UIPlayerProfile edits only the local player's data.
                bubbleMgr.bubbleList.Remove(directGrid.Find("Cell").gameObject.GetComponent<BubbleCell>());
                bubbleMgr.bubbleList.Remove(refreashGrid.Find("Cell").gameObject.GetComponent<BubbleCell>());

                NGUITools.SetActive(directGrid.gameObject, false);
                NGUITools.SetActive(refreashGrid.gameObject, false);
                NGUITools.SetActive(playerBaseInfo.transform.Find("ProfileBtn").gameObject, false);
                break;
            default:
                break;
        }
    }

    private void SetPlayerInfo()
    {
        switch (PLAYERINFO_MODE)
        {
            case PlayerInfoMode.Self:
                // Returns early without touching the widgets, and the flag left true tells
                // PanelUpdate to retry.
                if (NetDataState.REAL != Game_NetData.Event_CCMulMatchInfoResponse.Real_NetDataState)
                {
                    needWaitForLadderInfo = true;
                    return;
                }
                needWaitForLadderInfo = false;

                playerBaseInfo.SetPlayerBaseInfo( Game_PlayerComData.MulMatchInfoItem );
                challageCup.SetChallageCupInfo(Game_PlayerComData.MulMatchInfoItem);
                matchScore.SetMatchScoreInfo(Game_PlayerComData.MulMatchInfoItem);
                break;
            case PlayerInfoMode.Other:
                if (NetDataState.REAL != Game_NetData.State_CCGetUserInfoResponse)
                {
                    needWaitForLadderInfo = true;
                    return;
                }
                needWaitForLadderInfo = false;

                playerBaseInfo.SetPlayerBaseInfo(Game_PlayerComData.Target_UserInfoItem);
                challageCup.SetChallageCupInfo(Game_PlayerComData.Target_UserInfoItem);
                matchScore.SetMatchScoreInfo(Game_PlayerComData.Target_UserInfoItem.m_ContestStatisStatus);
                break;
            default:
                break; 
        }
    }

    void OnClickAch(ButtonBase btnBase)
    {
        if (!UIMgr.Instance.IsShowing(UIMgr.UIPanelType.UIMission))
        {
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIMission, UIMgr.UIPanelMode.SubPanel_Cache);
        }
    }

    void OnClickCross(ButtonBase btnBase)
    {
        OnEscapeKeyPressed();
    }

    void OnClickFackBook(ButtonBase btnBase)
    {
		Platform.FacebookLink(ThirdAccountMgr.Instance.OnCallbackFacebookLink);
    }

    void OnClickProfile(ButtonBase btnBase)
    {
        if (!UIMgr.Instance.IsShowing(UIMgr.UIPanelType.UIPlayerProfile))
        {
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIPlayerProfile, UIMgr.UIPanelMode.SubPanel_Cache);
        }
    }

    void SetBubbleList()
    {
        if (null == bubbleMgr)
            bubbleMgr = transform.GetComponent<BubbleMgr>();

        // Delays grow by 0.05 s per index after a 0.3 s base: cell 0 starts at once, cell 1 waits
        // 0.35 s, and cell 2 waits 0.4 s.
        bubbleMgr.bubbleList[0].delayTime = 0f;

        for (int i = 1; i < bubbleMgr.bubbleList.Count; i++)
        {
            bubbleMgr.bubbleList[i].delayTime = i * 0.05f + 0.3f;
        }
    }

    public override void UpdateLanguage()
    {
        Transform informationPage = transform.Find("Adapte_S/Container");
        LanguageUtil.SetText( informationPage.Find("BubbleCell/Title Anchor/Ttitle"), "Title_Player_Infomation");
        LanguageUtil.SetText(tAchInfo.Find("AchBtn/BtnIcon/BtnInfo"), "BT_Achievement");

        playerBaseInfo.UpdateLanguage();
        challageCup.UpdateLanguage();
        matchScore.UpdateLanguage();
    }

    public void SetRedPoint()
    {
        if (null == sprAchRedPoint)
        {
            sprAchRedPoint = tAchInfo.Find("AchBtn/BtnIcon/RedPoint").GetComponent<UISprite>();
        }

        // The red dot shows while at least one achievement is completed but not yet rewarded.
        sprAchRedPoint.enabled = Sniper.Mgr.AchMgr.Instance.GetCompletedAndNoRewarded() > 0;
    }

    #endregion PlayerInfo implement
}
