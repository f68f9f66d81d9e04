/*
 * Turns game events into analytics strings and sends them as a title, name and value triple
 * through Platform.FlurryLogEventMap. A public FlurryRecord overload switches on the title and
 * casts the integer name id to that title's enum; a private builder for each title then formats
 * the strings. Arena unlock and full-cup events, first stage entry and first win, and weapon
 * unlock are logged once: the builder checks and updates FlurryData on FlurryControl.Instance
 * before logging, and returns early if the flag is already set. Title ids without a case are
 * dropped without logging.
 */
using UnityEngine;

namespace Sniper.Flurry
{
    public class FlurryMgr
    {
        /// <param name="titleID">统计分项ID</param>
        /// <param name="nameID">统计名称ID</param>
        /// <param name="value">统计值</param>
        private static void FlurryRecordMap(string titleID, string nameID, string value)
        {
            Platform.FlurryLogEventMap(titleID, nameID, value);
        }

        /// <summary>
        /// Unused value slots default to -1. Arena gets all three values in an array, while the
        /// other titles cast them to int, which truncates (2.9 becomes 2). Under C# overload
        /// resolution, calls with up to three values bind here rather than to the params overload.
        /// </summary>
        public static void FlurryRecord(FlurryTitleID flurryTitleID,
                                        int flurryNameID,
                                        float flurryValueID1 = -1,
                                        float flurryValueID2 = -1,
                                        float flurryValueID3 = -1)
        {
            switch (flurryTitleID)
            {
                case FlurryTitleID.Arena:
                    // Arena cases that read indices above 2 (Target_Pos_SingleScore reads up to 5)
                    // need the params overload, since this array has exactly three entries.
                    FlurryRecordArena((FlurryArenaNameID)flurryNameID, new float[] { flurryValueID1, flurryValueID2, flurryValueID3 }); break;
                case FlurryTitleID.OfflineGame:
                    FlurryRecordOfflineGame((FlurryOfflineGameNameID)flurryNameID, (int)flurryValueID1, (int)flurryValueID2, (int)flurryValueID3); break;
                case FlurryTitleID.Attribute:
                    FlurryRecordAttribute((FlurryAttributeNameID)flurryNameID, flurryValueID1); break;
                case FlurryTitleID.Arsenal:
                    FlurryRecordArsenal((FlurryArsenalNameID)flurryNameID, (int)flurryValueID1, (int)flurryValueID2); break;
                case FlurryTitleID.Box:
                    FlurryRecordBox((FlurryBoxNameID)flurryNameID, (int)flurryValueID1); break;
                case FlurryTitleID.Store:
                    FlurryRecordStore((FlurryStoreNameID)flurryNameID, (int)flurryValueID1); break;
                case FlurryTitleID.SuperSale:
                    FlurryRecordSuperSale((FlurrySuperSaleNameID)flurryNameID, (int)flurryValueID1); break;
                case FlurryTitleID.Achievement:
                    FlurryRecordAchievement((FlurryAchievementNameID)flurryNameID, (int)flurryValueID1); break;
                case FlurryTitleID.Video:
                    FlurryRecordVideo((FlurryVideoValueID)flurryNameID, (int)flurryValueID1); break;
                default: break;
            }
        }

        /// <summary>
        /// Carries any number of values, but only for Arena; other titles are ignored.
        /// </summary>
        public static void FlurryRecord(FlurryTitleID flurryTitleID,
                                        int flurryNameID,
                                        params float[] flurryValueIDs)
        {
            switch (flurryTitleID)
            {
                case FlurryTitleID.Arena:
                    FlurryRecordArena((FlurryArenaNameID)flurryNameID, flurryValueIDs); break;
                default: break;
            }
        }

        /// <summary>
        /// String form for Guide events, whose name and value are passed through unchanged.
        /// </summary>
        public static void FlurryRecord(FlurryTitleID flurryTitleID,
                                        string nameID,
                                        string valueID)
        {
            switch (flurryTitleID)
            {
                case FlurryTitleID.Guide:
                    FlurryRecordGuide(nameID, valueID); break;
                default: break;
            }
        }

