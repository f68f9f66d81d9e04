namespace RenvoRa
{
    /// <summary>
    /// 等待回复的请求: NetMgr.Request keeps one per request until its response (request code + 1000) arrives or its time runs out
    /// </summary>
    public class WaittingResponseMessage
    {
        public NetMessage message;
        /// <summary> the wait/time-out class the sender passed to NetMgr.Request </summary>
        public int waitType;
        /// <summary> seconds to wait </summary>
        public float timeOut;
        /// <summary> Time.realtimeSinceStartup of the last send </summary>
        public float sendTime;
        public int sendCount;

        private NetMgr m_NetMgr;

        public WaittingResponseMessage(NetMgr netMgr, NetMessage message, int waitType, float timeOut, float sendTime)
        {
            this.m_NetMgr = netMgr;
            this.message = message;
            this.waitType = waitType;
            this.timeOut = timeOut;
            this.sendTime = sendTime;
            this.sendCount = 1;
        }

        public bool IsTimeOut(float now)
        {
            return now - sendTime >= timeOut;
        }

        /// <summary> 重发, and wait again </summary>
        public void ReSend()
        {
            m_NetMgr.ReSend(this);
        }
    }
}
