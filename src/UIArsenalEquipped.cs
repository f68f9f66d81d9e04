/*
 * Shows the loadout the player has equipped as cards under two tabs. Guns shows the gun and
 * bullet; Accessories shows the sight, support plate, handle and muzzle. Init finds the nearest
 * UIArsenal up the hierarchy, caches the tab transforms, wires the tab buttons, clones one
 * template card into four, and keeps a snapshot of the equipped item. UpdateVal compares that
 * snapshot with Game_PlayerData to switch to the tab holding the first changed slot, then
 * refreshes the cards. A card click asks UIArsenal to bring the matching exhibit to the front.
 * Fading uses BubbleMgr with staggered delays, and UIArsenal sets delayFadeOutTime before FadeOut
 * runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sniper;
using Sniper.FileType.ConfigItem;
using Sniper.FileType.UserItem;

public class UIArsenalEquipped : PanelBase
{
    UIArsenal m_UIArsenal;

    Transform tEquippedTabGuns;
    Transform tEquippedTabAccessories;

    Transform tTab1TabIcon1;
    Transform tTab1TabIcon2;
    Transform tTab2TabIcon1;
    Transform tTab2TabIcon2;

    List<CardWeapon> list_CardWeapon;

    /// <summary>
    /// UIArsenal.FadeOut writes this just before it calls this panel's FadeOut; 0.1 is used if it
    /// is never set.
    /// </summary>
    [HideInInspector]
    public float delayFadeOutTime = 0.1f;

    /// <summary>
    /// A separate UserWeaponItem built from the player's equipped item. FindWeaponEquippedChange
    /// compares against it and then brings it up to date.
    /// </summary>
    UserWeaponItem m_CurEquippedWeaponItem;

    BubbleMgr bubbleMgr;

    /// <summary>
    /// Starts as Guns, since Guns is the enum's zero value. SetWeaponEquippedTab returns early when
    /// the tab is unchanged, so the fade-in path passes isFadeIn to force the first layout.
    /// </summary>
    UIArsenal.WeaponEquippedTab WEAPON_EQUIPPED_TAB;

    IEnumerator To_SetWeaponEquippedTab()
    {
        yield return new WaitForEndOfFrame();
        SetWeaponEquippedTab(UIArsenal.WeaponEquippedTab.Guns, true);
    }

    /// <summary>
    /// Resets the bubble delays before every fade, so the same stagger is used each time.
    /// </summary>
    IEnumerator DelayFadeIn(float delay)
    {
        yield return new WaitForSeconds(delay);
        SetBubbleList();
        bubbleMgr.FadeIn(0, -1);
    }

    IEnumerator DelayFadeOut(float delay)
    {
        yield return new WaitForSeconds(delay);
        SetBubbleList();
        bubbleMgr.FadeOut();
    }

    protected override void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;

        if (null == bubbleMgr)
        {
            bubbleMgr = transform.GetComponent<BubbleMgr>();
        }

        // Walks up from this object, itself included, until some ancestor has a UIArsenal; card
        // clicks rely on the result.
        Transform parent = transform;
        do
        {
            m_UIArsenal = parent.GetComponent<UIArsenal>();
            if (null != m_UIArsenal)
            {
                break;
            }
            parent = parent.parent;
        }
        while (null != parent);

        // InitArsenalEquippedInfo must run first, because InitGenerateButtons and the tab logic
        // use the transforms it caches.
        InitArsenalEquippedInfo();
        InitGenerateButtons();
        InitGenerateCells();

        m_CurEquippedWeaponItem = new UserWeaponItem(Game_PlayerData.m_EquippedWeaponItem);
    }

    public override void UpdateVal()
    {
        int index = -1;
        UIArsenal.WeaponEquippedTab curWeaponEquippedTab = WEAPON_EQUIPPED_TAB;
        FindWeaponEquippedChange(out curWeaponEquippedTab, out index);
        // Switching tab already refreshes the cards, but that happens only when the tab changes.
        // The card refresh below also covers a change within the current tab.
        SetWeaponEquippedTab(curWeaponEquippedTab);

        if (WEAPON_EQUIPPED_TAB == UIArsenal.WeaponEquippedTab.Guns)
        {
            list_CardWeapon[0].SetArsenalCollectionInfo(Game_ConfigFileMgr.GunCfg[Game_PlayerData.m_EquippedWeaponItem.m_Gun.m_Id]);
            list_CardWeapon[1].SetArsenalCollectionInfo(Game_ConfigFileMgr.BulletCfg[Game_PlayerData.m_EquippedWeaponItem.m_Bullet.m_Id]);
        }
        else if (WEAPON_EQUIPPED_TAB == UIArsenal.WeaponEquippedTab.Accessories)
        {
            list_CardWeapon[0].SetArsenalCollectionInfo(Game_ConfigFileMgr.PartCfg[Game_PlayerData.m_EquippedWeaponItem.m_Sight.m_Id]);
            list_CardWeapon[1].SetArsenalCollectionInfo(Game_ConfigFileMgr.PartCfg[Game_PlayerData.m_EquippedWeaponItem.m_Supportplate.m_Id]);
            list_CardWeapon[2].SetArsenalCollectionInfo(Game_ConfigFileMgr.PartCfg[Game_PlayerData.m_EquippedWeaponItem.m_Handle.m_Id]);
            list_CardWeapon[3].SetArsenalCollectionInfo(Game_ConfigFileMgr.PartCfg[Game_PlayerData.m_EquippedWeaponItem.m_Muzzle.m_Id]);
        }
    }

    public override void UpdateNotify()
    {
        foreach (CardWeapon cardWeapon in list_CardWeapon)
        {
            cardWeapon.UpdateNotify();
        }
    }

    public override float FadeIn()
    {
        StartCoroutine(DelayFadeIn(0.05f));
        StartCoroutine(To_SetWeaponEquippedTab());
        // Returns a fixed 0.2 s; the bubble fade starts after 0.05 s and the tab is set one frame
        // later.
        return 0.2f;
    }

    public override float FadeOut(bool dontDestroy = false)
    {
        StartCoroutine(DelayFadeOut(delayFadeOutTime));
        // The parent uses the returned value to time the next panel's fade-out and the destroy.
        return delayFadeOutTime + 0.2f;
    }

    private void InitArsenalEquippedInfo()
    {
        Transform panel = transform.GetChild(0);
        tEquippedTabGuns = panel.Find("Equipped Tab/Tab 1");
        tEquippedTabAccessories = panel.Find("Equipped Tab/Tab 2");

        tTab1TabIcon1 = tEquippedTabGuns.Find("TabIcon/TabIcon 1");
        tTab1TabIcon2 = tEquippedTabGuns.Find("TabIcon/TabIcon 2");
        tTab2TabIcon1 = tEquippedTabAccessories.Find("TabIcon/TabIcon 1");
        tTab2TabIcon2 = tEquippedTabAccessories.Find("TabIcon/TabIcon 2");
    }

    private void InitGenerateCells()
    {
        // Creates the list only once; the Init guard keeps the four cards from being added twice.
        if (null == list_CardWeapon)
        {
            list_CardWeapon = new List<CardWeapon>();
        }

        Transform panel = transform.GetChild(0);

        UIGrid grid = panel.Find("Grid").GetComponent<UIGrid>();

        // The grid's first child is the template; its own card is registered first, so list index
        // 0 is the template's card.
        GameObject card1 = grid.GetChild(0).gameObject;
        CardWeapon cardWeapon = card1.transform.GetChild(0).GetComponent<CardWeapon>();
        cardWeapon.OnDeleClickCard += OnClickCard;
        list_CardWeapon.Add(cardWeapon);

        // Makes three clones named "Cell 1" to "Cell 3", so the list always holds four cards:
        // enough for the four accessory slots.
        for (int i = 1; i < 4; i++)
        {
            GameObject go = GameObject.Instantiate(card1) as GameObject;
            go.name = "Cell " + i.ToString();
            go.transform.SetParent(card1.transform.parent);
            // The clones are reset to a neutral local transform, and grid.Reposition then lays
            // them all out.
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;

            cardWeapon = go.transform.GetChild(0).GetComponent<CardWeapon>();
            cardWeapon.OnDeleClickCard += OnClickCard;
            list_CardWeapon.Add(cardWeapon);
        }

        grid.Reposition();
    }

    private void InitGenerateButtons()
    {
        ButtonBase.SetClickEvent(tEquippedTabGuns, OnClickTabGuns, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tEquippedTabAccessories, OnClickTabAccessories, ButtonBase.TweenType.TweenScale);
    }

    private void OnClickTabGuns(ButtonBase buttonBase)
    {
        SetWeaponEquippedTab(UIArsenal.WeaponEquippedTab.Guns);
    }

    private void OnClickTabAccessories(ButtonBase buttonBase)
    {
        SetWeaponEquippedTab(UIArsenal.WeaponEquippedTab.Accessories);
    }

    /// <summary>
    /// Turns the clicked card into an item type for ExhibitSort. Accessories use
    /// partInfo.m_PartType. A part type not in the switch sorts nothing, but
    /// SetWeaponWindowPosition still runs.
    /// </summary>
    private void OnClickCard(ButtonBase button, UIArsenal.ArsenalMode arsenalMode, GunCfgItem gunInfo, BulletCfgItem bulletInfo, PartCfgItem partInfo)
    {
        switch (arsenalMode)
        {
            case UIArsenal.ArsenalMode.Gun:
                m_UIArsenal.ExhibitSort(Item.ItemType.Gun);
                break;
            case UIArsenal.ArsenalMode.Bullet:
                m_UIArsenal.ExhibitSort(Item.ItemType.Bullet);
                break;
            case UIArsenal.ArsenalMode.Accessory:
                switch ((State.PartType)partInfo.m_PartType)
                {
                    case State.PartType.Sight:
                        m_UIArsenal.ExhibitSort(Item.ItemType.Sight);
                        break;
                    case State.PartType.SupportPlate:
                        m_UIArsenal.ExhibitSort(Item.ItemType.SupportPlate);
                        break;
                    case State.PartType.Handle:
                        m_UIArsenal.ExhibitSort(Item.ItemType.Handle);
                        break;
                    case State.PartType.Muzzle:
                        m_UIArsenal.ExhibitSort(Item.ItemType.Muzzle);
                        break;
                }
                break;
        }

        m_UIArsenal.SetWeaponWindowPosition();
    }

    void SetWeaponEquippedTab(UIArsenal.WeaponEquippedTab weaponEquippedTab, bool isFadeIn = false)
    {
        // A repeated tab choice does nothing unless isFadeIn forces a redraw.
        if (WEAPON_EQUIPPED_TAB == weaponEquippedTab && !isFadeIn) return;

        WEAPON_EQUIPPED_TAB = weaponEquippedTab;
        // The selected tab gets TabIcon 1 at 90 degrees on y and TabIcon 2 at 0; the other tab
        // gets the reverse.
        if (WEAPON_EQUIPPED_TAB == UIArsenal.WeaponEquippedTab.Guns)
        {
            tTab1TabIcon1.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
            tTab1TabIcon2.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            tTab2TabIcon1.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            tTab2TabIcon2.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
        }
        else if(WEAPON_EQUIPPED_TAB == UIArsenal.WeaponEquippedTab.Accessories)
        {
            tTab1TabIcon1.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            tTab1TabIcon2.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
            tTab2TabIcon1.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
            tTab2TabIcon2.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }

        SetWeaponEquippedInfo();
    }

    void SetWeaponEquippedInfo()
    {
        int index = 0;
        // Guns uses cards 0-1 and Accessories cards 0-3; the rest of the list is deactivated.
        int weaponCount = WEAPON_EQUIPPED_TAB == UIArsenal.WeaponEquippedTab.Guns ? 2 : 4;
        for (index = 0; index < weaponCount; index++)
        {
            NGUITools.SetActive(list_CardWeapon[index].transform.gameObject, true);
        }
        for (; index < list_CardWeapon.Count; index++)
        {
            NGUITools.SetActive(list_CardWeapon[index].transform.gameObject, false);
        }

        if (WEAPON_EQUIPPED_TAB == UIArsenal.WeaponEquippedTab.Guns)
        {
            list_CardWeapon[0].SetArsenalCollectionInfo(Game_ConfigFileMgr.GunCfg[Game_PlayerData.m_EquippedWeaponItem.m_Gun.m_Id]);
            list_CardWeapon[1].SetArsenalCollectionInfo(Game_ConfigFileMgr.BulletCfg[Game_PlayerData.m_EquippedWeaponItem.m_Bullet.m_Id]);
        }
        else if (WEAPON_EQUIPPED_TAB == UIArsenal.WeaponEquippedTab.Accessories)
        {
            list_CardWeapon[0].SetArsenalCollectionInfo(Game_ConfigFileMgr.PartCfg[Game_PlayerData.m_EquippedWeaponItem.m_Sight.m_Id]);
            list_CardWeapon[1].SetArsenalCollectionInfo(Game_ConfigFileMgr.PartCfg[Game_PlayerData.m_EquippedWeaponItem.m_Supportplate.m_Id]);
            list_CardWeapon[2].SetArsenalCollectionInfo(Game_ConfigFileMgr.PartCfg[Game_PlayerData.m_EquippedWeaponItem.m_Handle.m_Id]);
            list_CardWeapon[3].SetArsenalCollectionInfo(Game_ConfigFileMgr.PartCfg[Game_PlayerData.m_EquippedWeaponItem.m_Muzzle.m_Id]);
        }
    }

    /// <summary>
    /// Checks the slots in a fixed order: gun, bullet, sight, support plate, handle, muzzle. The
    /// first difference wins; for example, if the bullet and sight both changed, the result is Guns
    /// with index 1. With no change the tab stays and index is -1.
    /// </summary>
    void FindWeaponEquippedChange(out UIArsenal.WeaponEquippedTab weaponEquippedTab, out int index)
    {
        weaponEquippedTab = WEAPON_EQUIPPED_TAB;
        index = -1;

        if (m_CurEquippedWeaponItem.m_Gun.m_Id != Game_PlayerData.m_EquippedWeaponItem.m_Gun.m_Id)
        {
            weaponEquippedTab = UIArsenal.WeaponEquippedTab.Guns;
            index = 0;
        }
        else if (m_CurEquippedWeaponItem.m_Bullet.m_Id != Game_PlayerData.m_EquippedWeaponItem.m_Bullet.m_Id)
        {
            weaponEquippedTab = UIArsenal.WeaponEquippedTab.Guns;
            index = 1;
        }
        else if (m_CurEquippedWeaponItem.m_Sight.m_Id != Game_PlayerData.m_EquippedWeaponItem.m_Sight.m_Id)
        {
            weaponEquippedTab = UIArsenal.WeaponEquippedTab.Accessories;
            index = 0;
        }
        else if (m_CurEquippedWeaponItem.m_Supportplate.m_Id != Game_PlayerData.m_EquippedWeaponItem.m_Supportplate.m_Id)
        {
            weaponEquippedTab = UIArsenal.WeaponEquippedTab.Accessories;
            index = 1;
        }
        else if (m_CurEquippedWeaponItem.m_Handle.m_Id != Game_PlayerData.m_EquippedWeaponItem.m_Handle.m_Id)
        {
            weaponEquippedTab = UIArsenal.WeaponEquippedTab.Accessories;
            index = 2;
        }
        else if (m_CurEquippedWeaponItem.m_Muzzle.m_Id != Game_PlayerData.m_EquippedWeaponItem.m_Muzzle.m_Id)
        {
            weaponEquippedTab = UIArsenal.WeaponEquippedTab.Accessories;
            index = 3;
        }

        // The snapshot is always brought up to date, so the next call reports only changes made
        // after this one.
        m_CurEquippedWeaponItem.UpdateData(Game_PlayerData.m_EquippedWeaponItem);
    }

    void SetBubbleList()
    {
        if (null == bubbleMgr)
        {
            bubbleMgr = transform.gameObject.GetComponent<BubbleMgr>();
        }
        // Needs at least one bubble. The first starts at once and the rest at 0.2 + 0.02 * i, so i
        // = 1 gives 0.22 and i = 3 gives 0.26.
        bubbleMgr.bubbleList[0].delayTime = 0f;
        for (int i = 1; i < bubbleMgr.bubbleList.Count; i++)
        {
            bubbleMgr.bubbleList[i].delayTime = i * 0.02f + 0.2f;
        }
    }

    public override void UpdateLanguage()
    {
        Transform panel = transform.Find("Container");

        // Both icon objects of each tab get the same key, so the label text is the same in either
        // tab state.
        SetText(tTab1TabIcon1.Find("TabInfo"), "BT_Tab_Guns");
        SetText(tTab1TabIcon2.Find("TabInfo"), "BT_Tab_Guns");
        SetText(tTab2TabIcon1.Find("TabInfo"), "BT_Tab_Accessories");
        SetText(tTab2TabIcon2.Find("TabInfo"), "BT_Tab_Accessories");
    }

    /// <summary>
    /// During the equip-upgrade tutorial the mask is shown. The Accessories tab is raised above it
    /// at the go_equippedTab step, and the first card at the go_selected_card step; at other steps
    /// their depths are reset.
    /// </summary>
    public override void UpdateTutorial()
    {
        Transform panel = transform.Find("Container");
        UIWidget maskUIWidget = panel.Find("TutorialMask").GetComponent<UIWidget>();

        bool maskUIWidgetActive = false;
        if (Sniper.Tutorial.TutorialInfoMgr.GetTutorialStep() == Sniper.Tutorial.TutorialStep.tutorial_equip_upgrade)
        {
            maskUIWidgetActive = true;
            if (Sniper.Tutorial.TutorialInfoMgr.GetTutorialEquipUpgradeStep() == Sniper.Tutorial.TutorialEquipUpgradeStep.go_equippedTab)
            {
                MaskUtil.SetWidgetDepth(tEquippedTabAccessories, maskUIWidget.depth, true, true);
            }
            else
            {
                MaskUtil.ResetWidgetDepth(tEquippedTabAccessories, maskUIWidget.depth, true, true);
            }
            if (Sniper.Tutorial.TutorialInfoMgr.GetTutorialEquipUpgradeStep() == Sniper.Tutorial.TutorialEquipUpgradeStep.go_selected_card)
            {
                MaskUtil.SetWidgetDepth(list_CardWeapon[0].transform, maskUIWidget.depth, true, true);
            }
            else
            {
                MaskUtil.ResetWidgetDepth(list_CardWeapon[0].transform, maskUIWidget.depth, true, true);
            }
        }
        // Outside that tutorial step the mask is hidden, but depths are not reset here; the mask's
        // active state is written only when it changes.
        if (maskUIWidgetActive != NGUITools.GetActive(maskUIWidget.gameObject))
        {
            NGUITools.SetActive(maskUIWidget.gameObject, maskUIWidgetActive);
        }
    }
}
