using System;
using UnityEngine;

/// <summary>
/// Counts a label's number from one value to another over a time (TweenNumber.StartScroll starts it),
/// writing it with the format ("{0}" unless SetFormat gives another), then calls OnFinishScroll and
/// OnFinishScrollObj (with the label's object).
/// </summary>
public class TweenNumberScroll : MonoBehaviour
{
    public Action OnFinishScroll;
    public Action<GameObject> OnFinishScrollObj;

    private UILabel label;
    private int fromNum;
    private int toNum;
    private float duration;
    private float time;
    private string format = "{0}";
    private bool running;

    public void SetFormat(string format)
    {
        this.format = string.IsNullOrEmpty(format) ? "{0}" : format;
        Show(running ? Current : toNum);
    }

    public void Begin(UILabel label, int from, int to, float duration)
    {
        this.label = label;
        fromNum = from;
        toNum = to;
        this.duration = duration;
        time = 0f;
        format = "{0}";
        OnFinishScroll = null;
        OnFinishScrollObj = null;
        running = true;
        Show(from);
    }

    private int Current
    {
        get { return duration > 0f ? Mathf.RoundToInt(Mathf.Lerp(fromNum, toNum, time / duration)) : toNum; }
    }

    void Update()
    {
        if (!running)
        {
            return;
        }
        time += RealTime.deltaTime;
        if (time < duration)
        {
            Show(Current);
            return;
        }
        running = false;
        Show(toNum);
        if (OnFinishScroll != null)
        {
            OnFinishScroll();
        }
        if (OnFinishScrollObj != null)
        {
            OnFinishScrollObj(gameObject);
        }
    }

    private void Show(int number)
    {
        if (null != label)
        {
            label.text = string.Format(format, number);
        }
    }
}
