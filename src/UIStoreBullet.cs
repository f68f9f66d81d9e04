/*
 * A store section listing bullet packs. Its first Init clones a template card into
 * SHOW_BULLET_COUNT cards, adds each to BubbleMgr for the staggered animation, fills the cards
 * from StoreBulletCfg and lays them out with MyTable. The isInit guard lets FadeIn call Init every
 * time without building the cards twice. FadeOut only plays the animation and never calls
 * DestroySelf.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using Sniper.FileType.ConfigItem;
using static State;

public class UIStoreBullet : PanelBase
{
	/// <summary>
	/// Six cards are built. Card k takes the config key at index 3·k, so at least 16 keys are
	/// needed.
	/// </summary>
	private const int SHOW_BULLET_COUNT = 6;
	private BubbleMgr bubbleMgr;

	protected override void Init()
	{
		if (isInit) return;
		isInit = true;

		if (null == bubbleMgr)
		{
			bubbleMgr = transform.GetComponent<BubbleMgr>();
		}

		InitStoreBulletInfo();
	}



	#region Animation

	public override float FadeIn()
	{
		// Init runs first so the bubbles it adds exist. The delays are then reset on every call: 0
		// s for bubble 0, then 0.2 + 0.03·i s.
		Init();
		bubbleMgr.bubbleList[0].delayTime = 0;
		for (int i = 1; i < bubbleMgr.bubbleList.Count; ++i)
		{
			bubbleMgr.bubbleList[i].delayTime = (i * 0.03f) + 0.2f;
		}
		return bubbleMgr.FadeIn(0,-1);
	}

	public override float FadeOut(bool dontDestroy)
	{
		float time = bubbleMgr.FadeOut() + 0.2f;
		return time;
	}

	#endregion


	private void InitStoreBulletInfo()
	{
		Transform tContainer = transform.GetChild(0);

		// Keys are taken in the order the dictionary enumerates them, and cards use indices 0, 3,
		// 6, 9, 12 and 15.
		List<int> listStoreBulletKey = new List<int>(Game_ConfigFileMgr.StoreBulletCfg.Dict.Keys);
		List<GameObject> CardStoreBulletList = new List<GameObject>();

		GameObject gobCardStoreBullet1 = tContainer.Find("Card/CardStoreBullet 1").gameObject;
		CardStoreBulletList.Add(gobCardStoreBullet1);
		bubbleMgr.bubbleList.Add(gobCardStoreBullet1.GetComponent<BubbleCell>());

		for (int j = 1; j < SHOW_BULLET_COUNT; ++j)
		{
			GameObject cardItem = UnityEngine.Object.Instantiate(gobCardStoreBullet1) as GameObject;
			cardItem.name = "CardStoreBullet " + (j + 1).ToString();
			cardItem.transform.SetParent(gobCardStoreBullet1.transform.parent);
			cardItem.transform.localScale = Vector3.one;
			// Clones start at zero position and unit scale; the MyTable Reposition at the end
			// places them.
			cardItem.transform.localPosition = Vector3.zero;
			CardStoreBulletList.Add(cardItem);
			bubbleMgr.bubbleList.Add(cardItem.GetComponent<BubbleCell>());
		}

		for (int k = 0; k < CardStoreBulletList.Count; ++k)
		{
			CardItem cardStoreBullet = CardStoreBulletList[k].GetComponent<CardItem>();
			// A card without a CardItem stays unfilled but remains in the bubble list.
			if (null != cardStoreBullet)
			{
				StoreBulletCfgItem cfg_data = Game_ConfigFileMgr.StoreBulletCfg[listStoreBulletKey[k * 3]];
				cardStoreBullet.SetStoreBulletID(cfg_data);
			}
		}

		MyTable tCard = tContainer.Find("Card").GetComponent<MyTable>();
		tCard.Reposition();
	}

	#region Language
	public override void UpdateLanguage()
	{
		LanguageUtil.SetText(transform.Find("Container/FloorTitel/Titel"),"Title_Store_Bullet");
		LanguageUtil.SetText(transform.Find("Container/InfoChest/lab_Chest"),"Info_Store_Bullet_Purchase");
	}
	#endregion
}
