/*
 * Enlarges an NGUI panel's clip region once, in Awake, when the screen's width/height ratio
 * differs from a fixed 9:16 design ratio. For Vertical it grows the height on narrower screens,
 * and for Horizontal it grows the width on wider ones; Null, or no panel found, leaves the region
 * unchanged.
 */
using UnityEngine;


public class AdaptePanel : MonoBehaviour
{
    public UIPanel m_Panel;

    public Movement movement = Movement.Vertical;

    public enum Movement
    {
        Horizontal = 1,
        Vertical = 2,
        Null = 3,
    }

    private void Awake()
    {
        if (null == m_Panel)
        {
            m_Panel = gameObject.GetComponent<UIPanel>();
        }

        if (null != m_Panel)
        {
            float screenAspect = (Screen.width * 1.0f) / Screen.height;
            float designAspect = 9 * 1.0f / 16;
            float adapteRate = designAspect / screenAspect;

            Vector4 clipRange = m_Panel.baseClipRegion;
            if (movement == Movement.Vertical)
            {
                if (designAspect > screenAspect)
                {
                    // Example: a 1080x2400 screen has aspect 0.45 against 0.5625, so the clip
                    // height is multiplied by 1.25.
                    clipRange.w = clipRange.w * (designAspect / screenAspect);
                    m_Panel.baseClipRegion = clipRange;
                }
            }
            else if (movement == Movement.Horizontal)
            {
                if (screenAspect > designAspect)
                {
                    clipRange.z = clipRange.z * (screenAspect / designAspect);
                    m_Panel.baseClipRegion = clipRange;
                }
            }
        }


    }

}
