/*
 * Builds the weapon and role objects for the local player and the opponent, and keeps them in step
 * with the equipment held by GameStateMgr. InitPlayer and InitOppoPlayer copy the equipped data
 * into a private snapshot, create the gun, then the bullet and four parts attached to it, and then
 * create the role prefab and wire gun and bullet into GameMgr. The change listeners registered in
 * the constructor call OnChangePlayer or OnChangeOppoPlayer, which compare the snapshot with the
 * current data part by part: a new id rebuilds the part, and a new level only re-levels it. Bullet
 * swaps are picked up later, when GetBulletScriptPlayer or GetBulletScriptOppoPlayer is called.
 * Dispose removes the listeners.
 */
using Sniper.FileType.UserItem;
using UnityEngine;
using Sniper.FileType.ConfigItem;

/// <summary>
/// 实例化动态配戴的装备
/// 由Equip通知
/// 需要直接被PlayManaer控制
/// 实例化动态配戴的装备
/// 1、按已装备物品的ID生成相应的预制体，并获取关键的脚本信息
/// 2、将相应的物品的脚本信息，指派给引用脚本的变量
/// 3、将脚本对象交给GunBase脚本管理配和设定
/// 
/// 4、将脚本对象交给PlayerMgr用于攻击和开枪播放音效
/// </summary>
public class PlayEquippedMgr
{
    /// <summary>
    /// 已装备的道具数据信息
    /// </summary>
    UserWeaponItem m_iEquippedWeapon = null;

    /// <summary>
    /// 对手已装备的道具数据信息
    /// </summary>
    UserWeaponItem m_iOpponentEquippedWeapon = null;

    /// <summary>
    /// 枪体脚本对象
    /// </summary>
    GunBase m_gunScript;

    /// <summary>
    /// 子弹脚本对象
    /// </summary>
    BulletBase m_bulleScript;

    /// <summary>
    /// 瞄准镜脚本对象
    /// </summary>
    Sight m_sightScript;

    /// <summary>
    /// 托腮版脚本对象
    /// </summary>
    Cheekpiece m_cheekpieceScript;

    /// <summary>
    /// 握把脚本对象
    /// </summary>
    Handle m_handleScript;

    /// <summary>
    /// 枪口脚本对象
    /// </summary>
    Muzzle m_muzzleScript;
    #region
    /// <summary>
    /// 枪体脚本对象
    /// </summary>
    GunBase m_opponentGunScript;

    /// <summary>
    /// 子弹脚本对象
    /// </summary>
    BulletBase m_opponentBulleScript;

    /// <summary>
    /// 瞄准镜脚本对象
    /// </summary>
    Sight m_opponentSightScript;

    /// <summary>
    /// 托腮版脚本对象
    /// </summary>
    Cheekpiece m_opponentCheekpieceScript;

    /// <summary>
    /// 握把脚本对象
    /// </summary>
    Handle m_opponentHandleScript;

    /// <summary>
    /// 枪口脚本对象
    /// </summary>
    Muzzle m_opponentMuzzleScript;
    #endregion

    /// <summary>
    /// 游戏状态管理对象
    /// </summary>
    GameStateMgr oGameStateMgr = null;

    /// <summary>
    /// 配置表管理对象
    /// </summary>
    ConfigFileDataMgr oConfigFileMgr = null;

    /// <summary>
    /// 当前创建对象的来源管理脚本
    /// </summary>
    GameMgr m_PlayMgr;

    /// <summary>
    /// Both snapshots start as empty items and both managers are cached from GameData. The two
    /// listeners added here stay registered until Dispose removes them, so each instance needs
    /// Dispose once it is no longer in use.
    /// </summary>
    public PlayEquippedMgr(GameMgr playMgr)
    {
        m_PlayMgr = playMgr;
        m_iEquippedWeapon = new UserWeaponItem();
        m_iOpponentEquippedWeapon = new UserWeaponItem();
        oGameStateMgr = GameData.Instance().GameStateManager;
        oConfigFileMgr = GameData.Instance().ConfigFileMgr;
        oGameStateMgr.RegisterOnChangeEquippedIdListener(OnChangePlayer); 
        oGameStateMgr.RegisterOnChangeOpponentEquippedIdListener(OnChangeOppoPlayer);

    }

