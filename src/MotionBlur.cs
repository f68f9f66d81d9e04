using UnityEngine;

/// <summary>
/// 子弹时间镜头上的运动模糊后处理(渲染效果, 由 enabled 开关)
/// </summary>
public class MotionBlur : MonoBehaviour
{
}
