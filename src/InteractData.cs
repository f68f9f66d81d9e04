/*
 * Holds the choices the UI and match flow make during a session: purchase ids, the selected
 * weapon, match mode and arena tiers, typed form input, and flags set when a dialog is confirmed.
 * Several getters fall back to data reached through GameData.Instance() when their own field holds
 * nothing. The stage id and the arena tiers treat a negative value as unset. The selected weapon
 * is built from the equipped weapon the first time it is read. Setting EnterGameMode notifies
 * registered listeners. ResetState, called from GameData.ReloadGame, returns modes, flags and
 * typed input to their starting values.
 */
using System;

public class InteractData
{
    #region Store & WorkShop

    /// <summary>
    /// -1 means unset; CurrentStageId then fills it from the offline data.
    /// </summary>
    private int currentStageId = -1;

    private int currentBoxTimeLocalId;

    private int purchase_UserStoreSpecialOfferId;
    
    private int purchase_UserStoreBoxId;

    private int purchase_BulletId;

    /// <summary>
    /// Starts at -1, and ResetState does not put it back.
    /// </summary>
    private int notEnough_BulletId = -1;

    /// <summary>
    /// Null until m_SelectedWeaponItem is first read or written. That property then creates this
    /// object and afterwards keeps changing the same one.
    /// </summary>
    private Sniper.FileType.UserItem.UserWeaponItem User_SelectedWeaponItem = null;
    #endregion

    #region Match

    private State.GameMode match_GameMode = State.GameMode.Round;
    private bool isClickedBulletNotEnough = false;
    #endregion

    #region
    private long open_ExmailItemId;
    private string input_Name = string.Empty;
    private string input_Email;
    private string input_Phone;
    private string input_VertCode;
    private string input_PhoneNumber;

    private State.SecuredMode securedMode = State.SecuredMode.Add;
    private State.EnterGameMode enterGameMode = State.EnterGameMode.NetworkMode;
    private State.MainUIMode mainUIMode = State.MainUIMode.Home;
    private bool isNewMatch;
    private bool isAutoEquipBullet;
    private bool isloadingPopGiftPkg = false;
    private bool isloadingPopDailyBonus = false;
    private Sniper.FileType.UserItem.PromotionItem current_PromotionItem;

    /// <summary>
    /// A negative tier means no override: the getters then return the tier held in PlayerComData.
    /// ResetState sets both back to -1.
    /// </summary>
    private int roundArenaTier = -1;
    private int timingArenaTier = -1;

    private bool isShowRankAward = false;

    private string playerInfoTargetId = string.Empty;

    public string Oppo_UsingName = string.Empty;
    public string Oppo_UsingRobotName = string.Empty;

    public string StrManualContent = string.Empty;
    #endregion

    private bool isClickOk_UIPlayerProfile = false;

    private bool isClickOk_UIRate = false;

    private long token_Valid_EndTime = 0L;

    private bool isClickOk_UIRecover = false;

    private long rematchEndTime;

    private bool isGoEnterOffline = false;

    public bool IsGoEnterOffline
    {
        get
        {
            return isGoEnterOffline;
        }
        set
        {
            isGoEnterOffline = value;
        }
    }


    /// <summary>
    /// Multicast delegate raised by the EnterGameMode setter, with the new mode as its argument.
    /// </summary>
    private System.Action<State.EnterGameMode> onchangeEnterGameMode;
    
    /// <summary>
    /// Adding the same listener twice makes it run twice on each change; each unregister call
    /// removes one copy.
    /// </summary>
    public void RegisterOnchangeEnterGameModeListener(System.Action<State.EnterGameMode> listener)
    {
        onchangeEnterGameMode += listener;
    }

    public void UnRegisterOnchangeEnterGameModeListener(System.Action<State.EnterGameMode> listener)
    {
        onchangeEnterGameMode -= listener;
    }

    /// <summary>
    /// EnterGameMode, IsNewMatch and IsGoEnterOffline are set through their properties. Listeners
    /// are therefore told about NetworkMode even when the mode was already NetworkMode. Purchase
    /// ids, the stage id, the selected weapon, SecuredMode, the click flags and the end times keep
    /// their values.
    /// </summary>
    public void ResetState()
    {
        EnterGameMode = State.EnterGameMode.NetworkMode;
        MainUIMode = State.MainUIMode.Home;
        match_GameMode = State.GameMode.Round;
        IsNewMatch = false;
        isloadingPopGiftPkg = false;
        isloadingPopDailyBonus = false;
        isShowRankAward = false;
        input_Email = string.Empty;
        input_Phone = string.Empty;
        input_VertCode = string.Empty;
        input_PhoneNumber = string.Empty;
        input_Name = string.Empty;
        IsGoEnterOffline = false;
        roundArenaTier = -1;
        timingArenaTier = -1;
    }