    /// <summary>
    /// Gives the sight to one side at a time. True enables the player's sight and disables the
    /// opponent's, and false does the reverse. A side whose sight was never generated is skipped.
    /// </summary>
    public void EnableSigntCamera(bool enablePlayer)
    {
        if (null != m_sightScript)
        {
            m_sightScript.enabled = enablePlayer;
        }

        if (null != m_opponentSightScript)
        {
            m_opponentSightScript.enabled = !enablePlayer;
        }
    }

    /// <summary>
    /// 释放
    /// </summary>
    public void Dispose()
    {
        // Removes the same delegates the constructor added, so GameStateMgr stops calling this
        // instance. The assignments after it only drop references and leave the scene objects in
        // place.
        oGameStateMgr.UnRegisterOnChangeEquippedIdListener(OnChangePlayer); 
        oGameStateMgr.UnRegisterOnChangeOpponentEquippedIdListener(OnChangeOppoPlayer);
        m_gunScript = null;
        m_bulleScript = null;
        m_sightScript = null;
        m_cheekpieceScript = null;
        m_handleScript = null;
        m_muzzleScript = null;
        m_opponentGunScript = null;
        m_opponentBulleScript = null;
        m_opponentSightScript = null;
        m_opponentCheekpieceScript = null;
        m_opponentHandleScript = null;
        m_opponentMuzzleScript = null;
    }

    #region 主角

    /// <summary>
    /// 根据装备信息，初始化装备
    /// </summary>
    /// <param name="pos">需要赋值的坐标</param>
    /// <param name="euler">需要赋值的角度</param>
    public void InitPlayer(Vector3 pos, Vector3 euler)
    {

        // Both checks only log a message, and the lookups below run either way.
        if (oConfigFileMgr == null || oGameStateMgr == null)
        {
            Debug.Log("config file mgs is null, game state mgr is null");
        }

        if (oConfigFileMgr.RoleCfg == null ||
            oConfigFileMgr.GunCfg == null ||
            oConfigFileMgr.BulletCfg == null)
        {
            Debug.Log("cfg is null");
        }
        
        // The snapshot is filled first, so the next OnChangePlayer compares against what is built
        // here rather than against the empty item from the constructor.
        m_iEquippedWeapon.UpdateData(oGameStateMgr.m_iEquippedWeapon);

        GunCfgItem gunCfg = oConfigFileMgr.GunCfg[m_iEquippedWeapon.m_Gun.m_Id];
        SightCfgItem sightCfg = oConfigFileMgr.SightCfg[m_iEquippedWeapon.m_Sight.m_Id];
        CheekpieceCfgItem cheekpieceCfg = oConfigFileMgr.CheekpieceCfg[m_iEquippedWeapon.m_Supportplate.m_Id];
        HandleCfgItem handleCfg = oConfigFileMgr.HandleCfg[m_iEquippedWeapon.m_Handle.m_Id];
        MuzzleCfgItem muzzleCfg = oConfigFileMgr.MuzzleCfg[m_iEquippedWeapon.m_Muzzle.m_Id];
        
        // 生成具体装备并配置具体参数
        GunBase gun = GenerateGun(oGameStateMgr.m_iEquippedWeapon.m_Gun);
        // The gun is built first because GenerateBullet and each part generator attach their
        // result to it through the gun's Set methods.
        m_gunScript = gun;

        BulletBase bullet = GenerateBullet(oGameStateMgr.m_iEquippedWeapon.m_Bullet, gun);
        // The same bullet object is later held by the player manager and the main camera as well,
        // which is why GetBulletScriptPlayer has to rewire all three when the bullet id changes.
        m_bulleScript = bullet;

        m_sightScript = GenerateSight(oGameStateMgr.m_iEquippedWeapon.m_Sight, gun);
        m_cheekpieceScript = GenerateCheekpiece(oGameStateMgr.m_iEquippedWeapon.m_Supportplate, gun);
        m_handleScript = GenerateHandle(oGameStateMgr.m_iEquippedWeapon.m_Handle, gun);
        m_muzzleScript = GenerateMuzzle(oGameStateMgr.m_iEquippedWeapon.m_Muzzle, gun);

        // 生成角色
        RoleCfgItem roleCfg = oConfigFileMgr.RoleCfg.Dict[oGameStateMgr.m_iEquippedWeapon.m_Role.m_Id];
        // The role prefab is chosen by the role config's m_Name and stored on GameMgr. It receives
        // the gun before Init, and Init also takes the bullet object and GameMgr's bullet camera
        // script.
        m_PlayMgr.playerMgr = GenPrefab<PlayerAniMgr>(roleCfg.m_Name);
        m_PlayMgr.playerMgr.SetGun(gun);
        m_PlayMgr.playerMgr.Init(pos, euler, GameMgr.RoundPlayer.Player, bullet.gameObject, m_PlayMgr.bulletCamScript);
        // Takes the role id from config and the armor id from the equipped data.
        m_PlayMgr.playerMgr.SetID(roleCfg.m_Id, oGameStateMgr.m_iEquippedWeapon.m_Armor.m_Id);
        m_PlayMgr.MainCamCtl.InitData(euler, bullet);
    }

