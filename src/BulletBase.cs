using System;
using UnityEngine;
using Sniper.FileType.ConfigItem;

/// <summary>
/// 射击的结果: 子弹能否击中靶子, 落点, 击中的物体
/// </summary>
public class BulletHitInfo
{
    public bool canHit;
    public Vector3 hitPos;
    public Transform trsHit;
}

/// <summary>
/// 子弹: 从枪口飞向落点(随时间移动), 到达后放置弹孔, 播放击中效果, 并发出击中事件
/// </summary>
public class BulletBase : MonoBehaviour
{
    /// <summary> 子弹最低飞行速度(米/秒) </summary>
    public const float BULLET_SPEED_BASE = 400f;
    /// <summary> 满威力时增加的飞行速度(米/秒) </summary>
    public const float BULLET_SPEED_POWER = 400f;

    /// <summary> 弹壳(射击时从枪中弹出) </summary>
    public GameObject bulletShell;
    /// <summary> 弹头(飞行的部分) </summary>
    public GameObject bulletSlug;

    [HideInInspector]
    public BulletCfgItem m_bulletInfo;

    protected BulletProperties m_oBulletProperties = new BulletProperties(BulletProperties.BulletType.Submachine);
    protected BulletSpecialTail m_oSpecialTail;
    private BulletHitEffect m_oHitEffect;

    //相机对准目标事件
    private Action m_actCameraLookTarget;
    //子弹到达落点事件(击中的物体, 击中的环索引)
    private Action<Transform, int> m_actBulletMoveEnd;

    private Vector3 m_vtStartMovePos;
    private Vector3 m_vtEndMovePos;
    private float m_fMovePercent;
    private float m_fPercentSpeed;
    private bool m_bMoving;
    private bool m_bHitTarget;

    private Transform m_trsHoleContainer;
    private Transform m_trsHit;
    private int m_iHitLayer = -1;
    private int m_iHitRingIndex = -1;

    private float m_fOffRing;

    /// <summary> 超出有效射程的偏移量(界面显示) </summary>
    public float OffRing
    {
        get { return m_fOffRing; }
    }

    public bool IsBulletMoving
    {
        get { return m_bMoving; }
    }

    public bool IsBulletHitTarget
    {
        get { return m_bHitTarget; }
    }

    /// <summary> 飞行进度 0~1 </summary>
    public float BulletMovePercent
    {
        get { return m_fMovePercent; }
        set { m_fMovePercent = Mathf.Clamp01(value); }
    }

    public Vector3 StartMovePos
    {
        get { return m_vtStartMovePos; }
    }

    public Vector3 EndMovePos
    {
        get { return m_vtEndMovePos; }
    }

    /// <summary>
    /// 子弹飞过 dis 米所需时间的十分之一
    /// </summary>
    /// <param name="dis">飞行距离</param>
    /// <param name="powerPercent">威力(百分比, 0~1)</param>
    public static float CalSpeedFactor(float dis, float powerPercent)
    {
        float speed = BULLET_SPEED_BASE + BULLET_SPEED_POWER * Mathf.Clamp01(powerPercent);
        return Mathf.Abs(dis) / speed / 10f;
    }

    public void SetID(int id)
    {
        SetID(GameData.Instance().ConfigFileMgr.BulletCfg.Dict[id]);
    }

    public void SetID(BulletCfgItem bulletInfo)
    {
        if (null == bulletInfo)
        {
            return;
        }
        m_bulletInfo = bulletInfo;

        Material mat = AssetsFileDataMgr.LoadMat(GameData.Instance().ConfigFileMgr.MaterialCfg.Dict[bulletInfo.m_MatId].m_Name);
        MeshRenderer meshRenderer = null != bulletSlug ? bulletSlug.GetComponentInChildren<MeshRenderer>() : null;
        if (null != meshRenderer && null != mat)
        {
            meshRenderer.material = mat;
        }

        //子弹尾迹特效
        if (null == m_oSpecialTail)
        {
            m_oSpecialTail = GetComponentInChildren<BulletSpecialTail>();
        }
        if (null != m_oSpecialTail)
        {
            m_oSpecialTail.SetInit(LoadEffect(bulletInfo.m_EffectModelId), LoadEffect(bulletInfo.m_EffectModelId));
            if (bulletInfo.m_EffectWindyModelId > 0)
            {
                m_oSpecialTail.SetEffectWindy(LoadEffect(bulletInfo.m_EffectWindyModelId));
            }
        }
    }

