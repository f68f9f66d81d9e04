using UnityEngine;
using Sniper.FileType.ConfigItem;

/// <summary>
/// 枪械配件(瞄准镜, 托腮板, 护木, 枪口)的基类
/// </summary>
public class PartBase : MonoBehaviour
{
    /// <summary> 配件等级 </summary>
    protected int m_Lv;

    /// <summary> 配件配置 </summary>
    protected PartCfgItem m_partInfo;

    public virtual void SetID(int partID)
    {
        SetID<PartCfgItem>(GameData.Instance().ConfigFileMgr.PartCfg[partID]);
    }

    /// <summary>
    /// 按配置设置配件的材质
    /// </summary>
    protected virtual void SetID<T>(T partInfo) where T : PartCfgItem
    {
        if (partInfo == null)
        {
            return;
        }
        m_partInfo = partInfo;
        string strMat = GameData.Instance().ConfigFileMgr.MaterialCfg.Dict[partInfo.m_MatId].m_Name;
        Material mat = AssetsFileDataMgr.LoadMat(strMat);
        Transform model = transform.childCount > 0 ? transform.GetChild(0) : transform;
        MeshRenderer meshRenderer = model.GetComponent<MeshRenderer>();
        if (null != meshRenderer && null != mat)
        {
            meshRenderer.material = mat;
        }
    }

    public virtual void SetLv(int lv)
    {
        m_Lv = Mathf.Max(lv, 0);
    }

    /// <summary>
    /// 按等级取属性表中的值, 超出范围时取最后一级
    /// </summary>
    protected T ValueOfLv<T>(System.Collections.Generic.List<T> list)
    {
        if (null == list || list.Count == 0)
        {
            return default(T);
        }
        return list[Mathf.Clamp(m_Lv, 0, list.Count - 1)];
    }
}
