using System;
using UnityEngine;

/// <summary>
/// Moves a slider's value to a new value (StartScroll), after a delay, then calls OnFinish.
/// UniformTime: the move takes the given time whatever its length.
/// </summary>
public class TweenSlider : MonoBehaviour
{
    public enum TweenSliderType
    {
        UniformTime,
    }

    public Action OnFinish;

    private UISlider slider;
    private float fromValue;
    private float toValue;
    private float duration;
    private float delay;
    private float time;
    private bool running;

    /// <summary>
    /// Moves sld from startValue (-1: where it is) to endValue.
    /// </summary>
    public static TweenSlider StartScroll(UISlider sld, float endValue, float startValue = -1f,
        TweenSliderType type = TweenSliderType.UniformTime, float duration = 0.5f, float delay = 0f)
    {
        TweenSlider tween = sld.GetComponent<TweenSlider>();
        if (null == tween)
        {
            tween = sld.gameObject.AddComponent<TweenSlider>();
        }
        float from = startValue < 0f ? sld.value : startValue;
        tween.slider = sld;
        tween.fromValue = from;
        tween.toValue = endValue;
        tween.duration = duration;
        tween.delay = delay;
        tween.time = 0f;
        tween.OnFinish = null;
        tween.running = true;
        sld.value = from;
        return tween;
    }

    void Update()
    {
        if (!running)
        {
            return;
        }
        time += RealTime.deltaTime;
        if (time < delay)
        {
            return;
        }
        float t = time - delay;
        if (t < duration)
        {
            slider.value = Mathf.Lerp(fromValue, toValue, t / duration);
            return;
        }
        running = false;
        slider.value = toValue;
        if (OnFinish != null)
        {
            OnFinish();
        }
    }
}
