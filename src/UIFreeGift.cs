/*
 * Runs the free gift tab. One-time setup finds the BubbleMgr and clones a template grid cell into
 * three video-reward cards, registering each cell for bubble fades. UpdateVal fills card i with
 * the video-reward config row of type i for the player's arena tier. Fading works as in the daily
 * bonus panel, with bubbles staggered by 0.05 s.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIFreeGift : PanelBase
{
    private BubbleMgr bubbleMgr;

    private List<CardVideoReward> list_CardVideoRewards;

    /// <summary>
    /// Overrides the base handler with an empty body, so nothing runs here when the panel is
    /// disabled.
    /// </summary>
    protected override void OnPanelDisable()
    {
    }

    protected override void Init()
    {
        if (isInit) { return; }
        isInit = true;

        // Order matters: the BubbleMgr must be found before the cells are added to its bubble
        // list.
        InitFreeGiftInfo();
        InitGenerateCells();
    }

    public override void UpdateVal()
    {
        SetFreeGiftInfo();
    }

    public override float FadeIn()
    {
        Init();

        SetBubbleList();
        return bubbleMgr.FadeIn();
    }

    public override float FadeOut(bool dontDestroy = false)
    {
        if (isFadeOut)
        {
            SetBubbleList();
            float fadeoutTime = bubbleMgr.FadeOut();

            int destroyFactor = (dontDestroy ? -1 : 1);
            DestroySelf(fadeoutTime * destroyFactor);

            return fadeoutTime;
        }
        else
        {
            if (dontDestroy)
            {
                NGUITools.SetActive(gameObject, false);
            }
            else
            {
                DestroySelf(0);
            }

            return 0;
        }
    }

    private void InitFreeGiftInfo()
    {
        bubbleMgr = transform.GetComponent<BubbleMgr>();
    }

    private void InitGenerateCells()
    {
        list_CardVideoRewards = new List<CardVideoReward>();

        UIGrid uiGrid = transform.Find("Container/Scroll View/Grid").GetComponent<UIGrid>();
        GameObject objDefaultCell = uiGrid.transform.Find("0").gameObject;

        bubbleMgr.bubbleList.Add(objDefaultCell.transform.Find("Cell").GetComponent<BubbleCell>());
        list_CardVideoRewards.Add(objDefaultCell.transform.Find("Cell/CardVideoReward").GetComponent<CardVideoReward>());

        // Clones 1 and 2 join template 0 under the same grid parent with reset transforms, giving
        // the three cells that SetFreeGiftInfo expects.
        for (int i = 1; i < 3; ++i)
        {
            GameObject objCell = Object.Instantiate(objDefaultCell) as GameObject;
            objCell.name = i.ToString();
            objCell.transform.SetParent(objDefaultCell.transform.parent);

            objCell.transform.localPosition = Vector3.zero;
            objCell.transform.localEulerAngles = Vector3.zero;
            objCell.transform.localScale = Vector3.one;

            bubbleMgr.bubbleList.Add(objCell.transform.Find("Cell").GetComponent<BubbleCell>());
            list_CardVideoRewards.Add(objCell.transform.Find("Cell/CardVideoReward").GetComponent<CardVideoReward>());
        }

        uiGrid.Reposition();
    }

    private void SetFreeGiftInfo()
    {
        // Before Init has built the cards there is nothing to fill. With fewer than three cards,
        // the method logs and returns without filling any.
        if (null == list_CardVideoRewards) { return; }
        if (list_CardVideoRewards.Count < 3)
        {
            Debug.Log("list_CardVideoRewards is error");
            return;
        }

        // The card index doubles as the reward type: cards 0, 1 and 2 get types 0, 1 and 2 at the
        // same arena tier.
        list_CardVideoRewards[0].SetVideoRewardInfo(Game_ConfigFileMgr.VideoRewardCfg.IndexOfTypeAndTier(0, Game_PlayerComData.ArenaTier));
        list_CardVideoRewards[1].SetVideoRewardInfo(Game_ConfigFileMgr.VideoRewardCfg.IndexOfTypeAndTier(1, Game_PlayerComData.ArenaTier));
        list_CardVideoRewards[2].SetVideoRewardInfo(Game_ConfigFileMgr.VideoRewardCfg.IndexOfTypeAndTier(2, Game_PlayerComData.ArenaTier));
    }

    public void UnFadeIn()
    {
        Init();

        bubbleMgr.UnFadeIn();
    }

    private void SetBubbleList(bool UseEnableFollow = true)
    {
        for (int i = 0; i < bubbleMgr.bubbleList.Count; ++i)
        {
            // Delays come out as 0.3 s, 0.35 s and 0.4 s for the three cells.
            bubbleMgr.bubbleList[i].delayTime = ((i) * 0.05f + 0.3f);
        }
    }

    public void UpdatePanelDepth()
    {
        UIPanel uiDeail = transform.Find("Container/Scroll View").GetComponent<UIPanel>();
        // Places the scroll view's panel two depth steps above this panel's own UIPanel, so call
        // it after that depth is set.
        uiDeail.depth = GetComponent<UIPanel>().depth + 2;
    }
}
