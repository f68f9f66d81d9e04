using UnityEngine;

/// <summary>
/// Number effects on labels: StartScroll counts a label's number to a value; StartShake sets the number and
/// gives the label a short pop.
/// </summary>
public static class TweenNumber
{
    private const float shakeTime = 0.2f;
    private const float shakeScale = 1.3f;

    /// <summary>
    /// Counts lab from startNum (-1: the number it shows now) to endNum in duration seconds.
    /// </summary>
    public static TweenNumberScroll StartScroll(UILabel lab, int endNum, int startNum = -1, float duration = 0.5f)
    {
        if (startNum == -1)
        {
            startNum = ShownNumber(lab);
        }
        TweenNumberScroll scroll = lab.GetComponent<TweenNumberScroll>();
        if (null == scroll)
        {
            scroll = lab.gameObject.AddComponent<TweenNumberScroll>();
        }
        scroll.Begin(lab, startNum, endNum, duration);
        return scroll;
    }

    public static void StartShake(UILabel lab, int num)
    {
        lab.text = num.ToString();
        Vector3 scale = lab.transform.localScale;
        TweenScale tween = TweenScale.Begin(lab.gameObject, shakeTime, scale);
        tween.from = scale * shakeScale;
    }

    private static int ShownNumber(UILabel lab)
    {
        string digits = string.Empty;
        foreach (char c in lab.text ?? string.Empty)
        {
            if (char.IsDigit(c) || (c == '-' && digits.Length == 0))
            {
                digits += c;
            }
            else if (digits.Length > 0)
            {
                break;
            }
        }
        int num;
        return int.TryParse(digits, out num) ? num : 0;
    }
}
