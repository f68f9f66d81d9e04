/*
 * Drives a paged level picker. Each LevelTable is one page of 20 buttons, made from a template
 * plus 19 clones, laid out in 4 columns and sorted by their numeric names. MyWrapContent recycles
 * the pages and reports each page's real index through OnScroll. One frame after Init,
 * SetScrollView scrolls to the page that holds Game_InteractData.CurrentStageId. FadeIn adds a
 * BubbleCell to every button once, appends the label and point bubbles, and starts the fade.
 * Offline mode shows a reconnect button that reloads the game.
 */
using Sniper;
using Sniper.Mgr;
using UnityEngine;
using System.Collections.Generic;

public class UILevelSelect : PanelBase
{
    private UIScrollView scrollView;
    private UICenterOnChildWC centerOnChild;
    private MyWrapContent tempContent;
	public LevelTable[] levelTableList;
	public BubbleCell labelBubble;
	public BubbleCell pointBubble;

	private bool hasAddBubbleCell = false;
	private BubbleMgr bubbleMgr;

    /// <summary>
    /// Orders table children by their names parsed as integers, so "10" comes after "9". Every
    /// child the table sorts must have a numeric name, or int.Parse throws.
    /// </summary>
    private class BtnCmp : IComparer<Transform>
    {
        public int Compare(Transform a, Transform b)
        {
            int i = int.Parse(a.name);
            int j = int.Parse(b.name);

            if (i < j)
                return -1;
            if (i > j)
                return 1;
            return 0;
        }
    }

    System.Collections.IEnumerator SetScrollView()
    {
        // Waits for the end of the frame so the grid and wrap content have laid out before
        // scrolling.
        yield return new WaitForEndOfFrame();

        UIGrid grid = centerOnChild.GetComponent<UIGrid>();

        Vector3 localOffset = scrollView.transform.localPosition;
        // Integer division picks the page of 20 stages. For example, stage 45 gives (44 / 20) = 2,
        // so the view shifts by -2 cell widths to show the third page.
        localOffset.x = -((Game_InteractData.CurrentStageId - 1) / 20) * grid.cellWidth;

        scrollView.MoveRelative(localOffset - scrollView.transform.localPosition);
        // Re-wraps after the move so the recycled pages get the indexes that match the new
        // position, and Recenter then snaps to the nearest page.
        tempContent.WrapContent();

        centerOnChild.Recenter();
    }

    protected override void Init()
    {
        if (isInit)
        {
            return;
        }

        isInit = true;

		if (scrollView == null)
			scrollView = transform.Find("Adapte_S/ScrollView").GetComponent<UIScrollView>();

		if (bubbleMgr == null)
			bubbleMgr = transform.GetComponent<BubbleMgr>();

        InitLevelSelectInfo();
        InitGenerateButtons();

        Game_InteractData.IsGoEnterOffline = true;
        StartCoroutine(SetScrollView());
    }

    protected override void UpdateAfterStart()
    {
        // Puts the scroll view's panel one depth above this panel so the pages draw on top of it.
        scrollView.panel.depth = Depth+1;
    }

    private void InitLevelSelectInfo()
    {
        Transform tempTransform = transform.Find("Adapte_S/Anchor_Center/Container");
        NGUITools.SetActive(tempTransform.Find("Offline").gameObject, State.EnterGameMode.OfflineMode == Game_InteractData.EnterGameMode);
    }

