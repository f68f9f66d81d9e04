/// <summary>
/// Collects the game's shared state, result and message enums inside one class, so they are written
/// as State.GameMode, State.MatchState and so on. Several enums give one value more than one name;
/// GameMode.Arena and GameMode.Round, for example, are the same number. A switch can list only one
/// name from each such pair, because duplicate case labels do not compile. Where numbers are
/// explicit, they are what converts to and from int. Members without a number count up from the one
/// before, so inserting a member moves the values that follow it.
/// </summary>
public class State
{
    public enum ScreenResponseType
    {
        Normal,
        /// <summary>
        /// DEFAULT is another name for Normal, value 0.
        /// </summary>
        DEFAULT = Normal,
        TurnOpponent,
        WaitNetResponse,
        GameOver
    }

    public enum WinnerPlayer
    {
        WinnerP1,
        WinnerP2,
        WinnerNone
    }

    public enum BattleState
    {
        Alive,
        DieHead,
        DieBody
    }

    public enum PlayerPosition
    {
        Left,
        Right,
        Center
    }

    public enum GameMode
    {
        Round,
        Timing,
        Single,
        /// <summary>
        /// Each alias equals Round or Timing, so Single is the only distinct third value.
        /// InteractData.Match_ArenaTier relies on this when it picks a tier.
        /// </summary>
        Cooperation = Round, Arena = Round, Network = Round, Multi = Round, e_AsyncMode = Timing    // 其他版本的叫法
    }

    public enum AlterNameState
    {
        Ok,            
        Null,           
        NoChange,       
        TooLong,        
        NonFormat,      
        ContainSwearWord,
        Repeat
    }

    public enum BulletAccessMode
    {
        Umlimited,
        Purchase,
        DailyLogin,
        Chest,
        SuperSale
    }

    public enum PartType
    {
        /// <summary>
        /// Numbered from 1, so default(PartType), 0, has no name; NULL is 5.
        /// </summary>
        Sight = 1,                
        SupportPlate = 2,          
        Handle = 3,             
        Muzzle = 4,
        NULL = 5
    }

    public enum PayReasone
    {
        /// <summary>
        /// Numbers are explicit and not contiguous: 202 and 304 have no members.
        /// </summary>
        pay_reason_none = 0,
        pay_reason_buy_bullet = 201,
        pay_reason_buy_chest = 203,
        pay_reason_open_chest = 204,
        pay_reason_buy_coin_none = 301,
        pay_reason_buy_coin_upgrade = 302,
        pay_reason_buy_coin_match = 303,
        pay_reason_buy_coin_specialoffer = 305
    }

    public enum MatchState
    {
        MatchNone,
        Matching,
        MatchConfirm,
        MatchComplete
    }

    public enum RematchState
    {
        RematchNone,
        RematchAgree,
        RematchReject
    }

    public enum ResponseResult
    {
        Ok,                         
        /// <summary>
        /// State_Succeed is 0 like Ok. The unnumbered error members count up from 1 to
        /// ErrorHasGainFreeTicket at 14.
        /// </summary>
        State_Succeed = Ok,
        ErrorInvalid,                   
        ErrorDb,                       
        ErrorNotOwn,                    
        ErrorCanNotUpgrade,             
        ErrorTopLimit,                  
        ErrorNotEnough,                 
        ErrorConsumed,                  
        ErrorNotSell,                  
        ErrorNotUnLock,                 
        ErrorRewarded,                 
        ErrorTooLength,                
        ErrorNotCond,                  
        ErrorNameHasExisted,           
        ErrorHasGainFreeTicket,    

        AutoShiftEndlessBulletId = 100,
        /// <summary>
        /// Declared between 100 and 1001 but holds int.MaxValue, so ordering comparisons on these
        /// values do not follow the order of declaration.
        /// </summary>
        LocalTimeOut = int.MaxValue,    
        ErrPlayerPlayRunning = 1001,         
        ErrPlayerPidNull = 1002,               
        ErrRoomPidNull = 2001,                  
        ErrThirdAccount = 4001,               
        ErrThirdAccountInvalidType = 4002,    
        ErrThirdAccountLinkedToAnother = 4003,
        ErrThirdAccountTokenInvalid = 4004,       
        ErrCurAccountHasLinked = 4005,            
        ErrThirdAccountNotLinked = 4006           
    }

    public enum NetWorkState
    {
        Connected,
        Connecting,
        ConnectFail
    }

    public enum PlayerTurn
    {
        TurnP1,
        TurnP2
    }

    public enum ChangeTurnReason
    {
        Normal,
        TimeOver
    }

    public enum RecoverState
    {
        None,
        Recovering
    }

    public enum GiftPkgShowType
    {
        /// <summary>
        /// Starts at 1, so 0 has no name.
        /// </summary>
        only_dlg = 1,
        only_store = 2,
        store_add_dlg = 3
    }

    public enum GiftPkgUIType
    {
        only_single,
        only_multiple_pm,
        only_multiple_art
    }

    public enum BoxTimeOpenType
    {
        /// <summary>
        /// The unnumbered members continue from 0: Open_Box_Open is 1 and Open_Box_Imm_Open is 2.
        /// </summary>
        Open_Box_PrePare = 0,
        Open_Box_Open,
        Open_Box_Imm_Open
    }

