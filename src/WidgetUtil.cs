using Sniper.Util;
using UnityEngine;

/// <summary>
/// Widget helpers for screens.
/// </summary>
public static class WidgetUtil
{
    /// <summary>
    /// Makes a button usable or not (its ButtonBase ignores clicks when not), with its labels in the
    /// active or the inactive color.
    /// </summary>
    public static void SetButtonActive(GameObject button, bool isActive,
        TextColorUtil.IconColorType activeColor, TextColorUtil.IconColorType inactiveColor)
    {
        if (null == button)
        {
            return;
        }
        ButtonBase buttonBase = button.GetComponent<ButtonBase>();
        if (null != buttonBase)
        {
            buttonBase.isActive = isActive;
        }
        foreach (UILabel label in button.GetComponentsInChildren<UILabel>(true))
        {
            TextColorUtil.SetTextColor(label, isActive ? activeColor : inactiveColor);
        }
    }
}