    private void InitGenerateButtons()
    {
        for (int i = 0; i < levelTableList.Length; ++i)
        {
            GameObject cell = levelTableList[i].transform.GetChild(0).gameObject;
            // The template is hidden first, so every clone starts inactive. The buttons are
            // activated later in DelayAddBubbleCell.
            cell.SetActive(false);

            // 19 clones plus the template make 20 buttons, matching the division by 20 in
            // SetScrollView.
            for (int j = 0; j < 19; j++)
            {
                GameObject btn = Instantiate(cell) as GameObject;
                btn.SetActive(false);
                btn.transform.parent = levelTableList[i].transform;
                btn.transform.localPosition = Vector3.zero;
                btn.transform.localScale = Vector3.one;
                // Clone names "1" to "19" are what BtnCmp parses to order the buttons.
                btn.name = (j + 1).ToString();
            }

            levelTableList[i].hideInactive = false;                                                         //强制不会隐藏未激活的cell
            levelTableList[i].columns = 4;
            levelTableList[i].padding = new Vector2(10, 16);
            levelTableList[i].sorting = UITable.Sorting.Custom;
            levelTableList[i].comp = new BtnCmp();
            levelTableList[i].transform.localPosition = new Vector3(-308,410,0);
            levelTableList[i].Reposition();
        }

        tempContent = scrollView.transform.GetChild(0).GetComponent<MyWrapContent>();
        // Each time the wrap content repositions a page, OnScroll passes the page its real index.
        tempContent.onInitializeItem = OnScroll;

        centerOnChild = scrollView.transform.GetChild(0).GetComponent<UICenterOnChildWC>();

        centerOnChild.transform.localPosition = Vector3.zero;
        scrollView.ResetPosition();
        tempContent.adjustWrapPos();

        if (Game_InteractData.EnterGameMode == State.EnterGameMode.OfflineMode)
        {
            Transform tempTransform = transform.Find("Adapte_S/Anchor_Center/Container");
            ButtonBase.SetClickEvent(tempTransform.Find("Offline/BtnReconnect"), OnClickReconnect, ButtonBase.TweenType.TweenScale);
        }
    }

	System.Collections.IEnumerator DelayAddBubbleCell()
	{
		yield return new WaitForEndOfFrame();
		// The guard keeps the buttons from getting a second BubbleCell when FadeIn runs again.
		if (!hasAddBubbleCell)
		{
			for (int i = 0; i < levelTableList.Length; ++i)
			{
				for (int j = 0; j < levelTableList[i].BtnList.Count; j++)
				{
					levelTableList[i].BtnList[j].gameObject.SetActive(true);
					BubbleCell cell = levelTableList[i].BtnList[j].gameObject.AddComponent<BubbleCell>();
					// Buttons on each page appear in sequence. For example, the tenth button (j =
					// 9) waits 0.18 s.
					cell.delayTime = j*0.02f;
					bubbleMgr.bubbleList.Add(cell);
				}
			}
		}
		bubbleMgr.bubbleList.Add(labelBubble);
		bubbleMgr.bubbleList.Add(pointBubble);
		hasAddBubbleCell = true;
		bubbleMgr.FadeIn();
	}

    public override float FadeIn()
    {
        Init();

		StartCoroutine(DelayAddBubbleCell());
        // Returns 0 because the bubble fade starts only after the end-of-frame wait.
        return 0f;
    }

    public override float FadeOut(bool dontDestroy)
    {
        if (gameObject.activeSelf)
        {
			float bubbleTime = bubbleMgr.FadeOut() + 0.3f;
			int i = dontDestroy ? -1 : 1;
			// A positive delay, or a negative one when dontDestroy is set, is passed to
			// DestroySelf, as in the other panels.
			DestroySelf(bubbleTime * i);
            return bubbleTime;
        }

        return 0f;
    }

    private void OnScroll(GameObject obj, int wrapIndex, int realIndex)
    {
        for (int i = 0; i < levelTableList.Length; ++i)
        {
            // A page is matched by its table's parent, since the wrap content reports the wrapped
            // object rather than the table itself.
            if (levelTableList[i].transform.parent.gameObject == obj)
            {
                levelTableList[i].SetIndex(realIndex);
                break;
            }
        }
    }

    private void OnClickReconnect(ButtonBase button)
    {
		Debug.Log("OnClickReconnect");
        UILoadingLogic.ReloadGame();
    }

    public override void UpdateLanguage()
    {
        // The offline labels are filled only in offline mode, the same mode in which they are
        // shown.
        if (Game_InteractData.EnterGameMode == State.EnterGameMode.OfflineMode)
        {
            Transform tempTransform = transform.Find("Adapte_S/Anchor_Center/Container");
            UILabel labConnectNetwork = tempTransform.Find("Offline/ConnectNetwork").GetComponent<UILabel>();
            if (null != labConnectNetwork)
            {
                labConnectNetwork.text = LanguageUtil.GetValue("Info_Offline_Connect_Network_To_Play_Online_Game");
            }

            UILabel labReconnectBtn = tempTransform.Find("Offline/BtnReconnect/BtnIcon/BtnInfo").GetComponent<UILabel>();
            if (null != labReconnectBtn)
            {
                labReconnectBtn.text = LanguageUtil.GetValue("BT_Reconnect");
            }
        }
    }
}
