/// <summary>
/// 对局中摄像机(游戏流程)的状态: 准备 -> 开场UI -> 游戏中 -> 结束 -> 结算界面
/// </summary>
public enum EuCameraState
{
    eu_ready_state = 0,         //进入场景, 等待双方准备
    eu_start_ui,                //开场UI, 等待开始消息
    eu_playing_ui_anim,         //播放UI动画(靶子移动等), 不处理镜头
    eu_gaming_state,            //游戏中
    eu_over_state,              //对局结束
    eu_display_end_ui,          //显示结算界面
}

/// <summary>
/// 子弹模拟的步骤
/// </summary>
public enum EuSimulateStep
{
    eu_move_start = 0,          //子弹开始飞行
    eu_move_end,                //子弹飞行结束
    eu_wait_verification_res,   //飞行结束, 等待服务器的验证结果
    eu_simulate_finish,         //分数刷新完成, 本次模拟结束
}

/// <summary>
/// 靶车的运动方式(与服务器同步的运动类型)
/// </summary>
public enum EuTargetMoveStyle
{
    eu_none = 0,                //静止
    eu_horizontal_move,         //水平往返
    eu_wind_mill_move,          //风车: 挂点沿叶片往返
    eu_wind_mill_rotate,        //风车: 中心旋转
    eu_wind_mill_3,             //三靶风车
}
