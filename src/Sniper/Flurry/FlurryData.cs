/*
 * Persisted record of which one-shot analytics events already fired: fixed-size arrays of arena,
 * weapon and stage entries, each slot holding an id and flags. Record methods claim the first slot
 * that already has the id or has a negative id, then save the whole object under prefsKey. Slots
 * are filled front to back and never cleared in this class, so stored ids sit before the first
 * free slot. Get methods return the stored entry, or a fresh all-false entry that is not kept.
 */
using UnityEngine;

namespace Sniper.Flurry
{
    public class FlurryData : RWData
    {
        /// <summary>
        /// Capacities; once every slot holds another id, new ids are silently not recorded.
        /// </summary>
        private const int MultiModeItemCount = 36;
        private const int WeaponItemCount = 166;
        private const int StageItemCount = 120;

        public Arena_Unlock[] list_Arena_Unlock = new Arena_Unlock[MultiModeItemCount];
        public WeaponItem_Unlock[] list_WeaponItem_Unlock = new WeaponItem_Unlock[WeaponItemCount];
        public Stage_First[] list_Stage_First = new Stage_First[StageItemCount];

        /// <summary>
        /// Fills every slot with a default entry so the scans in this class meet no null element
        /// after construction.
        /// </summary>
        public FlurryData()
        {
            for (int i = 0, iMax = list_Arena_Unlock.Length; i < iMax; i++) list_Arena_Unlock[i] = new Arena_Unlock();
            for (int i = 0, iMax = list_WeaponItem_Unlock.Length; i < iMax; i++) list_WeaponItem_Unlock[i] = new WeaponItem_Unlock();
            for (int i = 0, iMax = list_Stage_First.Length; i < iMax; i++) list_Stage_First[i] = new Stage_First();
        }

        //存储的Key值
        public static string prefsKey = "FlurryData";

        public Arena_Unlock GetArenaInfoState(int id)
        {
            int findIndex = -1;
            for (int i = 0, iMax = list_Arena_Unlock.Length; i < iMax; i++)
            {
                if (list_Arena_Unlock[i].m_Id == id)
                {
                    findIndex = i;
                    break;
                }
            }

            if (0 <= findIndex)
            {
                return list_Arena_Unlock[findIndex];
            }
            else
            {
                return new Arena_Unlock(id, false, false);
            }
        }

        public void RecordArenaInfoState(int id, bool unlock, bool fallCup)
        {
            int upDateIndex = -1;
            for (int i = 0, iMax = list_Arena_Unlock.Length; i < iMax; i++)
            {
                // Checking the id and the free marker in one pass relies on the front-to-back
                // filling: a matching slot sits before the first free one, so an existing entry is
                // updated rather than duplicated.
                if (list_Arena_Unlock[i].m_Id == id || list_Arena_Unlock[i].m_Id < 0)
                {
                    upDateIndex = i;
                    break;
                }
            }

            // With no match and no free slot, nothing changes and nothing is saved.
            if (0 <= upDateIndex)
            {
                list_Arena_Unlock[upDateIndex].UpdateData(id, unlock, fallCup);
                SaveData();
            }
        }

        public WeaponItem_Unlock GetWeaponState(int id)
        {
            int findIndex = -1;
            for (int i = 0, iMax = list_WeaponItem_Unlock.Length; i < iMax; i++)
            {
                if (list_WeaponItem_Unlock[i].m_Id == id)
                {
                    findIndex = i;
                    break;
                }

                // Stopping at the first free slot works because ids are packed at the front; the
                // arena and stage lookups scan the whole array and reach the same result.
                if (list_WeaponItem_Unlock[i].m_Id < 0)
                {
                    break;
                }
            }

            if (0 <= findIndex)
            {
                return list_WeaponItem_Unlock[findIndex];
            }
            else
            {
                return new WeaponItem_Unlock(id, false);
            }
        }

        public void RecordWeaponState(int id, bool unlock)
        {
            int upDateIndex = -1;
            for (int i = 0, iMax = list_WeaponItem_Unlock.Length; i < iMax; i++)
            {
                if (list_WeaponItem_Unlock[i].m_Id == id || list_WeaponItem_Unlock[i].m_Id < 0)
                {
                    upDateIndex = i;
                    break;
                }
            }

            if (0 <= upDateIndex)
            {
                list_WeaponItem_Unlock[upDateIndex].UpdateData(id, unlock);
                SaveData();
            }
        }

        public Stage_First GetStageState(int id)
        {
            int findIndex = -1;
            for (int i = 0, iMax = list_Stage_First.Length; i < iMax; i++)
            {
                if (list_Stage_First[i].m_Id == id)
                {
                    findIndex = i;
                    break;
                }
            }

            if (0 <= findIndex)
            {
                return list_Stage_First[findIndex];
            }
            else
            {
                return new Stage_First(id, false, false);
            }
        }

        public void RecordStageState(int id, bool firstEnter, bool firstWin)
        {
            int upDateIndex = -1;
            for (int i = 0, iMax = list_Stage_First.Length; i < iMax; i++)
            {
                if (list_Stage_First[i].m_Id == id || list_Stage_First[i].m_Id < 0)
                {
                    upDateIndex = i;
                    break;
                }
            }

            if (0 <= upDateIndex)
            {
                list_Stage_First[upDateIndex].UpdateData(id, firstEnter, firstWin);
                SaveData();
            }
        }

        /// <summary>
        /// Every Record method calls this after each change, so each recorded event saves the whole
        /// object.
        /// </summary>
        public void SaveData()
        {
            Save(prefsKey);
        }
    }
}
