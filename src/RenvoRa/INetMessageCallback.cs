namespace RenvoRa
{
    /// <summary>
    /// 网络消息回调: registered with BaseNetMgr.RegisterMsgCallBack, called on the main thread
    /// </summary>
    public interface INetMessageCallback
    {
        bool Accept(int msgCode);

        void HandleMessage(NetMessage msg);

        void OnTimeOut(WaittingResponseMessage msg);
    }
}
