/*
 * A progress bar whose foreground width follows value and whose alpha pulses once value drops to
 * half or below, pulsing faster as value falls. Update does the pulsing each frame, and setting
 * SliderRoundStatu to false turns the component off with the foreground fully opaque.
 */
using UnityEngine;

/// <summary>
/// 有金色光圈的Slider进度条
/// </summary>
public class TimeSliderRound : MonoBehaviour
{
    public UISprite foregound;
    public UISprite backgound;

    public int MaxLengthForegound = 100;

    public AnimationCurve animationCurveAlpha = new AnimationCurve();

    private float fromAlpha = 0.4f;         //起始时透明度
    private float toAlpha = 1f;             //结束时透明度
    private float speed = 10f;              //渐变速度

    private bool isOpenTwinkle = true;      // 启用进度条闪烁，红黄状态除外
    private bool isSliderRound = true;      // 启用进度条脚本，进度条光圈不消失

    /// <summary>
    /// 启用进度条闪烁，红黄状态除外
    /// </summary>
    public bool TwinkleOpenStatu
    {
        get { return isOpenTwinkle; }
        set { isOpenTwinkle = value; }
    }
    /// <summary>
    ///  启用进度条脚本，进度条光圈不消失
    /// </summary>
    public bool SliderRoundStatu
    {
        get { return isSliderRound; }
        set
        {
            isSliderRound = value;

            // Disabling stops Update, so time and alpha are reset here to leave the bar steady and
            // opaque.
            if (isSliderRound)
            {
                this.enabled = true;
            }
            else
            {
                this.enabled = false;

                time = 0f;

                foregound.alpha = 1f;
            }
        }
    }

    private float time = 0f;                // 计时

    private float mValue;

    public float value
    {
        get 
        { 
            return mValue; 
        }
        set
        {
            mValue = Mathf.Clamp01(value);

            SetValue();
        }
    }

    private float _value;

    void Update()
    {
        if (mValue > 0.5f || !TwinkleOpenStatu)     // 不闪烁状态  || 进度条不闪烁
        {
            time = 0f;

            if (foregound.alpha != 1)
            {
                foregound.alpha = 1;
            }
        }
        else if (TwinkleOpenStatu)
        {
            TweenTwinkle();
        }
    }
    void SetValue()
    {
        // The width is truncated to whole pixels: value 0.37 with MaxLengthForegound 100 gives a
        // width of 37.
        foregound.width = (int)(MaxLengthForegound * mValue);
    }

    void TweenTwinkle()
    {
        // The pulse rate rises as value falls: 2 above 0.25, 5 above 0.125, and 10 otherwise.
        if( mValue > 0.25f )
        {
            speed = 2f;
        }
        else if( mValue > 0.125 )
        {
            speed = 5f;
        }
        else
        {
            speed = 10f;
        }

        // time goes from 0 to 1 fading from fromAlpha toward toAlpha along the curve, then from 1
        // to 2 fading back, then resets. At speed 10 a full cycle takes about 0.2 seconds.
        time += Time.deltaTime * speed;

        if (time <= 1f)
        {
            foregound.alpha = (fromAlpha * (1f - animationCurveAlpha.Evaluate(time))) + (toAlpha * animationCurveAlpha.Evaluate(time));
        }
        else if (time <= 2f)
        {
            foregound.alpha = fromAlpha * animationCurveAlpha.Evaluate(time - 1f) + toAlpha * (1f - animationCurveAlpha.Evaluate(time - 1f));
        }
        else
        {
            time = 0f;
        }
    }
}