    /// <summary>
    /// 主角装备发生变化时重新生成装备并配置
    /// </summary>
    private void OnChangePlayer()
    {
        // Each part is compared with the snapshot: a different id rebuilds it, and an equal id
        // with a different level only re-levels it. The gun is handled first, so any part rebuilt
        // afterwards attaches to the new m_gunScript. OnChangePlayer expects InitPlayer to have
        // filled the scripts, because it uses them directly.
        if (m_iEquippedWeapon.m_Gun.m_Id != oGameStateMgr.m_iEquippedWeapon.m_Gun.m_Id)
        {
            // 附加配件分离
            m_bulleScript.transform.SetParent(null);
            // These lines, together with the bullet line just above, take the existing bullet and
            // parts out of the old gun's hierarchy. That way nothing SetDestory does to the old
            // gun reaches them, and they can be attached to the new gun below.
            m_sightScript.transform.SetParent(null);
            m_cheekpieceScript.transform.SetParent(null);
            m_handleScript.transform.SetParent(null);
            m_muzzleScript.transform.SetParent(null);

            // 设置新枪 子弹等信息
            GunBase gun = GenerateGun(oGameStateMgr.m_iEquippedWeapon.m_Gun);
            // Only the anti-wind value is read from the current bullet config, and the bullet
            // object kept is the existing one. A changed bullet id is handled later by
            // GetBulletScriptPlayer.
            BulletCfgItem bulletCfg = oConfigFileMgr.BulletCfg.Dict[oGameStateMgr.m_iEquippedWeapon.m_Bullet.m_Id];
            gun.SetBullet(m_bulleScript, bulletCfg.m_Antiwind);
            gun.SetSight(m_sightScript);
            gun.SetCheekpiece(m_cheekpieceScript);
            gun.SetHandle(m_handleScript);
            gun.SetMuzzle(m_muzzleScript);
            // The player gets the new gun before its stand state is forced and before the old gun
            // is passed to SetDestory.
            m_PlayMgr.playerMgr.SetGun(gun);
            // 隐藏上一把枪模型
            m_PlayMgr.playerMgr.AnimFSM.ForceToStandAfterChangeGun();

            if (null != m_gunScript)
            {
                m_gunScript.SetDestory();
            }
            m_gunScript = gun;
        }
        else if (m_iEquippedWeapon.m_Gun.m_Lv != oGameStateMgr.m_iEquippedWeapon.m_Gun.m_Lv)
        {
            // Same gun id with a new level, so the existing gun is re-levelled in place.
            m_gunScript.SetLv(oGameStateMgr.m_iEquippedWeapon.m_Gun.m_Lv);
        }

        if (m_iEquippedWeapon.m_Sight.m_Id != oGameStateMgr.m_iEquippedWeapon.m_Sight.m_Id)
        {
            // The new sight is built on m_gunScript, which already points at the new gun if the
            // gun changed above. Its enabled flag is copied from the old sight, so the split set
            // by EnableSigntCamera survives a sight swap.
            Sight script = GenerateSight(oGameStateMgr.m_iEquippedWeapon.m_Sight, m_gunScript);
            // 若该部件消失时瞄准镜是被启用的，新生成的默认启用
            script.enabled = m_sightScript.enabled;

            if (null != m_sightScript)
            {
                // Unity defers GameObject.Destroy to the end of the frame, and the field is
                // pointed at the new sight right after.
                GameObject.Destroy(m_sightScript.gameObject);
            }
            m_sightScript = script;
        }
        else if (m_iEquippedWeapon.m_Sight.m_Lv != oGameStateMgr.m_iEquippedWeapon.m_Sight.m_Lv)
        {
            // The part's level is set first, and the part is then passed to the gun's matching
            // Update method. The cheekpiece, handle and muzzle branches below use the same order.
            m_sightScript.SetLv(oGameStateMgr.m_iEquippedWeapon.m_Sight.m_Lv);
            m_gunScript.UpdateSight(m_sightScript);
        }

        // Cheekpiece, handle and muzzle follow one pattern: destroy the old object, then generate
        // a new one attached to the current gun. Unlike the sight, no state is carried over.
        if (m_iEquippedWeapon.m_Supportplate.m_Id != oGameStateMgr.m_iEquippedWeapon.m_Supportplate.m_Id)
        {
            if (null != m_cheekpieceScript)
            {
                GameObject.Destroy(m_cheekpieceScript.gameObject);
            }
            m_cheekpieceScript = GenerateCheekpiece(oGameStateMgr.m_iEquippedWeapon.m_Supportplate, m_gunScript);
        }
        else if (m_iEquippedWeapon.m_Supportplate.m_Lv != oGameStateMgr.m_iEquippedWeapon.m_Supportplate.m_Lv)
        {
            m_cheekpieceScript.SetLv(oGameStateMgr.m_iEquippedWeapon.m_Supportplate.m_Lv);
            m_gunScript.UpdateCheekpiece(m_cheekpieceScript);
        }

        if (m_iEquippedWeapon.m_Handle.m_Id != oGameStateMgr.m_iEquippedWeapon.m_Handle.m_Id)
        {
            if (null != m_handleScript)
            {
                GameObject.Destroy(m_handleScript.gameObject);
            }
            m_handleScript = GenerateHandle(oGameStateMgr.m_iEquippedWeapon.m_Handle, m_gunScript);
        }
        else if(m_iEquippedWeapon.m_Handle.m_Lv != oGameStateMgr.m_iEquippedWeapon.m_Handle.m_Lv)
        {
            m_handleScript.SetLv(oGameStateMgr.m_iEquippedWeapon.m_Handle.m_Lv);
            m_gunScript.UpdateHandle(m_handleScript);
        }

        if (m_iEquippedWeapon.m_Muzzle.m_Id != oGameStateMgr.m_iEquippedWeapon.m_Muzzle.m_Id)
        {
            if (null != m_muzzleScript)
            {
                GameObject.Destroy(m_muzzleScript.gameObject);
            }
            m_muzzleScript = GenerateMuzzle(oGameStateMgr.m_iEquippedWeapon.m_Muzzle, m_gunScript);
        }
        else if(m_iEquippedWeapon.m_Muzzle.m_Lv != oGameStateMgr.m_iEquippedWeapon.m_Muzzle.m_Lv)
        {
            m_muzzleScript.SetLv(oGameStateMgr.m_iEquippedWeapon.m_Muzzle.m_Lv);
            m_gunScript.UpdateMuzzle(m_muzzleScript);
        }

        // The snapshot is refreshed last, so the next call compares against this state. Refreshing
        // it earlier would make every comparison above see no change.
        m_iEquippedWeapon.UpdateData(oGameStateMgr.m_iEquippedWeapon);
    }

