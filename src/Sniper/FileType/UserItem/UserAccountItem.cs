/*
 * Holds a player's account id, token and three third-party binding fields. They are filled by
 * copying another item or by reading a CCUserAccount message. An unbound field holds the sentinel
 * string "nil", and the IsBind checks treat null, empty and "nil" alike as unbound. ResetData
 * restores the state the parameterless constructor sets up.
 */
using Sniper.ProtoBuf;
using UnityEngine;

namespace Sniper.FileType.UserItem
{
    public class UserAccountItem
    {
        public string m_Id = string.Empty;
        public string m_Token = string.Empty;
        public string m_SocialId;
        public string m_MailAddr;
        public string m_PhoneMo;
        /// <summary>
        /// nil is the sentinel that the binding fields take when unset, and the IsBind checks and
        /// GetRealSocialId compare against it.
        /// </summary>
        static string fb_pre = "fb_", gg_pre = "gg_", nil = "nil";
        public UserAccountItem()
        {
            m_Id = string.Empty;
            m_Token = string.Empty;
            m_SocialId =nil;
            m_MailAddr = nil;
            m_PhoneMo = nil;
        }    

        /// <summary>
        ///使用新的游戏帐号来初始化账号数据
        /// </summary>
        /// <param name="userAccountItem"></param>
        public UserAccountItem(UserAccountItem userAccountItem)
        {
            // A null source throws at the first read, and the error is only logged. The item then
            // keeps empty m_Id and m_Token but null binding fields, because only those two fields
            // have initializers.
            try
            {
                m_Id = userAccountItem.m_Id;
                m_Token = userAccountItem.m_Token;
                m_SocialId = userAccountItem.m_SocialId;
                m_MailAddr = userAccountItem.m_MailAddr;
                m_PhoneMo = userAccountItem.m_PhoneMo;
            }
            catch (System.Exception ex) { Debug.LogError("UserAccountItem  error !!! " + ex.Message); }
        }
        /// <summary>
        ///使用服务端拉取的账号数据来初始化账号数据
        /// </summary>
        /// <param name="ccUserAccount"></param>
        public UserAccountItem(Sniper.ProtoBuf.CCUserAccount ccUserAccount)
        {
            try
            {
                m_Id = ccUserAccount.Id;
                m_Token = ccUserAccount.Token;

                // Without a third account, the three binding fields stay null rather than "nil".
                if (ccUserAccount.HasThirdAccount)
                {
                    m_SocialId = ccUserAccount.ThirdAccount.SocialId;
                    m_MailAddr = ccUserAccount.ThirdAccount.MailAddr;
                    m_PhoneMo = ccUserAccount.ThirdAccount.PhoneNo;
                }
            }
            catch (System.Exception ex) { Debug.LogError("UserAccountItem  error !!! " + ex.Message); }
        }

        /// <summary>
        /// 使用新的游戏帐号来初始化游戏数据
        /// </summary>
        /// <param name="userAccountItem"></param>
        public void UpdateData(UserAccountItem userAccountItem)
        {
            // A null source throws before any assignment, so all fields keep their current values.
            try
            {
                m_Id = userAccountItem.m_Id;
                m_Token = userAccountItem.m_Token;
                m_SocialId = userAccountItem.m_SocialId;
                m_MailAddr = userAccountItem.m_MailAddr;
                m_PhoneMo = userAccountItem.m_PhoneMo;
            }
            catch (System.Exception ex) { Debug.LogError("UserAccountItem UpdateData  error !!! " + ex.Message); }
        }

        /// <summary>
        /// 使用服务端拉取的账号数据来初始化账号数据
        /// </summary>
        /// <param name="ccUserAccount"></param>
        public void UpdateData(Sniper.ProtoBuf.CCUserAccount ccUserAccount)
        {
            try
            {           
                m_Id = ccUserAccount.Id;
                m_Token = ccUserAccount.Token;

                // With no third account in the message, the previous binding values are kept
                // rather than cleared.
                if (ccUserAccount.HasThirdAccount)
                {
                    m_SocialId = ccUserAccount.ThirdAccount.SocialId;
                    m_MailAddr = ccUserAccount.ThirdAccount.MailAddr;
                    m_PhoneMo = ccUserAccount.ThirdAccount.PhoneNo;
                }
            }
            catch (System.Exception ex) { Debug.LogError("UserAccountItem  UpdateData error !!! " + ex.Message); }
        }
      
        /// <summary>
        /// Strips the prefix up to the first underscore, so "fb_12345" gives "12345" and "gg_a_b"
        /// gives only "a". A value with no underscore makes the index read throw.
        /// </summary>
        public string GetRealSocialId()
        {
            if (string.IsNullOrEmpty(m_SocialId) || m_SocialId.Equals(nil))
            {
                return nil;
            }
            string[] spiltStr = m_SocialId.Split('_');
            return spiltStr[1];
        }

        /// <summary>
        /// Returns the item to the state the parameterless constructor produces.
        /// </summary>
        public void ResetData()
        {           
            m_Id = string.Empty;
            m_Token = string.Empty;
            m_SocialId = nil;
            m_MailAddr = nil;
            m_PhoneMo = nil;
        }

        /// <summary>
        /// Any value other than null, empty or "nil" counts, whatever its prefix.
        /// </summary>
        public bool IsBindFackbook()
        {
            if (string.IsNullOrEmpty(m_SocialId) || nil.Equals(m_SocialId)) {
                return false;        
            }  
            return true;
        }

        public bool IsBindEmail()
        {
            if (string.IsNullOrEmpty( m_MailAddr)||nil.Equals(m_MailAddr))
            {
                return false;
            }
            return true;
        }

        public bool IsBindPhone()
        {
            if (string.IsNullOrEmpty(m_PhoneMo)|| nil.Equals(m_PhoneMo))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True only when none of the three bindings is set.
        /// </summary>
        public bool IsNotBindAnyThirdAct()
        {
            if (IsBindFackbook()||IsBindEmail()||IsBindPhone())
            {
                return false;
            }
            return true;
        }
    }
}
