/*
 * Stores an owned count and a refresh time, taken from a CCCycleTimeRewardStatus message or from
 * plain values; UpdateData rewrites both fields on an existing instance.
 */
using System;
using UnityEngine;
using Sniper.ProtoBuf;

namespace Sniper.FileType.UserItem
{
    public class CycleTimeRewardStatusItem
    {
        public int m_OwnCnt;
        public long m_RefreshTime;

        public CycleTimeRewardStatusItem()
        {

        }

        /// <summary>
        /// refreshTime is an int here and widens into the long field.
        /// </summary>
        public CycleTimeRewardStatusItem(int ownCnt, int refreshTime)
        {
            m_OwnCnt = ownCnt;
            m_RefreshTime = refreshTime;
        }

        public CycleTimeRewardStatusItem(CCCycleTimeRewardStatus ccCycleTimeRewardStatus)
        {
            try
            {
                m_OwnCnt = ccCycleTimeRewardStatus.OwnCnt;
                m_RefreshTime = ccCycleTimeRewardStatus.RefreshTime;
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        public void UpdateData(CCCycleTimeRewardStatus ccCycleTimeRewardStatus)
        {
            try
            {
                // Both fields are read without presence checks; with a null message the first read
                // throws, the error is logged and neither field changes.
                m_OwnCnt = ccCycleTimeRewardStatus.OwnCnt;
                m_RefreshTime = ccCycleTimeRewardStatus.RefreshTime;
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }
    }
}
