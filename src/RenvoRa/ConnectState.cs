/*
 * Connection states: NONE is -1, then success, failed and connecting from 0.
 */
namespace RenvoRa
{
    /// <summary>
    /// 连接状态
    /// </summary>
    public enum ConnectState
    {
        NONE = -1,
        CONNECTEDSUCESS,
        CONNECTEDFAILED,
        CONNNECTING,
    }
}
