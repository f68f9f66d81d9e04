// Replaces NGUI's UISlider (written for this project from its callers): a value from 0 to 1 shown by a
// foreground over a background. Setting a new value calls onChange. A touch dragged across the slider moves the
// value by the dragged distance over the background's width.
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public UIWidget foregroundWidget;
    public UIWidget backgroundWidget;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    protected float mValue = 1f;

    public float value
    {
        get => mValue;
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }

    void OnDrag(Vector2 delta)
    {
        float w = backgroundWidget != null ? backgroundWidget.width : (foregroundWidget != null ? foregroundWidget.width : 0);
        if (w > 0f) value += delta.x / w;
    }
}
