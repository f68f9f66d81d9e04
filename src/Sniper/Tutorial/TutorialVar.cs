using UnityEngine;

namespace Sniper.Tutorial
{
    /// <summary>
    /// 新手教程的固定数据: 射击教程关卡 (场景, 靶标, 风, 星级分数), 教程对局 (竞技场, 模式, 奖励的对战箱), 装备升级教程的瞄具
    /// </summary>
    public class TutorialVar
    {
        // 射击教程关卡 (同 StageCfg 的各列)
        public static int m_Scene = (int)SceneNameUtil.SceneType.SceneNormal;
        public static int m_Target = 1;             // TargetCfg id
        public static int m_Carrier = 1;            // CarrierCfg id
        public static int m_Offset = 0;
        public static int m_InitDis = 50;
        public static float m_MovSpeed = 0f;
        public static int m_MovDir = 0;

        // 第二步两发的总分
        public static int m_Bronze = 4;
        public static int m_Silver = 8;
        public static int m_Golden = 12;

        // 两次风
        public static Vector2 FirstWindDir = new Vector2(1f, 0f);
        public static float FirstWindValue = 2f;
        public static Vector2 SecondWindDir = new Vector2(-1f, 0f);
        public static float SecondWindValue = 3f;

        // 教程对局
        public static int Match_ArenaId = 7000;     // 第一个经典竞技场
        public static State.GameMode Match_GameMode = State.GameMode.Round;
        public static int Match_Prize_BoxId = 1001; // VsBoxCfg id

        // 装备升级教程: 特惠里买到并装备的瞄具
        public static int EpuipUpgrade_SightId = 4001;
    }
}
