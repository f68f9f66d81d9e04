/*
 * Drives one mail card in the mailbox list: read and unread icons, attachment icons, subject, and
 * a send time taken from the mail id. The mailbox fills it through SetMailInfo and refreshes it
 * through UpdateVal. A click records the opened id, marks a new mail read both locally and on the
 * server, then opens the mail window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Sniper;
using Sniper.FileType.UserItem;

public class CardMail : CardItem
{
	private UISprite sprIconMailUnread;
	private UISprite sprIconMailRead;
	private UISprite sprIconRewarded;
	private UISprite sprIconUnreward;
	private UILabel labSubject;
	private UILabel labSendTime;
	
	[HideInInspector]
	public UIMailBox m_UIMailBox;
	private ExMailItem m_ExMailItem;
	
	/// <summary>
	/// Id and state captured at the last SetMailInfo; UpdateVal compares against them to spot a
	/// change on the same mail.
	/// </summary>
	long lastMailId = long.MaxValue;
	State.MailState lastMailState = State.MailState.mail_state_read;
	
	public Action onClickMail;
	
	
	protected override void Init ()
	{
		Transform tContainer = transform.Find("Container");
		sprIconMailUnread = tContainer.Find("IconMailUnread").GetComponent<UISprite>();
		sprIconMailRead = tContainer.Find("IconMailRead").GetComponent<UISprite>();
		labSubject = tContainer.Find("Subject").GetComponent<UILabel>();
		labSendTime = tContainer.Find("SendTime").GetComponent<UILabel>();
		sprIconRewarded = tContainer.Find("IconRewarded").GetComponent<UISprite>();
		sprIconUnreward = tContainer.Find("IconUnreward").GetComponent<UISprite>();
		
		// The click is bound two levels up, on the wrap-content cell, so the whole cell reacts to
		// a press.
		ButtonBase.SetClickEvent(transform.parent.parent, OnClickMail, ButtonBase.TweenType.TweenScale);
	}
	
	public override void UpdateVal ()
	{
		if (null != m_ExMailItem)
		{
			// Acts only while the card still shows the same mail: a delete flag, or a move out of
			// the new state since the last refresh, asks the mailbox to drop this card before it
			// is redrawn.
			if (lastMailId == m_ExMailItem.m_MailItem.m_MailId)
			{
				if (m_ExMailItem.isDeleteState 
					|| (State.MailState.mail_state_new == lastMailState 
					&& m_ExMailItem.m_MailItem.m_State != (int)State.MailState.mail_state_new))
				{
					if (null != m_UIMailBox)
					{
						m_UIMailBox.DeleteCardMail(this);
					}
				}
			}
			SetMailInfo(m_ExMailItem);
		}
	}
	
	public void SetMailInfo (ExMailItem exMailItem)
	{
		if (null == exMailItem)
		{
			Debug.Log("CardMail  ExMailItem is null !!!");
			return;
		}
		m_ExMailItem = exMailItem;
		lastMailId = m_ExMailItem.m_MailItem.m_MailId;
		lastMailState = (State.MailState)m_ExMailItem.m_MailItem.m_State;
		
		sprIconMailUnread.enabled = (0 == m_ExMailItem.m_MailItem.m_State);
		sprIconMailRead.enabled = !(0 == m_ExMailItem.m_MailItem.m_State);
		
		// Attachment icons appear only when the mail has an attachment; state 2 shows the rewarded
		// icon and any other state shows the unreward one.
		sprIconRewarded.enabled = (m_ExMailItem.m_MailItem.hasAttachment? (2 == m_ExMailItem.m_MailItem.m_State) : false);
		sprIconUnreward.enabled = (m_ExMailItem.m_MailItem.hasAttachment? !(2 == m_ExMailItem.m_MailItem.m_State) : false);
		
		labSubject.text = m_ExMailItem.m_MailItem.m_Subject;
		// The id divided by 1000 is formatted as the send time; for example, id 1500000000123
		// passes 1500000000.
		labSendTime.text = TimeUtil.GetTimeString_ymdhms(m_ExMailItem.m_MailItem.m_MailId/1000);
	}
	
	private void OnClickMail (ButtonBase buttonBase)
	{
		if (null == m_ExMailItem)
		{
			Debug.Log("ExMailItem id null !!!");
			return;
		}
		
		Game_InteractData.Open_ExmailItemId = m_ExMailItem.m_MailItem.m_MailId;
		// change State
		if (m_ExMailItem.m_MailItem.m_State == (int)State.MailState.mail_state_new)
		{
			// The local state is marked read before one read request goes out for this single id.
			Game_PlayerComData.ReadExMailItem(m_ExMailItem);
			
			m_NetMgr.SendHandleMailsRequest(State.MailHandleType.mail_handle_read, (State.MailType)m_ExMailItem.m_MailItem.m_Type, 
				new List<long>(new long[] {m_ExMailItem.m_MailItem.m_MailId}));
		}
		
		if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIMailWindow))
		{
			UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIMailWindow, UIMgr.UIPanelMode.SubPanel_Cache);
		}
		
		if (null != onClickMail)
		{
			onClickMail();
		}
	}
}
