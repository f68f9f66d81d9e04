// Replaces NGUI's TweenColor (written for this project from its callers): tweens the color of the widget on
// the same object.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float f)
    {
        UIWidget w = WidgetOf(gameObject);
        if (w != null) w.color = Color.Lerp(from, to, f);
    }

    static UIWidget WidgetOf(GameObject go)
    {
        UIWidget[] widgets = go.GetComponents<UIWidget>();
        return widgets.Length > 0 ? widgets[0] : null;
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        UIWidget w = WidgetOf(go);
        Color start = w != null ? w.color : Color.white;
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = start;
        comp.to = color;
        if (duration <= 0f && w != null) w.color = color;
        return comp;
    }
}
