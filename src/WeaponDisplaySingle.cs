/*
 * Builds and shows 3D previews of weapons in four display slots, each under its own SportTrail
 * parent: a full assembled weapon, a lone gun, a lone bullet, or a lone accessory. Models are
 * loaded by name from the model config through GenPrefab and placed at fixed local angles and
 * offsets. Then the slot's trail is reset to start its motion. For the assembled weapon, the last
 * shown UserWeaponItem is kept so UpdateWeaponDisplay can rebuild only the pieces whose ids
 * changed. CloseWeaponDisplay empties every slot, clears the cached scripts, hides the slots and
 * camera, and sets m_IsValid back to true; Awake calls it so the component starts empty.
 */
using UnityEngine;
using System.Collections.Generic;
using Sniper.FileType.UserItem;
using Sniper.FileType.ConfigItem;
using Sniper;

public class WeaponDisplaySingle : MonoBehaviour
{

    /// <summary>
    /// True while nothing is displayed: every SetWeaponDisplay overload sets it to false, and
    /// CloseWeaponDisplay sets it back to true.
    /// </summary>
    public bool m_IsValid = true;
    /// <summary>
    /// Enabled for the single gun, bullet and part views, but turned off for the assembled weapon
    /// view and when the display is closed.
    /// </summary>
    public Camera camWeapon;

    /// <summary>
    /// Root of each display slot; calling ResetTrail on a slot restarts its motion in the given
    /// SportMode.
    /// </summary>
    private SportTrail weaponParent, gunParent, bulletParent, accessoryParent;
    /// <summary>
    /// Scripts of the models now shown; UpdateWeaponDisplay and SetOriginEulerAngles act on them,
    /// and CloseWeaponDisplay sets them all to null.
    /// </summary>
    private GunBase m_gunScript;
    private BulletBase m_bulleScript;
    private PartBase m_partScript;
    private Sight m_sightScript;
    private Cheekpiece m_cheekpieceScript;
    private Handle m_handleScript;
    private Muzzle m_muzzleScript;

    /// <summary>
    /// Holder for the assembled weapon's bullet, found under WeaponParent, so the bullet follows
    /// that slot's motion.
    /// </summary>
    private Transform subBullet;
    /// <summary>
    /// Copy of the last assembled weapon, compared id by id in UpdateWeaponDisplay to find which
    /// pieces changed.
    /// </summary>
    private UserWeaponItem m_UserWeaponItem;

    /// <summary>
    /// Static, so it is shared by every instance; it is the starting rotation of each gun model,
    /// while parts use their own fixed angle.
    /// </summary>
    private static Vector3 gun_originEulerAngles = new Vector3(-45, 90, 0);
    private static Vector3 bullet_originEulerAngles = new Vector3(0, 0, 45);
    /// <summary>
    /// Keyed by the gun script's Name; the indexer throws KeyNotFoundException for a gun whose Name
    /// is not listed, so every gun model shown here needs an entry.
    /// </summary>
    private static Dictionary<string, Vector3> map_gunOffsetPosition = new Dictionary<string, Vector3>() { //旋转轴不在枪身中心导致的偏移
        {"Tar21", new Vector3(0.03f, 0, 0)}, {"M4A1", new Vector3(-0.021f, -0.08f, 0)}, {"AK47", new Vector3(-0.075f, -0.128f, 0)}, {"Scar", new Vector3(-0.032f, -0.075f, 0)},
        {"MosinFinal", new Vector3(-0.112f, -0.112f, 0)}, {"DSG", new Vector3(-0.042f, -0.097f, 0)}, {"AWM", new Vector3(-0.062f, -0.132f, 0)}, {"M82A1", new Vector3(-0.075f, -0.123f, 0)}
    };


    #region Package

    /// <summary>
    /// These wrappers read from the GameData singleton on every access rather than caching the
    /// objects.
    /// </summary>
    private InteractData Game_InteractData
    {
        get { return GameData.Instance().InteractData; }
    }

    private PlayerData Game_PlayerData
    {
        get { return GameData.Instance().PlayerData; }
    }

    private ConfigFileDataMgr Game_ConfigFileMgr
    {
        get { return GameData.Instance().ConfigFileMgr; }
    }

    #endregion

    #region Unity

