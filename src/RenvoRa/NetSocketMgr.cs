/*
 * Manages one socket connection for a BaseNetMgr. Connect stores the server, port and protocol,
 * then starts an asynchronous connect in one of two ways: it resolves the host by DNS and picks
 * one address at random, or it parses the server string as an IP literal. When the connect
 * callback succeeds, it wraps the socket in a NetworkStream and starts a SendThread and a
 * ReceiveThread, which share this object's two message queues. Callers push outgoing messages with
 * Send and poll incoming ones with OnMessage. Close stops both threads before closing the stream
 * and socket, then sets the state back to NONE.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Collections;
using System.Collections.Generic;

namespace RenvoRa
{
    /// <summary>
    /// 基于SOCKET的网络管理 
    /// </summary>
    public class NetSocketMgr
    {
        private BaseNetMgr m_BaseNetMgr;
        //socket
        private ProtocolType m_ProtocolType;
        /// <summary>
        /// Result of the last successful DNS lookup. It is kept so ReConnect can pick an address
        /// without resolving again, and it is set back to null whenever the lookup or the connect
        /// that follows it throws.
        /// </summary>
        private IPHostEntry m_HostEntry = null;

        private Socket m_Socket = null;
        private NetworkStream m_netWorkStream;

        //message
        private Queue<NetMessage> m_SendMessages;
        /// <summary>
        /// Both queues are handed by reference to the worker threads. Send and the receive thread
        /// lock on these queue objects themselves.
        /// </summary>
        private Queue<NetMessage> m_ReceiveMessages;
        private SendThread m_SendThread;
        private ReceiveThread m_ReceiveThread;
        /// <summary>
        /// Invoked at the end of ConnectSuccess, on the socket callback thread, after BaseNetMgr
        /// has already been told.
        /// </summary>
        public BaseNetMgr.Delegate_BaseNetMgr delegate_OnConnectFinish;

        //server
        private string m_Server = string.Empty;
        private int m_Port = 5678;

        //about connect
        private ConnectState m_ConnectState = ConnectState.NONE;

        /// <summary>
        /// Held while starting a connect and while handling its callback, so that the CONNNECTING
        /// check, Close and the state change after EndConnect never interleave.
        /// </summary>
        private object locker = new object();

        public NetSocketMgr(BaseNetMgr baseNetMgr)
        {
            this.m_BaseNetMgr = baseNetMgr;
            m_SendMessages = new Queue<NetMessage>();
            m_ReceiveMessages = new Queue<NetMessage>();
        }

        #region state
        public bool Connected
        {
            get
            {
                // Reads the socket's own flag rather than m_ConnectState, and is false while no
                // socket has been created.
                return m_Socket == null ? false : m_Socket.Connected;
            }
        }

        private bool IsConnectedSuccess
        {
            get
            {
                return m_ConnectState == ConnectState.CONNECTEDSUCESS;
            }
        }
        #endregion

        #region connect
        public bool Connect(string server, int port, ProtocolType type)
        {
            this.m_Server = server;
            this.m_Port = port;
            this.m_ProtocolType = type;
            // Stores the target first so that ReConnect can repeat the same attempt later.
            return _Connect();
        }

        public bool ReConnect()
        {
            // Uses whatever server, port and protocol the last Connect stored; before any Connect
            // the server is empty, so IPAddress.Parse throws and false is returned.
            return _Connect();
        }

        private bool _Connect()
        {
            try
            {
                // Only this exact host name goes through DNS, and a cached entry skips the lookup;
                // any other server string must be an IP address literal.
                if( m_Server == "gameserver.example")
                {
                    if (m_HostEntry != null)
                        return AsyncConnectByHostEntry();
                    return AsyncGetHostEntry(m_Server);
                }
                else
                {
                    // Throws on a string that is not an IP address; the catch below logs it and
                    // the method returns false.
                    IPAddress ip = IPAddress.Parse(m_Server);
                    return AsyncConnect(ip);
                }

            }
            catch (Exception e)
            {
                DebuggerUtil.Log("[ *** NetSocketMgr *** ]:**** connect error **** e:" + e.ToString());
            }
            return false;
        }

        public bool AsyncGetHostEntry(string hostname)
        {
            try
            {
                // Returns true as soon as the lookup is queued; whether the connect succeeds is
                // reported later through BaseNetMgr.ConnectSuccess or ConnectFailed.
                Dns.BeginGetHostEntry(hostname, GetHostEntryCallback, this);

                return true;
            }
            catch (Exception e)
            {
                m_HostEntry = null;
                DebuggerUtil.Log("[ *** NetSocketMgr *** ]:**** dns error **** e:" + e.ToString());
            }
            return false;
        }

        public void GetHostEntryCallback(IAsyncResult ar)
        {
            try
            {
                // Runs on a thread-pool thread. A false result from AsyncConnectByHostEntry means
                // no connect was started, so failure is reported here because no connect callback
                // will follow.
                m_HostEntry = Dns.EndGetHostEntry(ar);
                if (!AsyncConnectByHostEntry())
                    m_BaseNetMgr.ConnectFailed();
            }
            catch (Exception e)
            {
                m_HostEntry = null;
                m_BaseNetMgr.ConnectFailed();
                DebuggerUtil.Log("[ *** NetSocketMgr *** ]:**** connect error **** e:" + e.ToString());
            }
        }

        private bool AsyncConnectByHostEntry()
        {
            if (null == m_HostEntry)
                return false;
            int count = m_HostEntry.AddressList.Length;
            for (int i = 0; i < count; i++)
            {
                DebuggerUtil.Log(" ip" + i + " =" + m_HostEntry.AddressList[i].ToString());
            }

            Random random = new Random();
            // The upper bound of Random.Next is exclusive, so with three addresses the index is 0,
            // 1 or 2.
            IPAddress ip = m_HostEntry.AddressList[random.Next(0, count)];
            DebuggerUtil.Log("select ip=" + ip.ToString());

            return AsyncConnect(ip);
        }

        private bool AsyncConnect(IPAddress ip)
        {
            lock (locker)
            {
                return DoAsyncConnect(ip);
            }
        }

        private bool DoAsyncConnect(IPAddress ip)
        {
            // A second request while one is pending counts as success without starting another.
            // Otherwise Close tears down any previous threads, stream and socket and resets the
            // state to NONE before a new socket is made.
            if (m_ConnectState == ConnectState.CONNNECTING)
            {
                DebuggerUtil.Log("[ *** NetSocketMgr *** ]:**** connecting....");
                return true;
            }
            //重新连接前先关闭这次未完成或者已完成的连接  
            Close();

            try
            {
                IPEndPoint endPoint = new IPEndPoint(ip, m_Port);
                m_Socket = new Socket(ip.AddressFamily, SocketType.Stream, m_ProtocolType);
                // The state must be CONNNECTING before BeginConnect, because the callback only
                // accepts the result while it still is.
                m_ConnectState = ConnectState.CONNNECTING;
                //开始连接
                m_Socket.BeginConnect(endPoint, ConnectCallback, this);

                DebuggerUtil.Log("[ *** NetSocketMgr *** ]: start connect ip=" + ip.ToString());

                return true;
            }
            catch (Exception e)
            {
                DebuggerUtil.Log("[ *** NetSocketMgr *** ]:**** connect error **** e:" + e.ToString());
            }
            return false;
        }

        private void ConnectCallback(IAsyncResult ar)
        {
            lock (locker)
            {
                DoConnectCallback(ar);
            }
        }

        /// <summary>
        /// 连接成功回调
        /// </summary>
        private void ConnectSuccess()
        {
            // Both worker threads use this stream over the connected socket. BaseNetMgr is
            // notified before the state becomes CONNECTEDSUCESS and before the delegate runs.
            m_netWorkStream = new NetworkStream(m_Socket);

            m_SendThread = new SendThread(m_SendMessages, m_netWorkStream);
            m_SendThread.Start();
            m_ReceiveThread = new ReceiveThread(m_ReceiveMessages, m_netWorkStream);
            m_ReceiveThread.Start();

            m_BaseNetMgr.ConnectSuccess();

            m_ConnectState = ConnectState.CONNECTEDSUCESS;
            DebuggerUtil.LogInfo("[ **** NetSocketMgr **** ]:**** connect susccess ****");
            if (delegate_OnConnectFinish != null)
                delegate_OnConnectFinish();
        }

        private void DoConnectCallback(IAsyncResult ar)
        {
            try
            {
                m_Socket.EndConnect(ar);
                // If Close ran between BeginConnect and this callback, the state is NONE, so a
                // late success is logged and dropped instead of starting threads.
                if (m_ConnectState == ConnectState.CONNNECTING)
                {
                    //这里Socket是连接成功的
                    this.ConnectSuccess();
                }
                else
                {
                    DebuggerUtil.LogError("[ *** NetSocketMgr *** ]:**** connect callback discard, not connecting!");
                }
            }
            catch (Exception e)
            {
                // EndConnect throws on a failed connect. The state is left at CONNECTEDFAILED, so
                // the next attempt is not turned away by the CONNNECTING check.
                m_BaseNetMgr.ConnectFailed();

                m_ConnectState = ConnectState.CONNECTEDFAILED;
                DebuggerUtil.LogError("[ *** NetSocketMgr *** ]:**** connect callback error **** e:" + e.ToString());
            }
        }
        #endregion

        #region close
        /// <summary>
        /// 主动关闭 
        /// </summary>
        public void Close()
        {
            //断开连接需要关闭当前线程      
            CloseThread();
            //断开Socket连接      
            CloseSocket();

            // NONE lets DoAsyncConnect start afresh; the thread fields keep their old objects, so
            // a later Close calls Close on them again.
            m_ConnectState = ConnectState.NONE;
        }

        private void CloseThread()
        {
            if (m_SendThread != null)
                m_SendThread.Close();
            if (m_ReceiveThread != null)
                m_ReceiveThread.Close();
        }

        private void CloseSocket()
        {
            if (m_netWorkStream != null)
                m_netWorkStream.Close();
            if (m_Socket != null)
                m_Socket.Close();
        }
        #endregion

        public void Dispose()
        {
            // Clearing the queues drops any messages not yet sent or not yet taken by OnMessage.
            Close();
            if (m_SendMessages != null)
                m_SendMessages.Clear();
            if (m_ReceiveMessages != null)
                m_ReceiveMessages.Clear();
        }

        public void Send(NetMessage message)
        {
            // Locks the same queue object that the send thread was given.
            lock (m_SendMessages)
            {
                m_SendMessages.Enqueue(message);
            }
        }

        public NetMessage OnMessage()
        {
            // Returns null when nothing is queued, so callers poll this instead of being called
            // back.
            if (m_ReceiveMessages.Count < 1)
                return null;
            lock (m_ReceiveMessages)
            {
                return m_ReceiveMessages.Dequeue();
            }
        }
    }
}
