using UnityEngine;

namespace Sniper
{
    /// <summary>
    /// 对局的调节参数(PVP 时可由服务器下发覆盖), 以及按距离计算视野的函数
    /// </summary>
    public static class Var
    {
        /// <summary> 进入瞄准时主摄像机视野相对瞄准镜视野的放大倍数 </summary>
        public static float EXPAND_SIGHT_FOV_BUFF = 1.5f;
        /// <summary> 瞄准镜放大到最大时滑屏速度的缩放 </summary>
        public static float FOV_SCALE_SPEED_FACTOR = 0.4f;
        /// <summary> 滑屏转动速度系数 </summary>
        public static float SLIDE_SCREEN_SPEED_FACTOR = 1f;
        /// <summary> AI 发送方向数据的间隔(秒) </summary>
        public static float AI_SEND_DATA_INTERNAL = 0.5f;

        /// <summary> 瞄准前的视野(度), 即未放大 </summary>
        public const float SIGHT_FOV_MAX = 8f;
        /// <summary> 瞄准镜能放大到的最小视野(度) </summary>
        public const float SIGHT_FOV_MIN = 1f;
        /// <summary> 瞄准镜中需要看到的靶面半宽(米) </summary>
        public const float SIGHT_VIEW_HALF_WIDTH = 1.2f;

        /// <summary>
        /// 视野的放大程度, 0 为未放大, 1 为最大放大
        /// </summary>
        public static float GetFovFactor(float fov)
        {
            return Mathf.Clamp01((SIGHT_FOV_MAX - fov) / (SIGHT_FOV_MAX - SIGHT_FOV_MIN));
        }

        /// <summary>
        /// 在该距离上刚好看全靶面所需的视野(度)
        /// </summary>
        public static float GetStandardFovByDis(float dis)
        {
            dis = Mathf.Max(dis, 1f);
            return 2f * Mathf.Atan(SIGHT_VIEW_HALF_WIDTH / dis) * Mathf.Rad2Deg;
        }

        /// <summary>
        /// 场景里靶子的初始距离: 场景的基础距离加上服务器给的偏移
        /// </summary>
        public static int GetInitOffOfScene(SceneNameUtil.SceneType sceneType, int initPosOff)
        {
            return GetSceneBaseDis(sceneType) + initPosOff;
        }

        /// <summary>
        /// 场景中靶子能到达的最远距离
        /// </summary>
        public static int GetSceneMaxVerticalDis(SceneNameUtil.SceneType sceneType)
        {
            return GetSceneBaseDis(sceneType) + 150;
        }

        static int GetSceneBaseDis(SceneNameUtil.SceneType sceneType)
        {
            switch (sceneType)
            {
                case SceneNameUtil.SceneType.SceneIndoor:
                    return 25;
                case SceneNameUtil.SceneType.SceneStadium:
                    return 50;
                case SceneNameUtil.SceneType.SceneBattle:
                case SceneNameUtil.SceneType.SceneNightfall:
                    return 75;
                case SceneNameUtil.SceneType.SceneSnow:
                case SceneNameUtil.SceneType.SceneDesert:
                case SceneNameUtil.SceneType.SceneValley:
                    return 100;
                default:
                    return 50;
            }
        }
    }
}
