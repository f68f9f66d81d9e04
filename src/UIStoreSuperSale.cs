/*
 * Lists the current store promotion items as cards in a scrolling grid, waiting for the promotion
 * status network data before building them. FadeIn and PanelUpdate both call RefreshSuperSale,
 * which does nothing until that data has succeeded and no card removal is pending. Once allowed,
 * it creates or destroys cards to match the item count and binds each item. SetSuperSaleValid
 * shows the loading object, or hides the whole section when there are no items. A successful super
 * sale purchase removes the bought card after a delay and makes the panel wait for fresh data.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Sniper;
using Sniper.Mgr;
using Sniper.FileType.ConfigItem;

public class UIStoreSuperSale : PanelBase
{
    private List<CardSuperSale> list_CardSuperSale;
    private TableStore tableStore;
    private UIScrollView scrollStoreSuperSale;
    private UIGridMove gridStoreSuperSale;
    private GameObject gCardSuperSalePerfab;
    private OfferPageTurn offerPageTurn;
    private Transform tLoading;
    private BubbleMgr bubbleMgr;
    public CardSuperSale purchaseing_CardSuperSale;
    /// <summary>
    /// needWaitDestroy is true while a removed card waits to be destroyed, and it blocks refreshes
    /// meanwhile. needWaitForNetData makes PanelUpdate retry RefreshSuperSale each frame until the
    /// network data is ready.
    /// </summary>
    bool needWaitDestroy = false;
    bool needWaitForNetData = true;
    IEnumerator WaitDestroy(float dealy, CardSuperSale cardSuperSale)
    {
        yield return new WaitForSeconds(dealy);
        needWaitDestroy = false;
        GameObject gCardSuperSale = cardSuperSale.transform.parent.parent.gameObject;
        int currentIndex =  gridStoreSuperSale.GetIndex(gCardSuperSale.transform);
        // When the removed card is the last of two or more, the scroll view springs one cellWidth
        // along x before the card is taken out. A sole card or an earlier card causes no scroll.
        if(gridStoreSuperSale.transform.childCount-1 == currentIndex && currentIndex!=0)
        {
            Vector3 pos = scrollStoreSuperSale.transform.localPosition;
            pos.x += gridStoreSuperSale.cellWidth;
            SpringPanel.Begin(scrollStoreSuperSale.gameObject,pos,4f);
        }
        gridStoreSuperSale.Move_RemoveChild(gCardSuperSale.transform);
        GameObject.Destroy(gCardSuperSale.gameObject);
        StartCoroutine(DelayRefresh(0.2f));
    }

    IEnumerator DelayRefresh(float dealy)
    {
        yield return new WaitForSeconds(dealy);
        offerPageTurn.Refresh();
    }

    void OnDisable()
    {
        // Registering in PanelOnEnable and removing here keeps the purchase listener attached only
        // while the panel is enabled.
        BaseMgr<StoreMgr>.Instance.UnRegisterOnPurchaseSuccessSuperSaleListener(OnPurchaseSuccessSuperSale);
    }

    protected override void PanelOnEnable()
    {
        BaseMgr<StoreMgr>.Instance.RegisterOnPurchaseSuccessSuperSaleListener(OnPurchaseSuccessSuperSale);
    }

    protected override void Init()
    {
        if (isInit) return;
        isInit = true;
        bubbleMgr = this.transform.GetComponent<BubbleMgr>();
        InitStoreSuperSaleInfo();
    }

    protected override void PanelUpdate()
    {
        // Polling runs only while data is awaited. A successful RefreshSuperSale clears
        // needWaitForNetData, so this fires once per wait.
        if(needWaitForNetData && Game_NetData.Event_CCPromotionStatus.Real_NetDataState == NetDataState.SUCCESS && !needWaitDestroy)
        {
            NGUITools.SetActive(tLoading.gameObject, false);
            RefreshSuperSale();
        }
    }

    public override float FadeIn()
    {
        Init();

        RefreshSuperSale();
        SetSuperSaleValid();
        // The bubble fade-in runs only when no card removal is pending and the panel is active;
        // otherwise the reported fade time is zero.
        if(!needWaitDestroy && NGUITools.GetActive(this.gameObject))
        {
            SetBubbleSort();
            float intervalT = bubbleMgr.FadeIn();
            return intervalT;
        }
        else
        {
            return 0f;
        }
        
    }

    public override float FadeOut(bool dontDestroy)
    {
        if (this.gameObject.activeInHierarchy)
        {
            for (int i = 0; i < list_CardSuperSale.Count; i++)
            {
                list_CardSuperSale[i].FadeOut();
            }
            float time = bubbleMgr.FadeOut()+0.2f;
            return time;
        }
        return 0f;
    }



    private void InitStoreSuperSaleInfo()
    {
        Transform parentTransform = this.transform.GetChild(0);
        scrollStoreSuperSale = parentTransform.Find("SuperSaleScrollView").GetComponent<UIScrollView>();
        scrollStoreSuperSale.panel.clipping = UIDrawCall.Clipping.None;
        tLoading = parentTransform.Find("Loading");
        offerPageTurn = parentTransform.Find("OfferPageTurn").GetComponent<OfferPageTurn>();
        gridStoreSuperSale = scrollStoreSuperSale.transform.GetChild(0).GetComponent<UIGridMove>();
        // The grid's first child, named 0, becomes a hidden template: it is moved out of the grid
        // into the container, so only clones appear in the grid.
        gCardSuperSalePerfab = gridStoreSuperSale.transform.Find("0").gameObject;
        gCardSuperSalePerfab.transform.SetParent(parentTransform);
        NGUITools.SetActive(gCardSuperSalePerfab.gameObject, false);
        Transform t = this.transform;
        // Walks up from this transform to the nearest TableStore on itself or an ancestor;
        // tableStore stays null if none is found.
        do
        {
            tableStore = t.GetComponent<TableStore>();
            if (null != tableStore)
            {
                break;
            }
            t = t.parent;
        } while (null != t);
        
        list_CardSuperSale = new List<CardSuperSale>();

    }

    private void SetSuperSaleValid()
    {
        if(needWaitForNetData)
        {
            NGUITools.SetActive(tLoading.gameObject, true);
        }
        else
        {
            if (Game_PlayerComData.StorePromotionItems.Count == 0)
            {
                // With no items, the whole section (this panel's parent) is hidden, and the
                // enclosing table, if one was found, is repositioned.
                NGUITools.SetActive(this.transform.parent.gameObject, false);

                if (null != tableStore)
                {
                    tableStore.Move_Reposition();
                }
            }
            else
            {
                
                NGUITools.SetActive(this.transform.parent.gameObject, true);
                NGUITools.SetActive(tLoading.gameObject, false);
            }

        }
        // Marks the store list as the super sale source; UISuperSale passes 1 instead.
        BaseMgr<StoreMgr>.Instance.SetSuperSalePopOrStore(0);
    }

    void SetBubbleSort()
    {
        for (int i = 0; i < bubbleMgr.bubbleList.Count; i++)
        {
            bubbleMgr.bubbleList[i].delayTime = 0.23f;
        }
    }

    private void RefreshSuperSale()
    {
        // Refresh is refused before the promotion data succeeds and during a pending card removal,
        // so the list is never rebuilt while a card is being removed.
        if (Game_NetData.Event_CCPromotionStatus.Real_NetDataState != NetDataState.SUCCESS
            || needWaitDestroy)
        {
            needWaitForNetData = true;
            return;
        }

        needWaitForNetData = false;
        if (Game_PlayerComData.StorePromotionItems.Count == 0)
        {
            SetSuperSaleValid();
            return;
        }

        // Creates only the missing cards, naming them by 1-based position. With 2 cards and 4
        // items, cards 3 and 4 are cloned from the template and added to the grid and the bubble
        // list.
        for (int i = list_CardSuperSale.Count+1; i <= Game_PlayerComData.StorePromotionItems.Count; i++)
        {
            GameObject gCardSuperSale = Instantiate(gCardSuperSalePerfab) as GameObject;
            NGUITools.SetActive(gCardSuperSale.gameObject, true);
            gCardSuperSale.name = i.ToString();
            gCardSuperSale.transform.SetParent(gCardSuperSalePerfab.transform.parent);
            gCardSuperSale.transform.localPosition = Vector3.zero;
            gCardSuperSale.transform.localEulerAngles = Vector3.zero;
            gCardSuperSale.transform.localScale = Vector3.one;
            gridStoreSuperSale.AddChild(gCardSuperSale.transform);
            list_CardSuperSale.Add(gCardSuperSale.transform.Find("Cell/CardSuperSale").GetComponent<CardSuperSale>());
            bubbleMgr.bubbleList.Add(gCardSuperSale.transform.Find("Cell").GetComponent<BubbleCell>());
        }

        // Surplus cards are removed from the end. With 5 cards and 3 items, indices 4 and then 3
        // are detached from the grid and bubble list and destroyed.
        for (int i = list_CardSuperSale.Count - 1; i >= Game_PlayerComData.StorePromotionItems.Count; i--)
        {
            CardSuperSale currentCardSuperSale = list_CardSuperSale[i];
            list_CardSuperSale.Remove(currentCardSuperSale);
            GameObject gCardSuperSale = currentCardSuperSale.transform.parent.parent.gameObject;
            gCardSuperSale.transform.SetParent(scrollStoreSuperSale.transform.parent);
            gridStoreSuperSale.RemoveChild(gCardSuperSale.transform);
            bubbleMgr.bubbleList.Remove(gCardSuperSale.transform.Find("Cell").GetComponent<BubbleCell>());
            Debug.Log(gCardSuperSale.gameObject.name);
            GameObject.Destroy(gCardSuperSale.gameObject);
        }

        // Every card is renamed to its 1-based position and bound to the item at the same index.
        for (int i = 0; i < Game_PlayerComData.StorePromotionItems.Count; i++)
        {
            list_CardSuperSale[i].transform.parent.parent.name = (i + 1).ToString();
            list_CardSuperSale[i].SetSuperSale(Game_PlayerComData.StorePromotionItems[i]);
            list_CardSuperSale[i].onPurchase += OnPurchase;
            list_CardSuperSale[i].onFinish += OnFinishCardSuperSale;
        }
    }

    void OnPurchase(CardSuperSale cardSuperSale, State.ConsumeResult consumeResult)
    {
        // Remembers the card whose purchase started, so the success callback knows which card to
        // remove.
        purchaseing_CardSuperSale = cardSuperSale;
    }

    public void DestroyCardSuperSale(CardSuperSale cardSuperSale)
    {
        list_CardSuperSale.Remove(cardSuperSale);
        bubbleMgr.bubbleList.Remove(cardSuperSale.transform.parent.GetComponent<BubbleCell>());
        BubbleTools.SetActive(cardSuperSale.transform.parent.parent.gameObject,false,true);
        // The card leaves the list and bubble list at once, but its object is destroyed only after
        // 0.4 s, with refreshes blocked until then.
        needWaitDestroy = true;
        StartCoroutine(WaitDestroy(0.4f, cardSuperSale));
    }

    void OnPurchaseSuccessSuperSale(int type, int id, int num, int pop_or_store)
    {
        // Only the three super sale prop types are handled; other purchases reported by StoreMgr
        // are ignored, as is a success with no remembered card.
        if(type == (int)Prop_Change.Prop_Type.SUPER_SALE_EQUIP || type == (int)Prop_Change.Prop_Type.SUPER_SALE_SKILL || type == (int)Prop_Change.Prop_Type.SUPER_SALE_EQUIP_PARTS)
        {
            if (null != purchaseing_CardSuperSale)
            {
                DestroyCardSuperSale(purchaseing_CardSuperSale);
                needWaitForNetData = true;
            }
        }
    }

    void OnFinishCardSuperSale(CardSuperSale cardSuperSale)
    {
        // When a card reports it has finished, the panel requests fresh promotion data and waits
        // for it.
        needWaitForNetData = true;
        BaseMgr<StoreMgr>.Instance.SendPromotionRequest();
    }

    public override void UpdateTutorial()
    {
        Transform maskContainerTransform = this.transform.Find("Container");
        UIWidget widget_Mask = maskContainerTransform.Find("TutorialMask_Panel/TutorialMask").GetComponent<UIWidget>();

        bool needShowMask = false;
        switch (Sniper.Tutorial.TutorialInfoMgr.GetTutorialStep())
        {
            case Sniper.Tutorial.TutorialStep.tutorial_buy_specialoffer:
            case Sniper.Tutorial.TutorialStep.tutorial_equip_upgrade:
                {
                    needShowMask = true;
                }
                break;
        }

        if (needShowMask != NGUITools.GetActive(widget_Mask.gameObject))
        {
            NGUITools.SetActive(widget_Mask.gameObject, needShowMask);
        }
    }
}
