/*
 * Represents a box that opens over time, with a type, id, start time, state and location id. The
 * box's config is looked up whenever the state is non-zero. Remaining time, the cost to open at
 * once and an effective state are computed on each read from the server clock and that config.
 */
using System;
using UnityEngine;
using Sniper.ProtoBuf;
using Sniper.FileType.ConfigItem;

namespace Sniper.FileType.UserItem
{
    public class TimeBoxItem
    {
        public int m_Type;
        public int m_Id;
        public long m_OpenTime;
        public int m_State;
        public int m_LocId;

        public BoxCfgItem m_BoxInfo;

        public TimeBoxItem(CCTimeBoxItem ccTimeBoxItem)
        {
            try
            {
                if (ccTimeBoxItem.HasType)
                {
                    m_Type = ccTimeBoxItem.Type;
                }

                if (ccTimeBoxItem.HasId)
                {
                    m_Id = ccTimeBoxItem.Id;
                }

                if (ccTimeBoxItem.HasOt)
                {
                    m_OpenTime = ccTimeBoxItem.Ot;
                }

                if (ccTimeBoxItem.HasState)
                {
                    m_State = ccTimeBoxItem.State;
                }

                if (ccTimeBoxItem.HasLocId)
                {
                    m_LocId = ccTimeBoxItem.LocId;
                }
                if (m_State != 0)
                {
                    // State 0 leaves m_BoxInfo null, and m_RemindTime reads m_BoxInfo, so
                    // remaining time is only available for boxes with a non-zero state.
                    m_BoxInfo =  GameData.Instance().ConfigFileMgr.BoxCfg[m_Id];
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("CCTimeBoxItem error!!! " + ex.Message);
            }
        }

        public TimeBoxItem(int type, int id, long openTime, int state, int locId)
        {
            m_Type = type;
            m_Id = id;
            m_OpenTime = openTime;
            m_State = state;
            m_LocId = locId;
            if (m_State != 0)
            {
                m_BoxInfo =  GameData.Instance().ConfigFileMgr.BoxCfg[m_Id];
            }
        }

        public long m_RemindTime
        {
            get
            {
                // Elapsed time is the server's current time minus the start time, taken in
                // milliseconds given the 60*1000 divisors below; the result goes negative once the
                // box's open duration has passed.
                long diffTime = TimeUtil.CurrentTimeMills_Server() - m_OpenTime;
                return m_BoxInfo.m_OpenTime - diffTime;
            }
        }

        public int m_ImmediatelyOpenCost
        {
            get
            {
                if (m_State == 2)
                {
                    // Cost scales with the remaining whole minutes, rounded up: a 60-minute box
                    // with 30 minutes left and a base cost of 20 gives a rate of 30/60 = 0.5, so
                    // it costs 10.
                    int orgIntervalMin = Mathf.CeilToInt(m_BoxInfo.m_OpenTime / (60f * 1000));
                    int remindIntervalMin = Mathf.CeilToInt(m_RemindTime / (60f * 1000));
                    float convertRate = remindIntervalMin / (float) orgIntervalMin;
                    return Mathf.RoundToInt(m_BoxInfo.m_ImmediatelyOpenCostItem.m_Num * convertRate);
                }
                else if (m_State == 1)
                {
                    return (int) m_BoxInfo.m_ImmediatelyOpenCostItem.m_Num;
                }
                return 0;
            }
        }


        public int m_StateLoc
        {
            get
            {
                // Reading this property switches m_State to 100 once a state-2 box has no time
                // left, and that change stays; m_ImmediatelyOpenCost checks m_State directly and
                // doesn't apply it.
                if (m_State == 2 && 0 >= m_RemindTime)
                {
                    m_State = 100;
                }

                return m_State;
            }
        }
    }
}
