/*
 * Answers mail badge counts from the cached mail list and fetches that list on demand. Both
 * counters read PlayerComData.ExMailItems only once the mail response state is RESPONSE_OK, and
 * return 0 otherwise. SendMsg sends a mail request only when the state is neither RESPONSE_OK nor
 * RUNNING, so after an OK response no further request comes from here and counts keep using the
 * cached list.
 */
using Sniper.Util;


namespace Sniper.Mgr{                                                                  //邮件管理器
    public class MailMgr : BaseMgr<MailMgr>
    {
        #region Instance Function
        public MailMgr() { }

        private PlayerComData Game_PlayerComData { get { return GameData.Instance().PlayerComData; } }
        private NetData Game_NetData { get { return GameData.Instance().NetData; } }
        private NetMgr m_NetMgr { get { return SniperNetWork.Instance.NetMgr; } }

        /// <summary>
        /// 获得新的附件邮件
        ///  <para> GetNew_HasAttachment </para>
        /// </summary>
        /// <returns></returns>
        public int GetMail_HasAttachment()
        {
            int cnt = 0;
            // Counts mails that have an attachment and whose state is not mail_state_reward.
            // Example: three attachment mails, one already in reward state, gives 2.
            if (Game_NetData.Event_CCGetMailsResponse.Real_NetDataState == NetDataState.RESPONSE_OK)
            {
                for (int i = 0, count = Game_PlayerComData.ExMailItems.Count; i < count; i++)
                {
                    if (Game_PlayerComData.ExMailItems[i].m_MailItem.hasAttachment
                        && Game_PlayerComData.ExMailItems[i].m_MailItem.m_State != (int)State.MailState.mail_state_reward)
                    {
                        cnt++;
                    }
                }
            }
            else
            {
                // Before the response is OK, the count stays 0 and a request is triggered instead.
                SendMsg();
            }

            return cnt;
        }

        /// <summary>
        /// 返回未读邮件个数
        /// </summary>
        /// <returns></returns>
        public int GetMail_UnRead()
        {
			// Sends first, so the list is requested even when the count below ends up 0. SendMsg
			// itself does nothing while a request is RUNNING or after an OK response.
			SendMsg();
			
            int cnt = 0;
            if (Game_NetData.Event_CCGetMailsResponse.Real_NetDataState == NetDataState.RESPONSE_OK)
            {
                for (int i = 0, count = Game_PlayerComData.ExMailItems.Count; i < count; i++)
                {
                    // Only mails in mail_state_unread are counted; attachments play no part here.
                    if (Game_PlayerComData.ExMailItems[i].m_MailItem.m_State == (int)State.MailState.mail_state_unread)
                    {
                        cnt++;
                    }
                }
            }
            else
            {
                SendMsg();
            }
            return cnt;
        }

        public void SendMsg()
        {
            // Handle_Request is called on the response record before the request goes out, so the
            // record is updated first.
            if (Game_NetData.Event_CCGetMailsResponse.Real_NetDataState != NetDataState.RESPONSE_OK
                && Game_NetData.Event_CCGetMailsResponse.Real_NetDataState != NetDataState.RUNNING)
            {            
                Game_NetData.Event_CCGetMailsResponse.Handle_Request();
                m_NetMgr.SendGetMailsRequest();
            }
        }
        #endregion
    }
}