        private static void FlurryRecordArena(FlurryArenaNameID flurryArenaNameID,
                                              float[] flurryValueIDs)
        {
            // The arena id in slot 0 becomes the title, e.g. 5 gives "ArenaId_5", so each arena's
            // events are grouped under their own title.
            string titleID = string.Format("ArenaId_{0:0}", flurryValueIDs[0]);
            string nameID = flurryArenaNameID.ToString();
            string value = string.Empty;

            switch (flurryArenaNameID)
            {
                case FlurryArenaNameID.Unlock: //第一次解锁
                case FlurryArenaNameID.FullCup:
                    // Unlock and FullCup share this path: each reads the stored arena state and
                    // logs only the first time its own flag turns on.
                    Arena_Unlock arena_Unlock = FlurryControl.Instance.m_FlurryData.GetArenaInfoState((int)flurryValueIDs[0]);

                    //已经解锁过
                    if ((int)flurryArenaNameID == (int)FlurryArenaNameID.Unlock && arena_Unlock.m_Unlock) return;
                    if (flurryArenaNameID == FlurryArenaNameID.FullCup && arena_Unlock.m_FullCup) return;

                    // Sets only the flag for this event and carries the other one over, so logging
                    // FullCup does not mark the arena unlocked. Example for arena 5: the first
                    // Unlock logs ("ArenaId_5", "Unlock", "Unlock_Value"), and later Unlock calls
                    // return before logging.
                    FlurryControl.Instance.m_FlurryData.RecordArenaInfoState(arena_Unlock.m_Id,
                                                                             (int)flurryArenaNameID == (int)FlurryArenaNameID.Unlock ? true : arena_Unlock.m_Unlock,
                                                                             flurryArenaNameID == FlurryArenaNameID.FullCup ? true : arena_Unlock.m_FullCup);

                    //valueID 1
                    value = nameID + "_Value";
                    break;
                case FlurryArenaNameID.With_AI_EnterGame_Times:
                case FlurryArenaNameID.With_AI_CompleteGame_Times:
                case FlurryArenaNameID.With_AI_WinGame_Times:
                case FlurryArenaNameID.With_RealPeason_EnterGame_Times:
                case FlurryArenaNameID.With_RealPeason_CompleteGame_Times:
                case FlurryArenaNameID.With_RealPeason_WinTimes_Times:
                    //valueID 1
                    value = nameID + "_Value";
                    break;
                case FlurryArenaNameID.Target_Pos_SingleScore:
                    //valueID 2, 3, 4, 5, 6
                    nameID = string.Format("TargetId_{0:0}_CarrierId_{1:0}_PosId_{2:0}", (int)flurryValueIDs[1], (int)flurryValueIDs[2], (int)flurryValueIDs[3]);
                    value = string.Format("Times_{0:0}__Score_{1:0}", (int)flurryValueIDs[4], (int)flurryValueIDs[5]);
                    break;
                case FlurryArenaNameID.Target_Pos_TotalScore:
                    //valueID 2, 3, 4, 5
                    nameID = string.Format("TargetId_{0:0}_CarrierId_{1:0}_PosId_{2:0}", (int)flurryValueIDs[1], (int)flurryValueIDs[2], (int)flurryValueIDs[3]);
                    value = string.Format("TotalScore_{0:0}", (int)flurryValueIDs[4]);
                    break;
                case FlurryArenaNameID.Wind_Exceed:
                    //valueID 2
                    value = FlurryVar.Instance.GetWindExceedValue(flurryValueIDs[1]);
                    break;
                case FlurryArenaNameID.Range_Exceed:
                    //valueID 2
                    value = FlurryVar.Instance.GetRangeExceedValue(flurryValueIDs[1]);
                    break;
                case FlurryArenaNameID.EquipmentInfo:
                    // Slots 1 and 2 are passed as ints to FlurryVar, which builds the value text.
                    value = FlurryVar.Instance.GetEquipmentInfo((int)flurryValueIDs[1], (int)flurryValueIDs[2]);
                    break;
                default: break;
            }

            FlurryRecordMap(titleID, nameID, value);
        }