    #region

    /// <summary>
    /// These helpers call GameData.Instance() only when read, not when the object is built.
    /// Creating InteractData inside GameData's constructor therefore does not reenter Instance()
    /// before the instance is assigned.
    /// </summary>
    private PlayerData PlayerData
    {
        get
        {
            return GameData.Instance().PlayerData;
        }
    }

    private PlayerComData Game_PlayerComData
    {
        get
        {
            return GameData.Instance().PlayerComData;
        }
    }

    private ConfigFileDataMgr Game_ConfigFileMgr
    {
        get
        {
            return GameData.Instance().ConfigFileMgr;
        }
    }

    private OfflineData Game_OfflineData
    {
        get
        {
            return GameData.Instance().OfflineData;
        }
    }
    #endregion

    #region Store & WorkShop&Offline

    public int CurrentStageId
    {
        get
        {
            // On a read while unset, this caches the offline data's current max level id. Setting
            // a negative value later makes the next read fetch it again. For example, after
            // setting -1 the next read returns GetCurrentMaxLevelId() and stores it.
            if (currentStageId < 0)
            {
                currentStageId = Game_OfflineData.GetCurrentMaxLevelId();
            }
            return currentStageId;
        }
        set
        {
            currentStageId = value;
        }
    }
	public int CurrentBoxTimeLocalId
	{
		get
		{
			return currentBoxTimeLocalId;
		}
		set
		{
			currentBoxTimeLocalId=value;
		}
	}
    public int Purchase_UserStoreSpecialOfferId
    {
        get
        {
            return purchase_UserStoreSpecialOfferId;
        }
        set
        {
            purchase_UserStoreSpecialOfferId = value;
        }
    }

    public int Purchase_UserStoreBoxId
    {
        get
        {
            return purchase_UserStoreBoxId;
        }
        set
        {
            purchase_UserStoreBoxId = value;
        }
    }

    public int Purchase_BulletId
    {
        get
        {
            return purchase_BulletId;
        }
        set
        {
            purchase_BulletId = value;
        }
    }

    public Sniper.FileType.UserItem.UserWeaponItem m_SelectedWeaponItem
    {
        get
        {
            // The first read builds a new UserWeaponItem from PlayerData.m_EquippedWeaponItem;
            // later reads return that same object.
            if (null == User_SelectedWeaponItem)
            {
                User_SelectedWeaponItem = new Sniper.FileType.UserItem.UserWeaponItem(PlayerData.m_EquippedWeaponItem);
            }
            
            return User_SelectedWeaponItem;
        }
        set
        {
            // The setter keeps a single object. It creates one from value when none exists;
            // otherwise it calls UpdateData(value) on the existing one instead of replacing it.
            // References taken earlier therefore still point at the current selection object.
            if (null == User_SelectedWeaponItem)
            {
                User_SelectedWeaponItem = new Sniper.FileType.UserItem.UserWeaponItem(value);
            }
            else
            {
               User_SelectedWeaponItem.UpdateData(value);
            }
           
        }
    }

	#endregion

    #region Match

    public State.GameMode Match_GameMode
    {
        get
        {
            return match_GameMode;
        }
        set
        {
            match_GameMode = value;
        }
    }

    public bool IsClickedBulletNotEnough
    {
        get
        {
            return isClickedBulletNotEnough;
        }
        set
        {
            isClickedBulletNotEnough = value;
        }
    }

    public int NotEnough_BulletId
    {
        get
        {
            return notEnough_BulletId;
        }
        set
        {
            notEnough_BulletId = value;
        }
    }

    #endregion

    #region

    public long Open_ExmailItemId
    {
        get
        {
            return open_ExmailItemId;
        }
        set
        {
            open_ExmailItemId = value;
        }
    }

    public string Input_Email
    {
        get
        {
            return input_Email;
        }
        set
        {
            input_Email = value;
        }
    }

    public string Input_Phone
    {
        get
        {
            return input_Phone;
        }
        set
        {
            input_Phone = value;
        }
    }

    public string Input_VertCode
    {
        get
        {
            return input_VertCode;
        }
        set
        {
            input_VertCode = value;
        }
    }

    public string Input_PhoneNumber
    {
        get
        {
            return input_PhoneNumber;
        }
        set
        {
            input_PhoneNumber = value;
        }
    }

    public State.SecuredMode SecuredMode
    {
        get
        {
            return securedMode;
        }
        set
        {
            securedMode = value;
        }
    }

