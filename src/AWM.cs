/*
 * Gun component for a model with two bolt pieces. SetID stores the config, renames the object and
 * loads its materials by id, then spreads them over the body, magazine, bolts and stock.
 * SetDestory moves the moving parts under the gun root before destroying the object.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Sniper;

/// <summary>
/// AWM;
/// </summary>
public class AWM : GunBase
{
    /// <summary>
    /// 双栓;
    /// </summary>
    [Header("Double Bolt")]
    public GameObject m_gBolt01;

    /// <summary>
    /// 双栓02;
    /// </summary>
    public GameObject m_gBolt02;
    

    /// <summary>
    /// 设置ID;
    /// </summary>
    /// <param name="gunInfo"></param>
    public override void SetID(Sniper.FileType.ConfigItem.GunCfgItem gunInfo)
    {
        // A null config returns at once, so the previous config and materials stay as they were.
        if (gunInfo == null)
        {
            return;
        }

        m_gunInfo = gunInfo;


        name = gunName;
        List<int> matids = m_gunInfo.MatIdList;
        List<Material> mats = new List<Material>();
        // Each material id is looked up in the material config and loaded by name, keeping the
        // config's order; a material's position in the list decides which part gets it.
        for (int i = 0; i < matids.Count; ++i)
        {
            int id = matids[i];
            string matName = GameData.Instance()
                                             .ConfigFileMgr
                                             .MaterialCfg
                                             .Dict[id].m_Name;
            mats.Add(AssetsFileDataMgr.LoadMat(matName));
        }
        
        //设置材质;
        this.transform.GetComponent<MeshRenderer>().material = mats[Mathf.Min(0, mats.Count - 1)];

        //弹匣;
        magzine.GetComponent<MeshRenderer>().material = mats[Mathf.Min(1, mats.Count - 1)];

        //枪拴;
        if (null != m_gBolt01)
        {
            // Min(i, Count - 1) clamps to the last loaded material, and both bolts share slot 2.
            // With two materials, the body gets 0 while the magazine, both bolts and the stock all
            // get 1.
            m_gBolt01.GetComponent<MeshRenderer>().material = mats[Mathf.Min(2, mats.Count - 1)];
        }
        if (null != m_gBolt02)
        {
            m_gBolt02.GetComponent<MeshRenderer>().material = mats[Mathf.Min(2, mats.Count - 1)];
        }

        //枪托
        if (null != qiangtuo)
        {
            qiangtuo.GetComponent<MeshRenderer>().material = mats[Mathf.Min(3, mats.Count - 1)];
        }
        mats = null;
    }

    /// <summary>
    /// 重写销毁;
    /// </summary>
    public override void SetDestory()
    {
        //将骨骼和弹匣、枪膛脱离，防止粒子挂在骨骼下时被删除;
        if (null != m_gBolt01)
        {
            // Only bolts that are assigned are moved; the magazine below is moved without a null
            // check.
            m_gBolt01.transform.SetParent(transform);
        }
        if (null != m_gBolt02)
        {
            m_gBolt02.transform.SetParent(transform);
        }
        magzine.transform.SetParent(transform);

        //销毁;
        Destroy(gameObject);
    }
}
