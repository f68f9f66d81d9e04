/*
 * Reads length-prefixed frames from a NetworkStream on a background thread and appends each one as
 * a NetMessage to a queue shared with NetSocketMgr. Each frame is a 2-byte length, an 8-byte
 * transaction id, a 4-byte message code and a body, and the length counts the id, code and body
 * but not itself. The loop sleeps while no data is waiting. It stops for good when the peer
 * closes, a body is cut short, an exception is thrown or Close clears m_Processing.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Collections;
using System.Collections.Generic;

namespace RenvoRa
{
    public class ReceiveThread
    {
        /// <summary>
        /// Fixed-size header buffers, reused and zeroed for every frame; only the body gets a new
        /// array per message, so each NetMessage keeps its own content.
        /// </summary>
        private byte[] lengthBytes = new byte[2];
        private byte[] transcationIdBytes = new byte[8];
        private byte[] msgCodeBytes = new byte[4];
        /// <summary>
        /// 正文
        /// </summary>
        private byte[] contentBytes;

        private Thread m_Thread;
        private NetworkStream m_NetWorkStream;
        private Queue<NetMessage> m_Messages;
        /// <summary>
        /// Cleared by Close from another thread or by the loop itself; once it is false the thread
        /// ends, and this class never restarts it.
        /// </summary>
        private bool m_Processing = true;

        public ReceiveThread(Queue<NetMessage> messages, NetworkStream networkStream)
        {
            this.m_Messages = messages;
            this.m_NetWorkStream = networkStream;
        }

        #region state
        public bool IsProcessing
        {
            get { return m_Processing; }
        }
        #endregion

        public void Start()
        {
            m_Thread = new Thread(OnProcess);
            // A background thread does not keep the process alive if it is still blocked in Read
            // at exit.
            m_Thread.IsBackground = true;
            m_Thread.Start();
        }

        private void OnProcess()
        {
            while (m_Processing)
            {
                try
                {
                    if (!m_NetWorkStream.DataAvailable)
                    {
                        // Poll reporting readable while no bytes are available means the peer has
                        // closed the connection, so the loop ends instead of sleeping forever.
                        if (m_NetWorkStream.Socket.Poll(0, SelectMode.SelectRead) && !m_NetWorkStream.DataAvailable)
                        {
                            m_Processing = false;    //对端已关闭连接
                            break;
                        }
                        Thread.Sleep(20);    //不设置休眠可能导致线程间的内存流喂
                        continue;
                    }

                    //#1.接收总长度
                    int readSize = -1;
                    int offset = 0;
                    Array.Clear(lengthBytes, 0, 2);
                    while (offset < 2 && (readSize = m_NetWorkStream.Read(lengthBytes, offset, 2 - offset)) > 0)
                    {
                        offset += readSize;
                    }
                    // Subtracting 8 and 4 leaves only the body size: a length field of 20 gives an
                    // 8-byte body, and 12 gives an empty body.
                    int length = NetUtils.byteArrayToShort(lengthBytes) - 8 - 4;       //sizeof(long);    sizeof(int);
                    if(!m_Processing)
                    {
                        break;
                    }
                    // A length field under 12 is skipped after only its 2 bytes are consumed, and
                    // the next pass reads the following 2 bytes as a new length.
                    if(length < 0)
                    {
                        continue;
                    }

                    //#2.接收事务id
                    readSize = -1;
                    offset = 0;
                    Array.Clear(transcationIdBytes, 0, 8);
                    while (offset < 8 && (readSize = m_NetWorkStream.Read(transcationIdBytes, offset, 8 - offset)) > 0)
                    {
                        offset += readSize;
                    }
                    long transcationId = NetUtils.byteArrayToLong(transcationIdBytes);
                    if (!m_Processing)
                    {
                        break;
                    }

                    //#3.接收协议号
                    readSize = -1;
                    offset = 0;
                    Array.Clear(msgCodeBytes, 0, 4);
                    while (offset < 4 && (readSize = m_NetWorkStream.Read(msgCodeBytes, offset, 4 - offset)) > 0)
                    {
                        offset += readSize;
                    }
                    int msgCode = NetUtils.byteArrayToInt(msgCodeBytes);
                    if(!m_Processing)
                    {
                        break;
                    }

                    //**. 获取协议包体
                    if (length > 0)
                    {
                        //#4.接收正文内容
                        contentBytes = new byte[length];
                        readSize = -1;
                        offset = 0;
                        // Read returns 0 when the stream ends, which leaves offset below length.
                        while ((readSize = m_NetWorkStream.Read(contentBytes, offset, length - offset)) > 0)
                        {
                            if (!m_Processing)
                            {
                                break;
                            }
                            offset += readSize;

                            if (offset == length)
                            {
                                break;
                            }
                        }

                        // A partial body cannot be resynchronised, so the thread stops rather than
                        // queue a truncated message.
                        if (!m_Processing || offset < length)
                        {
                            m_Processing = false;
                            break;
                        }
                        NetMessage netMsg = new NetMessage(transcationId, msgCode, contentBytes);
                        enqueueMsg(netMsg);
                    }
                    else
                    {
                        // A frame with no body yields a message whose content is null, not an
                        // empty array.
                        NetMessage netMsg = new NetMessage(transcationId,msgCode, null);
                        enqueueMsg(netMsg);
                    }
                }
                catch(Exception e)
                {
                    // Any read error, including the stream being closed by NetSocketMgr during
                    // shutdown, ends the loop.
                    m_Processing = false;
                    DebuggerUtil.LogError("[***ReceiveThread***]: exception=" + e.ToString());
                }
            }
      
        }

        /// <summary>
        /// Locks the queue object itself, which is the same lock NetSocketMgr.OnMessage takes
        /// before dequeuing.
        /// </summary>
        public void enqueueMsg(NetMessage netMsg)
        {
            lock (m_Messages)
            {
                m_Messages.Enqueue(netMsg);
            }
        }

        public void Close()
        {
            // Only sets the flag. The loop sees it between reads, so a thread blocked in Read
            // waits until data arrives or the stream is closed.
            m_Processing = false;
        }
    }
}
