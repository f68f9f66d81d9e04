using UnityEngine;

/// <summary>
/// Changes a widget's size (width, height) from one to another over a time (StartScroll).
/// </summary>
public class TweenSize : MonoBehaviour
{
    private UIWidget widget;
    private Vector2 fromSize;
    private Vector2 toSize;
    private float duration;
    private float time;
    private bool running;

    public static TweenSize StartScroll(UIWidget widget, Vector2 from, Vector2 to, float duration)
    {
        TweenSize tween = widget.GetComponent<TweenSize>();
        if (null == tween)
        {
            tween = widget.gameObject.AddComponent<TweenSize>();
        }
        tween.widget = widget;
        tween.fromSize = from;
        tween.toSize = to;
        tween.duration = duration;
        tween.time = 0f;
        tween.running = true;
        tween.Apply(0f);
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
        Apply(running ? time / duration : 1f);
    }

    private void Apply(float f)
    {
        Vector2 size = fromSize + (toSize - fromSize) * f;
        widget.width = Mathf.RoundToInt(size.x);
        widget.height = Mathf.RoundToInt(size.y);
    }
}
