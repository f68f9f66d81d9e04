// Replaces NGUI's TweenScale (written for this project from its callers): tweens transform.localScale.
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float f) { transform.localScale = from * (1f - f) + to * f; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        Vector3 start = go.transform.localScale;
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = start;
        comp.to = scale;
        if (duration <= 0f) go.transform.localScale = scale;
        return comp;
    }
}