    /// <summary>
    /// Child names are fixed, so a missing child makes Find return null and the following
    /// GetComponent call throw. CloseWeaponDisplay must run after all of these lookups, because it
    /// uses subBullet and all four slots.
    /// </summary>
    void Awake()
    {
        camWeapon = transform.Find("Camera Weapon").GetComponent<Camera>();
        weaponParent = transform.Find("WeaponParent").GetComponent<SportTrail>();
        gunParent = transform.Find("GunParent").GetComponent<SportTrail>();
        bulletParent = transform.Find("BulletParent").GetComponent<SportTrail>();
        accessoryParent = transform.Find("AccessoryParent").GetComponent<SportTrail>();
        subBullet = transform.Find("WeaponParent/SunBullet");

        // Created here so m_UserWeaponItem is not null when UpdateWeaponDisplay first checks it.
        m_UserWeaponItem = new UserWeaponItem();

        CloseWeaponDisplay();
    }

    #endregion

    #region Function
    /// <summary>
    /// Builds the full weapon: the gun, its four attachments, and a bullet under subBullet. It then
    /// restarts the weaponParent trail and copies the item into m_UserWeaponItem for later
    /// comparisons. A null item only logs and returns, leaving the display state unchanged.
    /// </summary>
    public void SetWeaponDisplay(UserWeaponItem userWeaponItem, SportTrail.SportMode sportMode = SportTrail.SportMode.Sport_Add_Rotate)
    {
        if (userWeaponItem == null)//没拿到武器
        {
            Debug.Log("userWeaponItem is null");
            return;
        }

        NGUITools.SetActive(weaponParent.gameObject, true);
        camWeapon.enabled = false;
        m_IsValid = false;

        // The gun is built before the attachments because each Generate method attaches its part
        // to the gun script it is given.
        m_gunScript = GenerateGun(userWeaponItem.m_Gun);
        m_gunScript.transform.SetParent(weaponParent.transform);
        m_gunScript.transform.localEulerAngles = gun_originEulerAngles;
        m_gunScript.transform.localScale = Vector3.one;
        // For example, a gun named AK47 sits at (-0.075, -0.128, 0) relative to weaponParent.
        m_gunScript.transform.localPosition = map_gunOffsetPosition[m_gunScript.Name];
        m_gunScript.SetSight(m_sightScript = GenerateSight(userWeaponItem.m_Sight, m_gunScript));
        m_gunScript.SetCheekpiece(m_cheekpieceScript = GenerateCheekpiece(userWeaponItem.m_Supportplate, m_gunScript));
        m_gunScript.SetHandle(m_handleScript = GenerateHandle(userWeaponItem.m_Handle, m_gunScript));
        m_gunScript.SetMuzzle(m_muzzleScript = GenerateMuzzle(userWeaponItem.m_Muzzle, m_gunScript));

        m_bulleScript = GenerateBullet(userWeaponItem.m_Bullet, m_gunScript);
        m_bulleScript.transform.SetParent(subBullet);
        m_bulleScript.transform.localEulerAngles = bullet_originEulerAngles;
        m_bulleScript.transform.localScale = Vector3.one;
        m_bulleScript.transform.localPosition = Vector3.zero;

        weaponParent.ResetTrail(sportMode);

        m_UserWeaponItem.UpdateData(userWeaponItem);
    }

    /// <summary>
    /// Shows one gun from its config in the gunParent slot and returns its script. It returns null
    /// when the prefab or its GunBase could not be loaded, and in that case the slot and camera
    /// have already been turned on.
    /// </summary>
    public GunBase SetWeaponDisplay(GunCfgItem gunInfo, SportTrail.SportMode sportMode = SportTrail.SportMode.Sport_Add_Rotate)
    {
        NGUITools.SetActive(gunParent.gameObject, true);
        camWeapon.enabled = true;
        m_IsValid = false;

        // The prefab name comes from the model config entry that the gun config's m_ModelId points
        // to.
        GunBase gun = GenPrefab<GunBase>(Game_ConfigFileMgr.ModelCfg[gunInfo.m_ModelId].m_Name);
        if (gun == null)
        {
            Debug.Log("gun script is null");
            return null;
        }
        else
        {
            gun.SetID(gunInfo.m_Id);
            gun.transform.SetParent(gunParent.transform);
            gun.transform.localEulerAngles = gun_originEulerAngles;
            gun.transform.localScale = Vector3.one;
            gun.transform.localPosition = map_gunOffsetPosition[gun.Name];

            gunParent.ResetTrail(sportMode);

            // Stored so that SetOriginEulerAngles can rotate this gun later.
            m_gunScript = gun;
            return gun;
        }
    }