        private static void FlurryRecordOfflineGame(FlurryOfflineGameNameID flurryOfflineGameNameID,
                                                    int flurryValueID1, int flurryValueID2, int flurryValueID3)
        {
            // Offline games log under the "OfflineGame" title, except EquipmentInfo, which
            // replaces it below.
            string titleID = FlurryTitleID.OfflineGame.ToString();
            string nameID = flurryOfflineGameNameID.ToString();
            string value = string.Empty;

            switch (flurryOfflineGameNameID)
            {
                case FlurryOfflineGameNameID.FirstEnterTimes: //第一次进入
                    // Logged once per stage: the stored entry gates the event, and recording keeps
                    // the stage's first-win flag as it was.
                    Stage_First stage_FirstEnter = FlurryControl.Instance.m_FlurryData.GetStageState(flurryValueID1);

                    if (stage_FirstEnter.m_FirstEnter) return; //已经统计过了

                    FlurryControl.Instance.m_FlurryData.RecordStageState(stage_FirstEnter.m_Id, true, stage_FirstEnter.m_FirstWin);

                    //valueID 1
                    value = string.Format("Level_{0:000}", flurryValueID1); break;
                // The stage id is zero-padded to three digits, so stage 7 gives "Level_007".
                case FlurryOfflineGameNameID.EnterTimes:
                    //valueID 1
                    value = string.Format("Level_{0:000}", flurryValueID1); break;
                // Mirror of the first-entry case for wins, keeping the first-enter flag as it was.
                case FlurryOfflineGameNameID.FirstWinTimes://第一次获胜
                    Stage_First stage_FirstWin = FlurryControl.Instance.m_FlurryData.GetStageState(flurryValueID1);

                    if (stage_FirstWin.m_FirstWin) return; //已经统计过了

                    FlurryControl.Instance.m_FlurryData.RecordStageState(stage_FirstWin.m_Id, stage_FirstWin.m_FirstEnter, true);

                    //valueID 1
                    value = string.Format("Level_{0:000}", flurryValueID1); break;
                // Value 2 is the star count: stage 7 with 3 stars gives "Level_007_Star_3".
                case FlurryOfflineGameNameID.WinTimes:
                    //valueID 2
                    value = string.Format("Level_{0:000}_Star_{1:0}", flurryValueID1, flurryValueID2);
                    break;
                case FlurryOfflineGameNameID.EquipmentInfo:
                    // The title becomes "OfflineGame_EquipmentInfo" and the stage becomes the
                    // name, so equipment data is grouped per level.
                    titleID = FlurryTitleID.OfflineGame.ToString() + "_" + FlurryOfflineGameNameID.EquipmentInfo.ToString();
                    nameID = string.Format("Level_{0:000}", flurryValueID1);
                    value = FlurryVar.Instance.GetEquipmentInfo(flurryValueID2, flurryValueID3);
                    break;
                default: break;
            }

            FlurryRecordMap(titleID, nameID, value);
        }

        private static void FlurryRecordAttribute(FlurryAttributeNameID flurryAttributeNameID,
                                                  float flurryValueID1)
        {
            string titleID = FlurryTitleID.Attribute.ToString();
            string nameID = flurryAttributeNameID.ToString();
            // The float goes to FlurryVar as is, and FlurryVar alone builds the value.
            string value = FlurryVar.Instance.GetAttributeValue(flurryValueID1);

            FlurryRecordMap(titleID, nameID, value);
        }

        private static void FlurryRecordArsenal(FlurryArsenalNameID flurryArsenalNameID,
                                                int flurryValueID1,
                                                int flurryValueID2)
        {
            // Value 2 is the weapon id and gates the event; value 1 only picks the
            // FlurryArsenalValueID shown in the name.
            if (!FlurryControl.Instance.m_FlurryData.GetWeaponState(flurryValueID2).m_Unlock)
            {
                // The unlock is stored before logging, so a repeat call with the same id is not
                // logged again. If all 166 weapon slots hold other ids, nothing is stored and
                // every call logs.
                FlurryControl.Instance.m_FlurryData.RecordWeaponState(flurryValueID2, true);

                string titleID = FlurryTitleID.Arsenal.ToString();
                string nameID = flurryArsenalNameID.ToString() + "_" + ((FlurryArsenalValueID)flurryValueID1).ToString();
                // The value is the bare weapon id, e.g. 12 gives "12".
                string value = flurryValueID2.ToString();

                FlurryRecordMap(titleID, nameID, value);
            }
        }

