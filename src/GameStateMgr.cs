using Sniper.FileType.UserItem;

/// <summary>
/// 对局的状态: 模式, 竞技场与房间类型, 匹配/再来一局/恢复对局的状态, 单人关卡得分,
/// 双方装备的武器 (自己的即 PlayerData 的装备) 及其改变的监听
/// </summary>
public class GameStateMgr
{
    private PlayerData m_PlayerData;
    private UserWeaponItem m_OpponentEquippedWeapon = new UserWeaponItem();

    private System.Action onChangeEquippedId;
    private System.Action onChangeOpponentEquippedId;

    public State.GameMode GameMode = State.GameMode.Round;
    public int ArenaId;
    public int RoomType;
    public State.MatchState g_euMatchState = State.MatchState.MatchNone;
    public State.RematchState CurRematchState = State.RematchState.RematchNone;
    public State.RematchState OppoRematchState = State.RematchState.RematchNone;
    public State.RecoverState CurRecoverState = State.RecoverState.None;
    /// <summary> 单人关卡本局的总分 </summary>
    public int SingleFinalScore;
    /// <summary> 对局结束后等待再来一局的时间 (毫秒) </summary>
    public long RematchWaitTime = 10000L;

    public GameStateMgr(PlayerData playerData)
    {
        m_PlayerData = playerData;
        m_PlayerData.SetOnChangeEquippedWeapon(OnChangeEquippedId);
    }

    /// <summary> 当前对局房间的状态 (PlaySceneData) </summary>
    public State.RoomState CurRoomState
    {
        get
        {
            PlaySceneData playSceneData = GameData.Instance().PlaySceneData;
            return null != playSceneData ? playSceneData.CurRoomState : State.RoomState.RunningNone;
        }
    }

    public UserWeaponItem m_iEquippedWeapon
    {
        get { return m_PlayerData.m_EquippedWeaponItem; }
    }

    public UserWeaponItem m_iOpponentEquippedWeapon
    {
        get { return m_OpponentEquippedWeapon; }
    }

    public void SetOpponentEquippedData(UserWeaponItem opponentEquippedWeapon)
    {
        if (null != opponentEquippedWeapon)
        {
            m_OpponentEquippedWeapon = opponentEquippedWeapon;
        }
        if (null != onChangeOpponentEquippedId)
        {
            onChangeOpponentEquippedId();
        }
    }

    private void OnChangeEquippedId()
    {
        if (null != onChangeEquippedId)
        {
            onChangeEquippedId();
        }
    }

    public bool RegisterOnChangeEquippedIdListener(System.Action listener)
    {
        if (null == listener)
        {
            return false;
        }
        onChangeEquippedId += listener;
        return true;
    }

    public bool UnRegisterOnChangeEquippedIdListener(System.Action listener)
    {
        if (null == listener)
        {
            return false;
        }
        onChangeEquippedId -= listener;
        return true;
    }

    public bool RegisterOnChangeOpponentEquippedIdListener(System.Action listener)
    {
        if (null == listener)
        {
            return false;
        }
        onChangeOpponentEquippedId += listener;
        return true;
    }

    public bool UnRegisterOnChangeOpponentEquippedIdListener(System.Action listener)
    {
        if (null == listener)
        {
            return false;
        }
        onChangeOpponentEquippedId -= listener;
        return true;
    }
}
