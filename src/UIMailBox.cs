/*
 * Mailbox panel showing mails through six reused cells in a wrapping scroll list. Opening the
 * panel requests mail from MailMgr and shows a loading marker. PanelUpdate fills the cards and
 * plays the cell fade-in once the mail response reports success. The wrap content calls
 * SetMailInfo whenever it rebinds a cell, and queued card removals run one at a time while no
 * removal animation is active. BubbleMgr delays are recomputed from the cells' vertical order on
 * every fade.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Sniper;
using Sniper.Mgr;
using Sniper.FileType.UserItem;

public class UIMailBox : PanelBase
{
	private List<CardMail> list_CardMail;
	private BubbleMgr bubbleMgr;
	
	private UIScrollView	m_ScrollView;
	private MailBoxWarpConent mailBoxWarpConent;
	
	/// <summary>
	/// Stays true until a successful mail response has been applied, so PanelUpdate fills the list
	/// only once.
	/// </summary>
	private bool						needWaitForNetData = true;
	private int startCardItemIndex = 1;
	private Transform tLoading;
	
	Queue<CardMail> queue_Move = new Queue<CardMail>();
	
	protected override void Init ()
	{
		if (isInit)
		{
			return;
		}
		isInit = true;
		
		this.bubbleMgr = this.gameObject.GetComponent<BubbleMgr>();
		this.InitMailboxInfo();
		this.InitGenerateMailsCells();
	}
	
	protected override void PanelUpdate ()
	{
		// SetMailboxInfo clears needWaitForNetData on success, so this block runs once per wait.
		if (needWaitForNetData && NetDataState.SUCCESS == Game_NetData.Event_CCGetMailsResponse.Real_NetDataState)
		{
			NGUITools.SetActive(tLoading.gameObject, false);
			SetMailboxInfo();
			bubbleMgr.FadeIn(startCardItemIndex, -1);
		}
		
		
		// Removals are serialized: a queued card starts only after the previous animation unlocks.
		if (!mailBoxWarpConent.Removeing && queue_Move.Count > 0)
		{
			Debug.Log("mailBoxWarpConent");
			mailBoxWarpConent.Move_RemoveChild(queue_Move.Dequeue().transform.parent.parent);
		}
	}
	
	public override void UpdateVal ()
	{
		foreach (CardMail cardMail in list_CardMail)
		{
			cardMail.UpdateVal();
		}
		// maxIndex follows the mail count, so the wrap content never binds past the last mail.
		mailBoxWarpConent.maxIndex = Game_PlayerComData.ExMailItems.Count;
	}
	
	public override float FadeIn ()
	{
		Init();

		SetMailboxInfo();
		SetBubbleList(true);
		
		int start_cell = -1;
		// While waiting for data, the cell index is passed as the second fade argument;
		// PanelUpdate later fades in from that index.
		if (needWaitForNetData)
		{
			start_cell = startCardItemIndex;
		}
		
		BubbleTools.SetActive(tLoading.gameObject, needWaitForNetData, true, false);
		
		MailMgr.Instance.SendMsg();

		return bubbleMgr.FadeIn(0, start_cell);
	}

	public override float FadeOut (bool dontDestroy = false)
	{
		// When the panel is not fading out, UnFadeOut is called instead and no fade time is
		// returned.
		if (isFadeOut)
		{
			SetBubbleList(false);
			return bubbleMgr.FadeOut();
		}
		else
		{
			bubbleMgr.UnFadeOut(0, -1);
			return 0f;
		}
	}
	
	private void InitMailboxInfo ()
	{
		Transform tContainer = transform.Find("Container");
		if (null == tContainer)
		{
			Debug.Log("Container is null !!! ");
			return;
		}
		
		tLoading = tContainer.Find("Loading");
		
		// The loading marker sits under Container, but the scroll view lives directly under the
		// panel.
		tContainer = transform;
		m_ScrollView = tContainer.Find("Scroll View").GetComponent<UIScrollView>();
		mailBoxWarpConent = tContainer.Find("Scroll View/Grid").GetComponent<MailBoxWarpConent>();
	}

	private void InitGenerateMailsCells ()
	{
		list_CardMail = new List<CardMail>();
		GameObject goFirstCell = mailBoxWarpConent.transform.Find("0").gameObject;
		list_CardMail.Add(goFirstCell.transform.Find("Cell/CardMail").GetComponent<CardMail>());
		BubbleCell bubbleCell = goFirstCell.transform.Find("Cell").GetComponent<BubbleCell>();
		bubbleCell.UseEnableFollow = false;
		bubbleMgr.bubbleList.Add(bubbleCell);
		
		// Cell 0 plus five clones gives six cells named 0 to 5. Each card and bubble cell is
		// registered, and every card gets a back reference to this panel.
		for (int inx = 1; inx < 6; ++inx)
		{
			GameObject goNewCell = UnityEngine.Object.Instantiate(goFirstCell) as GameObject;
			goNewCell.name = inx.ToString();
			goNewCell.transform.SetParent(goFirstCell.transform.parent);
			goNewCell.transform.localPosition = Vector3.zero;
			goNewCell.transform.localEulerAngles = Vector3.zero;
			goNewCell.transform.localScale = Vector3.one;
			
			list_CardMail.Add(goNewCell.transform.Find("Cell/CardMail").GetComponent<CardMail>());
			
			bubbleCell = goNewCell.transform.Find("Cell").GetComponent<BubbleCell>();
			bubbleCell.UseEnableFollow = false;
			bubbleMgr.bubbleList.Add(bubbleCell);
		}
		
		foreach (CardMail cardMail in list_CardMail)
		{
			cardMail.m_UIMailBox = this;
		}
		
		mailBoxWarpConent.onInitializeItem += SetMailInfo;
		mailBoxWarpConent.ResetChildPositions();
		m_ScrollView.ResetPosition();
	}
	
	private void SetMailboxInfo ()
	{
		if (NetDataState.SUCCESS != Game_NetData.Event_CCGetMailsResponse.Real_NetDataState)
		{
			needWaitForNetData = true;
			return;
		}
		
		needWaitForNetData = false;
		for (int inx = 0; inx < list_CardMail.Count && inx < Game_PlayerComData.ExMailItems.Count; ++inx)
		{
			list_CardMail[inx].SetMailInfo(Game_PlayerComData.ExMailItems[inx]);
		}
		mailBoxWarpConent.maxIndex = Game_PlayerComData.ExMailItems.Count;
		mailBoxWarpConent.ResetForceChildPositions();
	}

	private void SetMailInfo (GameObject go, int wrapIndex, int realIndex)
	{
		if (needWaitForNetData)
		{
			return;
		}
		// Cell names rotate during removals, so the cards are re-sorted by cell name before
		// wrapIndex is used as a list position.
		list_CardMail.Sort(CompareCardMail);
		list_CardMail[wrapIndex].SetMailInfo(Game_PlayerComData.ExMailItems[realIndex]);
	}

	private void SetBubbleList (bool isBubbleFadeIn)
	{
		// Bubbles are sorted with the Container entry first, then top to bottom. On fade-in, cell
		// 3 gets 3 * 0.03 + 0.2 = 0.29 s. On fade-out, only active cells take consecutive slots,
		// and inactive ones get 0.
		bubbleMgr.bubbleList.Sort(Compare);
		bubbleMgr.bubbleList[0].delayTime = 0f;
		int activeIndex = 1;
		for (int inx = 1; inx < bubbleMgr.bubbleList.Count; ++inx)
		{
			if (isBubbleFadeIn)
			{
				bubbleMgr.bubbleList[inx].delayTime = inx * 0.03f + 0.2f;
			}
			else
			{
				if (bubbleMgr.bubbleList[inx].gameObject.activeInHierarchy)
				{
					bubbleMgr.bubbleList[inx].delayTime = (activeIndex++) * 0.03f + 0.2f;
				}
				else
				{
					bubbleMgr.bubbleList[inx].delayTime = 0f;
				}
			}
		}
	}
	
	public void DeleteCardMail (CardMail cardMail)
	{
	}

	private int Compare(BubbleCell x, BubbleCell y)  
	{  
		if (x.transform.name == "Container" && y.transform.name != "Container")
		{
			return -1;
		}
		else if (x.transform.name != "Container" && y.transform.name == "Container")
		{
			return 1;
		}
		else
		{
			if (x.transform.parent.transform.localPosition.y > y.transform.parent.transform.localPosition.y)  
			{
				return -1;  
			}
			else if (x.transform.parent.transform.localPosition.y < y.transform.parent.transform.localPosition.y)  
			{  
				return 1;  
			}
			else
			{
				return 0;  
			}  
		}
	} 
	private int CompareCardMail(CardMail x, CardMail y)  
	{  
		// Compares cell names as strings, which orders single-digit names 0 to 5 numerically.
		return String.Compare(x.transform.parent.parent.name, y.transform.parent.parent.name);
	}
	
	public override void UpdateLanguage ()
	{
		LanguageUtil.SetText(transform.Find("Container/TitleFloor/Title"), "Titel_InBox");
	}
}