        private static void FlurryRecordBox(FlurryBoxNameID flurryBoxNameID,
                                            float flurryValueID1)
        {
            string titleID = FlurryTitleID.Box.ToString();
            // The box id is truncated to an int, e.g. 4 gives "BoxID_4".
            string nameID = flurryBoxNameID.ToString();
            //valueID 1
            string value = string.Format("BoxID_{0:0}", (int)flurryValueID1);

            FlurryRecordMap(titleID, nameID, value);
        }

        private static void FlurryRecordStore(FlurryStoreNameID flurryStoreNameID,
                                              int flurryValueID1)
        {
            string titleID = FlurryTitleID.Store.ToString();
            string nameID = flurryStoreNameID.ToString();
            // The default value is the name plus "_Value"; the store names below replace it with a
            // category prefix and the item id.
            string value = nameID + "_Value"; ;

            switch (flurryStoreNameID)
            {
                case FlurryStoreNameID.StoreDaily_Click:
                case FlurryStoreNameID.StoreDaily_Purchase:
                    //valueID 1
                    value = string.Format("Daily_{0:0}", flurryValueID1); break;
                // For example, StoreGold_Purchase with id 2 logs the value "Gold_2".
                case FlurryStoreNameID.StoreGold_Click:
                case FlurryStoreNameID.StoreGold_Purchase:
                    //valueID 1
                    value = string.Format("Gold_{0:0}", flurryValueID1); break;
                case FlurryStoreNameID.StoreDiamond_Click:
                case FlurryStoreNameID.StoreDiamond_Purchase:
                    //valueID 1
                    value = string.Format("Diamond_{0:0}", flurryValueID1); break;
                case FlurryStoreNameID.StoreBullet_Click:
                case FlurryStoreNameID.StoreBullet_Purchase:
                    //valueID 1
                    value = string.Format("BulletID_{0:0}", flurryValueID1); break;
                default: break;
            }

            FlurryRecordMap(titleID, nameID, value);
        }

        private static void FlurryRecordSuperSale(FlurrySuperSaleNameID flurrySuperSaleNameID,
                                                  int flurryValueID1)
        {
            string titleID = FlurryTitleID.SuperSale.ToString();
            // The value is the sale id, e.g. 3 gives "SuperSaleID_3".
            string nameID = flurrySuperSaleNameID.ToString();
            //valueID 1
            string value = string.Format("SuperSaleID_{0:0}", flurryValueID1);

            FlurryRecordMap(titleID, nameID, value);
        }

        private static void FlurryRecordAchievement(FlurryAchievementNameID flurryAchievementNameID,
                                                    int flurryValueID1)
        {
            string titleID = FlurryTitleID.Achievement.ToString();
            // The value is the achievement id, e.g. 10 gives "AchID_10".
            string nameID = flurryAchievementNameID.ToString();
            //valueID 1
            string value = string.Format("AchID_{0:0}", flurryValueID1);

            FlurryRecordMap(titleID, nameID, value);
        }

        private static void FlurryRecordGuide(string nameID,
                                              string valueID)
        {
            string titleID = FlurryTitleID.Guide.ToString();
            string value = valueID;

            FlurryRecordMap(titleID, nameID, value);
        }

        private static void FlurryRecordVideo(FlurryVideoValueID flurryVideoValueID,
                                              int flurryValueID1)
        {
            string titleID = FlurryTitleID.Video.ToString();
            // All video events share one fixed name; the enum value itself becomes the event
            // value.
            string nameID = "Watch Video";
            string value = flurryVideoValueID.ToString();

            switch (flurryVideoValueID)
            {
                case FlurryVideoValueID.EnterArena_Click:
                case FlurryVideoValueID.EnterArena_Success:
                    // Arena video events append the arena id, so EnterArena_Click with 3 gives
                    // "EnterArena_Click_Id_3".
                    value = flurryVideoValueID.ToString() + string.Format("_Id_{0:0}", flurryValueID1); break;
                default: break;
            }

            FlurryRecordMap(titleID, nameID, value);
        }

    }
}
