/*
 * Mission list panel. Init builds seven recycled rows over a MissionWarpConent and sends the
 * AchMgr request; each LateUpdate, PanelUpdate watches for a successful achievement-status
 * response, then fills the cards and fades them in. Until then needWaitForNetData blocks card
 * updates and the loading node is shown. Card deletions are queued and replayed one at a time
 * whenever the list is not already animating a removal. FadeIn and FadeOut order the bubble cells
 * top to bottom and stagger their delays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Sniper;
using Sniper.Mgr;
using Google.ProtocolBuffers;

public class UIMission : PanelBase {

    private BubbleMgr bubbleMgr;

    private Transform tLoading;

    private MissionWarpConent missionWarpConent;

    private List<CardMission> list_CardMissions = new List<CardMission>();

    private bool needWaitForNetData = true;

    private int startCardItemIndex = 1;

    private Queue<CardMission> queue_Move = new Queue<CardMission>();

    protected override void Init() {
        // Guarded because FadeIn calls Init as well as PanelBase.Start.
        if (isInit) {
            return;
        }
        isInit = true;

        bubbleMgr = transform.GetComponent<BubbleMgr>();

        InitMissionInfo();

        InitGenerateButtons();

        InitGenerateMissionCells();

        BaseMgr<AchMgr>.Instance.SendMsg();
    }

    protected override void UpdateAfterStart() {
        UIScrollView uiScrollView = transform.Find("Adapte_S/Scroll View").GetComponent<UIScrollView>();
        // One above the panel's own depth, so the list draws above it.
        uiScrollView.panel.depth = Depth + 1;
    }

    protected override void PanelUpdate() {
        // Fires once: SetMissionInfo clears needWaitForNetData on success, so this branch cannot
        // repeat.
        if (needWaitForNetData && NetDataState.SUCCESS == Game_NetData.Event_CCGetAchStatusResponse.Real_NetDataState) {
            NGUITools.SetActive(tLoading.gameObject, false);
            SetMissionInfo();
            bubbleMgr.FadeIn(startCardItemIndex);
        }

        // Move_RemoveChild ignores calls during a removal, so queued cards wait here;
        // parent.parent is the numbered row holding the card.
        if(!missionWarpConent.Removeing && queue_Move.Count > 0)
        {
            Debug.Log("missionWarpConent");
            missionWarpConent.Move_RemoveChild(queue_Move.Dequeue().transform.parent.parent);
        }
    }

    public override void UpdateVal() {
        if (!needWaitForNetData) {
            // The row count follows the achievement list, so deleted entries shrink the scroll
            // range.
            missionWarpConent.maxIndex = Game_PlayerComData.AchIdStates.Count;
            for (int i = 0; i < list_CardMissions.Count; i++) {
                list_CardMissions[i].UpdateVal();
            }
        }
    }

    public override float FadeIn() {
        Init();
        SetBubbleSort();
        SetMissionInfo();
        int showIndex = -1;
        // While data is pending, index 1 goes to the bubble fade-in and the loading node is shown.
        if (needWaitForNetData) {
            showIndex = startCardItemIndex;
        }
        BubbleTools.SetActive(tLoading.gameObject, needWaitForNetData);
        // With isFadeOut false, a later FadeOut takes the immediate branch unless m_IsFadeOut is
        // set true again.
        isFadeOut = false;

        return bubbleMgr.FadeIn(0, showIndex);
    }

    public override float FadeOut(bool dontDestroy = false) {
        if (isFadeOut) {
            SetBubbleSort();
            // Zero delays make a close before data arrives happen all at once.
            if (needWaitForNetData) {
                for (int i = 0; i < bubbleMgr.bubbleList.Count; i++) {
                    bubbleMgr.bubbleList[i].delayTime = 0.0f;
                }
            }
            float animaionTime = bubbleMgr.FadeOut();
            // The sign tells DestroyPanelSelf to hide instead of destroy. Example: animation 0.5 s
            // with dontDestroy waits 0.7 s, then deactivates.
            int isDestroy = dontDestroy ? -1 : 1;
            DestroySelf((animaionTime + 0.2f) * isDestroy);
            return animaionTime + 0.2f;
        } else {
            DestroySelf(dontDestroy ? UnFadeOutTime : 0.0f);
            return 0.0f;
        }
    }

    private void InitMissionInfo() {
        Transform tScrollView = transform.Find("Adapte_S/Container");
        tLoading = tScrollView.Find("Loading");
    }

    private void InitGenerateButtons() {
        Transform tContainer = transform.Find("Adapte_S/Container");
        ButtonBase.SetClickEvent(tContainer.Find("Title Anchor/CrossBtn"), OnClickCross, ButtonBase.TweenType.TweenRotation);
    }

    private void InitGenerateMissionCells() {
        missionWarpConent = transform.Find("Adapte_S/Scroll View/Grid").GetComponent<MissionWarpConent>();

        GameObject firstObj = missionWarpConent.transform.Find("0").gameObject;
        CardMission cardMission = firstObj.transform.Find("Cell/CardMission").GetComponent<CardMission>();
        cardMission.m_UIMission = this;
        list_CardMissions.Add(cardMission);
        BubbleCell bubbleCell = firstObj.transform.Find("Cell").GetComponent<BubbleCell>();
        bubbleCell.UseEnableFollow = false;
        bubbleMgr.bubbleList.Add(bubbleCell);

        // Six clones of row "0", named "1" to "6", give seven rows; scale and rotation are reset
        // after reparenting.
        for (int i = 1; i < 7; i++) {
            GameObject obj = Instantiate(firstObj) as GameObject;
            obj.name = i.ToString();
            obj.transform.SetParent(firstObj.transform.parent);
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            bubbleCell = obj.transform.Find("Cell").GetComponent<BubbleCell>();
            bubbleCell.UseEnableFollow = false;
            bubbleMgr.bubbleList.Add(bubbleCell);
            cardMission = obj.transform.Find("Cell/CardMission").GetComponent<CardMission>();
            cardMission.m_UIMission = this;
            list_CardMissions.Add(cardMission);
        }
        missionWarpConent.onInitializeItem += SetCardMissionInfo;
        missionWarpConent.ResetChildPositions();
        UIScrollView uiScrollView = missionWarpConent.transform.parent.GetComponent<UIScrollView>();
        uiScrollView.ResetPosition();
    }

    private void SetMissionInfo() {
		if (NetDataState.SUCCESS != Game_NetData.Event_CCGetAchStatusResponse.Real_NetDataState) {
			needWaitForNetData = true;
			return;
		} else {
			needWaitForNetData = false;
			Game_PlayerComData.AchStateSort();
		}

        // Fills only as many cards as both lists allow; 3 achievements leave cards 3 to 6
        // untouched.
        for (int i = 0; i < list_CardMissions.Count && i < Game_PlayerComData.AchIdStates.Count; i++) {
            list_CardMissions[i].SetMissionInfo(Game_PlayerComData.AchIdStates[i]);
        }
        missionWarpConent.maxIndex = Game_PlayerComData.AchIdStates.Count;
    }

    private void SetCardMissionInfo(GameObject obj, int warpIndex, int realIndex) {
        if (needWaitForNetData) {
            return;
        }
        // Row names change as removals shift rows, so cards are re-sorted by row name ("0" to "6";
        // single digits sort the same as numbers) to make warpIndex pick the card in that row.
        list_CardMissions.Sort(new Comparison<CardMission>(CompareCardMission));
        list_CardMissions[warpIndex].SetMissionInfo(Game_PlayerComData.AchIdStates[realIndex]);
    }

    private void OnClickCross(ButtonBase button) {
        OnEscapeKeyPressed();
    }

    public void DeleteCardMission(CardMission cardMission)
    {
        // Only queued here; PanelUpdate starts the removal.
        queue_Move.Enqueue(cardMission);
    }

    private void SetBubbleSort() {
        bubbleMgr.bubbleList.Sort(new Comparison<BubbleCell>(Compare));
        bubbleMgr.bubbleList[0].delayTime = 0.0f;
        // First cell has no delay, then 0.2 + 0.05·i: i=1 gives 0.25 s, i=6 gives 0.5 s.
        for (int i = 1; i < bubbleMgr.bubbleList.Count; i++) {
            bubbleMgr.bubbleList[i].delayTime = 0.2f + 0.05f * i;
        }
    }

    private int Compare(BubbleCell x, BubbleCell y) {
        // Bubbles named "Container" go first; the rest sort by their row's y, top first.
        if (x.transform.name == "Container" && y.transform.name != "Container") {
            return -1;
        } else if (x.transform.name != "Container" && y.transform.name == "Container") {
            return 1;
        }
        if (x.transform.parent.transform.localPosition.y > y.transform.parent.transform.localPosition.y) {
            return -1;
        } else if (x.transform.parent.transform.localPosition.y < y.transform.parent.transform.localPosition.y) {
            return 1;
        } else {
            return 0;
        }
    }

    private int CompareCardMission(CardMission x, CardMission y) {
        return string.Compare(x.transform.parent.parent.name, y.transform.parent.parent.name);
    }

    public override void UpdateLanguage() {
        LanguageUtil.SetText(transform.Find("Adapte_S/Container/Title Anchor/Title/Ttitle"), "Title_Mission");
    }
}