    public enum BoxTimeState
    {
        Box_None = 0,
        Box_UnOpen = 1,
        Box_Opening = 2,
        Box_Opened = 3,
        /// <summary>
        /// 100 lies outside the 0 to 3 run of the others, so a check such as state &lt;= Box_Opened
        /// leaves it out.
        /// </summary>
        Box_CanOpen = 100	
    }

    public enum GetNetDataState
    {
        Getting,
        GetSuccess,
        GetFailed
    }

    public enum EuThirdAccountType
    {
        eu_third_type_social = 0,
        eu_third_type_mail,
        eu_third_type_phone
    }

    public enum EuSocialType
    {
        eu_social_type_facebook = 0,
        eu_social_type_google,
        eu_nil
    }

    public enum AlterBaseInfoFlag
    {
        only_alter_name = 0,
        only_alter_avater,
        alter_name_avater
    }

    public enum EnterGameMode
    {
        NetworkMode,
        /// <summary>
        /// OnlineMode is the same value as NetworkMode, 0, which InteractData uses as its default
        /// and reset mode; OfflineMode is 1.
        /// </summary>
        OnlineMode = NetworkMode,
        OfflineMode
    }
    
    public enum MainUIMode
    {
        Home,
        Single,
        MatchField
    }

    public enum DlPriority
    {
        dl_priority_0 = 0,
        dl_priority_1,
        dl_priority_2,
        dl_priority_3
    }

    public enum RoomState
    {
        RunningNone = 0,       
        RunningPrepare = 1,    
        RunningPlaying = 2,    
        RunningOver = 3,       
        RunningClose = 4,       
        RunningWaitPlayerReady = 5,
        /// <summary>
        /// Started equals RunningPrepare, 1, and Finished equals RunningOver, 3.
        /// </summary>
        Started = RunningPrepare, Finished = RunningOver    // 其他版本的叫法
    }

    public enum PlayerState
    {
        PlayNone = 0,          
        PlayRunning = 1,       
        PlayWaitNext = 2,      
        PlayOver = 3,           
    }

    public enum EuUpdateState
    {
        /// <summary>
        /// Maps 0, 1 and 2 in the same order as ClientUpgradeState, whose members count from 0
        /// without explicit numbers.
        /// </summary>
        eu_normal = 0,           
        eu_optional = 1,        
        eu_force = 2
    }

    public enum ClientUpgradeState
    {
        cv_state_noraml,            
        cv_state_update_no_force,   
        cv_state_update_force        
    }

    public enum AlterAvatarBehaviour
    {
        Default,
        AlterSocialAvatar
    }

    public enum ConsumeResult
    {
        /// <summary>
        /// Numbered from 1, so 0 is not a named result.
        /// </summary>
        OK = 1,
        ShortageDiamond = 2,
        ShortageGold = 3,
        Error = 4
    }

    public enum MailState
    {
        mail_state_unread = 0,
        /// <summary>
        /// mail_state_new is another name for mail_state_unread, 0.
        /// </summary>
        mail_state_new = mail_state_unread,
        mail_state_read = 1,
        mail_state_reward = 2
    }

    public enum MailHandleType
    {
        mail_handle_read = 0,
        mail_handle_get_reward = 1,
        mail_handle_delete = 2,
        /// <summary>
        /// The two aliases equal mail_handle_get_reward, 1, and mail_handle_delete, 2.
        /// </summary>
        HANDLE_TYPE_USER_RECEIVE = mail_handle_get_reward, HANDLE_TYPE_USER_DELETE = mail_handle_delete    // 其他版本的叫法
    }

    public enum MailDeleteType
    {
        mail_delete_client = 0,
        mail_delete_system = 1,
        mail_delete_reward = 2
    }

    public enum MailType
    {
        mail_type_common = 0,
        mail_type_friend_gift = 1
    }

    public enum AchState
    {
        Invalid = 0,
        Effective = 1,
        Active = 2,
        Visual = 3
    }

    public enum SecuredMode
    {
        /// <summary>
        /// InteractData starts with Add, and its ResetState does not change this mode.
        /// </summary>
        Add,
        Recovery
    }

    public enum ChatMsgType
    {
        chat_msg_type_text = 0,
        chat_msg_type_expression = 1
    }

    public enum LinkRewardState
    {
        link_reward_state_nil = 0,
        link_reward_state_will_reward = 1,
        link_reward_state_rewarded = 2
    }

    public enum ReplaceState
    {
        Item_Replace_No = 0,
        Item_Replace_Yes = 1
    }

    public enum NoticeType
    {
        notice_type_maintain = 0,
        notice_type_pre_maintain = 1,
        notice_type_common = 2
    }

    public enum NoticeShowType
    {
        notice_show_type_dlg = 0,
        notice_show_type_ldlg = 1,
        notice_show_type_scroll_txt = 2
    }

    public enum NoticeDoneType
    {
        notice_done_type_none = 0,
        notice_done_type_close_dlg = 1,
        notice_done_type_exit_game = 2
    }

    public enum GameResult
    {
        Win,
        Lose,
        Draw
    }

    public enum EuGameEndReason
    {
        /// <summary>
        /// Starts at -1, and 4 is skipped, so 4 has no name.
        /// </summary>
        eu_none = -1,              
        eu_normal = 0,            
        eu_quit_game_p1 = 1,     
        eu_quit_game_p2 = 2,       
        eu_enter_room_timeout = 3, 
        eu_room_crash = 5,         
        eu_enter_room_timeout_p1 = 6,  
        eu_enter_room_timeout_p2 = 7  
    }
}
