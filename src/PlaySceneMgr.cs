/*
 * Handles scene-level setup for a play session. It loads an effect prefab under a given parent
 * according to the scene type, and it sets wind data in one of two ways: drawn at random within
 * the current stage's range, or taken from fixed tutorial values. The chosen wind is stored in the
 * public fields and pushed to GameMgr's UI and main camera when those exist.
 */
using System;
using Sniper.FileType.ConfigItem;
using Sniper.FileType.UserItem;
using UnityEngine;

/// <summary>
/// 场景管理
/// 目前功能有实例化动态场景特效 随机场景风浪
/// </summary>
public class PlaySceneMgr
{
    /// <summary>
    /// Read through GameData on every access rather than cached, so it reflects whatever
    /// ConfigFileMgr GameData holds at the time.
    /// </summary>
    private ConfigFileDataMgr Game_ConfigFileMgr { get { return GameData.Instance().ConfigFileMgr; } }

    /// <summary>
    /// 风大小
    /// </summary>
    public float m_WindVal;

    /// <summary>
    /// 风朝向(值为只算一切象限的Vector 向左是+x,向上是+y)
    /// </summary>
    public Vector2 m_WindDir;

    /// <summary>
    /// 是否初始化过风
    /// </summary>
    public bool m_IsInitWindSingle;

    /// <summary>
    /// 单发模式下是否已经在主界面显示过风
    /// </summary>
    public bool m_IsInitWindSingleShow;
    
    GameMgr m_PlayMgr;

    public PlaySceneMgr(GameMgr playMgr)
    {
        m_PlayMgr = playMgr;
    }

    /// <summary>
    /// 创建场景特效
    /// <param name="m_euSceneType">场景类型</param>
    /// <param name="tParent">父物体</param>
    /// </summary>
    public void CreateSceneSpecialEffect(SceneNameUtil.SceneType m_euSceneType, Transform tParent)
    {
        if (null == tParent)
        {
            Debug.LogError("tParent is null !!!");
        }
        string strSpecialEffectName = string.Empty;
        // Only snow, battle, nightfall and valley map to an effect name, and battle and valley
        // share one. Stadium, indoor, desert and any unlisted type leave the name empty, so
        // nothing is loaded.
        switch (m_euSceneType)
        {
            case SceneNameUtil.SceneType.SceneStadium:
                break;
            case SceneNameUtil.SceneType.SceneIndoor:
                break;
            case SceneNameUtil.SceneType.SceneDesert:
                break;
            case SceneNameUtil.SceneType.SceneSnow:
                strSpecialEffectName = "xuehua";
                break;
            case SceneNameUtil.SceneType.SceneBattle:
                strSpecialEffectName = "lvye";
                break;
            case SceneNameUtil.SceneType.SceneNightfall:
                strSpecialEffectName = "fengye";
                break;
            case SceneNameUtil.SceneType.SceneValley:
                strSpecialEffectName = "lvye";
                break;
        }
        if (!string.IsNullOrEmpty(strSpecialEffectName))
        {
            GameObject goSceneSpecialEffect = AssetsFileDataMgr.LoadPfb(strSpecialEffectName);
            goSceneSpecialEffect.transform.SetParent(tParent.transform);
            // Local position, rotation and scale are reset so the effect sits exactly on the
            // parent.
            goSceneSpecialEffect.transform.localPosition = Vector3.zero;
            goSceneSpecialEffect.transform.localEulerAngles = Vector3.zero;
            goSceneSpecialEffect.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 随机风浪数据 单发模式
    /// </summary>
    public void InitWindDataSingle()
    {
        // 随机风
        StageCfgItem para = Game_ConfigFileMgr.StageCfg[GameData.Instance().InteractData.CurrentStageId];
        Vector2 _WindDir = UnityEngine.Random.insideUnitCircle.normalized;
        // When the vertical part is the larger one, the next three lines swap x and y without a
        // temporary and keep both signs, so |x| >= |y| afterwards. For example, (0.6, 0.8) goes to
        // x=1.4, y=0.6, x=0.8, giving (0.8, 0.6).
        if (Mathf.Abs(_WindDir.x) < Mathf.Abs(_WindDir.y))
        {
            _WindDir.x = _WindDir.x + _WindDir.y;
            _WindDir.y = _WindDir.x - _WindDir.y;
            _WindDir.x = _WindDir.x - _WindDir.y;
        }

        // Linear pick within the stage's range: a minimum of 2, a maximum of 6 and a random 0.25
        // give 2 + 0.25 * 4 = 3.
        float _WindVal = para.m_WindMin + (UnityEngine.Random.value * (para.m_WindMax - para.m_WindMin));
        // The camera gets the direction turned into world space through the player direction
        // transform, while the UI gets the raw 2D vector.
        Vector3 _CamWindDir = m_PlayMgr.m_TPlayerDir.TransformDirection(_WindDir).normalized;

        m_WindDir = _WindDir;
        m_WindVal = _WindVal;
        m_IsInitWindSingle = true;

        // The UI and the camera are each optional, and a missing one is skipped.
        if (null != m_PlayMgr.UIPlayGameCtl)
        {
            //单发模式下刷新风力数据
            m_PlayMgr.UIPlayGameCtl.SetWindState(_WindVal, m_WindDir, WindState.RefreshTweenMode.NormalRefresh);
        }

        if (null != m_PlayMgr.MainCamCtl)
        {
            m_PlayMgr.MainCamCtl.InitWindData(_WindVal, _CamWindDir);
        }
    }

    /// <summary>
    /// 新手教程的风浪数据
    /// </summary>
    public void SetWindDataTutorial(int windTimes = 1)
    {
        Vector2 dir = Vector2.zero;
        float value = 0.0f;

        // A windTimes of 1 or 2 picks the tutorial's fixed first or second wind. Any other value
        // keeps a zero direction and zero strength. Unlike InitWindDataSingle, this method leaves
        // m_IsInitWindSingle untouched.
        if (windTimes == 1)
        {
            dir = Sniper.Tutorial.TutorialVar.FirstWindDir;
            value = Sniper.Tutorial.TutorialVar.FirstWindValue;
        }
        else if (windTimes == 2)
        {
            dir = Sniper.Tutorial.TutorialVar.SecondWindDir;
            value = Sniper.Tutorial.TutorialVar.SecondWindValue;
        }

        m_WindDir = dir;
        m_WindVal = value;

        Vector3 _CamWindDir = m_PlayMgr.m_TPlayerDir.TransformDirection(dir).normalized;
        if (null != m_PlayMgr.UIPlayGameCtl)
        {
            // Uses ForceRefresh where the random path uses NormalRefresh.
            m_PlayMgr.UIPlayGameCtl.SetWindState(value, m_WindDir, WindState.RefreshTweenMode.ForceRefresh);
        }
        if (null != m_PlayMgr.MainCamCtl)
        {
            m_PlayMgr.MainCamCtl.InitWindData(value, _CamWindDir);
        }
    }
}
