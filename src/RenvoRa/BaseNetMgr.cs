/*
 * Wraps a NetSocketMgr for game code: connection calls are forwarded to it, and Update drains its
 * receive queue and hands each message to message callbacks. Callbacks live in a registered list
 * plus one separately set callback, and each one's Accept decides by message code whether it gets
 * a message, so one message can reach several handlers. ConnectSuccess and ConnectFailed are hooks
 * that the socket manager calls from its asynchronous connect and DNS callbacks rather than from
 * Update.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RenvoRa
{

    public class BaseNetMgr
    {
        protected NetSocketMgr m_NetSocketMgr;
        protected List<INetMessageCallback> m_MsgCallbacks;
        protected INetMessageCallback m_MsgCallback;

        public delegate void Delegate_BaseNetMgr();

        public BaseNetMgr()
        {
            this.m_NetSocketMgr = new NetSocketMgr(this);
            m_MsgCallbacks = new List<INetMessageCallback>();
        }

        public bool Connect(string server, int port, System.Net.Sockets.ProtocolType type)
        {
            // True means an attempt was started; the outcome arrives later through ConnectSuccess
            // or ConnectFailed.
            return this.m_NetSocketMgr.Connect(server, port, type);
        }

        public void Close()
        {
            this.m_NetSocketMgr.Close();
        }

        public virtual void ConnectSuccess()
        {
           
        }

        public virtual void ConnectFailed()
        {
            
        }

        public virtual void Update()
        {
            HandleMessage();
        }

        /// <summary>
        /// After this no message is dispatched until callbacks are registered or set again.
        /// </summary>
        public void Dispose()
        {
            Close();
            m_MsgCallbacks.Clear();
            m_MsgCallback = null;
        }
        private void HandleMessage()
        {
            NetMessage netmsg = null;
            // Loops until the queue is empty, so everything received before and during this call
            // is dispatched now; list callbacks always run before the single callback.
            while ((netmsg = m_NetSocketMgr.OnMessage()) != null)
            {
                for (int i = 0; i < m_MsgCallbacks.Count; i++)
                {
                    if (m_MsgCallbacks[i].Accept(netmsg.msgCode))
                    {
                        m_MsgCallbacks[i].HandleMessage(netmsg);
                    }
                }

                if (m_MsgCallback != null && m_MsgCallback.Accept(netmsg.msgCode))
                {
                    m_MsgCallback.HandleMessage(netmsg);
                }
            }
        }

        public INetMessageCallback RegisterMsgCallBack(INetMessageCallback callback)
        {
            // Duplicates are ignored; the argument is returned either way so the caller can keep
            // it.
            if(m_MsgCallbacks.Contains(callback))
            {
                return callback;
            }
            m_MsgCallbacks.Add(callback);
            return callback;
        }

        public void UnRegisterMsgCallBack(INetMessageCallback callback)
        {
            m_MsgCallbacks.Remove(callback);
        }

        public INetMessageCallback SetMsgCallback(INetMessageCallback callback)
        {
            // Replaces any earlier single callback; null turns it off.
            m_MsgCallback = callback;
            return callback;
        }

        public bool _IsConnected()
        {
            return this.m_NetSocketMgr.Connected;
        }

        public void SetConnectFinish(Delegate_BaseNetMgr onConnectFinish)
        {
            this.m_NetSocketMgr.delegate_OnConnectFinish = onConnectFinish;
        }
    }
}
