/*
 * Drives an NGUI panel that shows weapon stats as rows, each with bars and numbers, plus an
 * optional bullet-info block. Awake builds per-row component arrays for the layout picked in
 * SHOW_TYPE and then hides the preview bars. Callers then use the public setters to fill the rows.
 * Each row stacks three sliders: the current value, a next-level preview and the maximum-level
 * value, all indexed by InfoType. Values come from config tables looked up by id and from the
 * player's level of each gun or part, divided by a fixed maximum to get a 0–1 fill. The bullet
 * block keeps the last bullet config, which the click handler and BULLET_ACCESS_MODE read.
 */
using Sniper.FileType.ConfigItem;
using Sniper.FileType.UserItem;
using System;
using System.Collections;
using System.Collections.Generic;
using Sniper.Util;
using Sniper;
using UnityEngine;

/// <summary>
/// 武器属性
/// </summary>
public class WeaponInfo : MonoBehaviour
{
    /// <summary>
    /// 武器属性界面状态
    /// </summary>
    public enum ShowType
    {
        /// <summary>
        /// Null matches no case in InitWeaponInfo, so no rows or bullet references are set up.
        /// </summary>
        Null,
        /// <summary>
        /// All builds six stat rows and also wires the bullet block found under the child "Info7".
        /// </summary>
        All, //全部信息（炮台）
        Gun, //枪炮（列表）
        /// <summary>
        /// Bullet builds no stat rows, so every slider and label array stays null; this panel's own
        /// transform is used as the bullet block.
        /// </summary>
        Bullet, //子弹（弹头）
        Part, //零件（列表）
    }

    /// <summary>
    /// 信息条目滑块方向
    /// </summary>
    public enum InfoDirection
    {
        /// <summary>
        /// The direction only changes where the plus sign goes in the increase label: Left gives
        /// "5+", Right gives "+5".
        /// </summary>
        Left = 1, //从左往右滑动
        Right = 2,//从右往左滑动
    }

    /// <summary>
    /// 武器属性图标特效
    /// </summary>
    public enum InfoEffectType
    {
        /// <summary>
        /// Null and Bullet highlight no row in SetEffect and add nothing in the extra or top
        /// methods.
        /// </summary>
        Null,
        Gun,
        Bullet,
        Sight,
        SupportPlate,
        Handle,
        Muzzle,
    }

    /// <summary>
    /// 武器属性
    /// </summary>
    public enum InfoType
    {
        /// <summary>
        /// The declaration order is the row index. It indexes every per-row array and the icon and
        /// name-id tables, so the rows in the scene must follow this order.
        /// </summary>
        Range,
        Accuracy,
        Speed,
        ZoomIn,
        Stamina,
        Stability,
    }

    /// <summary>
    /// Row counts for the All, Gun and Part layouts; InitComponets sizes every per-row array to the
    /// chosen count.
    /// </summary>
    public const int Info_All_Count = 6;
    public const int Info_Gun_Count = 3;
    public const int Info_Part_Count = 1;

    private UILabel[] labInfoNames;
    private UILabel[] labInfoNums;
    /// <summary>
    /// Per-row labels for the upgrade increase ("+N"). They start hidden and are shown only when
    /// the preview level raises the whole-number value.
    /// </summary>
    private UILabel[] labInofNumExtras;
    private UISprite[] sprInfoIcons;
    /// <summary>
    /// Per-row bar of the current value. sldExtraInfos holds the next-level preview and sldTopInfos
    /// the max-level value.
    /// </summary>
    private UISlider[] sldInfos;
    private UISlider[] sldExtraInfos;
    private UISlider[] sldTopInfos;
    /// <summary>
    /// Per-row highlight objects that SetEffect turns on for the stats a chosen part affects.
    /// </summary>
    private Transform[] tEffects;

    /// <summary>
    /// Root of the bullet block. In the Bullet layout it is this object itself, so hiding it hides
    /// the whole component's GameObject.
    /// </summary>
    private Transform tBulletInfo;
    private UILabel labBulletAccess;
    private UILabel labPropertiesDes;
    private UISprite sprProperties;
    /// <summary>
    /// Anchor passed to UINotify when the bullet properties button is clicked.
    /// </summary>
    private Transform tAnchorAntiwind;

    /// <summary>
    /// Read once in Awake, so it must be set in the Inspector before the object wakes; changing it
    /// later does not rebuild the rows.
    /// </summary>
    public ShowType SHOW_TYPE = ShowType.All;
    public InfoDirection INFO_DIRECTION = InfoDirection.Right;

    private static string colorExtra = "[66CD00]";

    /// <summary>
    /// Rows can be assigned in the Inspector. Any slot left null is filled in InitComponets by
    /// looking up a child named "Info1", "Info2" and so on.
    /// </summary>
    public Transform[] m_tInfos = new Transform[Info_All_Count];
    /// <summary>
    /// Appended to a stat name when the name label sits on the row's parent, and in the English
    /// names set by SetGunInfo and SetPartInfo.
    /// </summary>
    public string strInfoNameSuffix = string.Empty;

    /// <summary>
    /// Denominators that turn raw stat values into a slider fill. For example, an OffsetStart of 60
    /// gives 60 / 120 = 0.5.
    /// </summary>
    public const float Max_OffsetStart = 120;
    public const float Max_OffsetDegree = 100;
    public const float Max_Power = 200;
    public const float Max_ZoomIn = 100;
    public const float Max_HoldStability = 100;
    public const float Max_MoveStability = 100;

