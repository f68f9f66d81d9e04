/*
 * Panel for linking a social account and collecting its reward. The stored link-reward state picks
 * which of three sections is visible: connect, collect, or already collected. The buttons start
 * the platform link flow or send the reward claim, and UpdateVal re-reads the state. The panel's
 * own fade calls take no time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIConnectFacebook : PanelBase
{
	private Transform tConnect;
	private Transform tReward;
	private Transform tRewarded;
	
	private BubbleMgr bubbleMgr;
	
	public float delayFadeInTime = 0.2f;
	public float delayFadeOutTime = 0.2f;
	
	
	private IEnumerator DelayFadeOut (float dealy)
	{
		yield return new WaitForSeconds(dealy);
		SetBubbleList();
		bubbleMgr.FadeOut();
	}
	
	private IEnumerator DelayFadeIn (float dealy)
	{
		yield return new WaitForSeconds(dealy);
		SetBubbleList();
		bubbleMgr.FadeIn(0, -1);
	}

	protected override void Init ()
	{
		if (isInit)
		{
			return;
		}
		isInit = true;

		// Order matters: the buttons are looked up under the section transforms that
		// InitConnectFacebookInfo finds.
		this.InitConnectFacebookInfo();
		this.InitGenerateButtons();
	}
	
	public override void UpdateVal ()
	{
		SetConnectFacebook();
	}
	
	public override float FadeIn ()
	{
		return 0f;
	}

	public override float FadeOut (bool dontDestroy = false)
	{
		return 0f;
	}
	
	private void InitConnectFacebookInfo ()
	{
		Transform tContainer = transform.Find("Container");
		if (null == tContainer)
		{
			Debug.Log("Container is null !!!");
			return;
		}
		
		tConnect = tContainer.Find("Connect");
		tReward = tContainer.Find("Reward");
		tRewarded = tContainer.Find("Rewarded");

	}
	
	private void InitGenerateButtons ()
	{
		ButtonBase.SetClickEvent(tReward.Find("BtnCollect"), this.OnClickCollect, ButtonBase.TweenType.TweenScale);
		ButtonBase.SetClickEvent(tConnect.Find("BtnFacebook"), this.OnClickFacebook, ButtonBase.TweenType.TweenScale);
	}
	
	private void SetConnectFacebook ()
	{
		// With no link-reward data yet, the state stays nil, so only the connect section is shown.
		State.LinkRewardState status = State.LinkRewardState.link_reward_state_nil;
		if (null != Game_PlayerComData.LinkThirdRewardStatus)
		{
			status = (State.LinkRewardState)Game_PlayerComData.LinkThirdRewardStatus.m_FbRewardState;
		}
		
		// Each section is active for exactly one state. Any other state value hides all three.
		NGUITools.SetActive(tConnect.gameObject, State.LinkRewardState.link_reward_state_nil == status);
		NGUITools.SetActive(tReward.gameObject, State.LinkRewardState.link_reward_state_will_reward == status);
		NGUITools.SetActive(tRewarded.gameObject, State.LinkRewardState.link_reward_state_rewarded == status);
	}
	
	
	private void OnClickFacebook (ButtonBase button)
	{
		Platform.FacebookLink(ThirdAccountMgr.Instance.OnCallbackFacebookLink);
	}
	
	private void OnClickCollect (ButtonBase button)
	{
		m_NetMgr.SendLinkThirdAccountRewardRequest();
	}
	
	private void SetBubbleList ()
	{
		if (null == bubbleMgr)
		{
			bubbleMgr = this.gameObject.GetComponent<BubbleMgr>();
		}
		// The first bubble starts without delay; BubbleMgr is fetched lazily on first use.
		bubbleMgr.bubbleList[0].delayTime = 0f;
	}

	public override void UpdateLanguage ()
	{	
		LanguageUtil.SetText(tConnect.Find("Label"), "Info_CntFB_Benefit");
		LanguageUtil.SetText(tReward.Find("Label"), "Info_CntFB_Reward");
		LanguageUtil.SetText(tReward.Find("BtnCollect/BtnIcon/BtnInfo"), "Bt_Collect");
		LanguageUtil.SetText(tRewarded.Find("Collected"), "BT_Collected");
	}
	
	
}
