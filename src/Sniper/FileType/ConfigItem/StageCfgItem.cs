using System;
using System.Collections.Generic;

namespace Sniper.FileType.ConfigItem
{
    /// <summary>
    /// 单人关卡: 场景, 靶标和靶车, 靶标距离与移动, 风力范围, 铜银金星所需总分 (5 发环数之和)
    /// </summary>
    public class StageCfgItem : ConfigItem
    {
        public string m_Name;
        public int m_Scene;             // SceneNameUtil.SceneType
        public int m_Target;            // TargetCfg id
        public int m_Carrier;           // CarrierCfg id
        public int m_Offset;            // 靶标横向偏移
        public int m_InitDis;           // 靶标距离
        public int m_MovSpeed;          // 移动速度 (1/100)
        public int m_MovDir;            // 移动方向
        public int m_WindMin;
        public int m_WindMax;
        public int m_Bronze;
        public int m_Silver;
        public int m_Golden;
    }
}
