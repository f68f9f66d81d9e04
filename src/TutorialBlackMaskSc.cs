using UnityEngine;

/// <summary>
/// 教程的黑色遮罩: 只露出指定的区域(位置与大小), 可在一段时间内移动到新区域.
/// 露出的区域由子节点 Area 的位置与缩放表示.
/// </summary>
public class TutorialBlackMaskSc : MonoBehaviour
{
    private Transform tArea;

    private Vector2 m_vtFromPos;
    private Vector3 m_vtFromExtent;
    private Vector2 m_vtToPos;
    private Vector3 m_vtToExtent;
    private float m_fMoveTime;
    private float m_fElapsed;
    private bool m_bMoving;

    private Vector2 CurPosition;
    private Vector3 CurExtent;

    Transform Area
    {
        get
        {
            if (null == tArea)
            {
                tArea = transform.Find("Area");
                if (null == tArea)
                {
                    tArea = new GameObject("Area").transform;
                    tArea.SetParent(transform, false);
                }
            }
            return tArea;
        }
    }

    /// <summary>
    /// 立即把露出区域设为 position, 大小为 extent
    /// </summary>
    public void SetFixedArea(Vector2 position, Vector3 extent)
    {
        m_bMoving = false;
        Apply(position, extent);
    }

    /// <summary>
    /// 露出区域在 time 秒内移动到 position, 大小变为 extent
    /// </summary>
    public void SetMoveToArea(Vector2 position, Vector3 extent, float time)
    {
        m_vtFromPos = CurPosition;
        m_vtFromExtent = CurExtent;
        m_vtToPos = position;
        m_vtToExtent = extent;
        m_fMoveTime = time;
        m_fElapsed = 0f;
        m_bMoving = true;
        if (time <= 0f)
        {
            SetFixedArea(position, extent);
        }
    }

    void Apply(Vector2 position, Vector3 extent)
    {
        CurPosition = position;
        CurExtent = extent;
        Area.localPosition = new Vector3(position.x, position.y, 0f);
        Area.localScale = extent;
    }

    void Update()
    {
        if (!m_bMoving)
        {
            return;
        }
        m_fElapsed += Time.unscaledDeltaTime;
        float t = Mathf.Clamp01(m_fElapsed / m_fMoveTime);
        Apply(Vector3.Lerp(m_vtFromPos, m_vtToPos, t), Vector3.Lerp(m_vtFromExtent, m_vtToExtent, t));
        if (t >= 1f)
        {
            m_bMoving = false;
        }
    }
}
