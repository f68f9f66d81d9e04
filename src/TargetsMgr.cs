using System;
using System.Collections.Generic;
using Sniper;
using Sniper.FileType.ConfigItem;
using Sniper.ProtoBuf;
using UnityEngine;

/// <summary>
/// 靶子管理器: 按关卡(或对局)配置生成靶车与靶子, 摆放到射手前方的距离上,
/// 驱动靶车按时间运动, 提供靶子的挂点, 瞄准点, 靶面所在平面等给射击逻辑使用.
/// 下标 0 为主角的靶子, 1 为对手的靶子(只有一个靶子时都指向它).
/// </summary>
public class TargetsMgr : MonoBehaviour
{
    /// <summary> 靶环的宽度(米), 靶环预制体缺少靶环时按它生成 </summary>
    public float ringWidth = 0.05f;
    /// <summary> 靶面的厚度(米) </summary>
    public float roundThickness = 0.02f;
    /// <summary> 靶子改变距离的动画时间(秒) </summary>
    public float disChangeTime = 1.5f;

    /// <summary> 靶子数量: 1 单排, 2 双排 </summary>
    [HideInInspector]
    public int m_iTargetNumCount;

    private List<TargetMoveBase> m_listCarrier = new List<TargetMoveBase>();
    private List<TargetBase> m_listTarget = new List<TargetBase>();
    private List<GameObject> m_listTargetObj = new List<GameObject>();

    //靶车摆放的基准: 射手位置, 射击方向, 横向
    private List<Vector3> m_listOrigin = new List<Vector3>();
    private List<Vector3> m_listForward = new List<Vector3>();

    private SceneNameUtil.SceneType m_euSceneType;
    private float m_fOffset;
    private float m_fInitDis;
    private float m_fCurDis;

    //距离变化动画
    private bool m_bDisChanging;
    private float m_fDisFrom;
    private float m_fDisTo;
    private float m_fDisChangeElapsed;

    private Action<float> m_actDisChange;

    #region 生成

    /// <summary>
    /// 生成靶子
    /// </summary>
    /// <param name="targetId">靶子配置</param>
    /// <param name="carrierId">靶车配置</param>
    /// <param name="offset">靶子的横向偏移(米)</param>
    /// <param name="initDis">靶子与射手的距离(米)</param>
    /// <param name="movSpeed">靶车的运动速度</param>
    /// <param name="movDir">靶车的运动方向</param>
    /// <param name="sceneType">场景</param>
    /// <param name="targetNum">靶子数量</param>
    public void InitTargets(int targetId, int carrierId, float offset, float initDis, float movSpeed, float movDir,
        SceneNameUtil.SceneType sceneType, int targetNum)
    {
        ClearTargets();

        m_euSceneType = sceneType;
        m_iTargetNumCount = Mathf.Max(1, targetNum);
        m_fOffset = offset;
        m_fInitDis = initDis;
        m_fCurDis = initDis;

        ConfigFileDataMgr cfgMgr = GameData.Instance().ConfigFileMgr;
        TargetCfgItem targetCfg = cfgMgr.TargetCfg.Dict[targetId];
        //靶车可以没有(id 为 0): 靶子静止挂在基础靶车上
        TargetCarrierCfgItem carrierCfg = null;
        if (null != cfgMgr.CarrierCfg && null != cfgMgr.CarrierCfg.Dict)
        {
            cfgMgr.CarrierCfg.Dict.TryGetValue(carrierId, out carrierCfg);
        }

        for (int i = 0; i < m_iTargetNumCount; i++)
        {
            TargetMoveBase carrier = CreateCarrier(null != carrierCfg ? carrierCfg.m_Name : null);
            carrier.transform.SetParent(transform, true);
            carrier.SetMoveData(movSpeed, movDir);

            Vector3 origin;
            Vector3 forward;
            GetShooterPlace(i, out origin, out forward);
            m_listOrigin.Add(origin);
            m_listForward.Add(forward);
            carrier.transform.rotation = Quaternion.LookRotation(-forward);

            TargetBase target = CreateTarget(targetCfg);
            carrier.SetTarget(target.gameObject);

            m_listCarrier.Add(carrier);
            m_listTarget.Add(target);
            m_listTargetObj.Add(target.gameObject);

            SceneLayer.SetLayerRecursively(target.gameObject, (int)SceneLayer.Layers.Target);
        }
        PlaceCarriers(m_fCurDis);
        ChangeRedXState(true);
    }

