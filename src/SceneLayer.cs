using UnityEngine;

/// <summary>
/// 场景中使用的层
/// </summary>
public static class SceneLayer
{
    public enum Layers
    {
        Default = 0,
        Target = 10,            //靶子, 射线检测的目标
        Shooter = 12,           //射手
        OppoPlayer = 14,        //对手
        Gun = 21,               //枪(第三人称)
        FirstView = 22,         //第一人称(自己的头部不可见)
        HeadView = 23,          //第三人称可见的头部
        TargetView = 24,        //瞄准时的枪
    }

    /// <summary>
    /// 设置物体及其全部子物体的层
    /// </summary>
    public static void SetLayerRecursively(GameObject obj, int layer)
    {
        if (null == obj)
        {
            return;
        }
        obj.layer = layer;
        Transform trs = obj.transform;
        for (int i = 0; i < trs.childCount; i++)
        {
            SetLayerRecursively(trs.GetChild(i).gameObject, layer);
        }
    }
}
