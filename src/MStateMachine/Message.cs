/*
 * A message record holds sender and receiver ids, a MessageType, a dispatch time and extra data;
 * _State numbers NONE as -1, then SUCCESS, FAILED, RUNNING from 0.
 */
namespace MStateMachine
{
    /// <summary>
    /// 状态机消息
    /// </summary>
    public struct Message
    {
        public int sender;
        public int receiver;
        public MessageType msg;
        public double dispatchTime;
        public object extraInfo;
    }

    public enum MessageType
    {
        MSG_SLEEP,
        MSG_WORK,
        MSG_GOHOME,
        MSG_GOHOMEOK,
        MSG_GOOUT,
        MSG_GOOUTOK,
    }

    public enum _State
    {
        NONE = -1,
        SUCCESS,
        FAILED,
        RUNNING,
    }
}
