/*
 * Holds one weapon or equipment entry as an id, level, count and unlock value. It can be zeroed,
 * copied, filled from plain values or from a CCWeaponItem message, and the update methods
 * overwrite it in place. Any value read from a message gets unlock 1.
 */
using System;
using UnityEngine;
using Sniper.ProtoBuf;

namespace Sniper.FileType.UserItem
{
    public class WeaponItem
    {
        public int m_Id;
        public int m_Lv;
        public int m_Num;
        public int m_Unlock;

        public WeaponItem()
        {
            m_Id = m_Lv = m_Num = m_Unlock = 0;
        }

        public WeaponItem(WeaponItem weaponItem)
        {
            try
            {
                m_Id = weaponItem.m_Id;
                m_Lv = weaponItem.m_Lv;
                m_Num = weaponItem.m_Num;
                m_Unlock = weaponItem.m_Unlock;
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        public WeaponItem(CCWeaponItem ccWeaponItem)
        {
            try
            {
                if (ccWeaponItem.HasId)
                {
                    m_Id = ccWeaponItem.Id;
                }

                if (ccWeaponItem.HasLv)
                {
                    m_Lv = ccWeaponItem.Lv;
                }

                if (ccWeaponItem.HasNum)
                {
                    m_Num = ccWeaponItem.Num;
                }

                // Unlock is set to 1 whatever the message holds, while missing id, level or count
                // fields stay 0.
                m_Unlock = 1;
            }
            catch (Exception ex)
            {
                Debug.LogError("CCWeaponItem error!!! " + ex.Message);
            }
        }

        public WeaponItem(int id, int lv = 0, int num = 0, int unlock = 0)
        {
            m_Id = id;
            m_Lv = lv;
            m_Num = num;
            m_Unlock = unlock;
        }

        /// <summary>
        /// Unlike the message overload, this copies the source's unlock value instead of forcing 1.
        /// </summary>
        public void UpdateData(WeaponItem weaponItem)
        {
            try
            {
                m_Id = weaponItem.m_Id;
                m_Lv = weaponItem.m_Lv;
                m_Num = weaponItem.m_Num;
                m_Unlock = weaponItem.m_Unlock;
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        public void UpdateData(CCWeaponItem ccWeaponItem)
        {
            try
            {
                // Unlike the constructor, these reads skip the presence checks.
                m_Id = ccWeaponItem.Id;
                m_Lv = ccWeaponItem.Lv;
                m_Num = ccWeaponItem.Num;
                m_Unlock = 1;
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        /// <summary>
        /// Sets all four fields directly, with no error handling; the optional arguments default to
        /// 0, so a call with only an id gives level 0, count 0 and unlock 0.
        /// </summary>
        public void UdpateData(int id, int lv = 0, int num = 0, int unlock = 0)
        {
            m_Id = id;
            m_Lv = lv;
            m_Num = num;
            m_Unlock = unlock;
        }

        public void Reset()
        {
            m_Id = m_Lv = m_Num = m_Unlock = 0;
        }
    }
}