    #endregion

    #region 对手
    /// <summary>
    /// 根据装备信息，初始化装备
    /// </summary>
    /// <param name="pos">需要赋值的坐标</param>
    /// <param name="euler">需要赋值的角度</param>
    public void InitOppoPlayer(Vector3 pos, Vector3 euler)
    {
        // Mirrors InitPlayer for the opponent, with its own snapshot and script fields and without
        // the config null checks.
        m_iOpponentEquippedWeapon.UpdateData(oGameStateMgr.m_iOpponentEquippedWeapon);

        GunBase gun = GenerateGun(oGameStateMgr.m_iOpponentEquippedWeapon.m_Gun);
        m_opponentGunScript = gun;

        BulletBase bullet = GenerateBullet(oGameStateMgr.m_iOpponentEquippedWeapon.m_Bullet, gun);
        m_opponentBulleScript = bullet;

        m_opponentSightScript = GenerateSight(oGameStateMgr.m_iOpponentEquippedWeapon.m_Sight, gun);
        m_opponentCheekpieceScript = GenerateCheekpiece(oGameStateMgr.m_iOpponentEquippedWeapon.m_Supportplate, gun);
        m_opponentHandleScript = GenerateHandle(oGameStateMgr.m_iOpponentEquippedWeapon.m_Handle, gun);
        m_opponentMuzzleScript = GenerateMuzzle(oGameStateMgr.m_iOpponentEquippedWeapon.m_Muzzle, gun);

        RoleCfgItem roleCfg = oConfigFileMgr.RoleCfg.Dict[oGameStateMgr.m_iOpponentEquippedWeapon.m_Role.m_Id];
        m_PlayMgr.oppoPlayerMgr = GenPrefab<PlayerAniMgr>(roleCfg.m_Name);
        m_PlayMgr.oppoPlayerMgr.SetGun(gun);
        // The opponent's head object gets layer 21, a step InitPlayer does not take for the local
        // player.
        m_PlayMgr.oppoPlayerMgr.head.layer = 21;
        m_PlayMgr.oppoPlayerMgr.Init(pos, euler, GameMgr.RoundPlayer.OppoPlayer, bullet.gameObject, m_PlayMgr.bulletCamScript);
        // The control component added depends on the game mode (see AddOppositePlayerCtl). It
        // receives the bullet, and after SetID it receives the opponent's player manager and
        // GameMgr's network manager.
        m_PlayMgr.OppoCtl = AddOppositePlayerCtl(m_PlayMgr.oppoPlayerMgr.gameObject);
        m_PlayMgr.OppoCtl.bulletScript = bullet;
        m_PlayMgr.oppoPlayerMgr.SetID(roleCfg.m_Id, oGameStateMgr.m_iOpponentEquippedWeapon.m_Armor.m_Id);
        m_PlayMgr.OppoCtl.SetPlayerMgr(m_PlayMgr.oppoPlayerMgr, m_PlayMgr.m_NetMgr);
    }

