/*
 * Fills a mode info card in the loading screen for Cooperation or Timing battle scenes, and
 * otherwise deactivates itself. It reads the arena config, then the equipped gun and bullet
 * configs. It shows target distance, gun range, maximum wind and bullet anti-wind, colouring the
 * two player values green when they meet the arena's demand and red when they don't. Both fade
 * overrides return 0 and do nothing else.
 */
using System;
using Sniper.FileType.ConfigItem;
using Sniper.FileType.UserItem;
using Sniper.Util;
using UnityEngine;

public class UIModeInfo : PanelBase {
    #region 数据定义

    private UILabel labTargetDis;
    private UILabel labRange;
    private UILabel labWind;
    private UILabel labAntiwind;

    #endregion

    #region 构造函数和属性

    #endregion

    #region 继承方法

    /// <summary>
    /// Init runs in Awake, so whether the card is shown is decided before it ever renders; the
    /// isInit guard stops a second run.
    /// </summary>
    protected override void PanelAwake()
    {
        Init();
    }

    protected override void Init()
    {
        if (isInit) { return; }
        isInit = true;
        // Relies on the static scene name that UILoadingLogic stores before switching to the
        // loading scene.
        if (SceneNameUtil.IsBattleScene(UILoadingLogic.Load_SceneName) &&
            (Game_GameStateMgr.GameMode == State.GameMode.Cooperation ||
             Game_GameStateMgr.GameMode == State.GameMode.Timing)) {
            InitModeInfo();
        } else {
            NGUITools.SetActive(gameObject, false);
        }
    }

    public override float FadeIn()
    {
        return 0;
    }

    public override float FadeOut(bool dontDestroy = false)
    {
        return 0;
    }

    protected override void UpdateAfterStart()
    {
    }

    #endregion

    #region 自定义方法

    private void InitModeInfo()
    {
        SetModeInfo();
    }

    private void SetModeInfo()
    {
        ArenaCfgItem arenaCfgItem = Game_ConfigFileMgr.ArenaCfg[Game_GameStateMgr.ArenaId];
        if (arenaCfgItem == null) {
            Debug.Log("m_ArenaCfgItem is null !!!");
            return;
        }
        Transform container = transform.Find("Adapte_S/Container");
        UISprite sprite = container.Find("TourFieldTitle").GetComponent<UISprite>();
        sprite.spriteName = Game_ConfigFileMgr.PictureCfg[arenaCfgItem.m_TitlePId].m_Name;
        // A room type of 0 selects the classic texts; any other value selects the timing texts.
        SetText(container.Find("Title Anchor/biaotikuang/wenzi"), arenaCfgItem.m_RoomType == 0 ? "Title_Mode_Classic" : "Title_Mode_Timing");
        SetText(container.Find("ModeRules"), arenaCfgItem.m_RoomType == 0 ? "Info_Mode_Classic_Mode_Rules" : "Info_Mode_Timing_Mode_Rules");
        SetText(container.Find("Match/MatchInfo"), "Topic_Mode_Match_Info");
        SetText(container.Find("Info/Container/TargetDis/Des"), "Info_Mode_Target_Dis");
        SetText(container.Find("Info/Container/Range/Des"), "Info_Mode_Current_Range");
        SetText(container.Find("Info/Container/Wind/Des"), "Info_Mode_WindEffect");
        SetText(container.Find("Info/Container/BulletAntiWind/Des"), "Info_Mode_BulletAnttWine");

        // The same arena entry is read again. A null gun or bullet entry returns after the static
        // texts are set, leaving the value labels unchanged.
        ArenaCfgItem arenaCfgItemTemp = Game_ConfigFileMgr.ArenaCfg[Game_GameStateMgr.ArenaId];
        if (arenaCfgItemTemp == null) {
            return;
        }
        GunCfgItem gunCfgItem = Game_ConfigFileMgr.GunCfg[Game_PlayerData.m_EquippedWeaponItem.m_Gun.m_Id];
        if (gunCfgItem == null) {
            return;
        }
        BulletCfgItem bulletCfgItem = Game_ConfigFileMgr.BulletCfg[Game_PlayerData.m_EquippedWeaponItem.m_Bullet.m_Id];
        if (bulletCfgItem == null) {
            return;
        }
        UILabel lablTemp = null;
        lablTemp = container.Find("Info/Container/TargetDis/Val").GetComponent<UILabel>();
        // The last entry of TargetInitDstIdsList is used as the target distance; for example,
        // [100,150,200] shows "200m".
        int dst = arenaCfgItemTemp.TargetInitDstIdsList[arenaCfgItemTemp.TargetInitDstIdsList.Count - 1];
        lablTemp.text = dst + "m";
        lablTemp = container.Find("Info/Container/Range/Val").GetComponent<UILabel>();
        WeaponItem weaponItem = Game_PlayerAssetData.GetGunInfoItem(gunCfgItem.m_Id);
        // Range is indexed by the weapon's level; for example, level 2 reads OffsetStartList[2].
        // It turns green when it is at least the target distance.
        lablTemp.text = gunCfgItem.OffsetStartList[weaponItem.m_Lv] + "m";
        TextColorUtil.SetTextColor(lablTemp, gunCfgItem.OffsetStartList[weaponItem.m_Lv] >= dst ? TextColorUtil.TextColorNoShadowType.Green : TextColorUtil.TextColorNoShadowType.Red);
        lablTemp = container.Find("Info/Container/Wind/Val").GetComponent<UILabel>();
        lablTemp.text = string.Format("{0:0.0}", arenaCfgItemTemp.m_WindMax);
        lablTemp = container.Find("Info/Container/BulletAntiWind/Val").GetComponent<UILabel>();
        // Anti-wind is scaled by 0.01, so 350 shows "3.5". It is green when it is at least
        // m_WindMax.
        lablTemp.text = string.Format("{0:0.0}", bulletCfgItem.m_Antiwind * 0.01f);
        TextColorUtil.SetTextColor(lablTemp, bulletCfgItem.m_Antiwind * 0.01f >= arenaCfgItemTemp.m_WindMax ? TextColorUtil.TextColorNoShadowType.Green : TextColorUtil.TextColorNoShadowType.Red);
    }

    #endregion
}
