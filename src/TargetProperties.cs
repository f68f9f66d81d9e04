/*
 * Holds a target's per-round scoring data: ring numbers and indices from config, ring radii
 * measured from marker children, and each centre in the target's local space. InitTargetCenterList
 * must run after TargetBase has filled roundObjList. CalculateRingNumber then turns a world hit
 * point into the best ring over all rounds. GetMeshRenderer maps a hit transform back to its
 * round, and GetCenterMidPos averages the round centres once and caches the result.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetProperties
{
    /// <summary>
    /// 目标单位队列
    /// </summary>
    private List<TargetInfo> m_TargetList = new List<TargetInfo>();

    /// <summary>
    /// 目标单位 物体
    /// </summary>
    private GameObject tarGo;

    /// <summary>
    /// 目标单位 脚本
    /// </summary>
    private TargetBase tarScript;

    /// <summary>
    /// 外部调用的目标单位队列(只读)
    /// </summary>
    public List<TargetInfo> TargetInfoList { get { return m_TargetList; } }

    /// <summary>
    /// 目标形态
    /// </summary>
    public enum TargetForm { 
        HumanForm = 0,//人形形态
        Round = 1,
    }

    public TargetProperties(GameObject targetGo)
    {
        this.tarGo = targetGo;
        this.tarScript = tarGo.GetComponent<TargetBase>();
    }


    /// <summary>
    /// 计算射击环数
    /// </summary>
    /// <param name="point"></param>
    /// <returns></returns>
    public int CalculateRingNumber(Vector3 point, out int indx, out float hitDis)
    {
        int ringval = -1;
        indx = -1;
        //伤害区域
        Vector3 hitPos = NetHelper.FormatVector3(point);
        //目标单位点击的相对于本地位置的坐标
        Vector3 localPos = tarGo.transform.InverseTransformPoint(hitPos);

        // Flattens the hit onto the local xy plane, matching the centres, which also have z set to
        // 0.
        localPos.z = 0f;
        hitDis = -1f;

        for (int i = 0; i < m_TargetList.Count; i++) {
            float distance = Vector3.Distance(localPos, m_TargetList[i].center);
            distance = NetHelper.FormatFloat(distance);

            int j = 0;
            // radius is sorted ascending, so j is the innermost ring whose radius exceeds the
            // distance. For example, radii [0.1, 0.2, 0.3] with distance 0.15 give j = 1. If j
            // equals radius.Length, the hit is outside every ring.
            for (; j < m_TargetList[i].radius.Length; j++) {
                if (distance < m_TargetList[i].radius[j]) {
                    break;
                }
            }

            // A j with no matching ringNumber entry counts as a miss for this round. Across rounds
            // the highest ring value wins, a tie keeps the earlier round, and hitDis comes from
            // the winning round.
            if (j < m_TargetList[i].ringNumber.Length) {
                int tmpRingVal = m_TargetList[i].ringNumber[j];
                if (tmpRingVal > ringval) {
                    hitDis = distance;
                    ringval = tmpRingVal;
                    indx = m_TargetList[i].ringIndex[j];
                }
            }
        }

        // Returns -1, with indx and hitDis also -1, when no round scores.
        return ringval;
    }

    /// <summary>
    /// Matches on transform identity with each round's renderer.
    /// </summary>
    public MeshRenderer GetMeshRenderer(int ringNum, Transform trsHit) {
        for(int i = 0; i < m_TargetList.Count; ++i) {
            if(m_TargetList[i].meshRenderer.transform == trsHit) {
                return m_TargetList[i].meshRenderer;
            }
        }
        return null;
    }

    /// <summary>
    /// 目标单位信息
    /// </summary>
    public class TargetInfo
    {
        /// <summary>
        /// 半径
        /// </summary>
        public float[] radius;
        /// <summary>
        /// 环数
        /// </summary>
        public int[] ringNumber;
        /// <summary>
        /// 环数索引
        /// </summary>
        public int[] ringIndex;
        /// <summary>
        /// 中心点
        /// </summary>
        public Vector3 center;

        public MeshRenderer meshRenderer;
        public float ringAverageRadius//平均半径
        {
            get
            {
                float f = 0;
                for (int i = 0; i < this.radius.Length; i++)
                {
                    f += this.radius[i];
                }
                // Mean of the radii, for example [0.1, 0.2, 0.3] gives 0.2.
                return f / this.radius.Length;
            }
        }

        public TargetInfo(int[] ringnum,int[] rIndex)
        {
            ringIndex = rIndex;
            this.ringNumber = ringnum;
        }
    }


    /// <summary>
    /// 通过配置文件初始化目标中心点
    /// </summary>
    /// <param name="list"></param>
    public void InitTargetCenterList(List<TargetInfo> list)
    {
        // Keeps the passed list itself. Entry i must correspond to roundObjList[i].
        this.m_TargetList = list;
        for (int i = 0; i < this.m_TargetList.Count; i++)
        {
            // The first child of each round marks the ring centre, and that marker's children sit
            // on the ring edges. Each edge distance becomes one radius, and sorting orders them
            // from inner to outer ring.
            Transform trs = tarScript.roundObjList[i].transform.GetChild(0);//环中心位置
            m_TargetList[i].meshRenderer = trs.parent.GetComponent<MeshRenderer>();
            List<float> lst = new List<float>();
            for (int j = 0; j < trs.childCount; j++) {
                lst.Add(Vector3.Distance(trs.GetChild(j).position, trs.position));
            }
            lst.Sort();
            m_TargetList[i].radius = lst.ToArray();
            lst = null;

            //目标物体自己的坐标空间位置
            m_TargetList[i].center = tarGo.transform.InverseTransformPoint(trs.position);
            m_TargetList[i].center.z = 0;



        }


    }

    /// <summary>
    /// Joins the values with two leading spaces each, so [1, 2] becomes "  1  2".
    /// </summary>
    private string list_to_string(List<float> list) {
        string str = string.Empty;
        for (int i = 0; i < list.Count; i++) {
            str += "  " + list[i];
        }

        return str;

    }

    //中心位置中点
    private Vector3 vtCenterMidPos;

    private bool _bCalPos = false;

    /// <summary>
    /// Computes the value on the first call only, then returns the cached value. It averages the
    /// world positions of each round's centre marker and logs the value on every call.
    /// </summary>
    public Vector3 GetCenterMidPos()
    {
        if (!_bCalPos)
        {
            _bCalPos = true;

            vtCenterMidPos = Vector3.zero;

            for (int i = 0; i < this.m_TargetList.Count; i++)
            {
                Transform trs = tarScript.roundObjList[i].transform.GetChild(0);//环中心位置
                vtCenterMidPos += trs.position;
            }

            vtCenterMidPos /= m_TargetList.Count;
        }

        Debug.LogWarning(vtCenterMidPos);

        return vtCenterMidPos;
    }
}
