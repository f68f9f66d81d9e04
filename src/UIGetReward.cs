/*
 * Shows the rewards in Game_PlayerComData.Other_Show_RewardItems as up to three cards in a grid
 * and closes when the player confirms. FadeIn runs Init once, which builds the cells and registers
 * each cell with BubbleMgr, then staggers the bubble delays and starts the fade. On confirm, if no
 * reward is an item box, currency rewards fly particles from their cards to the coin or cash icon
 * before the panel disables itself. When the panel is disabled, CrateOpenMgr is notified.
 */
using System.Collections.Generic;
using Sniper.FileType.UserItem;
using Sniper.Mgr;
using Sniper.Tutorial;
using UnityEngine;

public class UIGetReward : PanelBase
{
    List<CardCommon> list_CardCommon;
    BubbleMgr bubbleMgr;
    /// <summary>
    /// Set on the first confirm and never cleared in this class, so a second click cannot start a
    /// second close or a second set of particles.
    /// </summary>
    bool isCloseing = false;

    protected override void OnPanelDisable()
    {
        if (CrateOpenMgr.Instance != null)
        {
            CrateOpenMgr.Instance.To_OnGetRewardWindowClose();
        }
    }

    protected override void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;
        bubbleMgr = gameObject.GetComponent<BubbleMgr>();
        InitGenerateCells();
        InitGenerateButtons();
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
            // Keeps only the first bubble cell, so only the first card animates out. Init always
            // adds that template cell, so the list is not empty after Init.
            bubbleMgr.bubbleList.RemoveRange(1, bubbleMgr.bubbleList.Count - 1);
            float bubbleTime = bubbleMgr.FadeOut() + 0.2f;
            // The sign of the delay passed to DestroySelf carries the dontDestroy choice; for
            // example, a bubble time of 0.5 becomes -0.5 when dontDestroy is true.
            int i = dontDestroy ? -1 : 1;
            DestroySelf(bubbleTime * i);
            return bubbleTime;
        }
        else
        {
            DestroySelf(dontDestroy ? UnFadeOutTime : 0f);
            return 0f;
        }
    }

    public override void OnEscapeKeyPressed()
    {
        // During the special-offer tutorial step, Escape is ignored so the player has to press the
        // confirm button that the tutorial highlights.
        if (TutorialInfoMgr.GetTutorialStep() == TutorialStep.tutorial_buy_specialoffer)
        {
            return;
        }
        else
        {
            base.OnEscapeKeyPressed();
        }
    }

    public void OnDisanlePanel()
    {
        UIMgr.Instance.DisablePanel(type, false);
    }

    private void InitGenerateButtons()
    {
        Transform reward_Container = transform.Find("Adapte_S/Container");
        ButtonBase.SetClickEvent(reward_Container.Find("BtnConfirm"), OnClickConfirm, ButtonBase.TweenType.TweenScale);
    }

    private void InitGenerateCells()
    {
        Transform reward_Container = transform.Find("Adapte_S/Container");
        if (list_CardCommon == null)
            list_CardCommon = new List<CardCommon>();

        UIGrid grid = reward_Container.Find("Grid").GetComponent<UIGrid>();
        // The grid's first child is the template and is reused as the first card, so only the
        // other cells are cloned.
        GameObject cell = grid.transform.GetChild(0).gameObject;
        bubbleMgr.bubbleList.Add(cell.transform.Find("Cell").GetComponent<BubbleCell>());
        list_CardCommon.Add(cell.transform.Find("Cell/CardCommon").GetComponent<CardCommon>());

        // For example, five rewards give three cells and one reward gives none cloned. Rewards
        // past the third have no card of their own.
        int rows = Mathf.Min(3, Game_PlayerComData.Other_Show_RewardItems.Count);
        for (int i = 1; i < rows; i++) {
            GameObject temp = Instantiate(cell) as GameObject;
            temp.name = i.ToString();
            // The clone's local position, rotation and scale are reset after parenting, and
            // grid.Reposition below then lays the cells out.
            temp.transform.SetParent(grid.transform);
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localEulerAngles = Vector3.zero;
            temp.transform.localScale = Vector3.one;
            bubbleMgr.bubbleList.Add(temp.transform.Find("Cell").GetComponent<BubbleCell>());
            list_CardCommon.Add(temp.transform.Find("Cell/CardCommon").GetComponent<CardCommon>());
        }

        for (int i = 0; i < list_CardCommon.Count; i++) {
            // Card i shows reward i. This relies on there being at least as many rewards as cards.
            list_CardCommon[i].SetComItem(Game_PlayerComData.Other_Show_RewardItems[i].m_WantComItem);
        }
        grid.Reposition();
    }

    private void OnClickConfirm(ButtonBase buttonBase)
    {
        if (isCloseing)
        {
            return;
        }

        isCloseing = true;
        bool isAllNotBox = true;
        bool hasParticle = false;

        // Any item box among the rewards skips all currency particles.
        for (int i = 0, iMax = Game_PlayerComData.Other_Show_RewardItems.Count; i < iMax; i++)
        {
            if (Item.IsItemBox(Game_PlayerComData.Other_Show_RewardItems[i].m_WantComItem.m_Type,-1))
            {
                isAllNotBox = false;
                break;
            }
        }

        if (isAllNotBox)
        {
            for (int i = 0, iMax = Game_PlayerComData.Other_Show_RewardItems.Count; i < iMax; i++)
            {
                RewardItem item = Game_PlayerComData.Other_Show_RewardItems[i];
                if (Item.IsItemCurrency(item.m_WantComItem.m_Type, item.m_WantComItem.m_Id) && null != UINotify.Instance)
                {
                    hasParticle = true;
                    // The particle starts at card i, clamped to the last card. For example, the
                    // fourth reward (i = 3) with three cards starts at card 2. Currency id 0 flies
                    // to the coin icon and any other id flies to the cash icon.
                    UINotify.Instance.EnableCurrenryParticle((Item.ItemId.Currency)item.m_WantComItem.m_Id,
                        item.m_WantComItem.m_Num, list_CardCommon[Mathf.Min(i, list_CardCommon.Count - 1)].transform,
                        item.m_WantComItem.m_Id == 0 ? UICashAndGem.m_TCoinIcon : UICashAndGem.m_TCashIcon);
                }
            }
        }

        // Invoke finds the method by name, so renaming OnCloseWindows silently breaks closing. The
        // 0.6 s delay keeps the panel open while the particles start.
        Invoke("OnCloseWindows", hasParticle ? 0.6f : 0f);
    }

    private void OnCloseWindows()
    {
        OnDisanlePanel();
    }

    private void SetBubbleList()
    {
        // The first cell appears at once and the others follow in steps. For example, i = 1 gives
        // 0.35 s and i = 2 gives 0.4 s.
        bubbleMgr.bubbleList[0].delayTime = 0f;
        for (int i = 1; i < bubbleMgr.bubbleList.Count; i++)
        {
            bubbleMgr.bubbleList[i].delayTime = i * 0.05f + 0.3f;
        }
    }

    public override void UpdateLanguage()
    {
        Transform reward_Container = transform.Find("Adapte_S/Container");
        LanguageUtil.SetText(reward_Container.Find("Title Anchor/biaotikuang/wenzi"), "Title_Get_Reward");
        LanguageUtil.SetText(reward_Container.Find("BtnConfirm/BtnIcon/BtnInfo"), "BT_OK");
    }

    public override void UpdateTutorial()
    {
        Transform tempTransform = transform.Find("Adapte_F");
        UIWidget mask = tempTransform.Find("TutorialMask").GetComponent<UIWidget>();
        bool enableMask = false;

        // The mask is shown only in the special-offer tutorial step. In its confirm sub-step, the
        // confirm button is raised to the mask's depth so it stays clickable above the mask.
        if (TutorialInfoMgr.GetTutorialStep() == TutorialStep.tutorial_buy_specialoffer)
        {
            enableMask = true;
            if (TutorialInfoMgr.GetTutorialSpecialOfferStep() == TutorialSpecialOfferStep.confirm)
            {
                MaskUtil.SetWidgetDepth(transform.Find("Adapte_S/Container/BtnConfirm"), mask.depth, true, true);
            }
        }

        // The mask is toggled only when its active state differs from the wanted one.
        if (enableMask != NGUITools.GetActive(mask.gameObject))
        {
            NGUITools.SetActive(mask.gameObject, enableMask);
        }
    }
}