    /// <summary>
    /// Both tables have six entries in InfoType order; InitComponets reads entry i for row i.
    /// </summary>
    private static string[] strInfoIcons = { "ICON_Range", "ICON_Accuracy", "ICON_BulletSpeed", "ICON_Zoomin", "ICON_Stamina", "ICON_stability" };
    private static string[] strInfoNameLIds = { "WeaponProperties_Range", "WeaponProperties_Accuracy", "WeaponProperties_Speed", "WeaponProperties_ZoomIn", "WeaponProperties_Stamina", "WeaponProperties_Stability" };
    /// <summary>
    /// Indexed directly by the bullet config's m_Access, so only access values 0 to 4 have a text.
    /// </summary>
    private static string[] strBulletAccessLIds = { "Bullet_Access01", "Bullet_Access02", "Bullet_Access03", "Bullet_Access04", "Bullet_Access05" };

    /// <summary>
    /// Last bullet config set by SetBulletInfo; read by BULLET_ACCESS_MODE and by the click
    /// handler.
    /// </summary>
    private BulletCfgItem m_BulletInfo;


    /// <summary>
    /// Each access goes back to the GameData singleton, so nothing is cached here.
    /// </summary>
    static ConfigFileDataMgr Game_ConfigFileMgr { get { return GameData.Instance().ConfigFileMgr; } }
    static PlayerData Game_PlayerData { get { return GameData.Instance().PlayerData; } }
    static PlayerAssetData Game_PlayerAssetData { get { return GameData.Instance().PlayerAssetData; } }
    static InteractData Game_InteractData { get { return GameData.Instance().InteractData; } }

