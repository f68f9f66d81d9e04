/*
 * A trial-time bar that clamps value to 0..1 and shows it as the foreground sprite's fill amount.
 */
using UnityEngine;

/// <summary>
/// 试用角色时间条
/// </summary>
public class TimeSliderTrial : MonoBehaviour {

    public UISprite foregound;

    public float mValue;

    public float value
    {
        get
        {
            return mValue;
        }
        set
        {
            mValue = Mathf.Clamp01(value);

            foregound.fillAmount = mValue;
        }
    }

}
