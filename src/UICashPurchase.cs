/*
 * Builds the diamond store page from one template cell plus five clones. Each cell is bound to a
 * gem store entry and registered with the BubbleMgr that staggers their fade-in. Buying from a
 * cell sends a one-unit gem purchase request for its config id, points the notify particle at the
 * cell, and tells StoreMgr which diamond was clicked.
 */
using UnityEngine;
using System.Collections.Generic;

using Sniper;
using Sniper.Mgr;
using Sniper.FileType.ConfigItem;

public class UICashPurchase : PanelBase
{
    private BubbleMgr bubbleMgr;
    protected override void Init()
    {
        if (isInit) return;
        isInit = true;
        if (bubbleMgr == null)
        {
            bubbleMgr = transform.GetComponent<BubbleMgr>();
        }
        InitGenerateButtons();
    }

    private void InitGenerateButtons()
    {
        // The template is Cell/0 under the first child. The five clones share its parent and are
        // named 1 to 5, so the panel always holds six cells.
        Transform trans = base.transform.GetChild(0);

        List<int> l_StoreCashId = new List<int>(Game_ConfigFileMgr.StoreGemCfg.Dict.Keys);

        List<GameObject> cardItemList = new List<GameObject>();

        GameObject generatedItemPrefab_0 = trans.Find("Cell/0").gameObject;
        cardItemList.Add(generatedItemPrefab_0);
        bubbleMgr.bubbleList.Add(generatedItemPrefab_0.GetComponent<BubbleCell>());

        for (int i = 1; i < 6; i++)
        {
            GameObject generatedItem = Instantiate(generatedItemPrefab_0) as GameObject;

            generatedItem.name = i.ToString();
            generatedItem.transform.SetParent(generatedItemPrefab_0.transform.parent);
            generatedItem.transform.localPosition = Vector3.zero;
            generatedItem.transform.localScale = Vector3.one;
            cardItemList.Add(generatedItem);
            bubbleMgr.bubbleList.Add(generatedItem.GetComponent<BubbleCell>());
        }

        for (int i = 0; i < cardItemList.Count; i++)
        {
            Transform btnBuy = cardItemList[i].transform.Find("btnBuy");
            ButtonBase buttonBase = ButtonBase.SetClickEvent(btnBuy, OnPurchaseBtnClick, ButtonBase.TweenType.TweenScale);
            CardItem cardItem = cardItemList[i].GetComponent<CardItem>();
            // Cell i takes the i-th key of StoreGemCfg.Dict, so every cell with a CardItem needs
            // the config to hold at least six entries. The button index stores the entry's m_Id,
            // which OnPurchaseBtnClick later uses as the dictionary key.
            if (null != cardItem)
            {
                StoreGemCfgItem storeGemCfgItem = Game_ConfigFileMgr.StoreGemCfg[l_StoreCashId[i]];
                buttonBase.index = storeGemCfgItem.m_Id;
                cardItem.SetStoreGemID(storeGemCfgItem);
            }
        }
        MyTable tallyTable = trans.Find("Cell").GetComponent<MyTable>();
        // Repositioning only after all clones exist lays out all six cells in the table at once.
        tallyTable.Reposition();

    } 

    private void OnPurchaseBtnClick(ButtonBase btnBase)
    {
        Debug.Log(btnBase.index + " Diamond Click");

        // The lookup expects the button index, copied from m_Id, to match a key of
        // StoreGemCfg.Dict.
        StoreGemCfgItem storeGemCfgItem = Game_ConfigFileMgr.StoreGemCfg.Dict[btnBase.index];
        Sniper.Mgr.DealMgr.PrepareBuyItemRequest((int)Prop_Change.Prop_Type.GEM, storeGemCfgItem.m_Id, 1);
        if (null != UINotify.Instance)
        {
            UINotify.Instance.m_TOriginCurrenryParticle = btnBase.transform.parent;
        }
        if (null!=BaseMgr<StoreMgr>.Instance)
        {
            BaseMgr<StoreMgr>.Instance.OnClickDiamond(btnBase.index);
        }

    }

    public override float FadeIn()
    {
        Init();

        bubbleMgr.bubbleList[0].delayTime = 0f;
        for (int i = 1; i < bubbleMgr.bubbleList.Count; i++)
        {
            // This staggers the fade-in: cell 0 starts at once, cell 1 after 0.23 s, and cell 5
            // after 0.35 s.
            bubbleMgr.bubbleList[i].delayTime = i * 0.03f + 0.2f;
        }
        float intervalT = bubbleMgr.FadeIn();
        return intervalT;
    }

    public override float FadeOut(bool dontDestroy)
    {
        // The returned time is the bubble fade-out plus a 0.2 s margin.
        float time = bubbleMgr.FadeOut()+0.2f;
        return time;
    }

    public override void UpdateLanguage()
    {
        LanguageUtil.SetText(this.transform.Find("Container/FloorTitel/Titel"), "Title_Store_Diamond");
    }
}
