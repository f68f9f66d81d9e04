using Sniper.FileType.ConfigItem;

/// <summary>
/// 托腮板: 提供移动稳定性(降低滑屏转动的速度)
/// </summary>
public class Cheekpiece : PartBase
{
    CheekpieceCfgItem m_cheekpieceInfo;

    public float MoveStability
    {
        get { return m_cheekpieceInfo == null ? 0f : ValueOfLv(m_cheekpieceInfo.MoveStabilityList); }
    }

    public override void SetID(int partID)
    {
        SetID(GameData.Instance().ConfigFileMgr.CheekpieceCfg[partID]);
    }

    public void SetID(CheekpieceCfgItem cheekpieceInfo)
    {
        m_cheekpieceInfo = cheekpieceInfo;
        SetID<CheekpieceCfgItem>(cheekpieceInfo);
    }
}
