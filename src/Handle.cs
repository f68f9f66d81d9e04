using Sniper.FileType.ConfigItem;

/// <summary>
/// 护木: 提供持枪稳定性(延长瞄准时晃动变大的时间)
/// </summary>
public class Handle : PartBase
{
    HandleCfgItem m_handleInfo;

    public int HoldStability
    {
        get { return m_handleInfo == null ? 0 : ValueOfLv(m_handleInfo.HoldStabilityList); }
    }

    public override void SetID(int partID)
    {
        SetID(GameData.Instance().ConfigFileMgr.HandleCfg[partID]);
    }

    public void SetID(HandleCfgItem handleInfo)
    {
        m_handleInfo = handleInfo;
        SetID<HandleCfgItem>(handleInfo);
    }
}
