using UnityEngine;

/// <summary>
/// 把摄像机渲染到一张贴图上, 供 UI(瞄准镜镜片, 武器展示)显示
/// </summary>
public class CameraTargetTexture : MonoBehaviour
{
    public int textureWidth = 512;
    public int textureHeight = 512;

    [HideInInspector]
    public RenderTexture m_RenerTexture;

    Camera m_camera;

    void Awake()
    {
        CreateTexture();
    }

    void CreateTexture()
    {
        if (null == m_RenerTexture)
        {
            m_RenerTexture = new RenderTexture(textureWidth, textureHeight, 16);
        }
    }

    /// <summary>
    /// 设置渲染到贴图的摄像机
    /// </summary>
    public void SetCamera(Camera cam)
    {
        CreateTexture();
        if (null != m_camera && m_camera != cam)
        {
            UnloadCamera();
        }
        m_camera = cam;
        if (null != m_camera)
        {
            m_camera.targetTexture = m_RenerTexture;
        }
    }

    public void SetCameraClearFlags(CameraClearFlags clearFlags)
    {
        if (null != m_camera)
        {
            m_camera.clearFlags = clearFlags;
        }
    }

    /// <summary>
    /// 解除摄像机与贴图的关联
    /// </summary>
    public void UnloadCamera()
    {
        if (null != m_camera)
        {
            m_camera.targetTexture = null;
            m_camera = null;
        }
    }

    void OnDestroy()
    {
        UnloadCamera();
        if (null != m_RenerTexture)
        {
            Destroy(m_RenerTexture);
            m_RenerTexture = null;
        }
    }
}
