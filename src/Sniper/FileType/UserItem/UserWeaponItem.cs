/*
 * Groups a player's equipped loadout: gun, bullet, sight, support plate, handle, muzzle, role,
 * armor and an extra m_Part slot, each held as a WeaponItem. A loadout starts from the static
 * initial ids, is copied from another loadout or is read from a CCEquippedWeapon message. The
 * UpdateData overloads then rewrite the existing WeaponItem objects in place instead of replacing
 * them. Every path rebuilds m_Part from the current m_Sight values, except
 * UpdateData(UserWeaponItem), which copies the source's m_Part.
 */
using System;
using UnityEngine;
using Sniper.ProtoBuf;
using Sniper.Mgr;
using Sniper.FileType.ConfigItem;

namespace Sniper.FileType.UserItem
{
    public class UserWeaponItem
    {
        public WeaponItem m_Gun;
        public WeaponItem m_Bullet;
        public WeaponItem m_Sight;
        public WeaponItem m_Supportplate;
        public WeaponItem m_Handle;
        public WeaponItem m_Muzzle;
        public WeaponItem m_Part = null;

        /// <summary>
        /// These mutable statics are read at construction time, so changing them affects only
        /// loadouts built afterwards.
        /// </summary>
        public static int m_InitialGunId = 1000;
        public static int m_InitialBulletId = 5010;
        public static int m_InitialSightId = 4000;
        public static int m_InitialSupportplateId = 4200;
        public static int m_InitialHandleId = 4400;
        public static int m_InitialMuzzleId = 4600;

        public WeaponItem m_Role;
        public WeaponItem m_Armor;
        public static int m_InitialRoleId = 10001;
        public static int m_InitialArmorId = 50001;

        public UserWeaponItem()
        {
            m_Gun = new WeaponItem(m_InitialGunId, 0, 0, 0);
            m_Bullet = new WeaponItem(m_InitialBulletId, 0, 0, 0);
            m_Sight = new WeaponItem(m_InitialSightId, 0, 0, 0);
            m_Supportplate = new WeaponItem(m_InitialSupportplateId, 0, 0, 0);
            m_Handle = new WeaponItem(m_InitialHandleId, 0, 0, 0);
            m_Muzzle = new WeaponItem(m_InitialMuzzleId, 0, 0, 0);
            // m_Part gets a separate copy of the sight's values, not a second reference to
            // m_Sight, so later changes to one don't reach the other.
            m_Part = new WeaponItem(m_Sight);
            m_Role = new WeaponItem(m_InitialRoleId, 0, 0, 0);
            m_Armor = new WeaponItem(m_InitialArmorId, 0, 0, 0);
        }

        public UserWeaponItem(UserWeaponItem userWeaponItem)
        {
            try
            {
                m_Gun = new WeaponItem(userWeaponItem.m_Gun);
                m_Bullet = new WeaponItem(userWeaponItem.m_Bullet);
                m_Sight = new WeaponItem(userWeaponItem.m_Sight);
                m_Supportplate = new WeaponItem(userWeaponItem.m_Supportplate);
                m_Handle = new WeaponItem(userWeaponItem.m_Handle);
                m_Muzzle = new WeaponItem(userWeaponItem.m_Muzzle);
                // m_Part is built from this object's new m_Sight, not from the source's m_Part, so
                // a source whose m_Part differs from its sight loses that difference here.
                m_Part = new WeaponItem(m_Sight);
                m_Role = new WeaponItem(userWeaponItem.m_Role);
                m_Armor = new WeaponItem(userWeaponItem.m_Armor);
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        public UserWeaponItem(CCEquippedWeapon ccEquippedWeapon)
        {
            try
            {
                m_Gun = new WeaponItem(ccEquippedWeapon.Gun);
                m_Bullet = new WeaponItem(ccEquippedWeapon.Bullet);
                m_Sight = new WeaponItem(ccEquippedWeapon.Sight);
                m_Supportplate = new WeaponItem(ccEquippedWeapon.SupportPlate);
                m_Handle = new WeaponItem(ccEquippedWeapon.Handle);
                m_Muzzle = new WeaponItem(ccEquippedWeapon.Muzzle);
                m_Part = new WeaponItem(m_Sight);
                // Role and armor are not read from the message; they reset to the initial ids with
                // level, count and unlock at 0.
                m_Role = new WeaponItem(m_InitialRoleId,0,0,0);
                m_Armor = new WeaponItem(m_InitialArmorId,0,0,0);
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        public void UpdateData(UserWeaponItem userWeaponItem)
        {
            try
            {
                // Updates the existing WeaponItem objects instead of assigning new ones, so anyone
                // holding m_Gun, for example, keeps seeing current values; this needs every slot
                // to be non-null, which each constructor ensures when it completes without error.
                m_Gun.UpdateData(userWeaponItem.m_Gun);
                m_Bullet.UpdateData(userWeaponItem.m_Bullet);
                m_Sight.UpdateData(userWeaponItem.m_Sight);
                m_Supportplate.UpdateData(userWeaponItem.m_Supportplate);
                m_Handle.UpdateData(userWeaponItem.m_Handle);
                m_Muzzle.UpdateData(userWeaponItem.m_Muzzle);
                m_Part.UpdateData(userWeaponItem.m_Part);
                m_Role.UpdateData(userWeaponItem.m_Role);
                m_Armor.UpdateData(userWeaponItem.m_Armor);
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        public void UpdateData(CCEquippedWeapon ccEquippedWeapon)
        {
            try
            {
                m_Gun.UpdateData(ccEquippedWeapon.Gun);
                m_Bullet.UpdateData(ccEquippedWeapon.Bullet);
                m_Sight.UpdateData(ccEquippedWeapon.Sight);
                m_Supportplate.UpdateData(ccEquippedWeapon.SupportPlate);
                m_Handle.UpdateData(ccEquippedWeapon.Handle);
                m_Muzzle.UpdateData(ccEquippedWeapon.Muzzle);
                // Role and armor are left as they were, and m_Part takes the sight values written
                // just above, so this line must stay after the sight update.
                m_Part.UpdateData(m_Sight);
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        public void SetRoleId(int avatarID)
        {
            // RoleMgr maps the avatar id to a role id; the role's level, count and unlock all
            // reset to 0.
            m_Role.UdpateData(Mgr.BaseMgr<RoleMgr>.Instance.GetRoleIdOfAvatar(avatarID), 0, 0, 0);
        }
    }
}
