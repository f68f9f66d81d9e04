/*
 * Builds a coin store panel of six purchase cells from one template cell, binds each cell's buy
 * button to a StoreCoinCfg entry, and staggers the cells' bubble fade-in. Init runs once, guarded
 * by isInit, and FadeIn calls it, so the cells exist before their delays are set. A buy click
 * checks the gem balance against the entry's price. It then either sends a buy request through
 * DealMgr or opens UICurrencyNotEnough as a sub panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Sniper;
using Sniper.Mgr;
using Sniper.FileType.ConfigItem;

public class UICoinPurchase : PanelBase
{
	/// <summary>
	/// Holds the BubbleCell of every cell in creation order, template first; FadeIn and FadeOut
	/// animate through this list.
	/// </summary>
	BubbleMgr			bubbleMgr		= null;

	public UICoinPurchase()
	{
		
	}

	protected override void Init()
    {
    	if(isInit)
    		return;

        isInit = true;

        if(bubbleMgr == null)
        	bubbleMgr = GetComponent<BubbleMgr>();
        
        InitGenerateButtons();
    }

    //生成商品栏位.
    private void InitGenerateButtons()
    {
    	// Keys are taken in the dictionary's enumeration order, and cell i is later bound to
    	// keys[i].
    	List<int> keys = new List<int>(Game_ConfigFileMgr.StoreCoinCfg.Dict.Keys);
    	
    	Transform _tPrefix = transform.GetChild(0);

    	List<GameObject> cellList = new List<GameObject>();
    	GameObject cell = _tPrefix.Find("Cell/0").gameObject;
    	cellList.Add( cell );
    	bubbleMgr.bubbleList.Add( cell.GetComponent<BubbleCell>() );

    	// Five clones plus the template give six cells named "0" to "5", all under the template's
    	// parent with zero local position and unit scale.
    	for(int i = 1; i < 6; i++)
    	{
    		GameObject _goCell = GameObject.Instantiate(cell) as GameObject;
	    	_goCell.name = i.ToString();
			_goCell.transform.SetParent(cell.transform.parent);
			_goCell.transform.localPosition = Vector3.zero;
			_goCell.transform.localScale = Vector3.one;
			cellList.Add(_goCell);
			bubbleMgr.bubbleList.Add( _goCell.GetComponent<BubbleCell>() );

    	}

    	// 3.初始化点击事件.
		for(int i = 0; i < cellList.Count; i++)
		{
			ButtonBase buttonBase = ButtonBase.SetClickEvent(cellList[i].transform.Find("btnBuy"),
				OnPurchaseBtnClick,ButtonBase.TweenType.TweenScale);

			CardItem cardItem = cellList[i].GetComponent<CardItem>();
			// Only cells carrying a CardItem get a config entry and a button index, and
			// OnPurchaseBtnClick looks that index up in the config dictionary.
			if(cardItem != null)
			{
				StoreCoinCfgItem storeCoinCfgItem = Game_ConfigFileMgr.StoreCoinCfg[ keys[i] ];
				buttonBase.index = storeCoinCfgItem.m_Id;
				cardItem.SetStoreCoinID(storeCoinCfgItem);
			}
		}

		// Runs after all clones are added, so the table lays out every cell.
		MyTable myTable = _tPrefix.Find("Cell").GetComponent<MyTable>();
		myTable.Reposition();
    }

    //点击购买按钮.
    void OnPurchaseBtnClick(ButtonBase btnBase)
    {
    	Debug.Log("Coin "+btnBase.index+" purchase....");

    	StoreCoinCfgItem storeCoinCfgItem = Game_ConfigFileMgr.StoreCoinCfg.Dict[btnBase.index];
    	// Stays Error when the price item id is not 1; the switch then does nothing and no request
    	// is sent.
    	State.ConsumeResult   result    = State.ConsumeResult.Error;
    	//判断花费的物品和数量.
    	if (storeCoinCfgItem.m_PricesItem.m_Id == 1)   //宝石.
    	{
    		// For example, gem 40 against a price of 50 gives ShortageDiamond, while gem 50 gives
    		// OK.
    		if (Game_PlayerData.gem < storeCoinCfgItem.m_PricesItem.m_Num)
    		{
    			result = State.ConsumeResult.ShortageDiamond;

    		}
    		else
    		{
    			result = State.ConsumeResult.OK;
    		}
    	}

		switch(result)
		{
		case State.ConsumeResult.OK:
			{

				DealMgr.PrepareBuyItemRequest((int)Item.ItemType.StoreCoin, storeCoinCfgItem.m_Id, 1);

			}
			break;
		//不足,UI提示.
		case State.ConsumeResult.ShortageDiamond:
		case State.ConsumeResult.ShortageGold:
			{
				Debug.Log(result);
				// The static setup comes before EnablePanel so that the new panel reads this
				// result and pay reason.
				UICurrencyNotEnough.SetInfo(result, State.PayReasone.pay_reason_buy_coin_none);
				UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UICurrencyNotEnough, UIMgr.UIPanelMode.SubPanel_NoCache);

				break;
			}
		case State.ConsumeResult.Error:
			{
				break;
			}
		}

		//设置粒子的起点位置.
		if(UINotify.Instance != null)
			UINotify.Instance.m_TOriginCurrenryParticle = btnBase.transform.parent;

		//点击按钮的统计,用于"统计当前的出币方式及位置分析".
		if (StoreMgr.Instance != null)
			StoreMgr.Instance.OnClickGold(btnBase.index);

    }


    public override float FadeIn()
    {
    	Init();

    	//单个表单淡入.
    	bubbleMgr.bubbleList[0].delayTime = 0f;
    	for(int i = 1; i < bubbleMgr.bubbleList.Count; ++i)
    	{
    		// For six cells the delays run 0.23 s, 0.26 s, 0.29 s, 0.32 s and 0.35 s, after the
    		// first cell at 0.
    		bubbleMgr.bubbleList[i].delayTime = i * 0.03f + 0.2f;
    	}

    	return bubbleMgr.FadeIn(0, -1);
    }

	//退出.
    public override float FadeOut(bool dontDestroy)
    {
    	//单个表单淡出.
    	float animTime = bubbleMgr.FadeOut() + 0.2f;

    	// No DestroySelf call is made here; only the bubble fade-out time plus 0.2 s is returned.
    	return animTime;
    }

	//更新语言.
	public override void UpdateLanguage()
	{
		LanguageUtil.SetText(transform.Find("Container/FloorTitel/Titel"), 
			"Title_Store_Gold");
	}
}