    /// <summary>
    /// Same flow for a single bullet in bulletParent. The result is not stored in m_bulleScript, so
    /// SetOriginEulerAngles reaches this bullet only through a field set by the assembled view.
    /// </summary>
    public BulletBase SetWeaponDisplay(BulletCfgItem bulletInfo, SportTrail.SportMode sportMode = SportTrail.SportMode.Sport_Add_Rotate)
    {
        NGUITools.SetActive(bulletParent.gameObject, true);
        camWeapon.enabled = true;
        m_IsValid = false;

        BulletBase bullet = GenPrefab<BulletBase>(Game_ConfigFileMgr.ModelCfg[bulletInfo.m_ModelId].m_Name);
        if (null == bullet)
        {
            Debug.Log("bullet script is null");
            return null;
        }
        else
        {
            bullet.SetID(bulletInfo.m_Id);
            bullet.transform.SetParent(bulletParent.transform);
            bullet.transform.localEulerAngles = bullet_originEulerAngles;
            bullet.transform.localScale = Vector3.one;
            bullet.transform.localPosition = Vector3.zero;

            bulletParent.ResetTrail(sportMode);

            return bullet;
        }
    }

    /// <summary>
    /// Shows one accessory in accessoryParent, tilted 15 degrees about z, and stores it in
    /// m_partScript for SetOriginEulerAngles.
    /// </summary>
    public PartBase SetWeaponDisplay(PartCfgItem partInfo, SportTrail.SportMode sportMode = SportTrail.SportMode.Sport_Add_Rotate)
    {
        NGUITools.SetActive(accessoryParent.gameObject, true);
        camWeapon.enabled = true;
        m_IsValid = false;

        PartBase part = GenPrefab<PartBase>(Game_ConfigFileMgr.ModelCfg[partInfo.m_ModelId].m_Name);
        if (null == part)
        {
            Debug.Log("part script is null");
            return null;
        }
        else
        {
            part.SetID(partInfo.m_Id);
            part.transform.SetParent(accessoryParent.transform);
            part.transform.localPosition = Vector3.zero;
            part.transform.localEulerAngles = new Vector3(0, 0, 15);
            part.transform.localScale = Vector3.one;

            accessoryParent.ResetTrail(sportMode);

            m_partScript = part;
            return part;
        }
    }

    /// <summary>
    /// Only the first non-null script in the order gun, part, bullet is rotated; while a gun is
    /// shown, any part or bullet is left as it is.
    /// </summary>
    public void SetOriginEulerAngles(Vector3 originEulerAngles)
    {
        if (null != m_gunScript)
        {
            m_gunScript.transform.localEulerAngles = originEulerAngles;
        }
        else if (null != m_partScript)
        {
            m_partScript.transform.localEulerAngles = originEulerAngles;
        }
        else if (null != m_bulleScript)
        {
            m_bulleScript.transform.localEulerAngles = originEulerAngles;
        }
    }

