/*
 * Drives one weapon card in the arsenal on top of CardWeapon: an upgrade panel, a select or
 * get-from-chest button, and a level-up effect. Init caches the child widgets and wires the two
 * buttons. The SetArsenalCollectionInfo overloads read the player's asset data to decide which
 * widgets show, and they record the current level in weaponLv and the select button's mode in
 * select_or_getFromChest. OnClickUpgrade checks the coin or gem cost, sends the request and
 * reports the outcome through onUpgrade. A later UpdateVal compares the stored level with the new
 * one, plays the effect if it changed, and refreshes the card 1.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

using Sniper.FileType.ConfigItem;
using ComItem = Sniper.FileType.UserItem.ComItem;
using Sniper.FileType.UserItem;
using Sniper.Audio;

public class CardWeaponPopover : CardWeapon
{
    /// <summary>
    /// 标记当前状态
    /// </summary>
    private const int go_select = 0;
    /// <summary>
    /// Values held in select_or_getFromChest; they decide whether OnClickSelect equips the item or
    /// only raises onGetFromChest.
    /// </summary>
    private const int go_getFromChest = 1;

    /// <summary>
    /// 升级 插件
    /// </summary>
    public Transform tUpgrade = null;
    /// <summary>
    /// Children of tUpgrade, found by name in Init. Only one of the three is shown at a time:
    /// button, hint or max-level label.
    /// </summary>
    private Transform tUpgradeBtn = null;
    private Transform tUpgradeHint = null;
    private Transform tUpgradeTop = null;

    /// <summary>
    /// Currency icons on the upgrade button; exactly one is enabled, chosen by the cost's m_Id (0
    /// coin, 1 gem).
    /// </summary>
    private UISprite sprMoneyGoldID = null;
    private UISprite sprMooeyDiamondID = null;
    private UILabel labMoneyNum = null;
    private UILabel labUpgradeHint = null;

    /// <summary>
    /// 选择 插件
    /// </summary>
    public Transform tSelect = null;
    /// <summary>
    /// Children of tSelect. The button and the "selected" label are shown in turn, depending on
    /// whether this item is the equipped one.
    /// </summary>
    private Transform tSelectBtn = null;
    private UILabel labSelected = null;

    /// <summary>
    /// 武器光效插件
    /// </summary>
    private Transform tLv = null;
    /// <summary>
    /// Effect parts under the card border's "Lv" node; they stay null when that node is missing,
    /// and PlayUpgrade needs them.
    /// </summary>
    private Transform tCardWeapon = null;
    private Transform tBacklight = null;
    private Transform tFrontLight = null;
    private Transform tParticle = null;

    /// <summary>
    /// onUpgrade fires on every upgrade click with its result, including Error and shortages.
    /// onSelect fires after an equip, and onGetFromChest fires when the button is in chest mode.
    /// </summary>
    public System.Action<CardWeaponPopover, State.ConsumeResult> onUpgrade;
    public System.Action onSelect;
    public System.Action onGetFromChest;

    /// <summary>
    /// Starts at 0, which is go_select. Only the gun and part overloads can switch it to
    /// go_getFromChest; the bullet overload only sets go_select.
    /// </summary>
    private int select_or_getFromChest;

    /// <summary>
    /// 上次升级时的等级
    /// </summary>
    private int weaponLv = -1;

    /// <summary>
    /// 升级音效对象
    /// </summary>
    private Sound_Equip soundEquip;

    /// <summary>
    /// base.Init runs first, then lookups by child name. The prefab must contain every named child
    /// under a non-null tUpgrade, tSelect or Lv node, otherwise GetComponent or gameObject is
    /// called on a null Transform.
    /// </summary>
    protected override void Init()
    {
        base.Init();

        // The card's border is the first child of the first child; tCardWeapon below refers to the
        // same transform.
        Transform tBorder = this.transform.GetChild(0).GetChild(0);

        if (null!=tUpgrade)
        {
            tUpgradeBtn = tUpgrade.Find("UpgradeBtn");
            tUpgradeHint = tUpgrade.Find("UpgradeHint");
            tUpgradeTop = tUpgrade.Find("UpgradeTop");

            labUpgradeHint = tUpgradeHint.GetComponent<UILabel>();
            sprMoneyGoldID = tUpgradeBtn.GetChild(0).Find("MoneyID/Gold").GetComponent<UISprite>();
            sprMooeyDiamondID = tUpgradeBtn.GetChild(0).Find("MoneyID/Diamond").GetComponent<UISprite>();
            labMoneyNum = tUpgradeBtn.GetChild(0).Find("MoneyNum").GetComponent<UILabel>();
            ButtonBase.SetClickEvent(tUpgradeBtn.gameObject, OnClickUpgrade, ButtonBase.TweenType.TweenScale);

            // The max-level text is set once here, because the SetArsenalCollectionInfo overloads
            // only toggle this label and never change its text.
            LanguageUtil.SetText(tUpgradeTop, "BT_Upgrade_Max");
        }

        if(null!=tSelect)
        {
            tSelectBtn = tSelect.Find("SelectBtn");
            labSelected = tSelect.Find("Selected").GetComponent<UILabel>();
            ButtonBase.SetClickEvent(tSelectBtn.gameObject, OnClickSelect, ButtonBase.TweenType.TweenScale);

            LanguageUtil.SetText(labSelected, "BT_Selected");
        }

        // Effect nodes start hidden and the card's tweens are rewound and disabled, so the card
        // sits in its rest pose until PlayUpgrade restarts them.
        tLv = tBorder.Find("Lv");
        if(null!=tLv)
        {
            tCardWeapon = this.transform.GetChild(0).GetChild(0);
            tBacklight = tLv.Find("BackLight");
            tFrontLight = tLv.Find("FrontLight");
            tParticle = tLv.Find("BaoZhaLiZi");
            NGUITools.SetActive(tBacklight.gameObject, false);
            NGUITools.SetActive(tFrontLight.gameObject, false);
            NGUITools.SetActive(tParticle.gameObject, false);

            //重置升级特效和卡牌状态
            UITweener[] uiTweenList = tCardWeapon.GetComponents<UITweener>();
            for (int i = 0; i < uiTweenList.Length; i++)
            {
                uiTweenList[i].ResetToBeginning();
                uiTweenList[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// Looks up the owned item's current level and reads that level's money cost. m_Id 0 is
    /// compared with coin and 1 with gem; any other id leaves the result Error and sends nothing.
    /// For example, a cost of {0, 500} with 400 coin gives ShortageGold and no request. Bullet mode
    /// always stays Error.
    /// </summary>
    private void OnClickUpgrade(ButtonBase btnBase)
    {
        State.ConsumeResult result = State.ConsumeResult.Error;
        WeaponItem tempWeapon=null;

        switch (ARSENAL_MODE)
        {
            case UIArsenal.ArsenalMode.Gun:
                tempWeapon = CardItem.Game_PlayerAssetData.GetGunInfoItem(m_GunInfo.m_Id);
                if (m_GunInfo.UpgradeCostsMoney(tempWeapon.m_Lv).m_Id == 0)
                {
                    if (CardItem.Game_PlayerData.coin >= m_GunInfo.UpgradeCostsMoney(tempWeapon.m_Lv).m_Num)
                    {
                        result = State.ConsumeResult.OK;
                    }
                    else
                    {
                        result = State.ConsumeResult.ShortageGold;
                    }
                }
                if (m_GunInfo.UpgradeCostsMoney(tempWeapon.m_Lv).m_Id == 1)
                {
                    if (CardItem.Game_PlayerData.gem >= m_GunInfo.UpgradeCostsMoney(tempWeapon.m_Lv).m_Num)
                    {
                        result = State.ConsumeResult.OK;
                    }
                    else
                    {
                        result = State.ConsumeResult.ShortageDiamond;
                    }
                }
                if(result==State.ConsumeResult.OK)
                {
                    // Gun upgrades send a count of 1.
                    CardItem.m_NetMgr.SendUpgradeWeaponRequest((int)Item.ItemType.Gun, tempWeapon.m_Id, 1);
                }
                break;
            case UIArsenal.ArsenalMode.Accessory:
                tempWeapon = CardItem.Game_PlayerAssetData.GetPartInfoItem(m_PartsInfo.m_Id);
                if (m_PartsInfo.UpgradeCostsMoney(tempWeapon.m_Lv).m_Id == 0)
                {
                    if (CardItem.Game_PlayerData.coin >= m_PartsInfo.UpgradeCostsMoney(tempWeapon.m_Lv).m_Num)
                    {
                        result = State.ConsumeResult.OK;
                    }
                    else
                    {
                        result = State.ConsumeResult.ShortageGold;
                    }
                }
                if (m_PartsInfo.UpgradeCostsMoney(tempWeapon.m_Lv).m_Id == 1)
                {
                    if (CardItem.Game_PlayerData.gem >= m_PartsInfo.UpgradeCostsMoney(tempWeapon.m_Lv).m_Num)
                    {
                        result = State.ConsumeResult.OK;
                    }
                    else
                    {
                        result = State.ConsumeResult.ShortageDiamond;
                    }
                }
                if (result == State.ConsumeResult.OK)
                {
                    // Part upgrades send the item's own m_Num. The part type picks the item type;
                    // a type with no case here sends nothing, yet the result stays OK.
                    switch ((State.PartType)m_PartsInfo.m_PartType)
                    {
                        case State.PartType.Sight:
                            CardItem.m_NetMgr.SendUpgradeWeaponRequest((int)Item.ItemType.Sight, tempWeapon.m_Id, tempWeapon.m_Num);
                            break;
                        case State.PartType.SupportPlate:
                            CardItem.m_NetMgr.SendUpgradeWeaponRequest((int)Item.ItemType.SupportPlate, tempWeapon.m_Id, tempWeapon.m_Num);
                            break;
                        case State.PartType.Handle:
                            CardItem.m_NetMgr.SendUpgradeWeaponRequest((int)Item.ItemType.Handle, tempWeapon.m_Id, tempWeapon.m_Num);
                            break;
                        case State.PartType.Muzzle:
                            CardItem.m_NetMgr.SendUpgradeWeaponRequest((int)Item.ItemType.Muzzle, tempWeapon.m_Id, tempWeapon.m_Num);
                            break;
                    }                    
                }
                break;
            case UIArsenal.ArsenalMode.Bullet:

                break;
        }

        // Runs before any server reply, so OK only means the cost check passed; the level change
        // itself is shown later through UpdateVal.
        if (onUpgrade != null)
        {
            onUpgrade(this, result);
        }

        switch (result)
        {
            case State.ConsumeResult.OK:
                break;
            case State.ConsumeResult.ShortageDiamond:
            case State.ConsumeResult.ShortageGold:
                Debug.Log(result.ToString());
                // The shortage info is set before the panel is enabled. The panel is enabled only
                // if it is not already open, so repeated clicks do not open it twice.
                UICurrencyNotEnough.SetInfo(result, State.PayReasone.pay_reason_buy_coin_upgrade);
                if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UICurrencyNotEnough))
                    UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UICurrencyNotEnough, UIMgr.UIPanelMode.SubPanel_NoCache);
                break;
            case State.ConsumeResult.Error:
                break;
        }
    }

    /// <summary>
    /// In select mode, builds a ComItem from the owned item using the type codes in the code below:
    /// 1 gun, 6 bullet, and 2 to 5 for sight, support plate, handle and muzzle. It then updates
    /// local player data and sends the equip request. In chest mode it only raises onGetFromChest.
    /// </summary>
    private void OnClickSelect(ButtonBase btnBase)
    {
        switch (select_or_getFromChest)
        {
            case go_select:
                WeaponItem gunItem=null;
                // If a part type matches no case, UpdateData is never called and the freshly
                // constructed ComItem is passed on as it is.
                ComItem gun = new ComItem();

                switch (ARSENAL_MODE)
                {
                    case UIArsenal.ArsenalMode.Gun:
                        gunItem = CardItem.Game_PlayerAssetData.GetGunInfoItem(m_GunInfo.m_Id);
                        gun.UpdateData(1, gunItem.m_Id, gunItem.m_Num);
                        break;
                    case UIArsenal.ArsenalMode.Bullet:
                        gunItem = CardItem.Game_PlayerAssetData.GetBulletInfoItem(m_BulletInfo.m_Id);
                        gun.UpdateData(6, gunItem.m_Id, gunItem.m_Num);
                        break;
                    case UIArsenal.ArsenalMode.Accessory:
                        gunItem = CardItem.Game_PlayerAssetData.GetPartInfoItem(m_PartsInfo.m_Id);
                        switch ((State.PartType)m_PartsInfo.m_PartType)
                        {
                            case State.PartType.Sight:
                                gun.UpdateData(2, gunItem.m_Id, gunItem.m_Num);
                                break;
                            case State.PartType.SupportPlate:
                                gun.UpdateData(3, gunItem.m_Id, gunItem.m_Num);
                                break;
                            case State.PartType.Handle:
                                gun.UpdateData(4, gunItem.m_Id, gunItem.m_Num);
                                break;
                            case State.PartType.Muzzle:
                                gun.UpdateData(5, gunItem.m_Id, gunItem.m_Num);
                                break;
                        }
                        break;
                }

                // Local equip data is changed before the request goes out, and onSelect runs after
                // both calls.
                CardItem.Game_PlayerData.EquipWeapon(gun.m_Type, gun.m_Id, (int)gun.m_Num);
                CardItem.m_NetMgr.SendEquipWeaponRequest(gun.m_Type, gun.m_Id, (int)gun.m_Num);

                if (onSelect != null)
                {
                    onSelect();
                }
                break;
            case go_getFromChest:

                if (onGetFromChest != null)
                {
                    onGetFromChest();
                }

                break;
        }
    }

    /// <summary>
    /// Waits in scaled time, then redraws the card through OnFinishSldCardGrade; UpdateLv starts it
    /// right after PlayUpgrade.
    /// </summary>
    IEnumerator DelayRefresh(float delay)
    {
        yield return new WaitForSeconds(delay);
        OnFinishSldCardGrade();
    }
    /// <summary>
    /// Waits, then hides the explosion particle node that PlayUpgrade turned on.
    /// </summary>
    IEnumerator DelayParticle(float delay)
    {
        yield return new WaitForSeconds(delay);
        NGUITools.SetActive(tParticle.gameObject, false);
    }
    /// <summary>
    /// Animates only when weaponLv has already been recorded (it is -1 until a gun or part overload
    /// runs) and differs from the owned level. The card count for the level just passed is clamped
    /// to 0 through m_LvToplimit. For example, going from level 3 to 4 with a cost of 20 cards
    /// scrolls the slider from 0 to 1 and the label from 0/20 to 20/20.
    /// </summary>
    private void UpdateLv()
    {
        bool isNeedUpdate = false;
        switch (ARSENAL_MODE)
        {
            case UIArsenal.ArsenalMode.Gun:
                WeaponItem gunInfo = CardItem.Game_PlayerAssetData.GetGunInfoItem(m_GunInfo.m_Id);
                if (weaponLv >= 0 && weaponLv != gunInfo.m_Lv)
                {
                    isNeedUpdate = true;
                    long curValue = m_GunInfo.UpgradeCostsCard(
                        Mathf.Clamp(gunInfo.m_Lv - 1, 0, m_GunInfo.m_LvToplimit)).m_Num;

                    // The slider and number scroll run before the delayed redraw, which then shows
                    // the new level's values.
                    TweenSlider.StartScroll(sldCardGrade, 0f, 1.0f, TweenSlider.TweenSliderType.UniformTime, 0.6f, 0.5f);
                    TweenNumberScroll twNumberScrollUp = TweenNumber.StartScroll(labCardRate, 0, (int)curValue, 0.6f);
                    twNumberScrollUp.SetFormat("{0}/" + curValue);  
                }
                break;
            case UIArsenal.ArsenalMode.Accessory:
                gunInfo = CardItem.Game_PlayerAssetData.GetPartInfoItem(m_PartsInfo.m_Id);
                if (weaponLv >= 0 && weaponLv != gunInfo.m_Lv)
                {
                    isNeedUpdate = true;
                    long curValue = m_PartsInfo.UpgradeCostsCard(
                        Mathf.Clamp(gunInfo.m_Lv - 1, 0, m_PartsInfo.m_LvToplimit)).m_Num;

                    TweenSlider.StartScroll(sldCardGrade, 0f, 1.0f, TweenSlider.TweenSliderType.UniformTime, 0.6f, 0.5f);
                    TweenNumberScroll twNumberScrollUp = TweenNumber.StartScroll(labCardRate, 0, (int)curValue, 0.6f);
                    twNumberScrollUp.SetFormat("{0}/" + curValue);
                }
                break;
            case UIArsenal.ArsenalMode.Bullet:

                break;
        }

        //有升级特效时，必须隔一段时间才刷新界面，否则升级时等级、钻石值刷新太快
        if (isNeedUpdate)
        {
            PlayUpgrade();
            StartCoroutine(DelayRefresh(1.5f));
        }
        else
        {
            OnFinishSldCardGrade();
        }
    }

    /// <summary>
    /// 收到升级消息后，进度条刷新,定时刷新等级显示
    /// </summary>
    private void OnFinishSldCardGrade()
    {
        // The gun and part branches also refresh weaponLv through their overloads; the bullet
        // overload leaves it unchanged.
        switch (ARSENAL_MODE)
        {
            case UIArsenal.ArsenalMode.Gun:
                SetArsenalCollectionInfo(m_GunInfo);
                break;
            case UIArsenal.ArsenalMode.Bullet:
                SetArsenalCollectionInfo(m_BulletInfo);
                break;
            case UIArsenal.ArsenalMode.Accessory:
                SetArsenalCollectionInfo(m_PartsInfo);
                break;
        }
    }

    /// <summary>
    /// External refresh entry point; every refresh goes through the level comparison in UpdateLv.
    /// </summary>
    public override void UpdateVal()
    {
        UpdateLv();
    }

    /// <summary>
    /// Records the owned gun level for the next UpdateLv comparison. The upgrade panel shows only
    /// for unlocked guns and when SceneNameUtil.IsMianUI() is true. The select panel shows for
    /// unlocked guns, or in chest mode for locked ones whose tier is within the arena tier.
    /// </summary>
    public override void SetArsenalCollectionInfo(GunCfgItem _gunInfo)
    {
        base.SetArsenalCollectionInfo(_gunInfo);
        WeaponItem gunInfo = CardItem.Game_PlayerAssetData.GetGunInfoItem(m_GunInfo.m_Id);
        weaponLv = gunInfo.m_Lv;

        if (null != tUpgrade)
        {
            if (gunInfo.m_Unlock != 0 && SceneNameUtil.IsMianUI())
            {
                NGUITools.SetActive(tUpgrade.gameObject, true);
                // Counts as max level one step early: with m_LvToplimit 10, level 9 shows the max
                // label and level 8 still shows the button or the hint.
                if (gunInfo.m_Lv+1>=m_GunInfo.m_LvToplimit)
                {
                    NGUITools.SetActive(tUpgradeHint.gameObject, false);
                    NGUITools.SetActive(tUpgradeBtn.gameObject, false);
                    NGUITools.SetActive(tUpgradeTop.gameObject, true);
                }
                else
                {
                    // The button appears only once owned cards cover this level's card cost;
                    // otherwise the hint gives the shortfall, for example 50 needed minus 32 owned
                    // shows 18.
                    if (gunInfo.m_Num >= m_GunInfo.UpgradeCostsCard(gunInfo.m_Lv).m_Num)
                    {
                        NGUITools.SetActive(tUpgradeHint.gameObject, false);
                        NGUITools.SetActive(tUpgradeBtn.gameObject, true);
                        NGUITools.SetActive(tUpgradeTop.gameObject, false);
                        // Cost ids other than 0 and 1 change neither icon, so the icons keep their
                        // previous state.
                        if (m_GunInfo.UpgradeCostsMoney(gunInfo.m_Lv).m_Id == 0)
                        {
                            sprMoneyGoldID.enabled = true;
                            sprMooeyDiamondID.enabled = false;
                        }
                        if (m_GunInfo.UpgradeCostsMoney(gunInfo.m_Lv).m_Id == 1)
                        {
                            sprMoneyGoldID.enabled = false;
                            sprMooeyDiamondID.enabled = true;
                        }
                        labMoneyNum.text = m_GunInfo.UpgradeCostsMoney(gunInfo.m_Lv).m_Num.ToString();
                    }
                    else
                    {
                        NGUITools.SetActive(tUpgradeHint.gameObject, true);
                        NGUITools.SetActive(tUpgradeBtn.gameObject, false);
                        NGUITools.SetActive(tUpgradeTop.gameObject, false);
                        labUpgradeHint.text = string.Format(LanguageUtil.GetValue("Info_Collect_More_To_Upgrade"), m_GunInfo.UpgradeCostsCard(gunInfo.m_Lv).m_Num - gunInfo.m_Num);
                    }
                }
            }
            else
            {
                NGUITools.SetActive(tUpgrade.gameObject, false);
            }
        }

        if(null!=tSelect)
        {
            if (gunInfo.m_Unlock != 0)
            {
                NGUITools.SetActive(tSelect.gameObject, true);
                // Shows the "selected" label instead of the button when this gun's id matches the
                // equipped gun.
                if (m_GunInfo.m_Id == CardItem.Game_PlayerData.m_EquippedWeaponItem.m_Gun.m_Id)
                {
                    NGUITools.SetActive(tSelectBtn.gameObject, false);
                    NGUITools.SetActive(labSelected.gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(tSelectBtn.gameObject, true);
                    NGUITools.SetActive(labSelected.gameObject, false);
                }
                LanguageUtil.SetText(tSelectBtn.Find("BtnIcon/BtnInfo"), "BT_Select");
                select_or_getFromChest = go_select;
            }
            else if (m_weaponItem.m_Unlock == 0 && m_GunInfo.m_Tier <= CardItem.Game_PlayerComData.ArenaTier && SceneNameUtil.IsMianUI())
            {
                NGUITools.SetActive(tSelect.gameObject, true);
                NGUITools.SetActive(tSelectBtn.gameObject, true);
                NGUITools.SetActive(labSelected.gameObject, false);
                LanguageUtil.SetText(tSelectBtn.Find("BtnIcon/BtnInfo"), "BT_Get_From_Chest");
                select_or_getFromChest = go_getFromChest;
            }
            else
            {
                NGUITools.SetActive(tSelect.gameObject, false);
            }
        }
    }

    /// <summary>
    /// Bullets have no upgrade panel and no chest mode. The scale is reset to one first because an
    /// earlier call on this card may have set it to zero.
    /// </summary>
    public override void SetArsenalCollectionInfo(BulletCfgItem _bulletInfo)
    {
        base.SetArsenalCollectionInfo(_bulletInfo);
        WeaponItem gunInfo = CardItem.Game_PlayerAssetData.GetBulletInfoItem(_bulletInfo.m_Id);

        if(null!=tSelect)
        {
            tSelect.localScale = Vector3.one;
            // m_Access == 0代表免费
            if (_bulletInfo.m_Access == 0 || gunInfo.m_Num > 0)
            {
                NGUITools.SetActive(tSelect.gameObject, true);
                LanguageUtil.SetText(tSelectBtn.Find("BtnIcon/BtnInfo"), "BT_Select");
                select_or_getFromChest = go_select;
                // Compares against the equipped bullet's id to pick the label or the button.
                if (m_BulletInfo.m_Id == CardItem.Game_PlayerData.m_EquippedWeaponItem.m_Bullet.m_Id)
                {
                    NGUITools.SetActive(tSelectBtn.gameObject, false);
                    NGUITools.SetActive(labSelected.gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(tSelectBtn.gameObject, true);
                    NGUITools.SetActive(labSelected.gameObject, false);
                }
            }
            else
            {
                tSelect.localScale = Vector3.zero;
                NGUITools.SetActive(tSelect.gameObject, false);
            }
        }
    }

    /// <summary>
    /// Same rules as the gun overload, using the part's cost tables and top level, and it also
    /// records weaponLv.
    /// </summary>
    public override void SetArsenalCollectionInfo(PartCfgItem _partsInfo)
    {
        base.SetArsenalCollectionInfo(_partsInfo);
        WeaponItem gunInfo = CardItem.Game_PlayerAssetData.GetPartInfoItem(m_PartsInfo.m_Id);
        this.weaponLv = gunInfo.m_Lv;

        if (null != tUpgrade)
        {
            if (gunInfo.m_Unlock != 0 && SceneNameUtil.IsMianUI())
            {
                NGUITools.SetActive(tUpgrade.gameObject, true);
                if (gunInfo.m_Lv + 1 >= m_PartsInfo.m_LvToplimit)
                {
                    NGUITools.SetActive(tUpgradeHint.gameObject, false);
                    NGUITools.SetActive(tUpgradeBtn.gameObject, false);
                    NGUITools.SetActive(tUpgradeTop.gameObject, true);
                }
                else
                {
                    if (gunInfo.m_Num >= m_PartsInfo.UpgradeCostsCard(gunInfo.m_Lv).m_Num)
                    {
                        NGUITools.SetActive(tUpgradeHint.gameObject, false);
                        NGUITools.SetActive(tUpgradeBtn.gameObject, true);
                        NGUITools.SetActive(tUpgradeTop.gameObject, false);
                        if (m_PartsInfo.UpgradeCostsMoney(gunInfo.m_Lv).m_Id == 0)
                        {
                            sprMoneyGoldID.enabled = true;
                            sprMooeyDiamondID.enabled = false;
                        }
                        if (m_PartsInfo.UpgradeCostsMoney(gunInfo.m_Lv).m_Id == 1)
                        {
                            sprMoneyGoldID.enabled = false;
                            sprMooeyDiamondID.enabled = true;
                        }
                        labMoneyNum.text = m_PartsInfo.UpgradeCostsMoney(gunInfo.m_Lv).m_Num.ToString();
                    }
                    else
                    {
                        NGUITools.SetActive(tUpgradeHint.gameObject, true);
                        NGUITools.SetActive(tUpgradeBtn.gameObject, false);
                        NGUITools.SetActive(tUpgradeTop.gameObject, false);
                        labUpgradeHint.text = string.Format(" Collect {0} more to upgrade", m_PartsInfo.UpgradeCostsCard(gunInfo.m_Lv).m_Num - gunInfo.m_Num);
                    }
                }
            }
            else
            {
                NGUITools.SetActive(tUpgrade.gameObject, false);
            }
        }

        if (null != tSelect)
        {
            if (gunInfo.m_Unlock != 0)
            {
                NGUITools.SetActive(tSelect.gameObject, true);
                // A part counts as equipped if its id matches any of the four equipped slots.
                if (m_PartsInfo.m_Id == CardItem.Game_PlayerData.m_EquippedWeaponItem.m_Sight.m_Id ||
                    m_PartsInfo.m_Id == CardItem.Game_PlayerData.m_EquippedWeaponItem.m_Supportplate.m_Id ||
                    m_PartsInfo.m_Id == CardItem.Game_PlayerData.m_EquippedWeaponItem.m_Handle.m_Id ||
                    m_PartsInfo.m_Id == CardItem.Game_PlayerData.m_EquippedWeaponItem.m_Muzzle.m_Id)
                {
                    NGUITools.SetActive(tSelectBtn.gameObject, false);
                    NGUITools.SetActive(labSelected.gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(tSelectBtn.gameObject, true);
                    NGUITools.SetActive(labSelected.gameObject, false);
                }
                LanguageUtil.SetText(tSelectBtn.Find("BtnIcon/BtnInfo"), "BT_Select");
                select_or_getFromChest = go_select;
            }
            else if (m_weaponItem.m_Unlock == 0 && m_PartsInfo.m_Tier <= CardItem.Game_PlayerComData.ArenaTier && SceneNameUtil.IsMianUI())
            {
                NGUITools.SetActive(tSelect.gameObject, true);
                NGUITools.SetActive(tSelectBtn.gameObject, true);
                NGUITools.SetActive(labSelected.gameObject, false);
                LanguageUtil.SetText(tSelectBtn.Find("BtnIcon/BtnInfo"), "BT_Get_From_Chest");
                select_or_getFromChest = go_getFromChest;
            }
            else
            {
                NGUITools.SetActive(tSelect.gameObject, false);
            }
        }
    }

    /// <summary>
    /// Requires Init to have found the "Lv" node, because every effect transform used here comes
    /// from it. It hides the base class's tranUpgrade, replays the tweens on both backlight
    /// children, the front light and the card, starts the particles recursively and plays the
    /// sound.
    /// </summary>
    private void PlayUpgrade()
    {
        NGUITools.SetActive(tLv.gameObject, true);
        NGUITools.SetActive(tBacklight.gameObject, true);
        NGUITools.SetActive(tFrontLight.gameObject, true);
        NGUITools.SetActive(tParticle.gameObject, true);
        NGUITools.SetActive(tranUpgrade.gameObject, false);

        //播放升级特效
        PlayTween(tBacklight.transform.GetChild(0).gameObject);
        PlayTween(tBacklight.transform.GetChild(1).gameObject);
        PlayTween(tFrontLight.gameObject);
        PlayTween(tCardWeapon.gameObject);
        ShowPraise(tParticle.transform);

        //播放升级音效
        PlaySoundUpdate();
    }

    /// <summary>
    /// The sound object is created on first use and then reused for later upgrades.
    /// </summary>
    private void PlaySoundUpdate()
    {
        if (soundEquip == null)
        {
            soundEquip = new Sound_Equip();
        }
        soundEquip.PlayUpdate();
    }

    #region Tween插件

    /// <summary>
    /// 爆炸尾迹粒子动画
    /// </summary>
    /// <param name="tScorePraise"></param>
    protected void ShowPraise(Transform tScorePraise)
    {
        // Depth-first over the subtree: starts the particle system on each node that has one, and
        // replays the tweens of every node below the root, but not those of the root itself.
        if (null == tScorePraise)
        {
            return;
        }

        ParticleSystem ps = tScorePraise.GetComponent<ParticleSystem>();
        if (null != ps)
        {
            ps.Play();
        }

        for (int i = 0, iLength = tScorePraise.childCount; i < iLength; i++)
        {
            PlayTween(tScorePraise.GetChild(i).gameObject);
            ShowPraise(tScorePraise.GetChild(i));
        }
    }

    /// <summary>
    /// Activates the object if needed, then rewinds each UITweener to its start and plays it
    /// forward, so a tween that already ran plays again from the beginning.
    /// </summary>
    protected void PlayTween(GameObject gTween)
    {
        if (null == gTween)
        {
            Debug.Log("gTween is null !!!");
            return;
        }
        if (!gTween.activeSelf)
        {
            NGUITools.SetActive(gTween, true);
        }

        UITweener[] uiTweenList = gTween.GetComponents<UITweener>();
        if (uiTweenList != null)
        {
            for (int i = uiTweenList.Length - 1; i >= 0; i--)
            {
                uiTweenList[i].ResetToBeginning();
                uiTweenList[i].PlayForward();
            }
        }
    }
    #endregion
}
