using UnityEngine;

/// <summary>
/// Fades a panel's alpha from one value to another over a time (StartScroll).
/// </summary>
public class TweenPanelAlpha : MonoBehaviour
{
    private UIPanel panel;
    private float fromAlpha;
    private float toAlpha;
    private float duration;
    private float time;
    private bool running;

    public static TweenPanelAlpha StartScroll(UIPanel panel, float from, float to, float duration)
    {
        TweenPanelAlpha tween = panel.GetComponent<TweenPanelAlpha>();
        if (null == tween)
        {
            tween = panel.gameObject.AddComponent<TweenPanelAlpha>();
        }
        tween.panel = panel;
        tween.fromAlpha = from;
        tween.toAlpha = to;
        tween.duration = duration;
        tween.time = 0f;
        tween.running = true;
        panel.alpha = from;
        return tween;
    }

    void Update()
    {
        if (!running)
        {
            return;
        }
        time += RealTime.deltaTime;
        running = time < duration;
        panel.alpha = running ? Mathf.Lerp(fromAlpha, toAlpha, time / duration) : toAlpha;
    }
}