    void ClearTargets()
    {
        for (int i = 0; i < m_listCarrier.Count; i++)
        {
            if (null != m_listCarrier[i])
            {
                Destroy(m_listCarrier[i].gameObject);
            }
        }
        m_listCarrier.Clear();
        m_listTarget.Clear();
        m_listTargetObj.Clear();
        m_listOrigin.Clear();
        m_listForward.Clear();
        m_bDisChanging = false;
    }

    /// <summary>
    /// 射手 i 的位置与射击方向(水平). 只有一个靶子时取两名射手的中点.
    /// </summary>
    void GetShooterPlace(int index, out Vector3 origin, out Vector3 forward)
    {
        GameMgr gameMgr = GameMgr.Instance;
        PlayerAniMgr player = null != gameMgr ? gameMgr.playerMgr : null;
        PlayerAniMgr oppo = null != gameMgr ? gameMgr.oppoPlayerMgr : null;
        PlayerAniMgr shooter = (index == 0 || null == oppo) ? player : oppo;

        if (null == shooter)
        {
            origin = transform.position;
            forward = transform.forward;
        }
        else
        {
            origin = shooter.transform.position;
            forward = shooter.transform.forward;
            if (m_iTargetNumCount == 1 && null != oppo && null != player)
            {
                origin = (player.transform.position + oppo.transform.position) / 2f;
            }
        }
        forward.y = 0f;
        if (forward.sqrMagnitude < 0.0001f)
        {
            forward = Vector3.forward;
        }
        forward.Normalize();
    }

    /// <summary>
    /// 按距离摆放靶车: 射手前方 dis 米, 横向偏移 offset, 高度为本节点的高度
    /// </summary>
    void PlaceCarriers(float dis)
    {
        for (int i = 0; i < m_listCarrier.Count; i++)
        {
            Vector3 forward = m_listForward[i];
            Vector3 right = Vector3.Cross(Vector3.up, forward);
            Vector3 pos = m_listOrigin[i] + forward * dis + right * m_fOffset;
            pos.y = transform.position.y;
            m_listCarrier[i].transform.position = pos;
        }
    }

    TargetMoveBase CreateCarrier(string carrierName)
    {
        GameObject obj = string.IsNullOrEmpty(carrierName) ? null : AssetsFileDataMgr.LoadPfb(carrierName);
        if (null == obj)
        {
            obj = new GameObject(string.IsNullOrEmpty(carrierName) ? "Carrier" : carrierName);
        }
        TargetMoveBase carrier = obj.GetComponent<TargetMoveBase>();
        if (null == carrier)
        {
            carrier = obj.AddComponent<TargetMoveBase>();
        }
        return carrier;
    }

    TargetBase CreateTarget(TargetCfgItem targetCfg)
    {
        GameObject obj = AssetsFileDataMgr.LoadPfb(targetCfg.m_Name);
        if (null == obj)
        {
            obj = new GameObject(targetCfg.m_Name);
        }
        obj.name = targetCfg.m_Name;
        TargetBase target = obj.GetComponent<TargetBase>();
        if (null == target)
        {
            target = obj.AddComponent<TargetBase>();
        }

        if (PrefabHasRounds(target, targetCfg))
        {
            target.SetID(targetCfg);
        }
        else
        {
            BuildRounds(target, targetCfg);
        }

        for (int i = 0; i < target.roundObjList.Count; i++)
        {
            GameObject round = target.roundObjList[i];
            round.tag = "TargetRound";
            if (null == round.GetComponent<Collider>())
            {
                BoxCollider box = round.AddComponent<BoxCollider>();
                float size = 2f * OuterRadius(target.m_CurProperties.TargetInfoList[i]);
                box.center = Vector3.zero;
                box.size = new Vector3(size, size, roundThickness);
            }
        }

        if (null == target.playerBulletHole)
        {
            target.playerBulletHole = CreateChild(obj.transform, "PlayerBulletHole", false);
        }
        if (null == target.oppoPlayerBulletHole)
        {
            target.oppoPlayerBulletHole = CreateChild(obj.transform, "OppoPlayerBulletHole", false);
        }
        if (null == target.m_TAnchor_RedX)
        {
            target.m_TAnchor_RedX = CreateChild(obj.transform, "Anchor_RedX", false).transform;
        }
        return target;
    }

