/*
 * Builds a shooting target from config and scores and highlights hits on it. SetID loads one round
 * prefab per configured round ID under centerParent, places each one by the same index in
 * centerPosList and centerEulerList, and gives it its configured material. It then creates a
 * TargetProperties that reads ring geometry from those prefabs. Hit scoring is passed on to that
 * object. Update drives up to two ring flashes at once through shader floats. SetID must run
 * before CalculateRingVal or FlashingRingNumber, because both use m_CurProperties.
 */
using UnityEngine;
using Sniper.FileType.ConfigItem;
using System.Collections.Generic;

public class TargetBase : MonoBehaviour {

    #region 目标单位性质

    /// <summary>
    /// 目标单位性质
    /// </summary>
    public enum TargetMaterial{
        Metal = 0,
        Woodiness = 1,
    }



    #endregion

    /// <summary>
    /// 闪烁次数
    /// </summary>
    private const int FlashingTimes = 6;


    //编辑器下的编辑材料属性
    [Header("TargetMaterial")]
    public TargetMaterial Target_Material;

    /// <summary>
    /// 圆心位置，如果是多个圆圈的话，可以根据这个数组配置
    /// </summary>
    public Vector3[] centerPosList;
    /// <summary>
    /// 圆圈各自的角度
    /// </summary>
    public Vector3[] centerEulerList;

    /// <summary>
    /// 当前目标的属性--圆心位置 与 圆 大小
    /// </summary>
    public TargetProperties m_CurProperties;

    /// <summary>
    /// 圆心父节点
    /// </summary>
    public GameObject centerParent;

    /// <summary>
    /// 弹孔预制体
    /// </summary>
    public GameObject playerBulletHole;

    /// <summary>
    /// 对手弹孔预制体
    /// </summary>
    public GameObject oppoPlayerBulletHole;

    [Header("Anchor_RedX")]
    /// <summary>
    /// 红叉的中心点位置
    /// </summary>
    public Transform m_TAnchor_RedX;

    /// <summary>
    /// 目标中心点集合
    /// </summary>
    public List<GameObject> roundObjList;
    public List<int> roundIDList;
    /// <summary>
    /// Parallel per-slot arrays indexed 0 and 1, where each slot flashes one renderer. The slot
    /// index also selects the shader property names in RingNumber and Range, so slot 1 writes
    /// _RingNumber2 and _Range2.
    /// </summary>
    private bool[] canFlashing = new bool[2];
    private int[] sign = new int[] { 0, 0 };
    private float[] t = new float[] { 0, 0 };
    private int[] flashingTime = new int[2];
    private int[] flashIndex = new int[2];
    private MeshRenderer[] flashMesh = new MeshRenderer[2]; 
    private string[] RingNumber = new string[] { "_RingNumber1", "_RingNumber2" };
    private string[] Range = new string[] { "_Range1", "_Range2" };

    void Start() {  }

    /// <summary>
    /// 设置靶标
    /// </summary>
    /// <param name="id"></param>
	public virtual void SetID(int id)
    {
        // Looks up the config entry by id and continues in the overload below.
        SetID(GameData.Instance().ConfigFileMgr.TargetCfg.Dict[id]);
    }

    public virtual void SetID(TargetCfgItem targetInfo)
    {
        if (targetInfo == null)
        {
            return;
        }
        
        // A fresh list is needed because GenerateRound only appends. The order of roundIDList
        // fixes each round's index in roundObjList and in the position arrays.
        this.roundObjList = new List<GameObject>();
        roundIDList = targetInfo.RoundId;
        GenerateRound();
        // Created after GenerateRound because InitCurTarget reads the children of every object in
        // roundObjList.
        this.m_CurProperties = new TargetProperties(this.gameObject);
        this.InitCurTarget();
    }

    //计算最近中心点位置
    public Vector3 GetNearestRound(Vector3 hitPos, out float nearestDis) {
        // The first round seeds the comparison, and later rounds replace it only when strictly
        // closer. With no rounds, the result is the zero vector and nearestDis stays -1. The
        // returned vector points from hitPos to the round centre.
        int index = -1;
        Vector3 nearestVector = Vector3.zero;
      
        nearestDis = -1;
        for (int i = 0; i < roundObjList.Count; i++) {
            if (index == -1) {
                nearestVector = roundObjList[i].transform.position - hitPos;
                nearestDis = nearestVector.magnitude;
                index = i;
            }
            else {
                Vector3 curVector = roundObjList[i].transform.position - hitPos;
                float dis = curVector.magnitude;
                if (dis < nearestDis) {
                    nearestDis = dis;
                    nearestVector = curVector;
                }
            }
        }
        return nearestVector;
    }

