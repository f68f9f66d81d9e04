/*
 * Describes one box entry by type, id and count, built from a CCComBoxItem message or from plain
 * values.
 */
using System;
using UnityEngine;
using Sniper.ProtoBuf;

namespace Sniper.FileType.UserItem
{
    public class ComBoxItem
    {
        public int m_Type;
        public int m_Id;
        public int m_Num;

        public ComBoxItem(CCComBoxItem ccComBoxItem)
        {
            try
            {
                // Each field is copied only when the message marks it present, so absent fields
                // stay 0; a failure logs just the exception message, without the stack.
                if (ccComBoxItem.HasType)
                {
                    m_Type = ccComBoxItem.Type;
                }

                if (ccComBoxItem.HasId)
                {
                    m_Id = ccComBoxItem.Id;
                }

                if (ccComBoxItem.HasNum)
                {
                    m_Num = ccComBoxItem.Num;
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("CCComBoxItem error!!! " + ex.Message);
            }
        }

        public ComBoxItem(int type, int id, int num)
        {
            m_Type = type;
            m_Id = id;
            m_Num = num;
        }
    }
}