    public State.EnterGameMode EnterGameMode
    {
        get
        {
            return enterGameMode;
        }
        set
        {
            enterGameMode = value;
            // Listeners run on every assignment, even when the value does not change.
            if (null != onchangeEnterGameMode)
            {
                onchangeEnterGameMode(enterGameMode);
            }
        }
    }

    public State.MainUIMode MainUIMode
    {
        get
        {
            return mainUIMode;
        }
        set
        {
            mainUIMode = value;
        }
    }

    public string Input_Name
    {
        get
        {
            return input_Name;
        }
        set
        {
            input_Name = value;
        }
    }

    public bool IsNewMatch
    {
        get
        {
            return isNewMatch;
        }
        set
        {
            isNewMatch = value;
        }
    }

    public bool IsAutoEquipBullet
    {
        get
        {
            return isAutoEquipBullet;
        }
        set
        {
            isAutoEquipBullet = value;
        }
    }

    public bool IsloadingPopGiftPkg
    {
        get
        {
            return isloadingPopGiftPkg;
        }
        set
        {
            isloadingPopGiftPkg = value;
        }
    }

    public bool IsloadingPopDailyBonus
    {
        get
        {
            return isloadingPopDailyBonus;
        }
        set
        {
            isloadingPopDailyBonus = value;
        }
    }

    public Sniper.FileType.UserItem.PromotionItem Current_PromotionItem
    {
        get
        {
            return current_PromotionItem;
        }
        set
        {
            current_PromotionItem = value;
        }
    }

    public bool IsShowRankAward
    {
        get
        {
            return isShowRankAward;
        }
        set
        {
            isShowRankAward = value;
        }
    }

    public int RoundArenaTier
    {
        get
        {
            // A negative field falls back to PlayerComData's tier without caching it, so each read
            // asks again. For example, after ResetState the field is -1 and this returns
            // PlayerComData.RoundArenaTier; after setting 3 it returns 3.
            if (roundArenaTier < 0)
            {
                return Game_PlayerComData.RoundArenaTier;
            }
            return roundArenaTier;
			
        }
        set
        {
            roundArenaTier = value;


        }
    }

    public int TimingArenaTier
    {
        get
        {
            if (timingArenaTier < 0)
            {
                // Same fallback rule as RoundArenaTier, but using PlayerComData.TimingArenaTier.
                return Game_PlayerComData.TimingArenaTier;
            }
            return timingArenaTier;
        }
        set
        {
            timingArenaTier = value;

        }
    }

    public int Match_ArenaTier
    {
        get
        {
            // Aliases such as Arena or Network share Round's value and take this branch;
            // e_AsyncMode shares Timing's value.
            if (Match_GameMode == State.GameMode.Round)
            {
                return RoundArenaTier;
            }
            else if (Match_GameMode == State.GameMode.Timing)
            {
                return TimingArenaTier;
            }

            // Reached for Single, the only other named GameMode, which uses the round tier.
            return RoundArenaTier;
        }
    }

    public int Match_ArenalId
    {
        set
        {
            // Write-only: looks up the arena config by id and stores its tier as an override for
            // that room type.
            Sniper.FileType.ConfigItem.ArenaCfgItem cfg = Game_ConfigFileMgr.ArenaCfg[value];
            if (null == cfg) return;

            // A room type of 0 sets the round tier and 1 the timing tier; any other type changes
            // nothing. For example, an entry with m_RoomType 1 and m_Tier 2 makes TimingArenaTier
            // return 2 until it is reset.
            if (0 == cfg.m_RoomType)
            {
                RoundArenaTier = cfg.m_Tier;
            }
            else if (1 == cfg.m_RoomType)
            {
                TimingArenaTier = cfg.m_Tier;
            }
        }
    }

    public string PlayerInfoTargetId
    {
        get
        {
            return playerInfoTargetId;
        }
        set
        {
            playerInfoTargetId = value;
        }
    }
    #endregion

    public bool IsClickOk_UIPlayerProfile
    {
        get
        {
            return isClickOk_UIPlayerProfile;
        }
        set
        {
            isClickOk_UIPlayerProfile = value;;
        }
    }
    public bool IsClickOk_UIRate
    {
        get
        {
            return isClickOk_UIRate;
        }
        set
        {
            isClickOk_UIRate = value;;
        }
    }

    public long Token_Valid_EndTime
    {
        get
        {
            return token_Valid_EndTime;
        }
        set
        {
            token_Valid_EndTime = value;
        }
    }

    public bool IsClickOk_UIRecover
    {
        get
        {
            return isClickOk_UIRecover;
        }
        set
        {
            isClickOk_UIRecover = value;;
        }
    }

    public long RematchEndTime
    {
        get
        {
            return rematchEndTime;
        }
        set
        {
            rematchEndTime = value;
        }
    }
}
