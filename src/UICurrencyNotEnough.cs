/*
 * Shows a not-enough-currency message chosen from a static consume result and offers a store
 * button and a close button. Callers set the result and pay reason through the static SetInfo
 * before enabling the panel. Init then finds the labels, binds the buttons and picks the texts.
 * The store button switches UIStore to the matching tab, directly on a live store or through its
 * static field. It then opens the store via the main menu, hands the remembered pay reason to
 * StoreMgr and closes this panel.
 */
using System;
using UnityEngine;
using Sniper.FileType.ConfigItem;
using Sniper.Mgr;
using Sniper;

//利用此界面来判断商店界面的跳转.
public class UICurrencyNotEnough : PanelBase
{
	UILabel				labTitle			=	null;
	UILabel				labMessage			=	null;
	BubbleMgr			bubbleMgr			=	null;

	/// <summary>
	/// Static so SetInfo can fill it before an instance exists; Error leaves both labels unchanged.
	/// </summary>
	private static State.ConsumeResult		CONSUME_RESULT 	= State.ConsumeResult.Error;
	/// <summary>
	/// Static across panel instances, so a pay reason persists until SetInfo replaces it.
	/// </summary>
	private static State.PayReasone			PurchaseDiamond_PayReasone;

	public UICurrencyNotEnough()
	{
		
	}

	protected override void Init()
    {
    	// Must run before SetInfo, which writes into labTitle and labMessage.
    	InitInfo();
        InitGenerateButtons();
		SetInfo();
    }

    public override float FadeIn()
    {
		// Delays are computed only on the first fade-in, while bubbleMgr is still unset.
		if(bubbleMgr == null)
		{
			bubbleMgr = GetComponent<BubbleMgr>();
			//单个表单淡入.
	    	bubbleMgr.bubbleList[0].delayTime = 0f;
	    	for(int i = 1; i < bubbleMgr.bubbleList.Count; ++i)
	    	{
	    		bubbleMgr.bubbleList[i].delayTime = i * 0.03f + 0.1f;
			}
		}

    	return bubbleMgr.FadeIn(0, -1);
    }

    //退出.
    public override float FadeOut(bool dontDestroy)
    {
    	if (isFadeOut)
    	{
    		float animTime = bubbleMgr.FadeOut() + 0.2f;
    	
    		// With dontDestroy the time is passed negated, so 0.5 s becomes -0.5.
    		int destroyMode = (dontDestroy) ? -1 : 1;
    		DestroySelf(animTime * destroyMode);
    	
    		return animTime;
    	}
    	else
    	{
    		DestroySelf((dontDestroy)?UnFadeOutTime:0f);

			return 0;
		}
    }

    //初始化panel上的控件信息.
    private void InitInfo()
    {
    	Transform _tContainer  = transform.Find("Adapte_S/Container");
		labTitle = _tContainer.Find("Title Anchor/biaotikuang/wenzi").GetComponent<UILabel>();
        labMessage = _tContainer.Find("Message").GetComponent<UILabel>();
    }

	//生成商品栏位.
    private void InitGenerateButtons()
    {
    	
    	Transform _tContainer = transform.Find("Adapte_S/Container");

    	ButtonBase.SetClickEvent(_tContainer.Find("StoreBtn"), OnClickGoStore, ButtonBase.TweenType.TweenScale);
    	ButtonBase.SetClickEvent(_tContainer.Find("Title Anchor/CrossBtn"), OnClickCross, ButtonBase.TweenType.TweenRotation);
    }

    //设置面板值.
    private void SetInfo()
    {
		switch(CONSUME_RESULT)
		{
			case State.ConsumeResult.ShortageGold:
				SetText(labTitle.transform, "Title_NotEnough_Gold");
				SetText(labMessage.transform, "Info_Currency_NotEnough_Gold_GoStore");
				break;

			case State.ConsumeResult.ShortageDiamond:
				SetText(labTitle.transform, "Title_NotEnough_Diamond");
				SetText(labMessage.transform, "Info_Currency_NotEnough_Diamond_GoStore");
				break;
		}
    }

    //点击去商店按钮.
    void OnClickGoStore(ButtonBase button)
    {
		UIMainMenu uiMainMenu = UnityEngine.Object.FindObjectOfType<UIMainMenu>();
    	UIStore uiStore = UnityEngine.Object.FindObjectOfType<UIStore>();
		
		//设置商店的购物类别, 直接点击或或返回准备.
		if(CONSUME_RESULT == State.ConsumeResult.ShortageGold)
		{
			// A gold shortage selects the Gold tab, and the diamond shortage below selects the
			// Coin tab.
			if(uiStore != null)
				uiStore.SetStoreItemType(UIStore.ItemUIType.Gold, true);
    		else
    			UIStore.current_ItemUIType = UIStore.ItemUIType.Gold;
		}
		else if(CONSUME_RESULT == State.ConsumeResult.ShortageDiamond)
		{
			if(uiStore != null)
				uiStore.SetStoreItemType(UIStore.ItemUIType.Coin, true);
    		else
    			UIStore.current_ItemUIType = UIStore.ItemUIType.Coin;
		}
		
		uiMainMenu.OnStorePurchaseClick();

		StoreMgr.Instance.SetPurchaseDiamondPayReasone(PurchaseDiamond_PayReasone);

    	OnEscapeKeyPressed();
    }

	void OnClickCross(ButtonBase button)
    {
        OnEscapeKeyPressed();
    }
    
    //设置类型.
    public static void SetInfo(State.ConsumeResult consumeResult, State.PayReasone payReasone)
    {
    	CONSUME_RESULT		=	consumeResult;
		// 修复从comingSoon跳转到Diamond界面后,在鸡毛蛋店购买时,payReasone状态为16/17的bug,因为直接进入commingSoon时,已经知道要购买的是什么物品.
		if (payReasone == State.PayReasone.pay_reason_buy_coin_none)
		{
			// A none reason does not overwrite a stored match, special-offer or upgrade reason.
			// For example, stored upgrade plus none stays upgrade, while stored none plus match
			// becomes match.
			if(PurchaseDiamond_PayReasone != State.PayReasone.pay_reason_buy_coin_match &&
				PurchaseDiamond_PayReasone != State.PayReasone.pay_reason_buy_coin_specialoffer &&
				PurchaseDiamond_PayReasone != State.PayReasone.pay_reason_buy_coin_upgrade)
				PurchaseDiamond_PayReasone = payReasone;
		}
		else
		{
			PurchaseDiamond_PayReasone = payReasone;
		}
    }

}
