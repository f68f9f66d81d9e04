/*
 * Win screen for a single-player stage. Init scores the final result into 0 to 3 stars, saves them
 * to offline data, sends that level's record to the server, and tells OfflineMgr if one exists. It
 * also wires the leave and next buttons and shows the score. FadeIn plays the earned stars one by
 * one; FadeOut destroys the panel after the fade time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sniper;
using Sniper.Mgr;
using Sniper.FileType.ConfigItem;
using Sniper.FileType.UserItem;

public class UISingleWin : UISingleResult
{
	
	private const float fadeTime = 0.2f;
	
	private List<UISprite> starSpriteList = null;
	private string starSpriteName = "UI_stageStar";
	
	protected override void Init ()
	{
		// update
		int level_id = GameData.Instance().InteractData.CurrentStageId;
		// The star count is stored before the level item is read back, so the request carries the
		// new stars.
		int star_num = this.CalStarNum();
		PanelBase.Game_OfflineData.SetSingleLevelItemStarNum(level_id, star_num);
		// update single level info
		List<SingleLevelItem> level_item_list = new List<SingleLevelItem>();
		level_item_list.Add(PanelBase.Game_OfflineData.GetSingleLevelInfoItem(level_id));
		PanelBase.m_NetMgr.SendUpdateSingleLevelRequest( level_item_list );
	
		// for reply current offline game
		if (null != OfflineMgr.Instance)
		{
			OfflineMgr.Instance.OnCompleteOfflineGame(level_id, star_num);
		}
		
		this.GetAllComponents();
	}
	
	
	/// <summary>
	/// Thresholds are checked from highest to lowest. With gold 1000, silver 600, bronze 300 and a
	/// score of 700, the result is 2 stars. Below bronze, it is 0.
	/// </summary>
	private int CalStarNum ()
	{
		StageCfgItem stage_cfg = GameData.Instance().ConfigFileMgr.StageCfg[GameData.Instance().InteractData.CurrentStageId];
		if (GameData.Instance().GameStateManager.SingleFinalScore >= stage_cfg.m_Golden)
		{
			return 3;
		}
		else if (GameData.Instance().GameStateManager.SingleFinalScore >= stage_cfg.m_Silver)
		{
			return 2;
		}
		else if (GameData.Instance().GameStateManager.SingleFinalScore >= stage_cfg.m_Bronze)
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}
	
	private void GetAllComponents ()
	{
		//-----> bottom btns
		Transform trans = transform.Find("Adapte_S/Anchor_Bottom/Container");
		ButtonBase.SetClickEvent(trans.Find("LeaveBtn"), this.OnLeaveBtnClick, ButtonBase.TweenType.TweenColor);
		ButtonBase.SetClickEvent(trans.Find("NextBtn"), this.OnNextStageBtnClick, ButtonBase.TweenType.TweenColor);
		//<----- bottom btns
		
		//-----> top 
		trans = transform.Find("Adapte_S/Anchor_Top/Container");
		// final score
		UILabel labelComp = trans.Find("FinalScoreLabel").GetComponent<UILabel>();
		labelComp.text = GameData.Instance().GameStateManager.SingleFinalScore.ToString();
		//<----- top
	}
	
	private void OnNextStageBtnClick (ButtonBase btnBase)
	{
		// Moves to the next stage id. If the config lookup gives null, the id is restored and the
		// screen leaves as if Leave had been pressed.
		PanelBase.Game_InteractData.CurrentStageId += 1;
		StageCfgItem stageItem = PanelBase.Game_ConfigFileMgr.StageCfg[PanelBase.Game_InteractData.CurrentStageId];
		if (null == stageItem)
		{
			PanelBase.Game_InteractData.CurrentStageId -= 1;
			this.OnLeaveBtnClick(btnBase);
			return;
		}
		// The scene to load is the stage's scene value converted to its enum name.
		UILoadingLogic.LoadToGameScene( ((SceneNameUtil.SceneType)stageItem.m_Scene).ToString() );
	}
	
	private void GetStarList ()
	{
		if (null == this.starSpriteList)
		{
			this.starSpriteList = new List<UISprite>();
		}
		
		Transform trans = transform.Find("Adapte_S/Anchor_Top/Container/Stars");
		for (int ix = 1; ix < 4; ++ix)
		{
			UISprite spr = trans.Find(ix.ToString()).GetComponent<UISprite>();
			this.starSpriteList.Add(spr);
		}
	}
	
	private void PlayStarTweenScale (GameObject starObj)
	{
		TweenScale tweenScale = starObj.GetComponent<TweenScale>();
		// Resetting before playing forward makes the scale pop replay from the start each time.
		tweenScale.ResetToBeginning();
		tweenScale.style = UITweener.Style.Once;
		tweenScale.PlayForward();
	}
	
	/// <summary>
	/// Stars appear after the delay and then at 0.3 s steps. With fadeTime 0.2, the stars appear at
	/// 0.2, 0.5 and 0.8 s. Only the first starNum stars switch to the earned sprite.
	/// </summary>
	private IEnumerator ShowStars (float delay)
	{
		this.GetStarList();
		
		int starNum = this.CalStarNum();
		
		yield return new WaitForSeconds(delay);
		
		// first star
		if (starNum > 0)
		{
			this.starSpriteList[0].spriteName = this.starSpriteName;
			this.PlayStarTweenScale(this.starSpriteList[0].gameObject);
		}
		
		yield return new WaitForSeconds(0.3f);
		
		// second star
		if (starNum > 1)
		{
			this.starSpriteList[1].spriteName = this.starSpriteName;
			this.PlayStarTweenScale(this.starSpriteList[1].gameObject);
		}
		
		yield return new WaitForSeconds(0.3f);
		
		// third star
		if (starNum > 2)
		{
			this.starSpriteList[2].spriteName = this.starSpriteName;
			this.PlayStarTweenScale(this.starSpriteList[2].gameObject);
		}
	}
	
	public override float FadeIn ()
	{
		// show stars
		StartCoroutine(this.ShowStars(fadeTime));
		
		// Returns fadeTime alone; the later stars keep animating after the panel reports its
		// fade-in done.
		return UISingleWin.fadeTime;
	}
	
	public override float FadeOut (bool dontDestroy)
	{
		DestroySelf(UISingleWin.fadeTime);
		
		return UISingleWin.fadeTime;
	}

	public override void UpdateLanguage ()
	{
		Transform trans = transform.Find("Adapte_S/Anchor_Bottom/Container");
		LanguageUtil.SetText(trans.Find("LeaveBtn/BtnIcon/BtnInfo"), "BT_Leave");
		LanguageUtil.SetText(trans.Find("NextBtn/BtnIcon/BtnInfo"), "BT_Next_Stage");
	}
}
