/*
 * Shows the promotion item in Game_InteractData.Current_PromotionItem as a popup card. A
 * successful purchase or the cross button closes it through OnEscapeKeyPressed. Init binds the
 * card in dialog mode and reports the popup to StoreMgr, setting the super sale source to 1, where
 * the store list uses 0.
 */
using UnityEngine;
using Sniper;


public class UISuperSale : PanelBase
{
    private CardSuperSale cardSuperSale;
    private BubbleMgr bubbleMgr;
    protected override void Init()
    {
        InitSuperSaleInfo();
        Sniper.Mgr.BaseMgr<Sniper.Mgr.StoreMgr>.Instance.OnSuperPopShow(Game_InteractData.Current_PromotionItem.m_Id);
        Sniper.Mgr.BaseMgr<Sniper.Mgr.StoreMgr>.Instance.SetSuperSalePopOrStore(1);
    }


    public override float FadeIn()
    {
        // isFadeOut decides which FadeOut branch runs. The BubbleMgr and its delays are set only
        // on the first FadeIn; for example, cell 3 waits 0.26 s.
        isFadeOut = true;
        if(bubbleMgr == null)
        {
            bubbleMgr = this.transform.GetComponent<BubbleMgr>();
            bubbleMgr.bubbleList[0].delayTime = 0f;
            for (int i = 1; i < bubbleMgr.bubbleList.Count; i++)
            {
                bubbleMgr.bubbleList[i].delayTime = i * 0.02f + 0.2f;
            }
        }
        
        float intervalT = bubbleMgr.FadeIn();
        return intervalT;
    }

    public override float FadeOut(bool dontDestroy)
    {
        if (isFadeOut)
        {
            float time = bubbleMgr.FadeOut()+0.2f;
            // DestroySelf receives the fade time, negated when dontDestroy is set.
            int f = dontDestroy ? -1 : 1;
            DestroySelf(time * f);
            return time;
        }
        else
        {
            DestroySelf(dontDestroy ? UnFadeOutTime : 0f);
            return 0f;
        }
        

        
    }

    private void InitSuperSaleInfo()
    {
        Transform parentTransform = this.transform.Find("Adapte_S/Container");
 
        cardSuperSale = parentTransform.Find("CardSuperSale").GetComponent<CardSuperSale>();
        if (null != cardSuperSale)
        {
            cardSuperSale.SetSuperSaleAppearArea(CardSuperSale.AppearArea.Dlg);
            // Plain assignment replaces any handlers already set on the card.
            cardSuperSale.onPurchase = OnClickPurchase;
            cardSuperSale.onCross = OnClickCross;
            cardSuperSale.SetSuperSale(Game_InteractData.Current_PromotionItem);
        }
        
        
    }

    private void OnClickPurchase(CardSuperSale cardSuperSale, State.ConsumeResult consumeResult)
    {
        // Only an OK consume result closes the popup; any other result leaves it open.
        if (consumeResult == State.ConsumeResult.OK)
        {
            OnEscapeKeyPressed();
        }
    }

    private void OnClickCross()
    {
        OnEscapeKeyPressed();
    }

}