    /// <summary>
    /// 对手装备发生变化时重新生成装备并配置
    /// </summary>
    private void OnChangeOppoPlayer()
    {
        // Same compare-and-rebuild steps as OnChangePlayer, applied to the opponent's snapshot,
        // scripts and oppoPlayerMgr.
        if (m_iOpponentEquippedWeapon.m_Gun.m_Id != oGameStateMgr.m_iOpponentEquippedWeapon.m_Gun.m_Id)
        {
            // 附加配件分离
            m_opponentBulleScript.transform.SetParent(null);
            m_opponentSightScript.transform.SetParent(null);
            m_opponentCheekpieceScript.transform.SetParent(null);
            m_opponentHandleScript.transform.SetParent(null);
            m_opponentMuzzleScript.transform.SetParent(null);

            // 设置新枪 子弹等信息
            GunBase gun = GenerateGun(oGameStateMgr.m_iOpponentEquippedWeapon.m_Gun);
            BulletCfgItem bulletCfg = oConfigFileMgr.BulletCfg.Dict[oGameStateMgr.m_iOpponentEquippedWeapon.m_Bullet.m_Id];
            gun.SetBullet(m_opponentBulleScript, bulletCfg.m_Antiwind);
            gun.SetSight(m_opponentSightScript);
            gun.SetCheekpiece(m_opponentCheekpieceScript);
            gun.SetHandle(m_opponentHandleScript);
            gun.SetMuzzle(m_opponentMuzzleScript);
            m_PlayMgr.oppoPlayerMgr.SetGun(gun);
            // 隐藏上一把枪模型
            m_PlayMgr.oppoPlayerMgr.AnimFSM.ForceToStandAfterChangeGun();

            if (null != m_opponentGunScript)
            {
                m_opponentGunScript.SetDestory();
            }
            m_opponentGunScript = gun;
        }
        else if (m_iOpponentEquippedWeapon.m_Gun.m_Lv != oGameStateMgr.m_iOpponentEquippedWeapon.m_Gun.m_Lv)
        {
            m_opponentGunScript.SetLv(oGameStateMgr.m_iOpponentEquippedWeapon.m_Gun.m_Lv);
        }

        if (m_iOpponentEquippedWeapon.m_Sight.m_Id != oGameStateMgr.m_iOpponentEquippedWeapon.m_Sight.m_Id)
        {
            // As on the player side, the new sight keeps the old sight's enabled flag before the
            // old object is destroyed.
            Sight script = GenerateSight(oGameStateMgr.m_iOpponentEquippedWeapon.m_Sight, m_opponentGunScript);
            // 若该部件消失时瞄准镜是被启用的，新生成的默认启用
            script.enabled = m_opponentSightScript.enabled;

            if (null != m_opponentSightScript)
            {
                GameObject.Destroy(m_opponentSightScript.gameObject);
            }
            m_opponentSightScript = script;
        }
        else if (m_iOpponentEquippedWeapon.m_Sight.m_Lv != oGameStateMgr.m_iOpponentEquippedWeapon.m_Sight.m_Lv)
        {
            m_opponentSightScript.SetLv(oGameStateMgr.m_iOpponentEquippedWeapon.m_Sight.m_Lv);
            m_opponentGunScript.UpdateSight(m_opponentSightScript);
        }

        if (m_iOpponentEquippedWeapon.m_Supportplate.m_Id != oGameStateMgr.m_iOpponentEquippedWeapon.m_Supportplate.m_Id)
        {
            if (null != m_opponentCheekpieceScript)
            {
                GameObject.Destroy(m_opponentCheekpieceScript.gameObject);
            }
            m_opponentCheekpieceScript = GenerateCheekpiece(oGameStateMgr.m_iOpponentEquippedWeapon.m_Supportplate, m_opponentGunScript);
        }
        else if (m_iOpponentEquippedWeapon.m_Supportplate.m_Lv != oGameStateMgr.m_iOpponentEquippedWeapon.m_Supportplate.m_Lv)
        {
            m_opponentCheekpieceScript.SetLv(oGameStateMgr.m_iOpponentEquippedWeapon.m_Supportplate.m_Lv);
            m_opponentGunScript.UpdateCheekpiece(m_opponentCheekpieceScript);
        }

        if (m_iOpponentEquippedWeapon.m_Handle.m_Id != oGameStateMgr.m_iOpponentEquippedWeapon.m_Handle.m_Id)
        {
            if (null != m_opponentHandleScript)
            {
                GameObject.Destroy(m_opponentHandleScript.gameObject);
            }
            m_opponentHandleScript = GenerateHandle(oGameStateMgr.m_iOpponentEquippedWeapon.m_Handle, m_opponentGunScript);
        }
        else if (m_iOpponentEquippedWeapon.m_Handle.m_Lv != oGameStateMgr.m_iOpponentEquippedWeapon.m_Handle.m_Lv)
        {
            m_opponentHandleScript.SetLv(oGameStateMgr.m_iOpponentEquippedWeapon.m_Handle.m_Lv);
            m_opponentGunScript.UpdateHandle(m_opponentHandleScript);
        }

        if (m_iOpponentEquippedWeapon.m_Muzzle.m_Id != oGameStateMgr.m_iOpponentEquippedWeapon.m_Muzzle.m_Id)
        {
            if (null != m_opponentMuzzleScript)
            {
                GameObject.Destroy(m_opponentMuzzleScript.gameObject);
            }
            m_opponentMuzzleScript = GenerateMuzzle(oGameStateMgr.m_iOpponentEquippedWeapon.m_Muzzle, m_opponentGunScript);
        }
        else if (m_iOpponentEquippedWeapon.m_Muzzle.m_Lv != oGameStateMgr.m_iOpponentEquippedWeapon.m_Muzzle.m_Lv)
        {
            m_opponentMuzzleScript.SetLv(oGameStateMgr.m_iOpponentEquippedWeapon.m_Muzzle.m_Lv);
            m_opponentGunScript.UpdateMuzzle(m_opponentMuzzleScript);
        }

        // The snapshot is refreshed last, for the same reason as in OnChangePlayer.
        m_iOpponentEquippedWeapon.UpdateData(oGameStateMgr.m_iOpponentEquippedWeapon);
    }

