/*
 * Shows one arsenal category (guns, bullets or one attachment kind, chosen by ITEM_TYPE) as a
 * table of CardWeapon cells with a localized title and a staggered bubble animation. Init only
 * caches the BubbleMgr and sets the title. The cells are built later, when FadeIn's coroutine runs
 * after a delay set per type. That first run clones the template cell once per config entry, sorts
 * the config entries using the player's asset data and hands entry i to card i. UpdateVal and
 * UpdateNotify do nothing until that run has set initCelled, and the tutorial methods sort the
 * sight list the same way to find the card for the tutorial's sight id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sniper;
using Sniper.FileType.ConfigItem;
using Sniper.FileType.UserItem;
using Sniper.Tutorial;

public class UIArsenalExhibit : PanelBase
{
    /// <summary>
    /// Found under the first child in InitArsenalExhibitInfo, then filled from ITEM_TYPE by
    /// SetArsenalExhibitTitle.
    /// </summary>
    private UILabel labTitle;
    private BubbleMgr bubbleMgr;
    /// <summary>
    /// Selects the config table, sort comparator, title key and fade-in delay this panel uses; it
    /// is public so each panel instance can be set to one category.
    /// </summary>
    public Item.ItemType ITEM_TYPE = Item.ItemType.Gun;
    /// <summary>
    /// Cards in cell order, "Cell 000" first; card i is filled from element i of the sorted config
    /// list for ITEM_TYPE.
    /// </summary>
    private List<CardWeapon> list_CardWeapon;
    private List<GunCfgItem> list_GunCfgItem;
    private List<BulletCfgItem> list_BulletCfgItem;
    /// <summary>
    /// Shared by the four attachment types; it is filled once from whichever table ITEM_TYPE
    /// selects and after that is only re-sorted.
    /// </summary>
    private List<PartCfgItem> list_PartCfgItem;
    /// <summary>
    /// Set once the cells are generated; UpdateVal, UpdateNotify and SetWeaponWindowPosition check
    /// it before touching the card list.
    /// </summary>
    private bool initCelled = false;

    /// <summary>
    /// Seconds FadeIn waits before building and showing the cells; a type with no entry here makes
    /// the map_Delay[ITEM_TYPE] lookup throw.
    /// </summary>
    private Dictionary<Item.ItemType, float> map_Delay = new Dictionary<Item.ItemType, float> { 
        { Item.ItemType.Gun, 0.5f},
        { Item.ItemType.Sight, 0.8f},
        { Item.ItemType.SupportPlate, 1.0f},
        { Item.ItemType.Handle, 1.2f},
        { Item.ItemType.Muzzle, 1.4f},
        { Item.ItemType.Bullet, 1.6f},
    };

    /// <summary>
    /// The steps must stay in this order: SetArsenalExhibitInfo indexes list_CardWeapon, and
    /// SetBubbleList sorts the bubbles that InitGenerateCells has just added.
    /// </summary>
    private IEnumerator DelayFadeIn(float delay)
    {
        yield return new WaitForSeconds(delay);

        InitGenerateCells();
        SetArsenalExhibitInfo();
        SetBubbleList();
        // Only the gun panel plays the bubble fade-in; every other category calls
        // BubbleMgr.UnFadeIn instead.
        if (ITEM_TYPE == Item.ItemType.Gun)
        {
            bubbleMgr.FadeIn();
        }
        else
        {
            bubbleMgr.UnFadeIn();
        }
    }

    protected override void Init()
    {
        // The guard limits the BubbleMgr fetch and the title lookup to a single run per panel.
        if (isInit)
        {
            return;
        }
        isInit = true;

        if (null == bubbleMgr)
        {
            bubbleMgr = this.gameObject.GetComponent<BubbleMgr>();
        }
        InitArsenalExhibitInfo();
    }

    public override void UpdateVal()
    {
        // Refreshes the cards from current player data; it is skipped until the delayed first
        // build has run.
        if (initCelled)
        {
            SetArsenalExhibitInfo();
        }
    }

    public override void UpdateNotify()
    {
        if (initCelled)
        {
            foreach (CardWeapon item in list_CardWeapon)
            {
                item.UpdateNotify();
            }
        }
    }

    public override float FadeIn()
    {
        // The returned 0.5 seconds is fixed and does not include the per-type delay, so on a sight
        // panel (0.8 s) the cells appear after the returned fade time has passed.
        StartCoroutine(DelayFadeIn(map_Delay[ITEM_TYPE]));
        return 0.5f;
    }

    public override float FadeOut(bool dontDestroy = false)
    {
        // Recomputes the delays, with off-screen cells set to zero, before BubbleMgr plays the
        // fade-out; its duration is returned.
        SetBubbleList(true);
        return bubbleMgr.FadeOut();
    }

    // Init ArsenalExhibit
    private void InitArsenalExhibitInfo()
    {
        // Assumes the panel's first child is the container that holds "Title Anchor" and "Table".
        Transform trans_Container = transform.GetChild(0);

        labTitle = trans_Container.Find("Title Anchor/Ttitle").GetComponent<UILabel>();
        SetArsenalExhibitTitle();
    }

    private void InitGenerateCells()
    {
        if (initCelled)
        {
            return;
        }
        initCelled = true;

        Transform trans_Container = transform.GetChild(0);

        if (null == list_CardWeapon)
        {
            list_CardWeapon = new List<CardWeapon>();
        }

        // Stays 1 when ITEM_TYPE matches no case, which sends control to the error branch below.
        int celledNum = 1;
        switch (ITEM_TYPE)
        {
            case Item.ItemType.Gun:
                celledNum = Game_ConfigFileMgr.GunCfg.Dict.Values.Count;
                break;
            case Item.ItemType.Bullet:
                celledNum = Game_ConfigFileMgr.BulletCfg.Dict.Values.Count;
                break;
            case Item.ItemType.SupportPlate:     // 枪托
                celledNum = Game_ConfigFileMgr.CheekpieceCfg.Dict.Values.Count;
                break;
            case Item.ItemType.Sight:       // 瞄具
                celledNum = Game_ConfigFileMgr.SightCfg.Dict.Values.Count;
                break;
            case Item.ItemType.Handle:      // 握把
                celledNum = Game_ConfigFileMgr.HandleCfg.Dict.Values.Count;
                break;
            case Item.ItemType.Muzzle:      // 枪口
                celledNum = Game_ConfigFileMgr.MuzzleCfg.Dict.Values.Count;
                break;
        }

        // A count of exactly one also takes the error branch, so no card is registered; the
        // template cell becomes the first card only when at least two entries exist.
        if (celledNum > 1)
        {
            MyTable table = trans_Container.Find("Table").GetComponent<MyTable>();
            GameObject go_Cell_0 = table.transform.GetChild(0).gameObject;
            CardWeapon cardWeapon = go_Cell_0.transform.GetChild(0).GetComponent<CardWeapon>();

            // Renamed so the template sorts with its clones in Compare.
            go_Cell_0.name = "Cell 000";
            list_CardWeapon.Add(cardWeapon);
            // Each cell's BubbleCell joins the manager's list, which Compare later sorts by name.
            bubbleMgr.bubbleList.Add(go_Cell_0.transform.GetComponent<BubbleCell>());

            // Clones the template under the same table parent with a reset local transform, and
            // table.Reposition after the loop lays out all the cells; for 12 guns this adds "Cell
            // 001" through "Cell 011".
            for (int i = 1; i < celledNum; ++i)
            {
                GameObject go_Cell_N = (GameObject)GameObject.Instantiate(go_Cell_0);

                // Zero padding keeps name sorting in creation order: "Cell 009" sorts before "Cell
                // 010", whereas unpadded "Cell 10" would sort before "Cell 9".
                go_Cell_N.gameObject.name = string.Format("Cell {0:000}", i);
                go_Cell_N.transform.SetParent(go_Cell_0.transform.parent);
                go_Cell_N.transform.localPosition = Vector3.zero;
                go_Cell_N.transform.localEulerAngles = Vector3.zero;
                go_Cell_N.transform.localScale = Vector3.one;

                cardWeapon = go_Cell_N.transform.GetChild(0).GetComponent<CardWeapon>();
                list_CardWeapon.Add(cardWeapon);
                bubbleMgr.bubbleList.Add(go_Cell_N.transform.GetComponent<BubbleCell>());
            } table.Reposition();
        }
        else
        {
            Debug.LogError("UIArsenalExhibit download data error !!! " + ITEM_TYPE);
        }
    }

    /// <summary>
    /// Builds the config list for ITEM_TYPE on the first call only and re-sorts it on every call,
    /// because the comparators read current player data. It then pushes entry i into card i, and
    /// the loop stops at the shorter of the two lists.
    /// </summary>
    private void SetArsenalExhibitInfo()
    {
        switch (ITEM_TYPE)
        {
            case Item.ItemType.Gun:
                #region Gun
                if (null == list_GunCfgItem)
                {
                    list_GunCfgItem = new List<GunCfgItem>();
                    list_GunCfgItem.AddRange(Game_ConfigFileMgr.GunCfg.Dict.Values);
                }
                // After a gun's m_Unlock value rises it moves ahead of guns with lower values, so
                // the following cards shift by one on the next UpdateVal.
                list_GunCfgItem.Sort(SortGunInfo);

                for (int i = 0; i < list_CardWeapon.Count && i < list_GunCfgItem.Count; ++i)
                {
                    list_CardWeapon[i].SetArsenalCollectionInfo(list_GunCfgItem[i]);
                }
                #endregion
                break;
            case Item.ItemType.Bullet:
                #region Bullet
                if (null == list_BulletCfgItem)
                {
                    list_BulletCfgItem = new List<BulletCfgItem>();
                    list_BulletCfgItem.AddRange(Game_ConfigFileMgr.BulletCfg.Dict.Values);
                }
                list_BulletCfgItem.Sort(SortBulletInfo);

                for (int i = 0; i < list_CardWeapon.Count && i < list_BulletCfgItem.Count; ++i)
                {
                    list_CardWeapon[i].SetArsenalCollectionInfo(list_BulletCfgItem[i]);
                }
                #endregion
                break;
            case Item.ItemType.Sight:
                #region Sight
                if (null == list_PartCfgItem)
                {
                    list_PartCfgItem = new List<PartCfgItem>();
                    // Sight items are stored as PartCfgItem so that all four attachment types
                    // share SortPartInfo.
                    foreach (SightCfgItem sightCfgItem in Game_ConfigFileMgr.SightCfg.Dict.Values)
                    {
                        list_PartCfgItem.Add(sightCfgItem);
                    }
                }
                list_PartCfgItem.Sort(SortPartInfo);

                for (int i = 0; i < list_CardWeapon.Count && i < list_PartCfgItem.Count; ++i)
                {
                    list_CardWeapon[i].SetArsenalCollectionInfo(list_PartCfgItem[i]);
                }
                #endregion
                break;
            case Item.ItemType.SupportPlate:
                #region SupportPlate
                if (null == list_PartCfgItem)
                {
                    list_PartCfgItem = new List<PartCfgItem>();
                    foreach (CheekpieceCfgItem cheekpieceCfgItem in Game_ConfigFileMgr.CheekpieceCfg.Dict.Values)
                    {
                        list_PartCfgItem.Add(cheekpieceCfgItem);
                    }
                }
                list_PartCfgItem.Sort(SortPartInfo);

                for (int i = 0; i < list_CardWeapon.Count && i < list_PartCfgItem.Count; ++i)
                {
                    list_CardWeapon[i].SetArsenalCollectionInfo(list_PartCfgItem[i]);
                }
                #endregion
                break;
            case Item.ItemType.Handle:
                #region Handle
                if (null == list_PartCfgItem)
                {
                    list_PartCfgItem = new List<PartCfgItem>();
                    foreach (HandleCfgItem handleCfgItem in Game_ConfigFileMgr.HandleCfg.Dict.Values)
                    {
                        list_PartCfgItem.Add(handleCfgItem);
                    }
                }
                list_PartCfgItem.Sort(SortPartInfo);

                for (int i = 0; i < list_CardWeapon.Count && i < list_PartCfgItem.Count; ++i)
                {
                    list_CardWeapon[i].SetArsenalCollectionInfo(list_PartCfgItem[i]);
                }
                #endregion
                break;
            case Item.ItemType.Muzzle:
                #region Muzzle
                if (null == list_PartCfgItem)
                {
                    list_PartCfgItem = new List<PartCfgItem>();
                    foreach (MuzzleCfgItem muzzleCfgItem in Game_ConfigFileMgr.MuzzleCfg.Dict.Values)
                    {
                        list_PartCfgItem.Add(muzzleCfgItem);
                    }
                }
                list_PartCfgItem.Sort(SortPartInfo);

                for (int i = 0; i < list_CardWeapon.Count && i < list_PartCfgItem.Count; ++i)
                {
                    list_CardWeapon[i].SetArsenalCollectionInfo(list_PartCfgItem[i]);
                }
                #endregion
                break;
        }
    }

    /// <summary>
    /// Maps ITEM_TYPE to a localization key; any other type leaves the label text unchanged.
    /// </summary>
    private void SetArsenalExhibitTitle()
    {
        switch (ITEM_TYPE)
        {
            case Item.ItemType.Gun:
                labTitle.text = LanguageUtil.GetValue("Topic_Weapon_Gun");
                break;
            case Item.ItemType.Bullet:
                labTitle.text = LanguageUtil.GetValue("Topic_Weapon_Bullet");
                break;
            case Item.ItemType.Sight:
                labTitle.text = LanguageUtil.GetValue("Topic_Weapon_Sight");
                break;
            case Item.ItemType.SupportPlate:
                labTitle.text = LanguageUtil.GetValue("Topic_Weapon_SupportPlate");
                break;
            case Item.ItemType.Handle:
                labTitle.text = LanguageUtil.GetValue("Topic_Weapon_Handle");
                break;
            case Item.ItemType.Muzzle:
                labTitle.text = LanguageUtil.GetValue("Topic_Weapon_Muzzle");
                break;
        }
    }

    /// <summary>
    /// Orders the bubbles by name, then gives index 0 no delay and each later one 0.02 s more; the
    /// list must hold at least one bubble because index 0 is written directly.
    /// </summary>
    private void SetBubbleList(bool do_FadeOut = false)
    {
        bubbleMgr.bubbleList.Sort(Compare);
        bubbleMgr.bubbleList[0].delayTime = 0f;

        for (int i = 1, cont = 1; i < bubbleMgr.bubbleList.Count; ++i)
        {
            // When fading out, off-screen cells get no delay and do not advance cont, so only
            // visible cells are staggered: title, A visible, B off-screen, C visible gives 0,
            // 0.02, 0, 0.04.
            if (do_FadeOut)
            {
                if (UiUtil.IsScreenOut(bubbleMgr.bubbleList[i].transform))
                {
                    bubbleMgr.bubbleList[i].delayTime = 0f;
                }
                else
                {
                    bubbleMgr.bubbleList[i].delayTime = cont * 0.02f;
                    ++cont;
                }
            }
            else
            {
                bubbleMgr.bubbleList[i].delayTime = cont * 0.02f;
                ++cont;
            }
        }
    }

    /// <summary>
    /// Puts any bubble named "Title Anchor" before all others, then orders the rest by
    /// string.Compare on their object names.
    /// </summary>
    private int Compare(BubbleCell x, BubbleCell y)
    {
        if (x.transform.name == "Title Anchor" && y.transform.name != "Title Anchor")
        {
            return -1;
        }
        else if (x.transform.name != "Title Anchor" && y.transform.name == "Title Anchor")
        {
            return 1;
        }
        else
        {
            return string.Compare(x.gameObject.name, y.gameObject.name);
        }
    }


    /// <summary>
    /// Orders guns by the player's m_Unlock descending, then by m_Tier ascending, then by m_Quality
    /// ascending, and finally by the id as text.
    /// </summary>
    public static int SortGunInfo(GunCfgItem a, GunCfgItem b)
    {
        WeaponItem aWeaponItem = Game_PlayerAssetData.GetGunInfoItem(a.m_Id);
        WeaponItem bWeaponItem = Game_PlayerAssetData.GetGunInfoItem(b.m_Id);

        if (aWeaponItem.m_Unlock < bWeaponItem.m_Unlock) return 1;
        else if (aWeaponItem.m_Unlock > bWeaponItem.m_Unlock) return -1;

        if (a.m_Tier > b.m_Tier) return 1;
        else if (a.m_Tier < b.m_Tier) return -1;

        if (a.m_Quality > b.m_Quality) return 1;
        else if (a.m_Quality < b.m_Quality) return -1;

        // The ids are compared as text, so ids 10 and 9 with all else equal compare "10" with "9",
        // and id 10 comes first.
        return string.Compare(a.m_Id.ToString(), b.m_Id.ToString());
    }

    /// <summary>
    /// Bullets with m_Access 0 come first, then those the player holds (m_Num above zero), then by
    /// id text; unlock, tier and quality are not used here.
    /// </summary>
    public static int SortBulletInfo(BulletCfgItem a, BulletCfgItem b)
    {
        WeaponItem aWeaponItem = Game_PlayerAssetData.GetBulletInfoItem(a.m_Id);
        WeaponItem bWeaponItem = Game_PlayerAssetData.GetBulletInfoItem(b.m_Id);

        if (a.m_Access == 0 && b.m_Access != 0) return -1;
        else if (a.m_Access != 0 && b.m_Access == 0) return 1;

        if (aWeaponItem.m_Num > 0 && bWeaponItem.m_Num <= 0) return -1;
        else if (aWeaponItem.m_Num <= 0 && bWeaponItem.m_Num > 0) return 1;

        return string.Compare(a.m_Id.ToString(), b.m_Id.ToString());
    }

    /// <summary>
    /// Groups parts by m_PartType ascending first, then applies the gun ordering: higher m_Unlock,
    /// lower m_Tier, lower m_Quality, then id text.
    /// </summary>
    public static int SortPartInfo(PartCfgItem a, PartCfgItem b)
    {
        WeaponItem aWeaponItem = Game_PlayerAssetData.GetPartInfoItem(a.m_Id);
        WeaponItem bWeaponItem = Game_PlayerAssetData.GetPartInfoItem(b.m_Id);

        if (a.m_PartType > b.m_PartType) return 1;
        else if (a.m_PartType < b.m_PartType) return -1; 

        if (aWeaponItem.m_Unlock < bWeaponItem.m_Unlock) return 1;
        else if (aWeaponItem.m_Unlock > bWeaponItem.m_Unlock) return -1;

        if (a.m_Tier > b.m_Tier) return 1;
        else if (a.m_Tier < b.m_Tier) return -1;

        if (a.m_Quality > b.m_Quality) return 1;
        else if (a.m_Quality < b.m_Quality) return -1;

        return string.Compare(a.m_Id.ToString(), b.m_Id.ToString());
    }

    /// <summary>
    /// Shows the tutorial mask for the whole equip-upgrade step. In its go_weapon_window sub-step
    /// on the sight panel, it also lifts the card for TutorialVar.EpuipUpgrade_SightId to the
    /// mask's depth.
    /// </summary>
    public override void UpdateTutorial()
    {
        Transform container = transform.Find("Container");
        UIWidget uiMask = container.Find("TutorialMask").GetComponent<UIWidget>();
        bool bShowMask = false;
        if (TutorialInfoMgr.GetTutorialStep() == TutorialStep.tutorial_equip_upgrade)
        {
            bShowMask = true;
            if (TutorialInfoMgr.GetTutorialEquipUpgradeStep() == TutorialEquipUpgradeStep.go_weapon_window)
            {
                //枪的步骤不用高亮
                if (ITEM_TYPE == Item.ItemType.Sight)
                {
                    // Rebuilt and sorted with SortPartInfo so that index i points at the same
                    // entry as list_CardWeapon[i] after SetArsenalExhibitInfo.
                    List<SightCfgItem> list_SightCfgItem = new List<SightCfgItem>();
                    foreach (SightCfgItem sightCfgItem in Game_ConfigFileMgr.SightCfg.Dict.Values)
                    {
                        list_SightCfgItem.Add(sightCfgItem);
                    }
                    list_SightCfgItem.Sort(SortPartInfo);

                    for (int i = 0; i < list_CardWeapon.Count && i < list_SightCfgItem.Count; ++i)
                    {
                        if (TutorialVar.EpuipUpgrade_SightId == list_SightCfgItem[i].m_Id)
                        {
                            MaskUtil.SetWidgetDepth(list_CardWeapon[i].transform, uiMask.depth);
                            break;
                        }
                    }
                }
            }
        }

        // Changes the mask's active state only when it differs from the wanted state.
        if (bShowMask != NGUITools.GetActive(uiMask.gameObject))
        {
            NGUITools.SetActive(uiMask.gameObject, bShowMask);
        }
    }

    /// <summary>
    /// Gives TutorialCtrl the transform of the tutorial sight's card, found with the same
    /// sort-and-match as UpdateTutorial; it does nothing before the cells exist or on other panel
    /// types.
    /// </summary>
    public void SetWeaponWindowPosition()
    {
        if (!initCelled)
        {
            return;
        }

        if (ITEM_TYPE == Item.ItemType.Sight)
        {
            List<SightCfgItem> list_SightCfgItem = new List<SightCfgItem>();
            foreach (SightCfgItem sightCfgItem in Game_ConfigFileMgr.SightCfg.Dict.Values)
            {
                list_SightCfgItem.Add(sightCfgItem);
            }
            list_SightCfgItem.Sort(SortPartInfo);

            for (int i = 0; i < list_CardWeapon.Count && i < list_SightCfgItem.Count; ++i)
            {
                if (TutorialVar.EpuipUpgrade_SightId == list_SightCfgItem[i].m_Id)
                {
                    Singleton<TutorialCtrl>.Instance.SetWeaponWindowPosition(list_CardWeapon[i].transform);
                    break;
                }
            }
        }
    }
}
