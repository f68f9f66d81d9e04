/*
 * Keeps one cached effect object per hit type and replays it at each new hit point, then plays a
 * matching sound. On the first hit of a type, the prefab named in map_HitEffectPath is loaded and
 * stored in map_HitEffect. Every later hit of that type moves and reactivates the same instance
 * instead of spawning a new one. PlayParticle then restarts every ParticleSystem in the instance's
 * hierarchy, and PlaySound forwards to a lazily created Sound_Game. The static GetSceneGround
 * picks the ground hit type for a scene.
 */
using Sniper;
using Sniper.Audio;
using System.Collections.Generic;
using UnityEngine;

/// <summary> 子弹击打效果 </summary>
public class BulletHitEffect
{
    #region 击打特效名
    /// <summary>
    /// These seven prefab names are what AssetsFileDataMgr.LoadPfb receives, looked up through
    /// map_HitEffectPath by HitEffectType.
    /// </summary>
    private const string HitEffectName_Metal = "HoleFX_jiZhongJinShu"; //击中金属
    private const string HitEffectName_Woodiness = "HoleFX_jiZhongMuTou"; //击中木头
    private const string HitEffectName_Target_Metal = "HoleFX_jiZhongJinShuBaZi"; //击中金属靶子
    private const string HitEffectName_Target_Woodiness = "HoleFX_jiZhongMuTouBaZi"; //击中木头靶子
    private const string HitEffectName_Ground_Cement = "HoleFX_jiZhongShuiNi"; //击中水泥地面
    private const string HitEffectName_Ground_Soil = "HoleFX_jiZhongTuDi"; //击中土地
    private const string HitEffectName_Ground_Snow = "HoleFX_jiZhongXueDi"; //击中雪地

    /// <summary>
    /// Each value keys both dictionaries and is also passed on to Sound_Game.PlayBulletHit. Every
    /// value has a path entry added in the constructor.
    /// </summary>
    public enum HitEffectType
    {
        Metal = 0,                                     // 击中金属
        Woodiness,                                   // 击中木头
        Target_Metal,                                   // 击中金属靶子
        Target_Woodiness,                                   // 击中木头靶子
        Ground_Cement,                                   // 击中水泥地面
        Ground_Soil,                                   // 击中土地
        Ground_Snow,                                   // 击中雪地
    }
    #endregion

    private Dictionary<HitEffectType, string> map_HitEffectPath; //击打效果路径表
    /// <summary>
    /// Created on the first PlayHitEffect call. Because one instance is kept per type, a second hit
    /// of the same type relocates the earlier effect rather than adding another.
    /// </summary>
    private Dictionary<HitEffectType, GameObject> map_HitEffect;

    /// <summary>
    /// Created on the first PlaySound call and reused after that.
    /// </summary>
    private Sound_Game sound_Game;

    public BulletHitEffect()
    {
        // Dictionary.Add throws on a duplicate key, so each type may be listed only once here.
        map_HitEffectPath = new Dictionary<HitEffectType, string>();
        map_HitEffectPath.Add(HitEffectType.Metal, HitEffectName_Metal);
        map_HitEffectPath.Add(HitEffectType.Woodiness, HitEffectName_Woodiness);
        map_HitEffectPath.Add(HitEffectType.Target_Metal, HitEffectName_Target_Metal);
        map_HitEffectPath.Add(HitEffectType.Target_Woodiness, HitEffectName_Target_Woodiness);
        map_HitEffectPath.Add(HitEffectType.Ground_Cement, HitEffectName_Ground_Cement);
        map_HitEffectPath.Add(HitEffectType.Ground_Soil, HitEffectName_Ground_Soil);
        map_HitEffectPath.Add(HitEffectType.Ground_Snow, HitEffectName_Ground_Snow);
    }

    /// <summary> 播放击中效果 </summary>
    
