// Replaces NGUI's UITweener (written for this project from its callers): moves a value from `from` (factor 0) to
// `to` (factor 1) over `duration` seconds of real time in the player loop, shaped by animationCurve (a curve that
// does not end above zero, as the empty curves of the missing Inspector data, leaves it linear), then disables
// itself. A tweener whose subclass does not say what it moves only keeps the time.
using UnityEngine;

public class UITweener : MonoBehaviour
{
    public enum Style { Once }

    public Style style = Style.Once;
    public AnimationCurve animationCurve;
    public float duration = 1f;

    float mFactor;
    float mDirection = 1f;

    protected virtual void Update()
    {
        mFactor = Mathf.Clamp01(mFactor + (duration > 0f ? RealTime.deltaTime / duration : 1f) * mDirection);
        Sample(mFactor);
        if (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f)
            enabled = false;
    }

    void Sample(float factor)
    {
        OnUpdate(animationCurve != null && animationCurve.Evaluate(1f) != 0f ? animationCurve.Evaluate(factor) : factor);
    }

    /// <summary>Sets the tweened value for the shaped factor f (0 at from, 1 at to).</summary>
    protected virtual void OnUpdate(float f) { }

    /// <summary>Plays from where it is to `to`.</summary>
    public void PlayForward() { mDirection = 1f; enabled = true; }

    /// <summary>Plays from where it is back to `from`.</summary>
    public void PlayReverse() { mDirection = -1f; enabled = true; }

    /// <summary>Puts the value back where the current direction starts (from when forward, to when reversed).</summary>
    public void ResetToBeginning()
    {
        mFactor = mDirection > 0f ? 0f : 1f;
        Sample(mFactor);
    }

    /// <summary>Gets (or adds) the tweener of type T on go and plays it forward once from its start.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.style = Style.Once;
        comp.duration = duration;
        comp.animationCurve = null;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.enabled = true;
        return comp;
    }
}