    /// <summary>
    /// Returns false only when either the stored item or the new item is null. Otherwise it returns
    /// true whether or not anything changed, and the trail restarts only when at least one id
    /// differed. Each piece is compared by id, and only the changed pieces are rebuilt.
    /// </summary>
    public bool UpdateWeaponDisplay(UserWeaponItem curUserWeaponItem)
    {
        if (m_UserWeaponItem == null || curUserWeaponItem == null)//武器消失
        {
            return false;
        }
        else
        {
            bool hasDifferent = false;
            if (m_UserWeaponItem.m_Gun.m_Id != curUserWeaponItem.m_Gun.m_Id)
            {
                // The attachments are detached first so that destroying the old gun's GameObject
                // below does not destroy them with it; they are then hung on the new gun.
                if (null != m_sightScript) m_sightScript.transform.SetParent(null);
                if (null != m_cheekpieceScript) m_cheekpieceScript.transform.SetParent(null);
                if (null != m_handleScript) m_handleScript.transform.SetParent(null);
                if (null != m_muzzleScript) m_muzzleScript.transform.SetParent(null);

                GunBase gun = GenerateGun(curUserWeaponItem.m_Gun);
                gun.transform.SetParent(weaponParent.transform);
                gun.transform.localEulerAngles = gun_originEulerAngles;
                gun.transform.localScale = Vector3.one;
                gun.transform.localPosition = map_gunOffsetPosition[gun.Name];
                gun.SetSight(m_sightScript);
                gun.SetCheekpiece(m_cheekpieceScript);
                gun.SetHandle(m_handleScript);
                gun.SetMuzzle(m_muzzleScript);

                // The old gun is destroyed only after the new one holds the attachments.
                if (null != m_gunScript)
                {
                    Destroy(m_gunScript.gameObject);
                }
                m_gunScript = gun;
                hasDifferent = true;                    
            }

            if (m_UserWeaponItem.m_Bullet.m_Id != curUserWeaponItem.m_Bullet.m_Id)
            {
                // This runs after the gun check, so the bullet generated here gets the new
                // m_gunScript.
                BulletBase bullet = GenerateBullet(curUserWeaponItem.m_Bullet, m_gunScript);
                bullet.transform.SetParent(subBullet);
                bullet.transform.localEulerAngles = bullet_originEulerAngles;
                bullet.transform.localScale = Vector3.one;
                bullet.transform.localPosition = Vector3.zero;
                              
                if (null != m_bulleScript)
                {
                    Destroy(m_bulleScript.gameObject);
                }
                m_bulleScript = bullet;
                hasDifferent = true;
            }

            // Replacing an attachment destroys the old one, and GenerateSight attaches the new
            // part to the current gun; a null result leaves the field null.
            if (m_UserWeaponItem.m_Sight.m_Id != curUserWeaponItem.m_Sight.m_Id)
            {
                if (null != m_sightScript)
                {
                    Destroy(m_sightScript.gameObject);
                }
                m_sightScript = GenerateSight(curUserWeaponItem.m_Sight, m_gunScript);
                hasDifferent = true;
            }

            if (m_UserWeaponItem.m_Supportplate.m_Id != curUserWeaponItem.m_Supportplate.m_Id)
            {
                if (null != m_cheekpieceScript)
                {
                    Destroy(m_cheekpieceScript.gameObject);
                }
                m_cheekpieceScript = GenerateCheekpiece(curUserWeaponItem.m_Supportplate, m_gunScript);
                hasDifferent = true;
            }

            if (m_UserWeaponItem.m_Handle.m_Id != curUserWeaponItem.m_Handle.m_Id)
            {
                if (null != m_handleScript)
                {
                    Destroy(m_handleScript.gameObject);
                }
                m_handleScript = GenerateHandle(curUserWeaponItem.m_Handle, m_gunScript);
                hasDifferent = true;
            }

            if (m_UserWeaponItem.m_Muzzle.m_Id != curUserWeaponItem.m_Muzzle.m_Id)
            {
                if (null != m_muzzleScript)
                {
                    Destroy(m_muzzleScript.gameObject);
                }
                m_muzzleScript = GenerateMuzzle(curUserWeaponItem.m_Muzzle, m_gunScript);
                hasDifferent = true;
            }

            if (hasDifferent)
            {
                UpdateResetTrail();
            }

            // The stored copy is refreshed even when nothing differed, so the next call compares
            // against this item.
            m_UserWeaponItem.UpdateData(curUserWeaponItem);
            return true;
        }
    }

    /// <summary>
    /// Always uses Sport_Add_Rotate, whatever mode the weapon was first shown with.
    /// </summary>
    public void UpdateResetTrail()
    {
        weaponParent.ResetTrail(SportTrail.SportMode.Sport_Add_Rotate);
    }

