/*
 * Static lookup of per-gun reload animation data: a short gun key maps to the model's gun, bolt
 * and magazine node names plus the frame numbers of each reload step. The table is filled once in
 * the static constructor, so it is built on first access to the class.
 */
using System.Collections.Generic;

/// <summary>
/// 枪的动画管理;
/// </summary>
public class GunAnimMgr
{
    /// <summary>
    /// 动画帧率;
    /// </summary>
    public const float AnimFrameRate = 1f / 30f;

    /// <summary>
    /// Frame numbers here count frames at 30 per second; multiplying by AnimFrameRate (1/30 s)
    /// gives seconds, so AWM's 115-frame reload lasts about 3.83 s.
    /// </summary>
    public class GunAnimInfo
    {
        public string   m_GunName;

        public string   m_BoltName;

        public string   m_MagazineName;

        public int      m_Reload_AnimFramePullMagazine;

        public int      m_Reload_AnimFramePushMagazine;

        public int      m_Reload_AnimFramePullBolt_Start;

        public int      m_Reload_AnimFramePullBolt_End;

        public int      m_Reload_AnimFramePushBolt_Start;

        public int      m_Reload_AnimFramePushBolt_End;

        public int      m_Reload_AnimFrameCount;

        /// <summary>
        /// Set only for MosinFinal, which lists five frames from 43 to 101; every other entry
        /// leaves it null, so check before use.
        /// </summary>
        public List<int> m_AnimFramePutBullets;
        
        public GunAnimInfo(string gunName, string boltName, string magazineName,
                           int reload_AnimFramePullMagazine, int reload_AnimFramePushMagazine, 
                           int reload_AnimFramePullBolt_Start, int reload_AnimFramePullBolt_End,
                           int reload_AnimFramePushBolt_Start, int reload_AnimFramePushBolt_End,
                           int reload_AnimFrameCount)
        {
            m_GunName = gunName;
            m_BoltName = boltName;
            m_MagazineName = magazineName;

            m_Reload_AnimFramePullMagazine = reload_AnimFramePullMagazine;
            m_Reload_AnimFramePushMagazine = reload_AnimFramePushMagazine;
            m_Reload_AnimFramePullBolt_Start = reload_AnimFramePullBolt_Start;
            m_Reload_AnimFramePullBolt_End = reload_AnimFramePullBolt_End;
            m_Reload_AnimFramePushBolt_Start = reload_AnimFramePushBolt_Start;
            m_Reload_AnimFramePushBolt_End = reload_AnimFramePushBolt_End;
            m_Reload_AnimFrameCount = reload_AnimFrameCount;
        }
    }

    /// <summary>
    /// 动画信息表;
    /// </summary>
    public static Dictionary<string, GunAnimInfo> map_GunAnimInfo;
    
    /// <summary>
    /// Only AWM and MosinFinal give push-bolt frames; the others pass -1 there, and MosinFinal also
    /// passes -1 for both magazine frames.
    /// </summary>
    static GunAnimMgr()
    {
        // Keys differ from the stored gun names ("DSG" holds "DSG1", "Scar" holds "scar"), so
        // lookups must use the key. Add throws on a repeated key, which would make the class's
        // static initialisation fail.
        map_GunAnimInfo = new Dictionary<string, GunAnimInfo>();

        // AK47
        map_GunAnimInfo.Add("AK47", new GunAnimInfo("AK47_01", "AK47_01_qiangshuan",
                            "AK47_01_danjia", 10, 48, 63, 70, -1, -1, 80));
        // AWM
        map_GunAnimInfo.Add("AWM", new GunAnimInfo("AWM_01", "AWM_qiangshuan",
                            "AWM_danjia", 44, 82, 4, 16, 90, 108, 115));
        // DSG1
        map_GunAnimInfo.Add("DSG", new GunAnimInfo("DSG1", "DSG1_qiangshuan",
                            "DSG1_danjia", 10, 48, 67, 78, -1, -1, 90));
        // M4A1
        map_GunAnimInfo.Add("M4A1", new GunAnimInfo("M4A1", "M4a1_01_QiangShuan",
                            "M4a1_01_DangJia", 10, 48, 63, 70, -1, -1, 80));
        // M82A1
        map_GunAnimInfo.Add("M82A1", new GunAnimInfo("M82A1", "M82A1_qiangshuan",
                            "M82A1_danjia", 8, 37, 64, 74, -1, -1, 85));

        // Mosin
        map_GunAnimInfo.Add("MosinFinal", new GunAnimInfo("MosinFinal", "MosinFinal_QiangShuan_",
                            "MosinFinal_ZiDan", -1, -1, 5, 16, 112, 123, 135) 
                            { m_AnimFramePutBullets = new List<int>() { 43, 57, 71, 86, 101 }});

        // Scar;
        map_GunAnimInfo.Add("Scar", new GunAnimInfo("scar", "scar_qiangshuan",
                            "scar_danjia", 10, 49, 67, 78, -1, -1, 90));

        // Tar21
        map_GunAnimInfo.Add("Tar21", new GunAnimInfo("Tar21", "Tar21_qiangshuan",
                            "Tar21_danjia", 14, 54, 70, 81, -1, -1, 90));
    }
}
