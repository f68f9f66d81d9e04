/*
 * Runs the arsenal screen as a parent panel that fans UpdateVal, UpdateNotify, FadeIn, FadeOut and
 * UpdateTutorial out to the child panels in panelBase_Items. The first Init finds the scroll view
 * and its table, and maps every child that carries a UIArsenalExhibit by its item type. FadeIn
 * first sets the layout for the current scene: outside the main UI scene it moves the "Gun light"
 * and hooks up escape and back handling. One frame later it calls ExhibitSort with Gun first.
 * ExhibitSort renames the exhibit parents "Info3" upward, repositions the table and scrolls back
 * to the equipped panel. UpdateRemainTime recolours a countdown label.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sniper;

public class UIArsenal : PanelBase
{
    /// <summary>
    /// UIArsenalEquipped.OnClickCard turns a card's mode into the item type that ExhibitSort brings
    /// to the front.
    /// </summary>
    public enum ArsenalMode
    {
        Gun = 1,
        Bullet = 2,
        Accessory = 3,
        NULL = 4
    }

    /// <summary>
    /// Chooses how many equipped cards UIArsenalEquipped shows: two for Guns, four for Accessories.
    /// </summary>
    public enum WeaponEquippedTab
    {
        Guns = 0,
        Accessories = 1,
    }

    public Transform tPanel1;
    public Transform tPanel2;

    /// <summary>
    /// The code expects index 0 to be a UIArsenalProperties and index 1 a UIArsenalEquipped,
    /// because FadeOut and BackToEquipped cast them. Exhibits are looked for only from index 2
    /// onward.
    /// </summary>
    public PanelBase[] panelBase_Items;

    UIScrollView m_ScrollView;

    TableArsenal m_Table;

    /// <summary>
    /// Found lazily on the first UpdateRemainTime, under tPanel2.
    /// </summary>
    UILabel labRemainTime;
    /// <summary>
    /// Holds the last whole second shown, so the label text changes only when the truncated value
    /// changes; -1 forces the first write.
    /// </summary>
    long lastRemainTime = -1;
    const int remainTimeColorP1 = 1;
    const int remainTimeColorP2 = 2;
    const int remainTimeColorWarning = 3;
    /// <summary>
    /// Holds the last colour code applied, so SetTextColor runs only when the colour really
    /// changes; -1 means none has been applied yet.
    /// </summary>
    int remainTimeColor = -1;

    /// <summary>
    /// Filled once in InitArsenalInfo; Dictionary.Add throws if two exhibits report the same
    /// ITEM_TYPE.
    /// </summary>
    Dictionary<Item.ItemType, UIArsenalExhibit> map_Exhibit;

    /// <summary>
    /// While true, the next UpdateVal skips the children; it is cleared after that call and set
    /// again when the panel is disabled.
    /// </summary>
    bool isInitUpdateVal = true;

    /// <summary>
    /// Saved from the scene's gun light in SetArsenalType and written back in OnPanelDisable.
    /// </summary>
    Vector3 originLightEulerAngles;
    Vector3 originLightPosition;

    Vector3 lightUIEulerAngles = new Vector3(45f, 0, 0);
    Vector3 lightUIPosition = new Vector3(0f, -100f, 0f);

    /// <summary>
    /// Runs one frame after FadeIn and sorts with isFadeIn true, so the table snaps into place
    /// without animating and the scroll resets.
    /// </summary>
    IEnumerator DelayFadeIn()
    {
        yield return new WaitForEndOfFrame();
        ExhibitSort(Item.ItemType.Gun, true);
    }

    protected override void OnPanelDisable()
    {
        // Restores the light only outside the main UI scene, the same condition under which
        // SetArsenalType moved it.
        if (!Application.loadedLevelName.Equals(SceneNameUtil.MainUIScene))
        {
            Transform gunLight = GameMgr.Instance.transform.Find("Gun light");
            if (null != gunLight)
            {
                gunLight.position = originLightPosition;
                gunLight.eulerAngles = originLightEulerAngles;
            }
        }

        isInitUpdateVal = true;
    }

    protected override void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;

        InitArsenalInfo();
    }

    public override void UpdateVal()
    {
        if (!isInitUpdateVal)
        {
            // The first call after enabling skips the children, so they are refreshed only on
            // later calls.
            for (int i = 0, max = panelBase_Items.Length; i < max; i++)
            {
                panelBase_Items[i].UpdateVal();
            }
        }

        isInitUpdateVal = false;
    }

    public override void UpdateNotify()
    {
        for (int i = 0, max = panelBase_Items.Length; i < max; i++)
        {
            panelBase_Items[i].UpdateNotify();
        }
    }

    /// <summary>
    /// Returns the longest FadeIn delay of any child, so the caller can wait for the slowest one.
    /// </summary>
    public override float FadeIn()
    {
        // Must run before the children fade in, because it activates tPanel1 and tPanel2 and
        // registers the escape listener on each fade-in outside the main UI scene.
        SetArsenalType();

        StartCoroutine(DelayFadeIn());

        float delayTime = 0f;
        for (int i = 0; i < panelBase_Items.Length; i++)
        {
            panelBase_Items[i].gameObject.SetActive(true);
            float curDelayTime = panelBase_Items[i].FadeIn();
            if (delayTime < curDelayTime)
            {
                delayTime = curDelayTime;
            }
        }

        return delayTime;
    }

    public override float FadeOut(bool dontDestroy = false)
    {
        if (!NGUITools.GetActive(gameObject))
        {
            return 0f;
        }

        float delayTime = 0f;
        // Children fade out in reverse order, so each delay can be passed on to a panel with a
        // lower index before that panel's FadeOut runs.
        for(int i = panelBase_Items.Length - 1; i >= 0; i--)
        {
            float curDelayTime = panelBase_Items[i].FadeOut(false);
            if (delayTime < curDelayTime)
            {
                delayTime = curDelayTime;
            }

            // The exhibit whose parent ExhibitSort named "Info3" is at the front. Its delay
            // becomes the equipped panel's delayFadeOutTime, which is read when the loop reaches
            // index 1.
            if (panelBase_Items[i].transform.parent.name.Equals("Info3"))
            {
                UIArsenalEquipped equippedInfo = panelBase_Items[1] as UIArsenalEquipped;
                equippedInfo.delayFadeOutTime = curDelayTime;
            }

            // At index 1 the equipped panel's returned delay (its delayFadeOutTime + 0.2) is
            // passed on to the properties panel at index 0, which is processed next.
            if (1 == i)
            {
                UIArsenalProperties propertyInfo = panelBase_Items[0] as UIArsenalProperties;
                propertyInfo.delayFadeOutTime = curDelayTime;
            }
        }

        // dontDestroy only flips the sign of the delay given to DestroySelf; its size stays the
        // longest child delay.
        int func = dontDestroy ? -1 : 1 ;
        DestroySelf (delayTime * func);

        return delayTime;
    }

    public override void OnEscapeKeyPressed()
    {
        // The listener is removed once the panel closes; SetArsenalType registers it again on the
        // next fade-in.
        UIMgr.Instance.DisablePanel(type, true);

        UIMgr.Instance.UnRegisterOnEscapeKeyListener(OnEscapeKeyPressed, UIMgr.UIPanelType.UIArsenal);
    }

    private void InitArsenalInfo()
    {
        m_ScrollView = transform.Find("Adapte_S/ArsenalScrollView").GetComponent<UIScrollView>();
        m_Table = m_ScrollView.transform.GetChild(0).GetComponent<TableArsenal>();

        // Places the table at a fixed start point before its first Reposition.
        m_Table.transform.localPosition = new Vector3(-360, 640, 0);
        m_Table.Reposition();

        map_Exhibit = new Dictionary<Item.ItemType, UIArsenalExhibit>();
        for (int i = 0, max = panelBase_Items.Length; i < max; i++)
        {
            UIArsenalExhibit exhibit = panelBase_Items[i].gameObject.GetComponent<UIArsenalExhibit>();
            if (null != exhibit)
            {
                map_Exhibit.Add(exhibit.ITEM_TYPE, exhibit);
            }
        }
    }

    private void SetArsenalType()
    {
        // In the main UI scene both extra panels stay hidden, and no light move, escape listener
        // or back button is set up.
        if (Application.loadedLevelName.Equals(SceneNameUtil.MainUIScene))
        {
            NGUITools.SetActive(tPanel1.gameObject, false);
            NGUITools.SetActive(tPanel2.gameObject, false);
        }
        else
        {
            Transform gunLight = GameMgr.Instance.transform.Find("Gun light");
            if (null != gunLight)
            {
                originLightEulerAngles = gunLight.eulerAngles;
                originLightPosition = gunLight.position;

                gunLight.position = lightUIPosition;
	            gunLight.eulerAngles = lightUIEulerAngles;
            }

            NGUITools.SetActive(tPanel1.gameObject, true);
            NGUITools.SetActive(tPanel2.gameObject, true);
            if (Game_GameStateMgr.GameMode == State.GameMode.Single)
            {
                // Single mode has no countdown, so the remaining-time label is hidden.
                NGUITools.SetActive(tPanel2.Find("Adapte_S/Anchor_TopR/RemainTime").gameObject, false);
            }

            UIMgr.Instance.RegisterOnEscapeKeyListener(OnEscapeKeyPressed, UIMgr.UIPanelType.UIArsenal);

            ButtonBase.SetClickEvent(tPanel2.Find("Adapte_S/Anchor_TopL/BtnBack").gameObject, OnClickBack, ButtonBase.TweenType.TweenScale);
        }
    }

    private void OnClickBack(ButtonBase button)
    {
        OnEscapeKeyPressed();
    }

    /// <summary>
    /// Scrolls so the equipped panel's parent widget comes into view. Example: widget y = -400,
    /// height 300 gives y = 400 - 150 = 250. On a 720x1440 screen the ratio is 0.5 &lt; 0.5625, so
    /// y becomes 250 * 1.125 = 281.25, and minus 70 gives 211.25. At 1024x768 no scaling applies.
    /// </summary>
    public void BackToEquipped()
    {
        UIWidget uiWidget = panelBase_Items[1].transform.parent.GetComponent<UIWidget>();

        Vector3 newScrollPosition = uiWidget.transform.localPosition;
        newScrollPosition.x = 0f;
        newScrollPosition.y = -newScrollPosition.y;
        newScrollPosition.y -= uiWidget.height * 0.5f;

        float screenWidthToDesignWidthRatio = Screen.width * 1f / Screen.height;
        float screenHeightToDesignHeightRatio = 0.5625f;
        if (screenHeightToDesignHeightRatio > screenWidthToDesignWidthRatio)
        {
            newScrollPosition.y *= (screenHeightToDesignHeightRatio / screenWidthToDesignWidthRatio);
        }

        newScrollPosition.y -= 70f;

        SpringPanel.Begin(m_ScrollView.gameObject, newScrollPosition, 8.0f);
    }

    /// <summary>
    /// Moves the requested type to the front and keeps the rest in their order. Example Handle:
    /// Index 3 gives [Handle, Gun, Sight, SupportPlate, Muzzle, Bullet], and the parents are named
    /// Info3 to Info8. A type not in the switch leaves Index 0, so the default order stays.
    /// </summary>
    public void ExhibitSort(Item.ItemType Item_Type, bool isFadeIn = false)
    {
        Item.ItemType[] Item_Type_New = new Item.ItemType[]
        {
            Item.ItemType.Gun,
            Item.ItemType.Sight,
            Item.ItemType.SupportPlate,
            Item.ItemType.Handle,
            Item.ItemType.Muzzle,
            Item.ItemType.Bullet
        };

        int Index = 0;
        switch(Item_Type)
        {
        case Item.ItemType.Gun:
            Index = 0;
            break;
        case Item.ItemType.Sight:
            Index = 1;
            break;
        case Item.ItemType.SupportPlate:
            Index = 2;
            break;
        case Item.ItemType.Handle:
            Index = 3;
            break;
        case Item.ItemType.Muzzle:
            Index = 4;
            break;
        case Item.ItemType.Bullet:
            Index = 5;
            break;
        }

        Item.ItemType temp = Item_Type_New[Index];
        for(int i = Index; i > 0 ; i--)
        {
            Item_Type_New[i] = Item_Type_New[i-1];
        }
        Item_Type_New[0] = temp;

        for(int i = 0, length = Item_Type_New.Length; i < length; i++)
        {
            // Types with no exhibit in the map keep their slot number, but no object gets that
            // name.
            if(map_Exhibit.ContainsKey(Item_Type_New[i]))
            {
                map_Exhibit[Item_Type_New[i]].transform.parent.name = "Info" + (i+3);
            }
        }

        // A user-driven sort animates the table and scrolls back to the equipped panel; the
        // fade-in sort lays out at once and resets the scroll.
        if (!isFadeIn)
        {
            m_Table.Move_Reposition();
            BackToEquipped();
        }
        else
        {
            m_Table.Reposition();
            m_ScrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Updates only when the truncated second changes. In Network P1 turns and in Timing mode the
    /// label is white while more than half of totalTime is left, otherwise red with a bubble effect
    /// on each new second. P2 turns are always green. Example: total 60, remain 30.9 shows 30 in
    /// white; remain 30.0 turns red. Other modes change only the text.
    /// </summary>
    public void UpdateRemainTime(float timeRemain, float totalTime, State.GameMode gameMode, State.PlayerTurn playTurn)
    {
        if (!NGUITools.GetActive(gameObject))
        {
            return;
        }

        if (null == labRemainTime)
        {
            labRemainTime = tPanel2.Find("Adapte_S/Anchor_TopR/RemainTime").GetComponent<UILabel>();
        }

        if (lastRemainTime != (long)timeRemain)
        {
            lastRemainTime = (long)timeRemain;
            labRemainTime.text = TimeUtil.GetTimeString_ms(lastRemainTime);

            if (gameMode == State.GameMode.Network)
            {
                if (playTurn == State.PlayerTurn.TurnP1)
                {
                    // P1 timeColor
                    if (timeRemain > totalTime * 0.5f)
                    {
                        if (remainTimeColor != remainTimeColorP1)
                        {
                            remainTimeColor = remainTimeColorP1;
                            Sniper.Util.TextColorUtil.SetTextColor(labRemainTime, Sniper.Util.TextColorUtil.TextColorType.White);
                        }
                    }
                    else
                    {
                        if (remainTimeColor != remainTimeColorWarning)
                        {
                            remainTimeColor = remainTimeColorWarning;
                            Sniper.Util.TextColorUtil.SetTextColor(labRemainTime, Sniper.Util.TextColorUtil.TextColorNoShadowType.Red);
                        }
                        BubbleTools.SetActive(labRemainTime.gameObject, true, true, false);
                    }
                }
                else if (playTurn == State.PlayerTurn.TurnP2)
                {
                    // P2 timeColor
                    if (remainTimeColor != remainTimeColorP2)
                    {
                        remainTimeColor = remainTimeColorP2;
                        Sniper.Util.TextColorUtil.SetTextColor(labRemainTime, Sniper.Util.TextColorUtil.TextColorType.Green);
                    }
                }
            }

            if (gameMode == State.GameMode.Timing)
            {
                if (timeRemain > totalTime * 0.5f)
                {
                    if (remainTimeColor != remainTimeColorP1)
                    {
                        remainTimeColor = remainTimeColorP1;
                        Sniper.Util.TextColorUtil.SetTextColor(labRemainTime, Sniper.Util.TextColorUtil.TextColorType.White);
                    }
                }
                else
                {
                    if (remainTimeColor != remainTimeColorWarning)
                    {
                        remainTimeColor = remainTimeColorWarning;
                        Sniper.Util.TextColorUtil.SetTextColor(labRemainTime, Sniper.Util.TextColorUtil.TextColorNoShadowType.Red);
                    }
                    BubbleTools.SetActive(labRemainTime.gameObject, true, true, false);
                }
            }
        }
    }

    public override void UpdateTutorial()
    {
        // Scrolling is locked during the equip-upgrade tutorial step; enabled is written only when
        // it differs.
        bool tableScrollEnabled = true;
        if (Sniper.Tutorial.TutorialInfoMgr.GetTutorialStep() == Sniper.Tutorial.TutorialStep.tutorial_equip_upgrade)
        {
            tableScrollEnabled = false;
        }
        if (tableScrollEnabled != m_ScrollView.enabled)
        {
            m_ScrollView.enabled = tableScrollEnabled;
        }

        foreach (PanelBase panelBaseItem in panelBase_Items)
        {
            panelBaseItem.UpdateTutorial();
        }
    }
    /// <summary>
    /// Acts only during the equip-upgrade tutorial step and gives the exhibits half a second before
    /// they reposition.
    /// </summary>
    public void SetWeaponWindowPosition()
    {
        if (Sniper.Tutorial.TutorialInfoMgr.GetTutorialStep() == Sniper.Tutorial.TutorialStep.tutorial_equip_upgrade)
        {
            StartCoroutine(To_SetWeaponWindowPosition(0.5f));
        }
    }
    private IEnumerator To_SetWeaponWindowPosition(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Starts at index 2 because indices 0 and 1 hold the properties and equipped panels.
        for (int i = 2, count = panelBase_Items.Length; i < count; i++)
        {
            UIArsenalExhibit arsenalExhibit = panelBase_Items[i] as UIArsenalExhibit;
            if (null != arsenalExhibit)
            {
                arsenalExhibit.SetWeaponWindowPosition();
            }
        }
    }
}
