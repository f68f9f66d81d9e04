/*
 * Keeps the per-arena state: id, cup count, games played, games won and an unlock flag. Instances
 * are filled from plain values or from a CCArenaState message. Both UpdateData overloads overwrite
 * every field in place. Any exception is logged through Debug.LogException, and the fields
 * assigned before it keep their new values.
 */
using System;
using UnityEngine;
using Sniper.ProtoBuf;

namespace Sniper.FileType.UserItem
{
    public class ArenaStateItem
    {
        public int m_Id;
        public int m_Cup;
        public int m_AllCount;
        public int m_WinCount;
        public bool m_Unlock;

        /// <summary>
        /// These five static counters are shared by every instance and by the whole program; no
        /// member shown here reads or writes them.
        /// </summary>
        public static int arenaTier = 0;
        public static int roundArenalTier = 0;
        public static int timingArenalTier = 0;
        public static int roundArenalCup = 0;
        public static int timingArenalCup = 0;

        public ArenaStateItem(int id, int cup, int allCount, int winCount, bool unlock)
        {
            m_Id = id;
            m_Cup = cup;
            m_AllCount = allCount;
            m_WinCount = winCount;
            m_Unlock = unlock;
        }

        public ArenaStateItem(CCArenaState ccArenalState)
        {
            try
            {
                m_Id = ccArenalState.Id;
                m_Cup = ccArenalState.Cup;
                // The message names AllCnt, WinCnt and Ulck map to m_AllCount, m_WinCount and
                // m_Unlock; keep this mapping in step with UpdateData(CCArenaState) below.
                m_AllCount = ccArenalState.AllCnt;
                m_WinCount = ccArenalState.WinCnt;
                m_Unlock = ccArenalState.Ulck;
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        public void UpdateData(ArenaStateItem arenaStateItem)
        {
            try
            {
                m_Id = arenaStateItem.m_Id;
                m_Cup = arenaStateItem.m_Cup;
                m_AllCount = arenaStateItem.m_AllCount;
                m_WinCount = arenaStateItem.m_WinCount;
                m_Unlock = arenaStateItem.m_Unlock;
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        public void UpdateData(CCArenaState ccArenalState)
        {
            try
            {
                m_Id = ccArenalState.Id;
                m_Cup = ccArenalState.Cup;
                m_AllCount = ccArenalState.AllCnt;
                m_WinCount = ccArenalState.WinCnt;
                m_Unlock = ccArenalState.Ulck;
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }
    }
}
