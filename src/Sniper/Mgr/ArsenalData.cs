/*
 * Persisted record of which weapon items the player has already viewed, used to decide whether an
 * item still counts as new. It is a fixed table of 200 id/state slots in which an id below 0 marks
 * a free slot; slots fill from the front and are never removed. The starter ids always count as
 * viewed without being stored. SetWeapon_LookState saves the whole object under prefsKey on every
 * change, and ArsenalMgr loads it through RWData.Load with that same key.
 */
using System;
using Sniper.FileType.ConfigItem;
using Action = System.Action;

using UnityEngine;
using UnityEngine.Networking;

using static Item;

namespace Sniper.Mgr
{
    /// <summary>
    /// 通告是否查看武器弹丸右上角红点提示
    /// </summary>
    public class WeaponItem_LookState
    {
        /// <summary>
        /// 0 means not viewed; any other value counts as viewed in GetWeapon_LookState.
        /// </summary>
        public int m_LookState = 0;
        /// <summary>
        /// -1 marks an unused slot; SetWeapon_LookState claims the first such slot.
        /// </summary>
        public int m_Id = -1;
        public WeaponItem_LookState()
        {

        }
        public WeaponItem_LookState(int id, int lookState)
        {
            this.m_Id = id;
            this.m_LookState = lookState;
        }
    }

    public class ArsenalData : RWData
    {
        public static readonly string prefsKey = "ArsenalData";

        private const int WEAPONITEM_COUNT = 200;
        public WeaponItem_LookState[] list_WeaponItem_LookState = new WeaponItem_LookState[WEAPONITEM_COUNT];

        
        public ArsenalData()
        {
            // Fills every slot so the lookups can read m_Id without hitting a null entry.
            for (int i = 0; i < WEAPONITEM_COUNT; i++)
            {
                list_WeaponItem_LookState[i] = new WeaponItem_LookState();
            }
        }
        

        public static int m_InitialGunId = 1000;
        public static int m_InitialBulletId = 5010;
        public static int m_InitialSightId = 4000;
        public static int m_InitialSupportplateId = 4200;
        public static int m_InitialHandleId = 4400;
        public static int m_InitialMuzzleId = 4600;

        /// <summary>
        /// Starter item ids, which GetWeapon_LookState reports as viewed before it checks the
        /// table.
        /// </summary>
        private static int[] Weapon_Default_IDs = new int[] { m_InitialGunId, m_InitialBulletId, m_InitialSightId, m_InitialSupportplateId, m_InitialHandleId, m_InitialMuzzleId };

        /// id是否查看
        public bool GetWeapon_LookState(int id)
        {
            int comIdLen = Weapon_Default_IDs.Length;
            for (int i = 0; i < comIdLen; i++)
            {
                if (id == Weapon_Default_IDs[i])
                {
                    return true;
                }
            }
            // An id that is in neither the starter list nor the table returns false, meaning
            // unviewed.
            for (int i = 0; i < WEAPONITEM_COUNT; i++)
            {
                if (id == list_WeaponItem_LookState[i].m_Id)
                {
                    return list_WeaponItem_LookState[i].m_LookState == 0 ? false : true;
                }
            }
            return false;
        }

        public void SetWeapon_LookState(int id, int state = 1)
        {
            int idIndex = -1;
            // Because slots fill front to back, an existing entry for the id always lies before
            // the first free slot, so stopping at whichever comes first either updates that entry
            // or appends a new one.
            for (int i = 0; i < WEAPONITEM_COUNT; i++)
            {
                if (id == list_WeaponItem_LookState[i].m_Id)
                {
                    idIndex = i;
                    break;
                }
                if (list_WeaponItem_LookState[i].m_Id < 0)
                {
                    idIndex = i;
                    break;
                }
            }
            // When all 200 slots hold other ids, idIndex stays -1 and the call changes nothing and
            // saves nothing.
            if (idIndex >= 0)
            {
                list_WeaponItem_LookState[idIndex].m_Id = id;
                list_WeaponItem_LookState[idIndex].m_LookState = state;
                this.Save(prefsKey);
            }
        }
    }
}