    public void PlayHitEffect(HitEffectType hitEffectType, Vector3 playPosition, Vector3 playForward)
    {
        #region 预加载效果
        if (map_HitEffect == null)
        {
            map_HitEffect = new Dictionary<HitEffectType, GameObject>();
        }
        GameObject go_HitEffect = null;
        // On a cache miss the prefab is loaded, given an initial pose and stored. localScale is
        // set only at this point; later hits reuse whatever scale the object has.
        if (!map_HitEffect.TryGetValue(hitEffectType, out go_HitEffect))
        {
            go_HitEffect = AssetsFileDataMgr.LoadPfb(map_HitEffectPath[hitEffectType]);
            go_HitEffect.transform.position = playPosition;
            go_HitEffect.transform.localScale = Vector3.one;
            go_HitEffect.transform.forward = playForward;

            map_HitEffect.Add(hitEffectType, go_HitEffect);
        }
        #endregion

        if (go_HitEffect != null)
        {
            go_HitEffect.transform.position = playPosition;
            go_HitEffect.transform.forward = playForward;
            // Only Metal and Woodiness get an extra pitch. Forward has just been reset to
            // playForward, so the 60 degree offset does not pile up across hits. For example, a
            // local x angle of 10 becomes -50 (read back as 310).
            if (hitEffectType == HitEffectType.Metal || hitEffectType == HitEffectType.Woodiness)
            {
                //模型在地上击打的效果特殊处理
                Vector3 eulerAngle = go_HitEffect.transform.localEulerAngles;
                eulerAngle.x -= 60f;
                go_HitEffect.transform.localEulerAngles = eulerAngle;
            }
            // The object is reactivated before the particles restart, so a cached instance that
            // was hidden elsewhere shows again.
            NGUITools.SetActive(go_HitEffect.gameObject, true);
            PlayParticle(go_HitEffect.transform);
        }
        // The sound is played even when no effect object is available.
        PlaySound(hitEffectType, playPosition);
    }

    #region 播放特效
    /// <summary> 播放特效: 遍历所有子类查找粒子特效并播放 </summary>
    private void PlayParticle(Transform tParticle)
    {
        // This is the base case of the recursion over the transform tree.
        if (null == tParticle)
        {
            return;
        }
        ParticleSystem particle = tParticle.GetComponent<ParticleSystem>();
        if (null != particle)
        {
            particle.Play();
        }
        // Depth-first walk; the child count is read once per level before recursing.
        for (int i = 0, max = tParticle.childCount; i < max; i++)
        {
            PlayParticle(tParticle.GetChild(i));
        }
    }

    #region 播放声音
    /// <summary> 播放击中音效 </summary>
    private void PlaySound(HitEffectType hitEffectType, Vector3 playPosition)
    {
        if (sound_Game == null)
        {
            sound_Game = new Sound_Game();
        }
        sound_Game.PlayBulletHit(hitEffectType, playPosition);
    }
    #endregion
    #endregion

    #region 效果枚举
    // 获取场景的地板特效类型
    public static HitEffectType GetSceneGround(SceneNameUtil.SceneType sceneType)
    {
        // Ground_Soil is the fallback. An unlisted scene logs an error but still gets soil; only
        // SceneIndoor maps to cement and only SceneSnow maps to snow.
        HitEffectType hitEffectType = HitEffectType.Ground_Soil;
        switch (sceneType)
        {
            case SceneNameUtil.SceneType.SceneStadium:
                hitEffectType = HitEffectType.Ground_Soil;
                break;
            case SceneNameUtil.SceneType.SceneIndoor:
                hitEffectType = HitEffectType.Ground_Cement;
                break;
            case SceneNameUtil.SceneType.SceneDesert:
                hitEffectType = HitEffectType.Ground_Soil;
                break;
            case SceneNameUtil.SceneType.SceneSnow:
                hitEffectType = HitEffectType.Ground_Snow;
                break;
            case SceneNameUtil.SceneType.SceneBattle:
                hitEffectType = HitEffectType.Ground_Soil;
                break;
            case SceneNameUtil.SceneType.SceneNightfall:
                hitEffectType = HitEffectType.Ground_Soil;
                break;
            case SceneNameUtil.SceneType.SceneValley:
                hitEffectType = HitEffectType.Ground_Soil;
                break;
            default:
                Debug.LogError("not deal ");
                break;
        }
        return hitEffectType;
    }

    #endregion
}