    protected virtual void GenerateRound()
    {
        for (int i = 0; i < roundIDList.Count; i++)
        {
            // centerPosList and centerEulerList need at least roundIDList.Count entries.
            RoundCfgItem info = GameData.Instance().ConfigFileMgr.RoundCfg.Dict[roundIDList[i]];
            GameObject obj = AssetsFileDataMgr.LoadPfb("Round_" + info.m_Name);
           
            obj.name = info.m_Name;
            obj.transform.parent = centerParent.transform;
            obj.transform.localPosition = centerPosList[i];
            obj.transform.localEulerAngles = centerEulerList[i];

           
            roundObjList.Add(obj);
            //设置材质
            int matID =info.m_MatId;
            string strName = GameData.Instance().ConfigFileMgr.MaterialCfg.Dict[matID].m_Name;
            Material mat = AssetsFileDataMgr.LoadMat(strName);
            obj.GetComponent<MeshRenderer>().material = mat;
        }
    }

    void Update() {
        for(int i = 0; i < canFlashing.Length; ++i) {
            if (canFlashing[i] == false)
                continue;
            // t moves 5 units per second, so 0→1→0 takes about 0.4 s. flashingTime counts each
            // return to 0, so 6 cycles last about 2.4 s.
            t[i] += sign[i] * Time.deltaTime * 5;
            if(t[i] > 1f) {
                sign[i] =- 1;
                t[i] = 1f;
            }
            else if(t[i] < 0f) {
                sign[i] = 1;
                t[i] = 0f;
                flashingTime[i]++;
            }
            // Maps t from 0..1 onto a shader range of 0..0.8.
            flashMesh[i].material.SetFloat(Range[i], t[i] * 0.8f);

            if (flashingTime[i] >= FlashingTimes) {
                canFlashing[i] = false;
                // Clears the highlight once the slot stops.
                flashMesh[i].material.SetFloat(Range[i], 0f);
            }
            
        }
    }

    /// <summary>
    /// 初始化 目标单位
    /// </summary>
    protected virtual void InitCurTarget()
    {
        // The list is built in roundIDList order, so entry i pairs with roundObjList[i] in
        // InitTargetCenterList.
        List<TargetProperties.TargetInfo> infoList = GenerateTargetInfoList();

        this.m_CurProperties.InitTargetCenterList(infoList);
        infoList = null;
    }


    /// <summary>
    /// 生成目标单位信息列表
    /// </summary>
    /// <returns></returns>
    private List<TargetProperties.TargetInfo> GenerateTargetInfoList()
    {
        List<TargetProperties.TargetInfo> infoList = new List<TargetProperties.TargetInfo>();
        for (int i = 0; i < roundIDList.Count; i++)
        {
            Sniper.FileType.ConfigItem.RoundCfgItem info = GameData.Instance().ConfigFileMgr.RoundCfg.Dict[roundIDList[i]];
            // Only ring numbers and indices come from config here. InitTargetCenterList fills in
            // radius, center and meshRenderer later.
            infoList.Add(new TargetProperties.TargetInfo(info.RoundNumber.ToArray(),  info.RoundIndex.ToArray()));
        }

        return infoList;
    }

    /// <summary>
    /// 计算 目标单位-环数
    /// </summary>
    /// <param name="hit"></param>
    /// <param name="index"></param>
    /// <param name="hitDis"></param>
    /// <returns></returns>
    public virtual int CalculateRingVal(RaycastHit hit, out int index, out float hitDis) {
        // Only hit.point is used. See TargetProperties.CalculateRingNumber for the out values.
        return this.m_CurProperties.CalculateRingNumber(hit.point, out index, out hitDis);
    }

    //闪烁传入的的底板
    public void FlashingRingNumber(int ringIndex, Transform trsHit) {
        // Returns null when trsHit is not a round's mesh, and then nothing flashes.
        MeshRenderer renderer = this.m_CurProperties.GetMeshRenderer(ringIndex, trsHit);
        if(renderer != null) {
            //另一个材质已经在闪烁
            for(int i = 0; i < canFlashing.Length; ++i) {
                // If the same ring on the same renderer is already flashing, the request is
                // ignored so the running flash is not restarted.
                if(canFlashing[i] == true && flashIndex[i] == ringIndex && flashMesh[i] == renderer) {
                    return;
                }
            }
            // Takes the first free slot. When both slots are busy, the request is dropped.
            for(int i = 0; i < canFlashing.Length; ++i) {
                if(canFlashing[i] == false) {
                    canFlashing[i] = true;
                    flashIndex[i] = ringIndex;
                    flashMesh[i] = renderer;
                    // Writes the ring as a float with 0.1 added, for example ring 3 becomes 3.1,
                    // and restarts the pulse at t = 0 rising.
                    flashMesh[i].material.SetFloat(RingNumber[i], ringIndex + 0.1f);
                    flashingTime[i] = 0;
                    t[i] = 0;
                    sign[i] = 1;
                    break;
                }
            }
        }
    }
}
