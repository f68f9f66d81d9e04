/*
 * Manages 3D weapon preview objects made by cloning a hidden template child named
 * "WeaponDisplaySingle Null". A separate arsenal display is either taken from the inspector or
 * cloned in Start, and shows the player's equipped weapon; UpdateWeaponArsenal refreshes it later.
 * The Set*Display methods accept a user weapon, gun, bullet or part, take a display from a pooled
 * list and pass it the data and motion mode. Awake must run before any Set*Display call, because
 * the template and the list are set up there.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWeaponDisplay : MonoBehaviour
{
    /// <summary>
    /// Pool of cloned displays. FindOfList adds one clone each time no entry has m_IsValid set.
    /// </summary>
    List<WeaponDisplaySingle> list_WeaponDisplaySingle;
    public WeaponDisplaySingle weaponDisplaySingle_Arsenal;

    WeaponDisplaySingle weaponDisplaySingle_Null;

    void Awake()
    {
        // Every clone copies this template. If the child is missing, Find returns null and the
        // .gameObject access throws.
        weaponDisplaySingle_Null = transform.Find("WeaponDisplaySingle Null").gameObject.GetComponent<WeaponDisplaySingle>();

        if(null == list_WeaponDisplaySingle)
        {
            list_WeaponDisplaySingle = new List<WeaponDisplaySingle>();
        }
    }

    void Start()
    {
        // An inspector value is kept when it is set; otherwise a clone is made here.
        // UpdateWeaponArsenal therefore works only after Start, or when the field was assigned in
        // the inspector.
        weaponDisplaySingle_Arsenal = FindArsenal();

        weaponDisplaySingle_Arsenal.SetWeaponDisplay(GameData.Instance().PlayerData.m_EquippedWeaponItem);
    }

    public WeaponDisplaySingle SetWeaponDisplay(Sniper.FileType.UserItem.UserWeaponItem userWeaponItem, SportTrail.SportMode sportMode = SportTrail.SportMode.Sport_Add_Rotate)
    {
        // A null item is logged and returns null without touching the pool, so callers must check
        // the result.
        if(null == userWeaponItem)
        {
            Debug.Log("userWeaponItem is null");
            return null;
        }

        WeaponDisplaySingle weaponDisplaySingle = FindOfList();

        weaponDisplaySingle.SetWeaponDisplay(userWeaponItem, sportMode);

        return weaponDisplaySingle;
    }

    public WeaponDisplaySingle SetGunDisplay(Sniper.FileType.ConfigItem.GunCfgItem gunInfo, SportTrail.SportMode sportMode = SportTrail.SportMode.Sport_Add_Rotate)
    {
        if (null == gunInfo)
        {
            Debug.Log("gunInfo is null");
            return null;
        }

        WeaponDisplaySingle weaponDisplaySingle = FindOfList();

        weaponDisplaySingle.SetWeaponDisplay(gunInfo,sportMode);

        return weaponDisplaySingle;
    }

    public WeaponDisplaySingle SetBulletDisplay(Sniper.FileType.ConfigItem.BulletCfgItem bulletInfo, SportTrail.SportMode sportMode = SportTrail.SportMode.Sport_Add_Rotate)
    {
        if (null == bulletInfo)
        {
            Debug.Log("bulletInfo is null");
            return null;
        }

        WeaponDisplaySingle weaponDisplaySingle = FindOfList();

        weaponDisplaySingle.SetWeaponDisplay(bulletInfo,sportMode);

        return weaponDisplaySingle;
    }

    public WeaponDisplaySingle SetPartDisplay(Sniper.FileType.ConfigItem.PartCfgItem partInfo, SportTrail.SportMode sportMode = SportTrail.SportMode.Sport_Add_Rotate)
    {
        if (null == partInfo)
        {
            Debug.Log("partInfo is null");
            return null;
        }

        WeaponDisplaySingle weaponDisplaySingle = FindOfList();

        weaponDisplaySingle.SetWeaponDisplay(partInfo,sportMode);

        return weaponDisplaySingle;
    }

    public void UpdateWeaponArsenal(Sniper.FileType.UserItem.UserWeaponItem userWeaponItem)
    {
        weaponDisplaySingle_Arsenal.UpdateWeaponDisplay(userWeaponItem);
    }

    /// <summary>
    /// Returns the first pooled display whose m_IsValid is true. When none qualifies, it clones the
    /// template under the same parent, names the clone by its index, and spaces clones 10 units
    /// apart on local x. For example, with two clones already pooled, the new one is
    /// "WeaponDisplaySingle 2" at x = 20.
    /// </summary>
    WeaponDisplaySingle FindOfList()
    {
        for(int i = 0;i < list_WeaponDisplaySingle.Count; ++i)
        {
            if(list_WeaponDisplaySingle[i].m_IsValid)
            {
                return list_WeaponDisplaySingle[i];
            }
        }

        GameObject gameObject = GameObject.Instantiate(weaponDisplaySingle_Null.gameObject) as GameObject;
        gameObject.name = "WeaponDisplaySingle " + list_WeaponDisplaySingle.Count;
        gameObject.transform.SetParent(weaponDisplaySingle_Null.transform.parent);
        gameObject.transform.localPosition = new Vector3(10 * list_WeaponDisplaySingle.Count,0f,0f);
        gameObject.transform.localEulerAngles = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;

        WeaponDisplaySingle weaponDisplaySingle = gameObject.gameObject.GetComponent<WeaponDisplaySingle>();
        // The new clone is closed before it joins the pool; the caller then fills it through
        // SetWeaponDisplay.
        weaponDisplaySingle.CloseWeaponDisplay();

        list_WeaponDisplaySingle.Add(weaponDisplaySingle);

        return weaponDisplaySingle;
    }

    WeaponDisplaySingle FindArsenal()
    {
        if(null != weaponDisplaySingle_Arsenal)
        {
            return weaponDisplaySingle_Arsenal;
        }

        GameObject gameObject = GameObject.Instantiate(weaponDisplaySingle_Null.gameObject) as GameObject;
        gameObject.name = "WeaponDisplaySingle Arsenal";
        gameObject.transform.SetParent(weaponDisplaySingle_Null.transform.parent);
        // Sits at x = -10, left of the pooled clones, which start at x = 0.
        gameObject.transform.localPosition = new Vector3(-10f,0f,0f);
        gameObject.transform.localEulerAngles = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;

        weaponDisplaySingle_Arsenal = gameObject.gameObject.GetComponent<WeaponDisplaySingle>();

        return weaponDisplaySingle_Arsenal;
    }
}
