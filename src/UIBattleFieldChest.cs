/*
 * Store panel showing three chest cards and a countdown to the next special-offer refresh. Init
 * clones the first card into three and registers each as a fade bubble. Chest states are applied
 * only once the special-status network event reports SUCCESS; until then a loading marker shows
 * and the card bubbles are held back. PanelUpdate polls that state on each update, fades the cards
 * in when the data arrives, and rewrites the countdown when its whole-second value changes. When
 * the countdown reaches zero, it marks the panel as waiting again and asks StoreMgr to resend the
 * special-offer request.
 */
using UnityEngine;

using Sniper.Mgr;

public class UIBattleFieldChest : PanelBase
{
    public UILabel labRemainSpecialOfferTime = null;

    private CardItem[] CardStoreBoxList = null;
    private Transform tLoading = null;

    /// <summary>
    /// 渐入动画管理
    /// </summary>
    private BubbleMgr bubbleMgr = null;
    
    /// <summary>
    /// 上一次显示的时间，避免无意义的Update
    /// </summary>
    private long lastShowTime;
    private bool needWaitForSpecialOffer = true;
    /// <summary>
    /// Bubble index handed to BubbleMgr when the delayed fade-in starts, and the first index reset
    /// while data is missing.
    /// </summary>
    private int startCardItemIndex = 1;

    #region 继承与接口实现

    protected override void Init()
    {
        if (isInit) return;
        isInit = true;

        bubbleMgr = transform.GetComponent<BubbleMgr>();

        // Loading marker under the first child, shown while offer data is pending.
        tLoading = transform.GetChild(0).Find("Loading");
        InitBattleFieldChestInfo();
    }

    public override void UpdateVal()
    {
        SetBattleFieldChestInfo();
    }

    protected override void PanelUpdate()
    {
        // 等待SpecialOffer读取完成后
        if (needWaitForSpecialOffer)
        {
            // SetBattleFieldChestInfo clears needWaitForSpecialOffer on success, so this fade-in
            // branch runs once per wait.
            if (NetDataState.SUCCESS == Game_NetData.Event_CCStoreSpecialStatus.Real_NetDataState)
            {
                NGUITools.SetActive(tLoading.gameObject, false);
                SetBattleFieldChestInfo();
                bubbleMgr.FadeIn(startCardItemIndex);
            }
            else
            {
                if (!NGUITools.GetActive(tLoading.gameObject))
                    NGUITools.SetActive(tLoading.gameObject, true);
            }
        }

        // 每隔一秒刷新
        if (NetDataState.SUCCESS == Game_NetData.Event_CCStoreSpecialStatus.Real_NetDataState)
        {
            // 数据读取完成的时候
            long timeDiff = (Game_PlayerAssetData.RefreshTime_StoreSpecialOffer - TimeUtil.CurrentTimeMills_Server()) / 1000;

            if (timeDiff > 0)
            {
                // The label is rewritten only when the second value changes, avoiding a text
                // update every frame.
                if (lastShowTime != timeDiff)
                {
                    labRemainSpecialOfferTime.text = TimeUtil.GetTimeString_hms(timeDiff);
                    lastShowTime = timeDiff;
                }
            }
            else
            {
                // long.MinValue marks that the placeholder is already showing, so it is written
                // once.
                if (lastShowTime != long.MinValue)
                {
                    labRemainSpecialOfferTime.text = "--:--:--";
                    lastShowTime = long.MinValue;
                }

                // Expiry puts the panel back into waiting mode so fresh offers are loaded and
                // faded in again.
                needWaitForSpecialOffer = true;
                Sniper.Mgr.BaseMgr<StoreMgr>.Instance.SendStoreSpeicalOffer();
            }
        }
        else
        {
            labRemainSpecialOfferTime.text = "--:--:--";
            // 数据没有读取完成，闪现的问题
            for (int i = startCardItemIndex; i < bubbleMgr.bubbleList.Count; ++i)
                bubbleMgr.bubbleList[i].ResetFade();
        }
    }

    public override float FadeIn()
    {
        Init();
        bubbleMgr.bubbleList[0].delayTime = 0;

        for (int i = 1; i < bubbleMgr.bubbleList.Count; ++i)
        {
        	// Staggered start: bubble i begins at 0.2 + 0.03·i seconds, so bubble 2 starts at 0.26
        	// s.
        	bubbleMgr.bubbleList[i].delayTime = i * 0.03f + 0.2f;
        }

        SetBattleFieldChestInfo();

        // 渐入特效
        int ignoreIndex = -1;
        // While waiting, startCardItemIndex is passed to FadeIn as the ignore index and the
        // loading marker shows; otherwise -1 is passed.
        if (needWaitForSpecialOffer)
        {
            ignoreIndex = startCardItemIndex;
            NGUITools.SetActive(tLoading.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(tLoading.gameObject, false);
        }
        
        return bubbleMgr.FadeIn(0, ignoreIndex);
    }

    public override float FadeOut(bool dontDestroy)
    {
        // Returns the bubble fade time plus 0.2 s and does not destroy the panel here.
        float tweenTime = bubbleMgr.FadeOut() + 0.2f;
         return tweenTime;
    }

    #endregion

    private void InitBattleFieldChestInfo()
    {
        //获取容器的Transform
        Transform tContainer = transform.GetChild(0);
        // Exactly three cards: the first comes from the prefab, two clones share its parent, and
        // the table lays all three out.
        CardStoreBoxList = new CardItem[3];
        GameObject cardBox1 = tContainer.Find("Card/CardStoreBox 1").gameObject;
        CardStoreBoxList[0] = cardBox1.GetComponent<CardItem>();
        bubbleMgr.bubbleList.Add(cardBox1.GetComponent<BubbleCell>());

        for (int i = 1; i < 3; ++i)
        {
            GameObject gNew = Instantiate(cardBox1) as GameObject;
            gNew.name = "CardStoreBox " + (i + 1);
            gNew.transform.parent = cardBox1.transform.parent;
            gNew.transform.localPosition = Vector3.zero;
            gNew.transform.localScale = Vector3.one;

            CardStoreBoxList[i] = gNew.GetComponent<CardItem>();
            bubbleMgr.bubbleList.Add(gNew.GetComponent<BubbleCell>());
        }

        MyTable tableInfo = tContainer.Find("Card").GetComponent<MyTable>();
        tableInfo.Reposition();
    }

    private void SetBattleFieldChestInfo()
    {
        // 必须保证数据读取成功后，才能开始显示可购买的宝箱，因为
        // 1，当天的状态可能没有从服务器刷新
        // 2，购买过的可能还在
        if (Game_NetData.Event_CCStoreSpecialStatus.Real_NetDataState != NetDataState.SUCCESS)
        {
            needWaitForSpecialOffer = true;
            return;
        }

        needWaitForSpecialOffer = false;


        for (int i = 0; i < CardStoreBoxList.Length; ++i)
        {
            // Card i receives the stored chest state for slot i.
            CardStoreBoxList[i].SetStoreBoxID(Game_PlayerAssetData.GetStoreBoxState(i));
        }
    }

    /// <summary>
    /// 对界面国际化
    /// </summary>
    public override void UpdateLanguage()
    {
        LanguageUtil.SetText(transform.Find("Container/FloorTitel/Titel"), "Title_Store_Box");
        LanguageUtil.SetText(transform.Find("Container/InfoTime/lab_Refresh"), "Info_Store_Box_Refresh_In");
    }
}
