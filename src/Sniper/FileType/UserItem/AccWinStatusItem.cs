/*
 * Holds one player's accumulated-win status in three public fields: an active flag, a progress
 * count and a refresh time. Values come from plain arguments or from a CCAccWinStatus message.
 * UpdateData overwrites an existing instance in place, so every holder of the reference sees the
 * new values.
 */
using System;
using UnityEngine;
using Sniper.ProtoBuf;

namespace Sniper.FileType.UserItem
{
    public class AccWinStatusItem
    {
        public bool m_Active;   //是否激活
        public int m_Progress;  //连胜进度
        public long m_RefreshTime;  //刷新时间

        public AccWinStatusItem()
        {

        }

        /// <summary>
        /// refreshTime arrives as an int and widens into the long field, so callers of this
        /// overload can't pass times beyond int range.
        /// </summary>
        public AccWinStatusItem(bool active, int progress, int refreshTime)
        {
            m_Active = active;
            m_Progress = progress;
            m_RefreshTime = refreshTime;
        }

        public AccWinStatusItem(CCAccWinStatus ccAccWinStatus)
        {
            try
            {
                m_Active = ccAccWinStatus.Active;
                m_Progress = ccAccWinStatus.Progress;
                m_RefreshTime = ccAccWinStatus.RefreshTime;
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        public void UpdateData(CCAccWinStatus ccAccWinStatus)
        {
            try
            {
                m_Active = ccAccWinStatus.Active;
                m_Progress = ccAccWinStatus.Progress;
                m_RefreshTime = ccAccWinStatus.RefreshTime;
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }
    }
}
