/// <summary>
/// 游戏的全局设置: 游戏服务器地址, 单人关卡与新手教程的开关
/// </summary>
public class GameSetting
{
    /// <summary> 游戏服务器 (NetMgr 连接); 运行与测试时可改为本机的替身服务器 </summary>
    public static string ServerHost = "gameserver.example";
    public static int ServerPort = 5678;
    /// <summary> 是否连的是测试服务器 </summary>
    public static bool IsTestServer = false;

    public enum StageState
    {
        ONLINE          // 关卡按玩家进度解锁
    }
    public static StageState STAGE_STATE = StageState.ONLINE;

    public enum TutorialState
    {
        Normal,         // 按进度进行新手教程
        Close           // 关闭新手教程
    }
    public static TutorialState TUTORIALSTATE = TutorialState.Normal;
}
