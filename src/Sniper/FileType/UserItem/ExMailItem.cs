/*
 * Pairs a mail record with its sender's base user data and fills both from a CCExMailItem message
 * or from another ExMailItem. Both members are created before any message data is applied, so the
 * constructors leave them non-null even when the message lacks a part. UpdateData then writes into
 * those existing instances. Compare puts state-0 mails first and, within each state, higher mail
 * ids above lower ones.
 */
using System;
using Sniper.ProtoBuf;
using Sniper.FileType.ConfigItem;

namespace Sniper.FileType.UserItem
{
    public class ExMailItem
    {
        public MailItem m_MailItem;
        public UserBaseItem m_UserBaseItem;
        public bool isDeleteState;

        public ExMailItem() 
        {
            m_MailItem = new MailItem();
            m_UserBaseItem = new UserBaseItem();
        }

        public ExMailItem(ExMailItem exMailItem)
        {
            try
            {
                // New instances are built from the source's members, so this object does not share
                // them with the source.
                m_MailItem = new MailItem(exMailItem.m_MailItem);
                m_UserBaseItem = new UserBaseItem(exMailItem.m_UserBaseItem);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("ExMailItem error !!! " + e.Message);
            }
        }

        public ExMailItem(CCExMailItem ccExMailItem)
        {
            try
            {
                m_MailItem = new MailItem();
                m_UserBaseItem = new UserBaseItem();

                // An absent item only logs and keeps the empty default created above; an absent
                // sender silently keeps its default.
                if (ccExMailItem.HasItem)
                    m_MailItem.UpdateData(ccExMailItem.Item);
                else
                    UnityEngine.Debug.Log("CCExMailItem item is null");

                if (ccExMailItem.HasSenderBaseData)
                    m_UserBaseItem.UpdateData(ccExMailItem.SenderBaseData);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("CCExMailItem error !!! " + e.Message);
            }
            
        }

        public void UpdateData(ExMailItem exMailItem)
        {
            try
            {
                // This updates in place, so references to m_MailItem or m_UserBaseItem held
                // elsewhere see the new values.
                m_MailItem.UpdateData(exMailItem.m_MailItem);
                m_UserBaseItem.UpdateData(exMailItem.m_UserBaseItem);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("ExMailItem UpdateData error !!! " + e.Message);
            }
        }

        public void UpdateData(CCExMailItem ccExMailItem)
        {
            try
            {
                if (ccExMailItem.HasItem)
                    m_MailItem.UpdateData(ccExMailItem.Item);
                else
                    UnityEngine.Debug.Log("CCExMailItem item is null");
                
                if (ccExMailItem.HasSenderBaseData)
                    m_UserBaseItem.UpdateData(ccExMailItem.SenderBaseData);
                else
                    UnityEngine.Debug.Log("CCExMailItem SenderBaseData is null");
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("CCExMailItem UpdateData error !!! " + e.Message);
            }
        }

        //排序
        public static int Compare(ExMailItem a, ExMailItem b)
        {
            // Example: (state 0, id 5), (state 1, id 9) and (state 0, id 7) sort as id 7, id 5, id
            // 9. Equal state and equal id return 0.
            if (a.m_MailItem.m_State == 0 && b.m_MailItem.m_State != 0)
            {
                return -1;
            }
            else if (a.m_MailItem.m_State != 0 && b.m_MailItem.m_State == 0)
            {
                return 1;
            }
            
            if (a.m_MailItem.m_MailId > b.m_MailItem.m_MailId)
            {
                return -1;
            }
            else if (a.m_MailItem.m_MailId < b.m_MailItem.m_MailId)
            {
                return 1;
            }
            
            return 0;
        }
    }
}
