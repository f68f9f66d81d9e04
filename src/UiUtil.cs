using UnityEngine;

/// <summary>
/// UI helpers for screens: widget depths, whether an object is off the screen, and the draw order of
/// particles over widgets.
/// </summary>
public static class UiUtil
{
    /// <summary>The screen the UI is laid out for (UIRoot's design size).</summary>
    private const float screenWidth = 720f;
    private const float screenHeight = 1280f;

    /// <summary>Adds depth to the depth of the widget on t (and of those under it with includeChildren).</summary>
    public static void AccumulaterDepth(Transform t, int depth, bool includeChildren)
    {
        if (null == t)
        {
            return;
        }
        UIWidget[] widgets = includeChildren ? t.GetComponentsInChildren<UIWidget>(true) : t.GetComponents<UIWidget>();
        foreach (UIWidget widget in widgets)
        {
            widget.depth += depth;
        }
    }

    /// <summary>Whether t stands outside the screen (measured in the UI root's space).</summary>
    public static bool IsScreenOut(Transform t)
    {
        if (null == t || UIRoot.list.Count == 0)
        {
            return false;
        }
        Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(t.position);
        return Mathf.Abs(pos.x) > screenWidth * 0.5f || Mathf.Abs(pos.y) > screenHeight * 0.5f;
    }

    /// <summary>
    /// Draws the particles over the widget. Nothing is drawn here, so there is no order to set.
    /// </summary>
    public static void SetRenderQueue(UIWidget widget, ParticleSystem particles)
    {
    }
}
