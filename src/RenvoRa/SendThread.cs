using System;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;

namespace RenvoRa
{
    /// <summary>
    /// 发送线程: takes the messages NetSocketMgr.Send queued (on the main thread) and writes them as NetMessage.PackWithLength frames
    /// </summary>
    public class SendThread
    {
        private Thread m_Thread;
        private NetworkStream m_NetWorkStream;
        private Queue<NetMessage> m_Messages;
        private volatile bool m_Processing = true;

        public SendThread(Queue<NetMessage> messages, NetworkStream networkStream)
        {
            this.m_Messages = messages;
            this.m_NetWorkStream = networkStream;
        }

        public bool IsProcessing
        {
            get { return m_Processing; }
        }

        public void Start()
        {
            m_Thread = new Thread(OnProcess);
            m_Thread.IsBackground = true;
            m_Thread.Start();
        }

        private void OnProcess()
        {
            while (m_Processing)
            {
                NetMessage netMsg = null;
                lock (m_Messages)
                {
                    if (m_Messages.Count > 0)
                    {
                        netMsg = m_Messages.Dequeue();
                    }
                }
                if (netMsg == null)
                {
                    Thread.Sleep(10);
                    continue;
                }

                try
                {
                    byte[] frame = netMsg.PackWithLength();
                    m_NetWorkStream.Write(frame, 0, frame.Length);
                    m_NetWorkStream.Flush();
                }
                catch (Exception e)
                {
                    m_Processing = false;
                    DebuggerUtil.LogError("[***SendThread***]: exception=" + e.ToString());
                }
            }
        }

        public void Close()
        {
            m_Processing = false;
        }
    }
}
