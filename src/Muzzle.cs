using UnityEngine;
using Sniper.FileType.ConfigItem;

/// <summary>
/// 枪口: 提供威力加成与枪口位置
/// </summary>
public class Muzzle : PartBase
{
    /// <summary> 枪口(子弹射出)的位置 </summary>
    public Transform tMuzzlePosition;

    MuzzleCfgItem m_muzzleInfo;

    /// <summary> 威力加成 </summary>
    public float Power
    {
        get { return m_muzzleInfo == null ? 0f : ValueOfLv(m_muzzleInfo.PowerList); }
    }

    public override void SetID(int partID)
    {
        SetID(GameData.Instance().ConfigFileMgr.MuzzleCfg[partID]);
    }

    public void SetID(MuzzleCfgItem muzzleInfo)
    {
        m_muzzleInfo = muzzleInfo;
        SetID<MuzzleCfgItem>(muzzleInfo);
    }
}