    public void CloseWeaponDisplay()
    {
        // Destroy is deferred to the end of the frame, so childCount does not shrink during the
        // loop and every child is reached by index.
        for (int i = 0; i < subBullet.childCount; i++)
        {
            GameObject.Destroy(subBullet.GetChild(i).gameObject);
        }
        // subBullet is unparented before weaponParent's children are destroyed, so the holder
        // itself survives; its own children are already queued for destruction, and it is
        // reattached below.
        subBullet.parent = null;

        for (int i = 0; i < weaponParent.transform.childCount; i++)
        {
            GameObject.Destroy(weaponParent.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < gunParent.transform.childCount; i++)
        {
            GameObject.Destroy(gunParent.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < bulletParent.transform.childCount; i++)
        {
            GameObject.Destroy(bulletParent.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < accessoryParent.transform.childCount; i++)
        {
            GameObject.Destroy(accessoryParent.transform.GetChild(i).gameObject);
        }

        subBullet.SetParent(weaponParent.transform);
        m_gunScript = null;
        m_bulleScript = null;
        m_partScript = null;
        m_sightScript = null;
        m_cheekpieceScript = null;
        m_handleScript = null;
        m_muzzleScript = null;

        NGUITools.SetActive(weaponParent.gameObject, false);
        NGUITools.SetActive(gunParent.gameObject, false);
        NGUITools.SetActive(bulletParent.gameObject, false);
        NGUITools.SetActive(accessoryParent.gameObject, false);
        camWeapon.enabled = false;

        m_IsValid = true;
    }

    /// <summary>
    /// Looks up the gun config by the item's id, loads the model, and sets its config and level; it
    /// returns null when the config entry is null.
    /// </summary>
    private GunBase GenerateGun(WeaponItem weaponItem)
    {
        GunCfgItem gunInfo = Game_ConfigFileMgr.GunCfg.Dict[weaponItem.m_Id];
        GunBase script = null;
        if (null != gunInfo)
        {
            script = GenPrefab<GunBase>(Game_ConfigFileMgr.ModelCfg[gunInfo.m_ModelId].m_Name);
            script.SetID(gunInfo);
            script.SetLv(weaponItem.m_Lv);
            return script;
        }

        return null;
    }

    /// <summary>
    /// The gunScript parameter is not read; the caller places the bullet under subBullet.
    /// </summary>
    private BulletBase GenerateBullet(WeaponItem weaponItem, GunBase gunScript)
    {
        BulletCfgItem bulletInfo = Game_ConfigFileMgr.BulletCfg.Dict[weaponItem.m_Id];
        if (null != bulletInfo)
        {
            BulletBase script = GenPrefab<BulletBase>(GameData.Instance().ConfigFileMgr.ModelCfg[bulletInfo.m_ModelId].m_Name);
            script.SetID(bulletInfo.m_Id);
            return script;
        }

        return null;
    }

    /// <summary>
    /// Loads the sight model, then sets its config and level and attaches it to gunScript. A null
    /// result from the load or the cast skips these steps and is returned as it is.
    /// </summary>
    private Sight GenerateSight(WeaponItem weaponItem, GunBase gunScript)
    {
        SightCfgItem sightInfo = Game_ConfigFileMgr.SightCfg[weaponItem.m_Id];
        Sight script = GeneratePart(sightInfo) as Sight;
        if (null != script)
        {
            script.SetID(sightInfo);
            script.SetLv(weaponItem.m_Lv);
            gunScript.SetSight(script);
        }

        return script;
    }

    private Cheekpiece GenerateCheekpiece(WeaponItem weaponItem, GunBase gunScript)
    {
        CheekpieceCfgItem cheekpieceInfo = Game_ConfigFileMgr.CheekpieceCfg[weaponItem.m_Id];
        Cheekpiece script = GeneratePart(cheekpieceInfo) as Cheekpiece;
        if (null != script)
        {
            script.SetID(cheekpieceInfo);
            script.SetLv(weaponItem.m_Lv);
            gunScript.SetCheekpiece(script);
        }

        return script;
    }

    private Handle GenerateHandle(WeaponItem weaponItem, GunBase gunScript)
    {
        HandleCfgItem handleInfo = Game_ConfigFileMgr.HandleCfg[weaponItem.m_Id];
        Handle script = GeneratePart(handleInfo) as Handle;
        if (null != script)
        {
            script.SetID(handleInfo);
            script.SetLv(weaponItem.m_Lv);
            gunScript.SetHandle(script);
        }

        return script;
    }

    private Muzzle GenerateMuzzle(WeaponItem weaponItem, GunBase gunScript)
    {
        MuzzleCfgItem muzzleInfo = Game_ConfigFileMgr.MuzzleCfg[weaponItem.m_Id];
        Muzzle script = GeneratePart(muzzleInfo) as Muzzle;
        if (null != script)
        {
            script.SetID(muzzleInfo);
            script.SetLv(weaponItem.m_Lv);
            gunScript.SetMuzzle(script);
        }

        return script;
    }

    /// <summary>
    /// Shared by the four attachment builders, which each cast the returned PartBase to their own
    /// type.
    /// </summary>
    private PartBase GeneratePart<T>(T partInfo) where T : PartCfgItem
    {
        return GenPrefab<PartBase>(GameData.Instance().ConfigFileMgr.ModelCfg[partInfo.m_ModelId].m_Name);
    }

    /// <summary>
    /// Loads the prefab by name, renames its GameObject to that name, and returns its component of
    /// type T. On a failed load it logs only the name and returns null; a loaded object without a T
    /// also yields null.
    /// </summary>
    private T GenPrefab<T>(string pfbName) where T : Component
    {
        GameObject pfb = AssetsFileDataMgr.LoadPfb(pfbName);
        if (pfb != null)
        {
            pfb.name = pfbName;
            return pfb.GetComponent<T>();
        }
        Debug.Log(pfbName);
        return null;
    }

    #endregion
}
