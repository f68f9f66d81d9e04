using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lifts widgets over a tutorial mask and puts them back: SetWidgetDepth raises the widget on t (and those
/// under it with includeChildren; inactive ones too with includeInactive) above the mask's depth,
/// ResetWidgetDepth gives them back the depth they had.
/// </summary>
public static class MaskUtil
{
    private static readonly Dictionary<UIWidget, int> savedDepths = new Dictionary<UIWidget, int>();

    public static void SetWidgetDepth(Transform t, int maskDepth, bool includeChildren = false, bool includeInactive = false)
    {
        foreach (UIWidget widget in Widgets(t, includeChildren, includeInactive))
        {
            if (!savedDepths.ContainsKey(widget))
            {
                savedDepths[widget] = widget.depth;
            }
            widget.depth = savedDepths[widget] + maskDepth + 1;
        }
    }

    public static void ResetWidgetDepth(Transform t, int maskDepth, bool includeChildren = false, bool includeInactive = false)
    {
        foreach (UIWidget widget in Widgets(t, includeChildren, includeInactive))
        {
            int depth;
            if (savedDepths.TryGetValue(widget, out depth))
            {
                widget.depth = depth;
                savedDepths.Remove(widget);
            }
        }
    }

    private static UIWidget[] Widgets(Transform t, bool includeChildren, bool includeInactive)
    {
        if (null == t)
        {
            return new UIWidget[0];
        }
        return includeChildren ? t.GetComponentsInChildren<UIWidget>(includeInactive) : t.GetComponents<UIWidget>();
    }
}