    GameObject LoadEffect(int modelId)
    {
        if (modelId <= 0)
        {
            return null;
        }
        return AssetsFileDataMgr.LoadPfb(GameData.Instance().ConfigFileMgr.ModelCfg[modelId].m_Name);
    }

    public int GetBulletId()
    {
        return null != m_bulletInfo ? m_bulletInfo.m_Id : 0;
    }

    /// <summary>
    /// 装入枪中前的初始状态: 弹头隐藏, 不在飞行
    /// </summary>
    public void SetInitBullet()
    {
        if (null == m_oSpecialTail)
        {
            m_oSpecialTail = GetComponentInChildren<BulletSpecialTail>();
        }
        m_bMoving = false;
        m_bHitTarget = false;
        m_fMovePercent = 0f;
        if (null != bulletSlug)
        {
            bulletSlug.SetActive(false);
        }
    }

    /// <summary>
    /// 注册击中事件
    /// </summary>
    /// <param name="cameraLookTarget">子弹镜头看到靶子(显示结果)</param>
    /// <param name="bulletMoveEnd">子弹到达落点(击中物体, 击中环的索引)</param>
    public void RegisterHitEvent(Action cameraLookTarget, Action<Transform, int> bulletMoveEnd)
    {
        m_actCameraLookTarget = cameraLookTarget;
        m_actBulletMoveEnd = bulletMoveEnd;
    }

    /// <summary>
    /// 子弹镜头表演结束, 看到靶子
    /// </summary>
    public void CameraLookTargetEvent()
    {
        if (null != m_actCameraLookTarget)
        {
            m_actCameraLookTarget();
        }
    }

    /// <summary>
    /// 计算子弹在各个靶面上的落点(受风与有效射程影响), 并记录超出射程的偏移量
    /// </summary>
    public Vector3[] GetHitPoint(Vector3 startPos, Vector3 dir, float windValue, Vector3 windDir, float antiWind,
        float[] zPlane, float validShootDis, float overShootDisOff)
    {
        if (zPlane.Length > 0)
        {
            m_fOffRing = m_oBulletProperties.GetOffRing(startPos, dir, windValue, windDir, antiWind, zPlane[0], validShootDis, overShootDisOff);
        }
        return m_oBulletProperties.GetHitPos(startPos, dir, windValue, windDir, antiWind, zPlane, validShootDis, overShootDisOff);
    }

