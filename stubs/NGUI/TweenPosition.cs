// Replaces NGUI's TweenPosition (written for this project from its callers): tweens transform.localPosition.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f) { transform.localPosition = from * (1f - f) + to * f; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        Vector3 start = go.transform.localPosition;
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = start;
        comp.to = pos;
        if (duration <= 0f) go.transform.localPosition = pos;
        return comp;
    }
}