    /// <summary>
    /// Order matters: the arrays must exist before HideSldInfo walks them. In layouts that leave
    /// the arrays null, HideSldInfo's null checks skip the work.
    /// </summary>
    void Awake()
    {
        InitWeaponInfo();
        HideSldInfo();
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Defers the write to the end of the current frame. A direct value set by the non-tween
    /// setters therefore lands after anything else done in that frame.
    /// </summary>
    IEnumerator SetSliderValue(UISlider slider, float value)
    {
        yield return new WaitForEndOfFrame();
        slider.value = value;
    }

    void InitWeaponInfo()
    {
        // All and Bullet both wire the same bullet block; only its root differs (the "Info7" child
        // vs this transform).
        switch (SHOW_TYPE)
        {
            case ShowType.All:
                InitComponets(Info_All_Count);
                // If "Info7" is missing, tBulletInfo stays null, and SetBulletInfo then skips
                // showing or hiding the block.
                tBulletInfo = this.transform.Find("Info7");
                if (null != tBulletInfo)
                {
                    Transform tBulletAccess = tBulletInfo.Find("BulletAccess");
                    if (null != tBulletAccess)
                    {
                        labBulletAccess = tBulletAccess.GetComponent<UILabel>();
                    }
                    Transform tPropertiesDes = tBulletInfo.Find("PropertiesDes");
                    if (null != tPropertiesDes)
                    {
                        labPropertiesDes = tPropertiesDes.GetComponent<UILabel>();
                    }
                    Transform tsprProperties = tBulletInfo.Find("BtnProperties/BtnIcon");
                    if (null != tsprProperties)
                    {
                        sprProperties = tsprProperties.GetComponent<UISprite>();
                    }
                    tAnchorAntiwind = tBulletInfo.Find("Anchor Antiwind");
                    // Registers the click on the properties button, which opens the antiwind popup
                    // for the current bullet.
                    ButtonBase.SetClickEvent(tBulletInfo.Find("BtnProperties"), OnClickBulletProperties);
                }
                break;
            case ShowType.Gun:
                InitComponets(Info_Gun_Count);
                break;
            case ShowType.Bullet:
                // this.transform is never null here, so the check below always passes.
                tBulletInfo = this.transform;
                if (null != tBulletInfo)
                {
                    Transform tBulletAccess = tBulletInfo.Find("BulletAccess");
                    if (null != tBulletAccess)
                    {
                        labBulletAccess = tBulletAccess.GetComponent<UILabel>();
                    }
                    Transform tPropertiesDes = tBulletInfo.Find("PropertiesDes");
                    if (null != tPropertiesDes)
                    {
                        labPropertiesDes = tPropertiesDes.GetComponent<UILabel>();
                    }
                    Transform tsprProperties = tBulletInfo.Find("BtnProperties/BtnIcon");
                    if (null != tsprProperties)
                    {
                        sprProperties = tsprProperties.GetComponent<UISprite>();
                    }
                    tAnchorAntiwind = tBulletInfo.Find("Anchor Antiwind");
                    ButtonBase.SetClickEvent(tBulletInfo.Find("BtnProperties"), OnClickBulletProperties);
                }
                break;
            case ShowType.Part:
                InitComponets(Info_Part_Count);
                break;
        }

    }

    /// <summary>
    /// Allocates every per-row array to Info_Count and fills them from each row's children. The
    /// slider children "SliderInfo", "SliderExtraInfo" and "SliderTopInfo" are not null-checked, so
    /// each row must have all three. Other children are optional and leave a null slot when absent.
    /// </summary>
    void InitComponets(int Info_Count)
    {
        labInfoNums = new UILabel[Info_Count];
        labInfoNames = new UILabel[Info_Count];
        labInofNumExtras = new UILabel[Info_Count];
        sldInfos = new UISlider[Info_Count];
        sldExtraInfos = new UISlider[Info_Count];
        sldTopInfos = new UISlider[Info_Count];
        sprInfoIcons = new UISprite[Info_Count];
        tEffects = new Transform[Info_Count];

        for (int i = 0; i < Info_Count; i++)
        {
            // Rows not given in the Inspector are found by one-based name, so index 0 maps to
            // "Info1".
            if (null == m_tInfos[i])
            {
                m_tInfos[i] = this.transform.Find("Info" + (i + 1));
            }
            sldInfos[i] = m_tInfos[i].Find("SliderInfo").GetComponent<UISlider>();
            sldExtraInfos[i] = m_tInfos[i].Find("SliderExtraInfo").GetComponent<UISlider>();
            sldTopInfos[i] = m_tInfos[i].Find("SliderTopInfo").GetComponent<UISlider>();
            // All three bars start empty, so a row shows nothing until a setter writes it.
            sldInfos[i].value = 0;
            sldExtraInfos[i].value = 0;
            sldTopInfos[i].value = 0;

            // The name label is searched first in the row, then in the row's parent. Only the
            // parent-found label gets strInfoNameSuffix appended.
            Transform tName = m_tInfos[i].Find("Name");
            if (null != tName)
            {
                labInfoNames[i] = tName.GetComponent<UILabel>();
                labInfoNames[i].text = LanguageUtil.GetValue(strInfoNameLIds[i]);
            }
            else
            {
                tName = m_tInfos[i].parent.Find("Name");
                if (null != tName)
                {
                    labInfoNames[i] = tName.GetComponent<UILabel>();
                    labInfoNames[i].text = LanguageUtil.GetValue(strInfoNameLIds[i]) + strInfoNameSuffix;
                }
            }

            Transform tIcon = m_tInfos[i].Find("Icon");
            if (null != tIcon)
            {
                sprInfoIcons[i] = tIcon.GetComponent<UISprite>();
                sprInfoIcons[i].spriteName = strInfoIcons[i];
            }

            Transform tNum = m_tInfos[i].Find("Num");
            if (null != tNum)
            {
                labInfoNums[i] = tNum.GetComponent<UILabel>();
            }

            Transform tNumExtra = m_tInfos[i].Find("NumExtra");
            if (null != tNumExtra)
            {
                labInofNumExtras[i] = tNumExtra.GetComponent<UILabel>();
                // Increase labels stay hidden until SetWeaponInfoExtra finds a positive gain.
                labInofNumExtras[i].enabled = false;
            }

            // Highlight effects follow the same row-then-parent lookup as the name, and start
            // inactive.
            Transform tEffect = m_tInfos[i].Find("Effect");
            if (null != tEffect)
            {
                tEffects[i] = tEffect;
                NGUITools.SetActive(tEffect.gameObject, false);
            }
            else
            {
                tEffect = m_tInfos[i].parent.Find("Effect");
                if (null != tEffect)
                {
                    tEffects[i] = tEffect;
                    NGUITools.SetActive(tEffect.gameObject, false);
                }
            }
        }
    }

    /// <summary>
    /// Fills all six current-value rows for a full weapon build, then the bullet block and the
    /// highlights. Every InfoType is written, so the rows need the six-row All layout. Any
    /// exception from a missing config key or an out-of-range level is caught and logged. That
    /// leaves the rows written so far in place and skips the remaining steps.
    /// </summary>
    public void SetWeaponInfo(UserWeaponItem userWeaponItem, InfoEffectType infoEffectType = InfoEffectType.Null, bool isTween = false)
    {
        try
        {
            // Config items are looked up by the ids on the equipped parts. The player's levels
            // come from asset data by config id.
            GunCfgItem gunItem = Game_ConfigFileMgr.GunCfg[userWeaponItem.m_Gun.m_Id];
            WeaponItem gunInfoItem = Game_PlayerAssetData.GetGunInfoItem(gunItem.m_Id);
            SightCfgItem sightItem = Game_ConfigFileMgr.SightCfg[userWeaponItem.m_Sight.m_Id];
            CheekpieceCfgItem cheekpieceItem = Game_ConfigFileMgr.CheekpieceCfg[userWeaponItem.m_Supportplate.m_Id];
            HandleCfgItem handleItem = Game_ConfigFileMgr.HandleCfg[userWeaponItem.m_Handle.m_Id];
            MuzzleCfgItem muzzleItem = Game_ConfigFileMgr.MuzzleCfg[userWeaponItem.m_Muzzle.m_Id];

            WeaponItem partSightInfoItem = Game_PlayerAssetData.GetPartInfoItem(sightItem.m_Id);
            WeaponItem partCheekpieceInfoItem = Game_PlayerAssetData.GetPartInfoItem(cheekpieceItem.m_Id);
            WeaponItem partHandleInfoItem = Game_PlayerAssetData.GetPartInfoItem(handleItem.m_Id);
            WeaponItem partMuzzleInfoItem = Game_PlayerAssetData.GetPartInfoItem(muzzleItem.m_Id);

            // m_Lv is used directly as a zero-based index into each per-level list.
            SetWeaponInfo(InfoType.Range, gunItem.OffsetStartList[gunInfoItem.m_Lv] / Max_OffsetStart, gunItem.OffsetStartList[gunInfoItem.m_Lv], isTween);
            SetWeaponInfo(InfoType.Accuracy, gunItem.OffsetDegreeList[gunInfoItem.m_Lv] / Max_OffsetDegree, gunItem.OffsetDegreeList[gunInfoItem.m_Lv], isTween);
            // Speed is the gun's power plus the equipped muzzle's power. For example, 120 + 30 =
            // 150 gives a fill of 150 / 200 = 0.75 and shows "150".
            SetWeaponInfo(InfoType.Speed, (gunItem.PowerList[gunInfoItem.m_Lv] + muzzleItem.PowerList[partMuzzleInfoItem.m_Lv]) / Max_Power, gunItem.PowerList[gunInfoItem.m_Lv] + muzzleItem.PowerList[partMuzzleInfoItem.m_Lv], isTween);
            SetWeaponInfo(InfoType.ZoomIn, sightItem.ZoomList[partSightInfoItem.m_Lv] / Max_ZoomIn, sightItem.ZoomList[partSightInfoItem.m_Lv], isTween);
            SetWeaponInfo(InfoType.Stamina, handleItem.HoldStabilityList[partHandleInfoItem.m_Lv] / Max_HoldStability, handleItem.HoldStabilityList[partHandleInfoItem.m_Lv], isTween);
            SetWeaponInfo(InfoType.Stability, cheekpieceItem.MoveStabilityList[partCheekpieceInfoItem.m_Lv] / Max_MoveStability, cheekpieceItem.MoveStabilityList[partCheekpieceInfoItem.m_Lv], isTween);

            SetBulletInfo(userWeaponItem.m_Bullet.m_Id, isTween);

            SetEffect(infoEffectType);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Draws the full build first, then adds a preview for the part in infoEffectType. The extra
    /// bar shows that part one level higher, and the top bar shows it at its maximum level. The
    /// lookups are repeated here because the inner call keeps its own locals.
    /// </summary>
    public void SetWeaponInfoExtra(UserWeaponItem userWeaponItem, InfoEffectType infoEffectType = InfoEffectType.Null, bool isTween = false)
    {
        try
        {
            SetWeaponInfo(userWeaponItem, infoEffectType, isTween);

            GunCfgItem gunItem = Game_ConfigFileMgr.GunCfg[userWeaponItem.m_Gun.m_Id];
            WeaponItem gunInfoItem = Game_PlayerAssetData.GetGunInfoItem(gunItem.m_Id);
            SightCfgItem sightItem = Game_ConfigFileMgr.SightCfg[userWeaponItem.m_Sight.m_Id];
            CheekpieceCfgItem cheekpieceItem = Game_ConfigFileMgr.CheekpieceCfg[userWeaponItem.m_Supportplate.m_Id];
            HandleCfgItem handleItem = Game_ConfigFileMgr.HandleCfg[userWeaponItem.m_Handle.m_Id];
            MuzzleCfgItem muzzleItem = Game_ConfigFileMgr.MuzzleCfg[userWeaponItem.m_Muzzle.m_Id];

            WeaponItem partSightInfoItem = Game_PlayerAssetData.GetPartInfoItem(sightItem.m_Id);
            WeaponItem partCheekpieceInfoItem = Game_PlayerAssetData.GetPartInfoItem(cheekpieceItem.m_Id);
            WeaponItem partHandleInfoItem = Game_PlayerAssetData.GetPartInfoItem(handleItem.m_Id);
            WeaponItem partMuzzleInfoItem = Game_PlayerAssetData.GetPartInfoItem(muzzleItem.m_Id);

            int nextLv = 0;
            switch (infoEffectType)
            {
                case InfoEffectType.Gun:
                    // The next level is clamped to the last list index. With a limit of 5 and
                    // current level 4, min(4, 5) = 4, so the preview equals the current value and
                    // no increase label appears.
                    nextLv = Mathf.Min(gunItem.m_LvToplimit - 1, gunInfoItem.m_Lv + 1);
                    SetWeaponInfoExtra(InfoType.Range, gunItem.OffsetStartList[nextLv] / Max_OffsetStart, gunItem.OffsetStartList[gunInfoItem.m_Lv], gunItem.OffsetStartList[nextLv], isTween);
                    SetWeaponInfoExtra(InfoType.Accuracy, gunItem.OffsetDegreeList[nextLv] / Max_OffsetDegree, gunItem.OffsetDegreeList[gunInfoItem.m_Lv], gunItem.OffsetDegreeList[nextLv], isTween);
                    // When previewing the gun, speed still adds the muzzle at its current level,
                    // so only the gun's share of speed changes.
                    SetWeaponInfoExtra(InfoType.Speed, (gunItem.PowerList[nextLv] + muzzleItem.PowerList[partMuzzleInfoItem.m_Lv]) / Max_Power, gunItem.PowerList[gunInfoItem.m_Lv] + muzzleItem.PowerList[partMuzzleInfoItem.m_Lv], gunItem.PowerList[nextLv] + muzzleItem.PowerList[partMuzzleInfoItem.m_Lv], isTween);

                    SetWeaponInfoTop(InfoType.Range, gunItem.OffsetStartList[gunItem.m_LvToplimit - 1] / Max_OffsetStart, gunItem.OffsetStartList[gunItem.m_LvToplimit - 1], isTween);
                    SetWeaponInfoTop(InfoType.Accuracy, gunItem.OffsetDegreeList[gunItem.m_LvToplimit - 1] / Max_OffsetDegree, gunItem.OffsetDegreeList[gunItem.m_LvToplimit - 1], isTween);
                    SetWeaponInfoTop(InfoType.Speed, (gunItem.PowerList[gunItem.m_LvToplimit - 1] + muzzleItem.PowerList[partMuzzleInfoItem.m_Lv]) / Max_Power, gunItem.PowerList[gunItem.m_LvToplimit - 1] + muzzleItem.PowerList[partMuzzleInfoItem.m_Lv], isTween);
                    break;
                case InfoEffectType.Sight:
                    nextLv = Mathf.Min(sightItem.m_LvToplimit - 1, partSightInfoItem.m_Lv + 1);
                    SetWeaponInfoExtra(InfoType.ZoomIn, sightItem.ZoomList[nextLv] / Max_ZoomIn, sightItem.ZoomList[partSightInfoItem.m_Lv], sightItem.ZoomList[nextLv], isTween);

                    SetWeaponInfoTop(InfoType.ZoomIn, sightItem.ZoomList[sightItem.m_LvToplimit - 1] / Max_ZoomIn, sightItem.ZoomList[sightItem.m_LvToplimit - 1], isTween);
                    break;
                case InfoEffectType.SupportPlate:
                    nextLv = Mathf.Min(cheekpieceItem.m_LvToplimit - 1, partCheekpieceInfoItem.m_Lv + 1);
                    SetWeaponInfoExtra(InfoType.Stability, cheekpieceItem.MoveStabilityList[nextLv] / Max_MoveStability, cheekpieceItem.MoveStabilityList[partCheekpieceInfoItem.m_Lv], cheekpieceItem.MoveStabilityList[nextLv], isTween);

                    SetWeaponInfoTop(InfoType.Stability, cheekpieceItem.MoveStabilityList[cheekpieceItem.m_LvToplimit - 1] / Max_MoveStability, cheekpieceItem.MoveStabilityList[cheekpieceItem.m_LvToplimit - 1], isTween);
                    break;
                case InfoEffectType.Handle:
                    nextLv = Mathf.Min(handleItem.m_LvToplimit - 1, partHandleInfoItem.m_Lv + 1);
                    SetWeaponInfoExtra(InfoType.Stamina, handleItem.HoldStabilityList[nextLv] / Max_HoldStability, handleItem.HoldStabilityList[partHandleInfoItem.m_Lv], handleItem.HoldStabilityList[nextLv], isTween);

                    SetWeaponInfoTop(InfoType.Stamina, handleItem.HoldStabilityList[handleItem.m_LvToplimit - 1] / Max_HoldStability, handleItem.HoldStabilityList[handleItem.m_LvToplimit - 1], isTween);
                    break;
                case InfoEffectType.Muzzle:
                    nextLv = Mathf.Min(muzzleItem.m_LvToplimit - 1, partMuzzleInfoItem.m_Lv + 1);
                    // When previewing the muzzle, the gun stays at its current level, and only the
                    // muzzle's power moves to the next level.
                    SetWeaponInfoExtra(InfoType.Speed, (gunItem.PowerList[gunInfoItem.m_Lv] + muzzleItem.PowerList[nextLv]) / Max_Power, gunItem.PowerList[gunInfoItem.m_Lv] + muzzleItem.PowerList[partMuzzleInfoItem.m_Lv], gunItem.PowerList[gunInfoItem.m_Lv] + muzzleItem.PowerList[nextLv], isTween);

                    SetWeaponInfoTop(InfoType.Speed, (gunItem.PowerList[gunInfoItem.m_Lv] + muzzleItem.PowerList[muzzleItem.m_LvToplimit - 1]) / Max_Power, gunItem.PowerList[gunInfoItem.m_Lv] + muzzleItem.PowerList[muzzleItem.m_LvToplimit - 1], isTween);
                    break;
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Sets only the max-level bars for the chosen part, with the same values as the top half of
    /// SetWeaponInfoExtra; the current and extra bars are left as they were.
    /// </summary>
    public void SetWeaponInfoTop(UserWeaponItem userWeaponItem, InfoEffectType infoEffectType = InfoEffectType.Null, bool isTween = false)
    {
        try
        {
            GunCfgItem gunItem = Game_ConfigFileMgr.GunCfg[userWeaponItem.m_Gun.m_Id];
            WeaponItem gunInfoItem = Game_PlayerAssetData.GetGunInfoItem(gunItem.m_Id);
            SightCfgItem sightItem = Game_ConfigFileMgr.SightCfg[userWeaponItem.m_Sight.m_Id];
            CheekpieceCfgItem cheekpieceItem = Game_ConfigFileMgr.CheekpieceCfg[userWeaponItem.m_Supportplate.m_Id];
            HandleCfgItem handleItem = Game_ConfigFileMgr.HandleCfg[userWeaponItem.m_Handle.m_Id];
            MuzzleCfgItem muzzleItem = Game_ConfigFileMgr.MuzzleCfg[userWeaponItem.m_Muzzle.m_Id];

            WeaponItem partSightInfoItem = Game_PlayerAssetData.GetPartInfoItem(sightItem.m_Id);
            WeaponItem partCheekpieceInfoItem = Game_PlayerAssetData.GetPartInfoItem(cheekpieceItem.m_Id);
            WeaponItem partHandleInfoItem = Game_PlayerAssetData.GetPartInfoItem(handleItem.m_Id);
            WeaponItem partMuzzleInfoItem = Game_PlayerAssetData.GetPartInfoItem(muzzleItem.m_Id);

            switch (infoEffectType)
            {
                case InfoEffectType.Gun:
                    SetWeaponInfoTop(InfoType.Range, gunItem.OffsetStartList[gunItem.m_LvToplimit - 1] / Max_OffsetStart, gunItem.OffsetStartList[gunItem.m_LvToplimit - 1], isTween);
                    SetWeaponInfoTop(InfoType.Accuracy, gunItem.OffsetDegreeList[gunItem.m_LvToplimit - 1] / Max_OffsetDegree, gunItem.OffsetDegreeList[gunItem.m_LvToplimit - 1], isTween);
                    SetWeaponInfoTop(InfoType.Speed, (gunItem.PowerList[gunItem.m_LvToplimit - 1] + muzzleItem.PowerList[partMuzzleInfoItem.m_Lv]) / Max_Power, gunItem.PowerList[gunItem.m_LvToplimit - 1] + muzzleItem.PowerList[partMuzzleInfoItem.m_Lv], isTween);
                    break;
                case InfoEffectType.Sight:
                    SetWeaponInfoTop(InfoType.ZoomIn, sightItem.ZoomList[sightItem.m_LvToplimit - 1] / Max_ZoomIn, sightItem.ZoomList[sightItem.m_LvToplimit - 1], isTween);
                    break;
                case InfoEffectType.SupportPlate:
                    SetWeaponInfoTop(InfoType.Stability, cheekpieceItem.MoveStabilityList[cheekpieceItem.m_LvToplimit - 1] / Max_MoveStability, cheekpieceItem.MoveStabilityList[cheekpieceItem.m_LvToplimit - 1], isTween);
                    break;
                case InfoEffectType.Handle:
                    SetWeaponInfoTop(InfoType.Stamina, handleItem.HoldStabilityList[handleItem.m_LvToplimit - 1] / Max_HoldStability, handleItem.HoldStabilityList[handleItem.m_LvToplimit - 1], isTween);
                    break;
                case InfoEffectType.Muzzle:
                    SetWeaponInfoTop(InfoType.Speed, (gunItem.PowerList[gunInfoItem.m_Lv] + muzzleItem.PowerList[muzzleItem.m_LvToplimit - 1]) / Max_Power, gunItem.PowerList[gunInfoItem.m_Lv] + muzzleItem.PowerList[muzzleItem.m_LvToplimit - 1], isTween);
                    break;
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Int overload that casts the index to InfoType. SetPartInfo uses it to write the single Part
    /// row at index 0.
    /// </summary>
    private void SetWeaponInfo(int type, float originVal, float originMum, bool isTween)
    {
        SetWeaponInfo((InfoType)type, originVal, originMum, isTween);
    }

    /// <summary>
    /// Writes one row's current bar and number. The bar sprite is turned off when the fill is 0.001
    /// or less, so an empty stat shows no sliver.
    /// </summary>
    private void SetWeaponInfo(InfoType type, float originVal, float originMum, bool isTween)
    {
        sldInfos[(int)type].GetComponent<UISprite>().enabled = originVal > 0.001f ? true : false;
        if (isTween)
        {
            // The tween path clamps the fill to 0–1 and truncates the number to int. For example,
            // 59.6 scrolls to 59.
            TweenSlider.StartScroll(sldInfos[(int)type], Mathf.Clamp01(originVal));
            TweenNumber.StartScroll(labInfoNums[(int)type], (int)originMum);
        }
        else
        {
            StartCoroutine(SetSliderValue(sldInfos[(int)type], originVal));
            if (null != labInfoNums[(int)type])
            {
                // "{0:0}" rounds to a whole number, so 59.6 shows as 60 here.
                labInfoNums[(int)type].text = String.Format("{0:0}", originMum);
            }
        }
    }

    private void SetWeaponInfoExtra(int type, float upgradeVal, float originNum, float upgradeNum, bool isTween)
    {
        SetWeaponInfoExtra((InfoType)type, upgradeVal, originNum, upgradeNum, isTween);
    }

    /// <summary>
    /// Sets the next-level bar and, when both labels exist, the increase label. The label shows the
    /// difference of the truncated values.
    /// </summary>
    private void SetWeaponInfoExtra(InfoType type, float upgradeVal, float originNum, float upgradeNum, bool isTween)
    {
        sldExtraInfos[(int)type].GetComponent<UISprite>().enabled = upgradeVal > 0.001f ? true : false;
        if (isTween)
        {
            TweenSlider.StartScroll(sldExtraInfos[(int)type], Mathf.Clamp01(upgradeVal));
        }
        else
        {
            StartCoroutine(SetSliderValue(sldExtraInfos[(int)type], upgradeVal));
        }

        if (null != labInofNumExtras[(int)type] && null != labInfoNums[(int)type])
        {
            // For example, 45.8 to 50.2 gives 50 − 45 = 5, shown as "+5" (or "5+" for Left). A
            // gain of zero or less hides the label.
            int numIncrease = (int)upgradeNum - (int)originNum;

            if (numIncrease > 0)
            {
                labInofNumExtras[(int)type].enabled = true;
                labInofNumExtras[(int)type].text = INFO_DIRECTION == InfoDirection.Left ? (numIncrease) + "+" : "+" + (numIncrease);
            }
            else
            {
                labInofNumExtras[(int)type].enabled = false;
            }
        }
    }

    private void SetWeaponInfoTop(int type, float originVal, float originName, bool isTween)
    {
        SetWeaponInfoTop((InfoType)type, originVal, originName, isTween);
    }

    /// <summary>
    /// Sets the max-level bar the same way as the current bar, with no number label. The third
    /// argument is not used.
    /// </summary>
    private void SetWeaponInfoTop(InfoType type, float originVal, float originName, bool isTween)
    {
        sldTopInfos[(int)type].GetComponent<UISprite>().enabled = originVal > 0.001f ? true : false;
        if (isTween)
        {
            TweenSlider.StartScroll(sldTopInfos[(int)type], Mathf.Clamp01(originVal));
        }
        else
        {
            StartCoroutine(SetSliderValue(sldTopInfos[(int)type], originVal));
        }
    }

    /// <summary>
    /// Collects the stats the chosen part affects, then walks every row. Matching rows get their
    /// effect shown and black text; all other rows have the effect hidden and white text. Calling
    /// it with Null therefore clears every highlight.
    /// </summary>
    private void SetEffect(InfoEffectType infoEffectType)
    {
        List<InfoType> effecTypetList = new List<InfoType>();
        switch (infoEffectType)
        {
            case InfoEffectType.Gun:
                effecTypetList.Add(InfoType.Range);
                effecTypetList.Add(InfoType.Accuracy);
                effecTypetList.Add(InfoType.Speed);
                break;
            case InfoEffectType.Sight:
                effecTypetList.Add(InfoType.ZoomIn);
                break;
            case InfoEffectType.SupportPlate:
                effecTypetList.Add(InfoType.Stability);
                break;
            case InfoEffectType.Handle:
                effecTypetList.Add(InfoType.Stamina);
                break;
            case InfoEffectType.Muzzle:
                // Speed is highlighted for both the gun and the muzzle, since both add to it.
                effecTypetList.Add(InfoType.Speed);
                break;
        }

        for (int i = 0, length = tEffects.Length; i < length; i++)
        {
            // A row is matched by comparing its array index with the InfoType value, which relies
            // on rows being in enum order.
            if (null != tEffects[i] && effecTypetList.Contains((InfoType)i))
            {
                NGUITools.SetActive(tEffects[i].gameObject, true);
                TextColorUtil.SetTextColor(labInfoNames[i], TextColorUtil.TextColorNoShadowType.WeaponProperties_Black);
                TextColorUtil.SetTextColor(labInfoNums[i], TextColorUtil.TextColorNoShadowType.WeaponProperties_Black);
            }
            else
            {
                if (null != tEffects[i])
                {
                    NGUITools.SetActive(tEffects[i].gameObject, false);
                }
                TextColorUtil.SetTextColor(labInfoNames[i], TextColorUtil.TextColorNoShadowType.WeaponProperties_White);
                TextColorUtil.SetTextColor(labInfoNums[i], TextColorUtil.TextColorNoShadowType.WeaponProperties_White);
            }
        }
    }

    /// <summary>
    /// 设置枪
    /// </summary>
    /// <param name="gunId"></param>
    /// <param name="isTween"></param>
    public void SetGunInfo(int gunId, bool isTween = false)
    {
        GunCfgItem gunItem = Game_ConfigFileMgr.GunCfg[gunId];
        WeaponItem gunInfoItem = Game_PlayerAssetData.GetGunInfoItem(gunItem.m_Id);
        SetWeaponInfo(InfoType.Range, gunItem.OffsetStartList[gunInfoItem.m_Lv] / Max_OffsetStart, gunItem.OffsetStartList[gunInfoItem.m_Lv], isTween);
        SetWeaponInfo(InfoType.Accuracy, gunItem.OffsetDegreeList[gunInfoItem.m_Lv] / Max_OffsetDegree, gunItem.OffsetDegreeList[gunInfoItem.m_Lv], isTween);
        SetWeaponInfo(InfoType.Speed, gunItem.PowerList[gunInfoItem.m_Lv] / Max_Power, gunItem.PowerList[gunInfoItem.m_Lv], isTween);

        for (int i = 0; i < Info_Gun_Count; i++)
        {
            if (null != labInfoNames[i])
            {
                // Replaces the names that InitComponets set with the config's English text plus
                // the suffix, but only for rows whose name label was found.
                labInfoNames[i].text = Game_ConfigFileMgr.LanguageCfg[strInfoNameLIds[i]].m_English + strInfoNameSuffix;
            }
        }
    }

    /// <summary>
    /// 设置子弹
    /// </summary>
    /// <param name="bulletId"></param>
    public void SetBulletInfo(int bulletId, bool isTween = false)
    {
        m_BulletInfo = Game_ConfigFileMgr.BulletCfg[bulletId];
        if (m_BulletInfo != null)
        {
            if (m_BulletInfo.m_Access == (int)State.BulletAccessMode.Umlimited)
            {
                if (null != tBulletInfo)
                {
                    NGUITools.SetActive(tBulletInfo.gameObject, false);
                }
            }
            else
            {
                if (null != tBulletInfo)
                {
                    NGUITools.SetActive(tBulletInfo.gameObject, true);
                }

                if (null != labPropertiesDes)
                {
                    labPropertiesDes.text = LanguageUtil.GetValue(m_BulletInfo.m_QualityDesLId);
                }

                if (null != labBulletAccess)
                {
                    // The access value indexes the five-entry id table, so it must be in 0–4.
                    labBulletAccess.text = LanguageUtil.GetValue(strBulletAccessLIds[m_BulletInfo.m_Access]);
                }

                if (null != sprProperties)
                {
                    // The quality icon's sprite name is resolved through the picture config by the
                    // bullet's picture id.
                    sprProperties.spriteName = Game_ConfigFileMgr.PictureCfg[m_BulletInfo.m_QualityPId].m_Name;
                }
            }
        }
    }

    /// <summary>
    /// Reports Umlimited until a bullet has been set; after that it returns the stored config's
    /// access value.
    /// </summary>
    public State.BulletAccessMode BULLET_ACCESS_MODE { get { return m_BulletInfo == null ? State.BulletAccessMode.Umlimited : (State.BulletAccessMode)m_BulletInfo.m_Access; } }

    /// <summary>
    /// 设置零件
    /// </summary>
    /// <param name="partId"></param>
    public void SetPartInfo(int partId, bool isTween = false)
    {
        PartCfgItem PartItem = Game_ConfigFileMgr.PartCfg[partId];
        switch ((State.PartType)PartItem.m_PartType)
        {
            case State.PartType.Sight:
                // The part's id is reused as the key into the type-specific config table.
                SightCfgItem SightItem = Game_ConfigFileMgr.SightCfg[PartItem.m_Id];
                WeaponItem SightInfoItem = Game_PlayerAssetData.GetPartInfoItem(SightItem.m_Id);
                SetWeaponInfo(0, SightItem.ZoomList[SightInfoItem.m_Lv] / Max_ZoomIn, SightItem.ZoomList[SightInfoItem.m_Lv], isTween);
                labInfoNames[0].text = Game_ConfigFileMgr.LanguageCfg[strInfoNameLIds[(int)InfoType.ZoomIn]].m_English + strInfoNameSuffix;
                break;
            case State.PartType.SupportPlate:
                CheekpieceCfgItem CheekpieceItem = Game_ConfigFileMgr.CheekpieceCfg[PartItem.m_Id];
                WeaponItem CheekpieceInfoItem = Game_PlayerAssetData.GetPartInfoItem(CheekpieceItem.m_Id);
                SetWeaponInfo(0, CheekpieceItem.MoveStabilityList[CheekpieceInfoItem.m_Lv] / Max_MoveStability, CheekpieceItem.MoveStabilityList[CheekpieceInfoItem.m_Lv], isTween);
                labInfoNames[0].text = Game_ConfigFileMgr.LanguageCfg[strInfoNameLIds[(int)InfoType.Stability]].m_English + strInfoNameSuffix;
                break;
            case State.PartType.Handle:
                HandleCfgItem HandleItem = Game_ConfigFileMgr.HandleCfg[PartItem.m_Id];
                WeaponItem HandleInfoItem = Game_PlayerAssetData.GetPartInfoItem(HandleItem.m_Id);
                SetWeaponInfo(0, HandleItem.HoldStabilityList[HandleInfoItem.m_Lv] / Max_HoldStability, HandleItem.HoldStabilityList[HandleInfoItem.m_Lv], isTween);
                labInfoNames[0].text = Game_ConfigFileMgr.LanguageCfg[strInfoNameLIds[(int)InfoType.Stamina]].m_English + strInfoNameSuffix;
                break;
            case State.PartType.Muzzle:
                MuzzleCfgItem MuzzleItem = Game_ConfigFileMgr.MuzzleCfg[PartItem.m_Id];
                WeaponItem MuzzleInfoItem = Game_PlayerAssetData.GetPartInfoItem(MuzzleItem.m_Id);
                // A muzzle shown alone is normalized by its own power only, out of Max_Power.
                SetWeaponInfo(0, MuzzleItem.PowerList[MuzzleInfoItem.m_Lv] / Max_Power, MuzzleItem.PowerList[MuzzleInfoItem.m_Lv], isTween);
                labInfoNames[0].text = Game_ConfigFileMgr.LanguageCfg[strInfoNameLIds[(int)InfoType.Speed]].m_English + strInfoNameSuffix;
                break;
        }
    }

    /// <summary>
    /// 隐藏差值
    /// </summary>
    public void HideSldInfo()
    {
        // Null in the Bullet and Null layouts, where no rows were built.
        if (null != sldExtraInfos)
        {
            for (int i = 0, length = sldExtraInfos.Length; i < length; i++)
            {
                UISprite gridSprite = sldExtraInfos[i].GetComponent<UISprite>();
                gridSprite.enabled = false;
            }
        }

        if (null != sldTopInfos)
        {
            for (int i = 0, length = sldTopInfos.Length; i < length; i++)
            {
                UISprite gridSprite = sldTopInfos[i].GetComponent<UISprite>();
                gridSprite.enabled = false;
            }
        }
    }

    /// <summary>
    /// 点击子弹属性图标
    /// </summary>
    /// <param name="button"></param>
    public void OnClickBulletProperties(ButtonBase button)
    {
        // Passes the last stored bullet config, which is null if SetBulletInfo was never given a
        // valid bullet, to the antiwind popup at the stored anchor.
        UINotify.Instance.EnableBulletAntiwind(m_BulletInfo, tAnchorAntiwind);
    }

}