    #endregion

    #region 子弹

    /// <summary>
    /// Follows bullet changes only when called. If the live bullet's id differs from the equipped
    /// bullet id, a new bullet is built on the current gun, and the player and main camera are
    /// pointed at it. The old bullet then goes to SetDestory. For example, a cached id of 3 with a
    /// state id of 5 yields a new bullet 5, while equal ids return the cached bullet unchanged.
    /// </summary>
    public BulletBase GetBulletScriptPlayer()
    {
        if (m_bulleScript.m_bulletInfo.m_Id != oGameStateMgr.m_iEquippedWeapon.m_Bullet.m_Id)
        {
            BulletBase temp_script = GenerateBullet(oGameStateMgr.m_iEquippedWeapon.m_Bullet, m_gunScript);
            m_PlayMgr.playerMgr.BulletGo = temp_script.gameObject;
            m_PlayMgr.MainCamCtl.BulletScript = temp_script;

            if (null != m_bulleScript)
            {
                m_bulleScript.SetDestory();
            }

            m_bulleScript = temp_script;
        }

        return m_bulleScript;

    }

    /// <summary>
    /// Opponent counterpart. The rebuilt bullet goes to the opponent's animation manager and to
    /// OppoCtl instead of the main camera.
    /// </summary>
    public BulletBase GetBulletScriptOppoPlayer()
    {
        if (m_opponentBulleScript.m_bulletInfo.m_Id != oGameStateMgr.m_iOpponentEquippedWeapon.m_Bullet.m_Id)
        {
            BulletBase temp_script = GenerateBullet(oGameStateMgr.m_iOpponentEquippedWeapon.m_Bullet, m_opponentGunScript);
            m_PlayMgr.oppoPlayerMgr.BulletGo = temp_script.gameObject;
            m_PlayMgr.OppoCtl.bulletScript = temp_script;

            if (null != m_opponentBulleScript)
            {
                m_opponentBulleScript.SetDestory();
            }

            m_opponentBulleScript = temp_script;
        }

        return m_opponentBulleScript;
    }