    static GameObject CreateChild(Transform parent, string name, bool active)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent, false);
        obj.SetActive(active);
        return obj;
    }

    static float OuterRadius(TargetProperties.TargetInfo info)
    {
        float r = 0f;
        for (int i = 0; i < info.radius.Length; i++)
        {
            r = Mathf.Max(r, info.radius[i]);
        }
        return r;
    }

    /// <summary>
    /// 靶子预制体与靶环预制体是否带有靶环的布置(靶心与各环的边缘点)
    /// </summary>
    bool PrefabHasRounds(TargetBase target, TargetCfgItem targetCfg)
    {
        int count = targetCfg.RoundId.Count;
        if (null == target.centerParent || null == target.centerPosList || null == target.centerEulerList
            || target.centerPosList.Length < count || target.centerEulerList.Length < count)
        {
            return false;
        }
        RoundTargets roundTargets = target as RoundTargets;
        if (null != roundTargets && (null == roundTargets.centerRound || roundTargets.centerRound.Length < count))
        {
            return false;
        }
        for (int i = 0; i < count; i++)
        {
            RoundCfgItem roundCfg = GameData.Instance().ConfigFileMgr.RoundCfg.Dict[targetCfg.RoundId[i]];
            GameObject pfb = Resources.Load("Pfb/Round_" + roundCfg.m_Name) as GameObject;
            if (null == pfb || pfb.transform.childCount == 0 || pfb.transform.GetChild(0).childCount == 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 预制体缺少靶环时生成靶环: 靶面(带材质), 靶心, 以及每一环的边缘点(由内向外, 每环宽 ringWidth)
    /// </summary>
    void BuildRounds(TargetBase target, TargetCfgItem targetCfg)
    {
        ConfigFileDataMgr cfgMgr = GameData.Instance().ConfigFileMgr;
        if (null == target.centerParent)
        {
            target.centerParent = CreateChild(target.transform, "CenterParent", true);
        }
        target.roundIDList = targetCfg.RoundId;
        target.roundObjList = new List<GameObject>();
        List<TargetProperties.TargetInfo> infoList = new List<TargetProperties.TargetInfo>();

        int count = targetCfg.RoundId.Count;
        for (int i = 0; i < count; i++)
        {
            RoundCfgItem roundCfg = cfgMgr.RoundCfg.Dict[targetCfg.RoundId[i]];
            int ringCount = roundCfg.RoundNumber.Count;
            float outer = ringWidth * ringCount;

            GameObject round = CreateChild(target.centerParent.transform, roundCfg.m_Name, true);
            if (null != target.centerPosList && i < target.centerPosList.Length)
            {
                round.transform.localPosition = target.centerPosList[i];
            }
            else
            {
                round.transform.localPosition = Vector3.right * (i - (count - 1) / 2f) * outer * 2.4f;
            }
            if (null != target.centerEulerList && i < target.centerEulerList.Length)
            {
                round.transform.localEulerAngles = target.centerEulerList[i];
            }

            MeshRenderer meshRenderer = round.AddComponent<MeshRenderer>();
            MaterialCfgItem matCfg;
            if (cfgMgr.MaterialCfg.Dict.TryGetValue(roundCfg.m_MatId, out matCfg))
            {
                Material mat = AssetsFileDataMgr.LoadMat(matCfg.m_Name);
                if (null != mat)
                {
                    meshRenderer.material = mat;
                }
            }

            GameObject center = CreateChild(round.transform, "Center", true);
            for (int j = 0; j < ringCount; j++)
            {
                GameObject edge = CreateChild(center.transform, "Ring" + roundCfg.RoundNumber[j], true);
                edge.transform.localPosition = Vector3.right * ringWidth * (j + 1);
            }

            target.roundObjList.Add(round);
            infoList.Add(new TargetProperties.TargetInfo(roundCfg.RoundNumber.ToArray(), roundCfg.RoundIndex.ToArray()));
        }

        target.m_CurProperties = new TargetProperties(target.gameObject);
        target.m_CurProperties.InitTargetCenterList(infoList);
    }

    #endregion

    #region 查询

    int Idx(int index)
    {
        return Mathf.Clamp(index, 0, Mathf.Max(0, m_listTarget.Count - 1));
    }

    /// <summary> 靶车(带 TargetMoveBase) </summary>
    public Transform GetTarget(int index)
    {
        return m_listCarrier[Idx(index)].transform;
    }

    /// <summary> 靶子本身(带 TargetBase) </summary>
    public Transform TargetObjectTransform(int index)
    {
        return m_listTarget[Idx(index)].transform;
    }

    /// <summary> 靶子的挂点, 服务器的落点坐标相对于它 </summary>
    public Transform GetAnchorTransform(int index)
    {
        return m_listCarrier[Idx(index)].Anchor;
    }

    /// <summary> 瞄准点: 第一个靶环的靶心 </summary>
    public Transform GetAimPos(int index)
    {
        TargetBase target = m_listTarget[Idx(index)];
        if (null != target.roundObjList && target.roundObjList.Count > 0 && target.roundObjList[0].transform.childCount > 0)
        {
            return target.roundObjList[0].transform.GetChild(0);
        }
        return target.transform;
    }

    public List<GameObject> GetTargetsObj()
    {
        return new List<GameObject>(m_listTargetObj);
    }

    /// <summary> 靶面所在的平面(世界坐标 z) </summary>
    public float GetTargetZPlane(int index)
    {
        return GetAimPos(index).position.z;
    }

    public float[] GetTargetsZPlane()
    {
        float[] zPlanes = new float[m_listTarget.Count];
        for (int i = 0; i < zPlanes.Length; i++)
        {
            zPlanes[i] = GetTargetZPlane(i);
        }
        return zPlanes;
    }

    /// <summary> 靶车的运动时间(秒) </summary>
    public float GetTargetMoveTime()
    {
        return m_listCarrier[0].CalMoveTime();
    }

    /// <summary> 靶子与射手的垂直距离 </summary>
    public float TargetVerticalDis
    {
        get { return m_fCurDis; }
    }

    /// <summary> 主角开始时的朝向: 看向自己靶子的靶心 </summary>
    public Vector3 PlayerInitForward
    {
        get
        {
            Vector3 eye = m_listOrigin.Count > 0 ? m_listOrigin[0] : transform.position;
            if (null != GameMgr.Instance && null != GameMgr.Instance.playerMgr)
            {
                eye = GameMgr.Instance.playerMgr.CameraWorldPos();
            }
            Vector3 dir = GetAimPos(0).position - eye;
            return dir.sqrMagnitude > 0.0001f ? dir.normalized : transform.forward;
        }
    }

    /// <summary>
    /// 从准星指向靶心的方向(在靶面上), 用于瞄准镜中指向靶子的箭头
    /// </summary>
    /// <param name="camPos">摄像机位置</param>
    /// <param name="dirCamTarget">摄像机看向准星的方向</param>
    /// <param name="index">靶子</param>
    /// <param name="dist">准星落点到靶心的距离</param>
    public Vector3 GetWantedDir(Vector3 camPos, Vector3 dirCamTarget, int index, out float dist)
    {
        Vector3 aim = GetAimPos(index).position;
        Vector3 dir = dirCamTarget.normalized;
        Vector3 pointOnPlane;
        if (Mathf.Abs(dir.z) > 0.0001f)
        {
            pointOnPlane = camPos + dir * ((aim.z - camPos.z) / dir.z);
        }
        else
        {
            pointOnPlane = camPos + dir * Vector3.Distance(camPos, aim);
        }
        Vector3 wanted = aim - pointOnPlane;
        dist = wanted.magnitude;
        return wanted;
    }

    /// <summary> 主角的弹孔 </summary>
    public GameObject playerBulletHole
    {
        get { return m_listTarget[Idx(0)].playerBulletHole; }
    }

    /// <summary> 对手的弹孔 </summary>
    public GameObject oppoPlayerBulletHole
    {
        get { return m_listTarget[Idx(1)].oppoPlayerBulletHole; }
    }

    /// <summary> 靶子到位(不在改变距离)时才可射击 </summary>
    public bool CanShoot(int index)
    {
        return m_listTarget.Count > 0 && !m_bDisChanging;
    }

    /// <summary> 靶车各运动部件, 发给服务器 </summary>
    public List<CCTargetSubObject> GetTargetLayerObject()
    {
        List<CCTargetSubObject> list = m_listCarrier.Count > 0 ? m_listCarrier[0].GetTargetLayerObject() : null;
        return null != list ? list : new List<CCTargetSubObject>();
    }

    /// <summary> 靶子的靶环信息(靶心与各环半径), 发给服务器 </summary>
    public List<TargetProperties.TargetInfo> GetTargetInfo(int index)
    {
        return m_listTarget[Idx(index)].m_CurProperties.TargetInfoList;
    }

    #endregion

    #region 状态

    /// <summary>
    /// 轮到谁射击: 不是自己的靶子上显示红叉
    /// </summary>
    public void ChangeRedXState(bool isPlayer)
    {
        for (int i = 0; i < m_listTarget.Count; i++)
        {
            Transform redX = m_listTarget[i].m_TAnchor_RedX;
            if (null != redX)
            {
                redX.gameObject.SetActive(i == 0 ? !isPlayer : isPlayer);
            }
        }
    }

    public void StartTargetsMov(int index)
    {
        if (m_listCarrier.Count > 0)
        {
            m_listCarrier[Idx(index)].StartMove();
        }
    }

    public void StopTargetsMov(int index)
    {
        if (m_listCarrier.Count > 0)
        {
            m_listCarrier[Idx(index)].StopMove();
        }
    }

    public void StartAllTargetsMov()
    {
        for (int i = 0; i < m_listCarrier.Count; i++)
        {
            m_listCarrier[i].StartMove();
        }
    }

    public void StopAllTargetsMov()
    {
        for (int i = 0; i < m_listCarrier.Count; i++)
        {
            m_listCarrier[i].StopMove();
        }
    }

    public void RegisterDisChangeListener(Action<float> listener)
    {
        m_actDisChange += listener;
    }

    /// <summary>
    /// 竞技模式每回合靶子后移: 按双方都已完成的回合数计算距离.
    /// </summary>
    /// <returns>靶子移动所需的时间, 不需移动时为 0</returns>
    public float UpdatePvpModeTargetPos(bool isAnim)
    {
        CCRoomStatus roomStatus = GameData.Instance().playSceneData.RoomStatus;
        int round = Mathf.Min(roomStatus.P1Data.RoundCnt, roomStatus.P2Data.RoundCnt);
        ArenaCfgItem arenaCfg = GameData.Instance().ConfigFileMgr.ArenaCfg[GameData.Instance().GameStateManager.ArenaId];
        float dis = m_fInitDis + (null != arenaCfg ? arenaCfg.m_TargetDstChange : 0) * round;
        dis = Mathf.Min(dis, Var.GetSceneMaxVerticalDis(m_euSceneType));

        if (Mathf.Abs(dis - m_fCurDis) < 0.01f)
        {
            return 0f;
        }
        if (!isAnim)
        {
            SetDis(dis);
            return 0f;
        }
        m_fDisFrom = m_fCurDis;
        m_fDisTo = dis;
        m_fDisChangeElapsed = 0f;
        m_bDisChanging = true;
        return disChangeTime;
    }

    /// <summary>
    /// 断线重连后恢复靶子的位置
    /// </summary>
    public void Recover()
    {
        m_bDisChanging = false;
        UpdatePvpModeTargetPos(false);
    }

    void SetDis(float dis)
    {
        m_fCurDis = dis;
        PlaceCarriers(dis);
        if (null != m_actDisChange)
        {
            m_actDisChange(dis);
        }
    }

    void Update()
    {
        if (!m_bDisChanging)
        {
            return;
        }
        m_fDisChangeElapsed += Time.deltaTime;
        float t = disChangeTime > 0f ? Mathf.Clamp01(m_fDisChangeElapsed / disChangeTime) : 1f;
        SetDis(Mathf.Lerp(m_fDisFrom, m_fDisTo, t));
        if (t >= 1f)
        {
            m_bDisChanging = false;
        }
    }

    #endregion
}
