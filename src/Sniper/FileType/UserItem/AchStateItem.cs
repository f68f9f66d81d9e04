/*
 * Holds one achievement's client-side state (id, progress, completed and rewarded flags, state
 * code), filled from a CCAchState message or copied from another item. The UpdateData overloads
 * overwrite every field, but first they set m_IsNowCompleted by comparing the stored completed
 * flag with the incoming one, so the flag marks a transition seen in that update only. Compare
 * orders a list for display: unrewarded before rewarded, then completed before uncompleted, then
 * ascending id.
 */
using UnityEngine;
using Sniper.ProtoBuf;

namespace Sniper.FileType.UserItem
{
    public class AchStateItem
    {
        public int m_Id;
        public long m_Progress;
        public bool m_Completed;
        public bool m_Rewarded;
        public int m_State;

        public bool m_IsNowCompleted;//是否在本次更新中完成,区别于以前已经完成的

        /// <summary>
        /// 构造函数
        /// </summary>
        public AchStateItem()
        {
            m_IsNowCompleted = false;
        }

        /// <summary>
        /// 构造函数1
        /// </summary>
        public AchStateItem(AchStateItem achStateItem)
        {
            try
            {
                m_Id = achStateItem.m_Id;
                m_Progress = achStateItem.m_Progress;
                m_Completed = achStateItem.m_Completed;
                m_Rewarded = achStateItem.m_Rewarded;
                m_State = achStateItem.m_State;
                // The copy keeps the source's transition flag rather than resetting it.
                m_IsNowCompleted = achStateItem.m_IsNowCompleted;
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError("AchStateItem error!!! " + e.Message);
            }
        }
        /// <summary>
        /// 构造函数2
        /// </summary>
        public AchStateItem(CCAchState ccAchState)
        {
            try
            {
                m_Id = ccAchState.Id;
                m_Progress = ccAchState.Progress;
                m_Completed = ccAchState.Completed;
                m_Rewarded = ccAchState.Rewarded;
                m_State = ccAchState.State;
                // A freshly built item has seen no transition, so the flag starts false even when
                // the message already says completed.
                m_IsNowCompleted = false;
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError("AchStateItem error!!! " + e.Message);
            }
        }
        /// <summary>
        /// 结构数据
        /// </summary>
        public void UpdateData(AchStateItem achStateItem)
        {
            try
            {
                // This must run before m_Completed is overwritten below. Stored false and incoming
                // true gives true; stored true and incoming true gives false, so a repeat update
                // of an already completed achievement does not flag it again.
                m_IsNowCompleted = !m_Completed && achStateItem.m_Completed;

                m_Id = achStateItem.m_Id;
                m_Progress = achStateItem.m_Progress;
                m_Completed = achStateItem.m_Completed;
                m_Rewarded = achStateItem.m_Rewarded;
                m_State = achStateItem.m_State;
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError("AchStateItem UpdateData error!!! " + e.Message);
            }

        }
        /// <summary>
        /// 结构数据2
        /// </summary>
        public void UpdateData(CCAchState ccAchState)
        {
            try
            {
                m_IsNowCompleted = !m_Completed && ccAchState.Completed;

                m_Id = ccAchState.Id;
                m_Progress = ccAchState.Progress;
                m_Completed = ccAchState.Completed;
                m_Rewarded = ccAchState.Rewarded;
                m_State = ccAchState.State;
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError("AchStateItem UpdateData error!!! " + e.Message);
            }
        }
        //排序
        public static int Compare(AchStateItem a, AchStateItem b)
        {
            // Example: A (completed, unrewarded, id 3), B (uncompleted, id 1) and C (rewarded, id
            // 2) sort as A, B, C. The rewarded check is tried first, so C goes last whatever its
            // completed flag.
            if (a.m_Rewarded && !b.m_Rewarded)
            {
                return 1;
            }
            else if (!a.m_Rewarded && b.m_Rewarded)
            {
                return -1;
            }
            else if (a.m_Completed && !b.m_Completed)
            {
                return -1;
            }
            else if (!a.m_Completed && b.m_Completed)
            {
                return 1;
            }

            //按ID从小到大
            if (a.m_Id >= b.m_Id)
            {
                return 1;
            }
           
            return -1;
        }
    }
}
