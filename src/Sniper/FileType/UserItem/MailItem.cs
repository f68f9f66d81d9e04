/*
 * Mail record built from a CCMailItem message or another MailItem, and refreshed in place with
 * UpdateData. Both copy paths create or clear the attachment list before reading the source, so
 * the list is never null, and all assignments sit in a try/catch that logs errors instead of
 * throwing.
 */
using UnityEngine;
using System.Collections.Generic;
using static Item;
using Sniper.ProtoBuf;

namespace Sniper.FileType.UserItem
{
    public class MailItem
    {
        public int                  m_Type;               // 邮件类型
        public long                 m_MailId;             // 邮件id
        public string               m_Subject;            // 邮件主题
        public string               m_Content;            // 邮件内容
        public List<ComItem>        list_Attachment;      // 附件列表
        public string               m_SenderId;           // 发送者id
        public string               m_SenderName;         // 发送者名字
        public long                 m_ValidEt;            // 有效结束时间
        public int                  m_DeleteType;         // 是否自动删除
        public int                  m_State;              // 邮件状态
        /// <summary>
        /// From a message this is whether any attachments exist; the MailItem copies take the
        /// stored flag as is.
        /// </summary>
        public bool                 hasAttachment;        // 是否还有附件

        public MailItem()
        {
            list_Attachment = new List<ComItem>();
        }

        public MailItem(MailItem mailItem)
        {
            try
            {
                // Created before the source is read, so even a null source leaves an empty list
                // rather than null.
                list_Attachment = new List<ComItem>();

                m_Type = mailItem.m_Type;
                m_MailId = mailItem.m_MailId;
                m_Subject = mailItem.m_Subject;
                m_Content = mailItem.m_Content;
                // AddRange puts the elements into this object's own list, so adding or removing
                // attachments later affects only one of the two lists.
                list_Attachment.AddRange(mailItem.list_Attachment);
                m_SenderId = mailItem.m_SenderId;
                m_SenderName = mailItem.m_SenderName;
                m_ValidEt = mailItem.m_ValidEt;
                m_DeleteType = mailItem.m_DeleteType;
                m_State = mailItem.m_State;
                hasAttachment = mailItem.hasAttachment;
            }
            catch (System.Exception ex)
            {
                Debug.LogError("MailItem error!!! " + ex.Message);
            }
        }

        public MailItem(CCMailItem ccMailItem)
        {
            try
            {
                list_Attachment = new List<ComItem>();

                m_Type = ccMailItem.Type;
                m_MailId = ccMailItem.MailId;
                m_Subject = ccMailItem.Subject;
                m_Content = ccMailItem.Content;
                // Each attachment becomes a new ComItem; an exception here leaves the list with
                // those converted so far and the later fields at defaults.
                foreach (var ccItem in ccMailItem.AttachmentList)
                {
                    list_Attachment.Add(new ComItem(ccItem));
                }
                m_SenderId = ccMailItem.SenderId;
                m_SenderName = ccMailItem.SenderName;
                m_ValidEt = ccMailItem.ValidEt;
                m_DeleteType = ccMailItem.DeleteType;
                m_State = ccMailItem.State;
                // Taken from AttachmentCount, not from the converted list.
                hasAttachment = ccMailItem.AttachmentCount > 0;

            }
            catch (System.Exception ex)
            {
                Debug.LogError("CCMailItem error!!! " + ex.Message);
            }
        }

        public void UpdateData(MailItem mailItem)
        {
            try
            {
                // Clearing first makes the update replace attachments instead of appending; with a
                // null source the Clear still runs, so the list ends up empty while every other
                // field keeps its old value.
                list_Attachment.Clear();

                m_Type = mailItem.m_Type;
                m_MailId = mailItem.m_MailId;
                m_Subject = mailItem.m_Subject;
                m_Content = mailItem.m_Content;
                list_Attachment.AddRange(mailItem.list_Attachment);
                m_SenderId = mailItem.m_SenderId;
                m_SenderName = mailItem.m_SenderName;
                m_ValidEt = mailItem.m_ValidEt;
                m_DeleteType = mailItem.m_DeleteType;
                m_State = mailItem.m_State;
                hasAttachment = mailItem.hasAttachment;
            }
            catch (System.Exception ex)
            {
                Debug.LogError(" MailItem UpdateData error !!! " + ex.Message);
            }
        }

        public void UpdateData(CCMailItem ccMailItem)
        {
            try {
                // Same replace-not-append rule; a failure while converting attachments leaves the
                // remaining fields with their previous values.
                list_Attachment.Clear();

                m_Type = ccMailItem.Type;
                m_MailId = ccMailItem.MailId;
                m_Subject = ccMailItem.Subject;
                m_Content = ccMailItem.Content;
                foreach (var ccItem in ccMailItem.AttachmentList)
                {
                    list_Attachment.Add(new ComItem(ccItem));
                }
                m_SenderId = ccMailItem.SenderId;
                m_SenderName = ccMailItem.SenderName;
                m_ValidEt = ccMailItem.ValidEt;
                m_DeleteType = ccMailItem.DeleteType;
                m_State = ccMailItem.State;
                hasAttachment = ccMailItem.AttachmentCount > 0;

            }
            catch (System.Exception ex)
            {
                Debug.LogError(" CCMailItem UpdateData error !!! " + ex.Message);
            }
        }
    }
}
