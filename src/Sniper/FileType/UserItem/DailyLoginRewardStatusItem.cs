/*
 * Tracks the daily-login reward position as a week count, a day within it, a rewarded flag and a
 * list of tier values. Instances come from defaults, from another instance or from a
 * CCDailyLoginRewardStatus message, and the two UpdateData overloads overwrite an existing object
 * the same way. Each object keeps its own m_Tiers list: every copy path clears it and adds the
 * source's elements instead of sharing the source list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Sniper.ProtoBuf;

namespace Sniper.FileType.UserItem
{
    public class DailyLoginRewardStatusItem
    {
        public int m_WeekCount;
        public int m_NthDay;
        public bool m_Rewarded;
        /// <summary>
        /// The field initializer creates the list before any constructor body runs, which is why
        /// the constructors can call Clear and AddRange on it directly.
        /// </summary>
        public List<int> m_Tiers = new List<int>();

        public DailyLoginRewardStatusItem()
        {
            // A fresh status starts at week 1, day 1, not yet rewarded, with an empty tier list.
            m_WeekCount = 1;
            m_NthDay = 1;
            m_Rewarded = false;
        }

        public DailyLoginRewardStatusItem(DailyLoginRewardStatusItem dailyLoginRewardStatusItem)
        {
            try
            {
                m_WeekCount = dailyLoginRewardStatusItem.m_WeekCount;
                m_NthDay = dailyLoginRewardStatusItem.m_NthDay;
                m_Rewarded = dailyLoginRewardStatusItem.m_Rewarded;
                // Copying elements keeps the two objects independent, so later changes to the
                // source's list don't show here.
                m_Tiers.Clear();
                m_Tiers.AddRange(dailyLoginRewardStatusItem.m_Tiers);
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        public DailyLoginRewardStatusItem(CCDailyLoginRewardStatus ccDailyLoginRewardStatus)
        {
            try
            {
                m_WeekCount = ccDailyLoginRewardStatus.WeekCnt;
                m_NthDay = ccDailyLoginRewardStatus.NthDay;
                m_Rewarded = ccDailyLoginRewardStatus.Rewarded;
                m_Tiers.Clear();
                m_Tiers.AddRange(ccDailyLoginRewardStatus.TiersList);
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        public void UpdateData(DailyLoginRewardStatusItem dailyLoginRewardStatusItem)
        {
            try
            {
                m_WeekCount = dailyLoginRewardStatusItem.m_WeekCount;
                m_NthDay = dailyLoginRewardStatusItem.m_NthDay;
                m_Rewarded = dailyLoginRewardStatusItem.m_Rewarded;
                m_Tiers.Clear();
                m_Tiers.AddRange(dailyLoginRewardStatusItem.m_Tiers);
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        public void UpdateData(CCDailyLoginRewardStatus ccDailyLoginRewardStatus)
        {
            try
            {
                m_WeekCount = ccDailyLoginRewardStatus.WeekCnt;
                m_NthDay = ccDailyLoginRewardStatus.NthDay;
                m_Rewarded = ccDailyLoginRewardStatus.Rewarded;
                m_Tiers.Clear();
                m_Tiers.AddRange(ccDailyLoginRewardStatus.TiersList);
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }
    }
}
