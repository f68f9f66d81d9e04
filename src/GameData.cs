/*
 * Keeps a single, lazily created GameData that groups the game's data holders and exposes each
 * through a getter. The private constructor loads settings, player and offline data through
 * RWData.Load using each type's prefsKey, then creates the other holders new. GameStateMgr is
 * given the loaded PlayerData, so that load has to come first. Save writes those three loaded
 * objects back under the same keys. Other classes, InteractData among them, reach this data by
 * calling Instance().
 */
using System;
using UnityEngine;

public class GameData
{
    private PlayerData playerData;
    private PlayerAssetData playerAssetData;
    private PlayerComData playerComData;
    private NetData netData;
    public PlaySceneData playSceneData;
    private SettingData settingData;
    private InteractData interactData;
    private ConfigFileDataMgr configFileMgr;
    private GameStateMgr stateMgr;
    private OfflineData offlineData;
    
    private EuCameraState m_euState;

    /// <summary>
    /// Only Instance() calls this. The three loads come before the other objects because stateMgr
    /// is built from playerData.
    /// </summary>
    private GameData()
    {
        settingData = RWData.Load<SettingData>(SettingData.prefsKey);
        playerData = RWData.Load<PlayerData>(PlayerData.prefsKey);
        offlineData = RWData.Load<OfflineData>(OfflineData.prefsKey);

        playerAssetData = new PlayerAssetData();
        playerComData = new PlayerComData();
        netData = new NetData();
        stateMgr = new GameStateMgr(playerData);
        interactData = new InteractData();

        configFileMgr = new ConfigFileDataMgr();
    }

    public PlayerData PlayerData
    {
        get
        {
            return playerData; 
        }
    }

    public PlayerAssetData PlayerAssetData
    {
        get
        {
            return playerAssetData;
        }
    }

    public PlayerComData PlayerComData
    {
        get
        {
            return playerComData;
        }
    }

    public NetData NetData
    {
        get
        {
            return netData;
        }
    }

    public PlaySceneData PlaySceneData
    {
        get
        {
            return playSceneData;
        }
    }

    public SettingData SettingData
    {
        get
        {
            return settingData;
        }
    }

    public InteractData InteractData
    {
        get
        {
            return interactData;
        }
    }

    public ConfigFileDataMgr ConfigFileMgr
    {
        get
        {
            return configFileMgr;
        }
    }

    public GameStateMgr GameStateManager
    {
        get
        {
            return stateMgr;
        }
    }

    public OfflineData OfflineData
    {
        get
        {
            return offlineData;
        }
    }

    public EuCameraState g_euGameState
    {
        get
        {
            return m_euState;
        }
        set
        {
            m_euState = value;
        }
    }
		
    private static GameData g_Instance = null;

    /// <summary>
    /// Public delegate slots for sound and music volume changes; callers assign or combine handlers
    /// on them directly.
    /// </summary>
    public System.Action onChangeSoundVolume;
    public System.Action onChangeMusicVolume;
   
    /// <summary>
    /// Writes back only the three objects the constructor loaded, each under the key it was read
    /// from. PlayerPrefs.Save() comes last so preferences written before it are flushed to disk
    /// together.
    /// </summary>
    public void Save()
    {
        settingData.Save(SettingData.prefsKey);
        playerData.Save(PlayerData.prefsKey);
        offlineData.Save(OfflineData.prefsKey);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Resets the interaction and network state; the loaded player, setting and offline objects are
    /// left as they are.
    /// </summary>
    public void ReloadGame()
    {
        this.InteractData.ResetState();
        this.NetData.ResetState();
    }

    /// <summary>
    /// The first call builds the instance and so runs the preference loads; later calls return that
    /// same object.
    /// </summary>
    public static GameData Instance()
    {
        if (null == g_Instance)
        {
            g_Instance = new GameData();
        }
        return g_Instance;
    }

    /// <summary>
    /// Forces the instance, and so its loads, to be created now rather than on first use.
    /// </summary>
    public static void Load()
    {
        GameData.Instance();
    }
}