    /// <summary>
    /// 子弹开始飞行
    /// </summary>
    /// <param name="trsMuzzle">枪口</param>
    /// <param name="hitPos">落点</param>
    /// <param name="holeContainer">弹孔</param>
    /// <param name="hitLayer">击中物体的层</param>
    /// <param name="power">威力</param>
    /// <param name="isSetBulletStartPos">是否从枪口重新开始飞行(否则只更新落点)</param>
    /// <param name="canHit">能否击中靶子</param>
    /// <param name="followType">子弹镜头的类型</param>
    /// <param name="hitRingIndex">击中环的索引</param>
    /// <param name="trsHit">击中的物体</param>
    /// <param name="isPlayer">是否是主角的子弹</param>
    public void StarMove(Transform trsMuzzle, Vector3 hitPos, Transform holeContainer, int hitLayer, float power,
        bool isSetBulletStartPos, bool canHit, BulletSpecialTail.EuFollowType followType, int hitRingIndex,
        Transform trsHit, bool isPlayer)
    {
        bool restart = isSetBulletStartPos || (!m_bMoving && m_fMovePercent <= 0f);

        m_vtEndMovePos = hitPos;
        m_trsHoleContainer = holeContainer;
        m_iHitLayer = hitLayer;
        m_bHitTarget = canHit;
        m_iHitRingIndex = hitRingIndex;
        m_trsHit = trsHit;

        if (!restart)
        {
            //子弹已在飞行, 只修正落点
            if (!m_bMoving)
            {
                transform.position = m_vtEndMovePos;
            }
            return;
        }

        m_vtStartMovePos = trsMuzzle.position;
        float dis = Vector3.Distance(m_vtStartMovePos, m_vtEndMovePos);
        m_fPercentSpeed = 1f / Mathf.Max(0.001f, 10f * CalSpeedFactor(dis, power / 100f));
        m_fMovePercent = 0f;

        transform.position = m_vtStartMovePos;
        if (dis > 0.001f)
        {
            transform.forward = (m_vtEndMovePos - m_vtStartMovePos) / dis;
        }
        gameObject.SetActive(true);
        if (null != bulletSlug)
        {
            bulletSlug.SetActive(true);
        }
        if (null != m_oSpecialTail)
        {
            m_oSpecialTail.ResetData(this, followType);
        }
        m_bMoving = true;
    }

    void Update()
    {
        if (!m_bMoving)
        {
            return;
        }
        m_fMovePercent += m_fPercentSpeed * Time.deltaTime;
        if (m_fMovePercent >= 1f)
        {
            BulletArrive();
            return;
        }
        transform.position = Vector3.Lerp(m_vtStartMovePos, m_vtEndMovePos, m_fMovePercent);
    }

    /// <summary>
    /// 到达落点: 放置弹孔, 播放击中效果, 通知
    /// </summary>
    void BulletArrive()
    {
        m_bMoving = false;
        m_fMovePercent = 1f;
        transform.position = m_vtEndMovePos;

        Vector3 moveDir = (m_vtEndMovePos - m_vtStartMovePos).normalized;
        if (m_bHitTarget && null != m_trsHoleContainer)
        {
            m_trsHoleContainer.position = m_vtEndMovePos - moveDir * 0.001f;
            m_trsHoleContainer.forward = moveDir;
            m_trsHoleContainer.gameObject.SetActive(true);
        }

        PlayHitEffect(-moveDir);
        SetBulletTailLine(false);

        if (null != m_actBulletMoveEnd)
        {
            m_actBulletMoveEnd(m_trsHit, m_iHitRingIndex);
        }
    }

    void PlayHitEffect(Vector3 forward)
    {
        if (null == m_trsHit)
        {
            return;
        }
        BulletHitEffect.HitEffectType hitEffectType;
        TargetBase target = m_iHitLayer == (int)SceneLayer.Layers.Target ? m_trsHit.GetComponentInParent<TargetBase>() : null;
        if (null != target)
        {
            hitEffectType = target.Target_Material == TargetBase.TargetMaterial.Metal
                ? BulletHitEffect.HitEffectType.Target_Metal
                : BulletHitEffect.HitEffectType.Target_Woodiness;
        }
        else if (null != GameMgr.Instance)
        {
            hitEffectType = BulletHitEffect.GetSceneGround(GameMgr.Instance.m_euSceneType);
        }
        else
        {
            return;
        }
        if (null == m_oHitEffect)
        {
            m_oHitEffect = new BulletHitEffect();
        }
        m_oHitEffect.PlayHitEffect(hitEffectType, m_vtEndMovePos, forward);
    }

    /// <summary>
    /// 显示或隐藏子弹的尾迹
    /// </summary>
    public void SetBulletTailLine(bool active)
    {
        if (null != m_oSpecialTail)
        {
            m_oSpecialTail.SetTail(active);
        }
    }

    public void SetDestory()
    {
        if (null != bulletShell)
        {
            Destroy(bulletShell);
        }
        Destroy(gameObject);
    }
}
