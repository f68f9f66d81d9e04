using UnityEngine;

/// <summary>
/// 场景的布置信息(场景文件里配置): 玩家的站位与朝向, 主光源
/// </summary>
public class SceneInfo : MonoBehaviour
{
    /// <summary> 玩家位置, 0 为左侧(单人), 1 为右侧 </summary>
    public Vector3[] playerPos = new Vector3[] { new Vector3(-1f, 0f, 0f), new Vector3(1f, 0f, 0f) };
    /// <summary> 玩家朝向 </summary>
    public Vector3[] playerEulerAngle = new Vector3[] { Vector3.zero, Vector3.zero };

    public Vector3 dirlightPos = new Vector3(0f, 10f, 0f);
    public Vector3 dirlightEulerAngle = new Vector3(50f, -30f, 0f);
    public float dirlightIntensity = 1f;
}
