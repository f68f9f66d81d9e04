using System;
using UnityEngine;
using Sniper.FileType.ConfigItem;

/// <summary>
/// 场景名: 加载场景, 主界面场景, 教程对战场景, 以及按场景类型命名的对战场景 (SceneType.ToString())
/// </summary>
public class SceneNameUtil
{
    public const string LoadingScene = "LoadingScene";
    public const string MainUIScene = "MainUIScene";
    public const string TutorialMatch = "TutorialMatch";

    /// <summary>
    /// 对战场景 (与 Sniper.ProtoBuf.SceneType 同值; StageCfg.m_Scene, ArenaCfg.m_SceneId)
    /// </summary>
    public enum SceneType
    {
        SceneNormal = 1,
        SceneDesert = 2,
        SceneSnow = 3,
        SceneValley = 4,
        SceneStadium = 5,
        SceneIndoor = 6,
        SceneNightfall = 7,
        SceneBattle = 8
    }

    /// <summary> 竞技场 (GameStateMgr.ArenaId) 的对战场景 </summary>
    public static SceneType GetSceneTypeByRoomId(int arenaId)
    {
        ArenaCfgItem arenaCfgItem = GameData.Instance().ConfigFileMgr.ArenaCfg[arenaId];
        if (arenaCfgItem != null && Enum.IsDefined(typeof(SceneType), arenaCfgItem.m_SceneId))
        {
            return (SceneType)arenaCfgItem.m_SceneId;
        }
        return SceneType.SceneNormal;
    }

    public static bool IsBattleScene(string sceneName)
    {
        if (string.IsNullOrEmpty(sceneName))
        {
            return false;
        }
        return sceneName == TutorialMatch || Enum.IsDefined(typeof(SceneType), sceneName);
    }

    /// <summary> 当前是否在对战场景 </summary>
    public static bool IsGameScene()
    {
        return IsBattleScene(Application.loadedLevelName);
    }

    public static bool IsLoading()
    {
        return Application.loadedLevelName == LoadingScene;
    }

    public static bool IsMianUI()
    {
        return Application.loadedLevelName == MainUIScene;
    }
}