    #endregion

    #region 工具方法

    /// <summary>
    /// Looks the gun up through GunCfg.Dict and returns null when no config is found. Otherwise it
    /// loads the prefab named by ModelCfg for the gun's model id, applies the config, and then
    /// applies the owned level.
    /// </summary>
    GunBase GenerateGun(WeaponItem weaponItem)
    {
        GunCfgItem gunCfg = oConfigFileMgr.GunCfg.Dict[weaponItem.m_Id];
        if (null != gunCfg)
        {
            GunBase gun = GenPrefab<GunBase>(oConfigFileMgr.ModelCfg[gunCfg.m_ModelId].m_Name);
            // 设置加成
            gun.SetID(gunCfg);
            gun.SetLv(weaponItem.m_Lv);
            return gun;
        }
        return null;
    }

    /// <summary>
    /// Looks the bullet up through BulletCfg.Dict. The new bullet gets its config id and is
    /// attached to the given gun along with the config's anti-wind value. A null config returns
    /// null without touching the gun.
    /// </summary>
    BulletBase GenerateBullet(WeaponItem weaponItem, GunBase gunScript)
    {
        BulletCfgItem bulletCfg = oConfigFileMgr.BulletCfg.Dict[weaponItem.m_Id];
        if (null != bulletCfg)
        {
            BulletBase bullet = GenPrefab<BulletBase>(GameData.Instance().ConfigFileMgr.ModelCfg[bulletCfg.m_ModelId].m_Name);
            bullet.SetID(bulletCfg.m_Id);
            gunScript.SetBullet(bullet, bulletCfg.m_Antiwind);
            return bullet;
        }
        return null;
    }

    /// <summary>
    /// The config indexer gives the item, GeneratePart loads its model, and the as cast yields null
    /// if the loaded PartBase is not a Sight. In that case nothing is set on the gun and null is
    /// returned. A valid sight also sets up its camera before it is attached.
    /// </summary>
    Sight GenerateSight(WeaponItem weaponItem, GunBase gunScript)
    {
        SightCfgItem sightCfg = oConfigFileMgr.SightCfg[weaponItem.m_Id];
        Sight script = GeneratePart(sightCfg) as Sight;

        if (null != script)
        {
            script.SetID(sightCfg);
            script.SetLv(weaponItem.m_Lv);
            script.SetSightCamera();
            
            gunScript.SetSight(script);
        }
        return script;
    }

    /// <summary>
    /// Same steps as GenerateSight without the camera setup. The handle and muzzle generators below
    /// repeat them with their own config tables and types.
    /// </summary>
    Cheekpiece GenerateCheekpiece(WeaponItem weaponItem, GunBase gunScript)
    {
        CheekpieceCfgItem cheekpieceCfg = oConfigFileMgr.CheekpieceCfg[weaponItem.m_Id];
        Cheekpiece script = GeneratePart(cheekpieceCfg) as Cheekpiece;

        if (null != script)
        {
            script.SetID(cheekpieceCfg);
            script.SetLv(weaponItem.m_Lv);
            gunScript.SetCheekpiece(script);
        }
        return script;
    }

    Handle GenerateHandle(WeaponItem weaponItem, GunBase gunScript)
    {
        HandleCfgItem handleCfg = oConfigFileMgr.HandleCfg[weaponItem.m_Id];
        Handle script = GeneratePart(handleCfg) as Handle;

        if (null != script)
        {
            script.SetID(handleCfg);
            script.SetLv(weaponItem.m_Lv);
            gunScript.SetHandle(script);
        }
        return script;
    }

    Muzzle GenerateMuzzle(WeaponItem weaponItem, GunBase gunScript)
    {
        MuzzleCfgItem muzzleCfg = oConfigFileMgr.MuzzleCfg[weaponItem.m_Id];
        Muzzle script = GeneratePart(muzzleCfg) as Muzzle;

        if (null != script)
        {
            script.SetID(muzzleCfg);
            script.SetLv(weaponItem.m_Lv);
            gunScript.SetMuzzle(script);
        }
        return script;
    }

    /// <summary>
    /// Round mode adds NormalOppoPlayer, while Timing and any other mode add TimingOppoPlayer. The
    /// component is added to the opponent role object and returned for the caller to store as
    /// GameMgr.OppoCtl.
    /// </summary>
    OppoPlayerCtl AddOppositePlayerCtl(GameObject oppo)
    {
        switch (GameData.Instance().GameStateManager.GameMode)
        {
            case State.GameMode.Round:
                return oppo.AddComponent<NormalOppoPlayer>();
            case State.GameMode.Timing:
                return oppo.AddComponent<TimingOppoPlayer>();
            default:
                return oppo.AddComponent<TimingOppoPlayer>();
        }
    }

    /// <summary>
    /// Only the model id of the part config is used here. The caller picks the concrete type and
    /// applies the rest of the config.
    /// </summary>
    PartBase GeneratePart<T>(T partInfo) where T : PartCfgItem
    {
        PartBase part = GenPrefab<PartBase>(GameData.Instance().ConfigFileMgr.ModelCfg[partInfo.m_ModelId].m_Name);
        
        return part;
    }

    /// <summary>
    /// Loads the prefab by name, renames the object to that same name, and returns its component of
    /// type T. Unity's GetComponent gives null when there is none, which then flows into the part
    /// generators' casts and null checks.
    /// </summary>
    T GenPrefab<T>(string pfbName) where T : Component
    {
        // 生成固定规则的预制体
        GameObject prefab = AssetsFileDataMgr.LoadPfb(pfbName);
        prefab.name = pfbName;
        return prefab.GetComponent<T>();
    }

    #endregion
}
