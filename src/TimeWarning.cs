/*
 * A countdown warning overlay. While value is above 0.01 and at most 0.5 and twinkling is on,
 * Update pulses the foreground alpha, tints it yellow and then red as time runs low, and plays a
 * clock sound at a rising rate. Outside that band the overlay is hidden at alpha 0 and the grade
 * returns to Warning_Null, so the tint is applied again the next time a graded band is entered.
 * Setting WarningStatu to false disables the component entirely.
 */
using UnityEngine;
using Sniper.Audio;

/// <summary>
/// 时间警告，包括动画和音效
/// </summary>
public class TimeWarning : MonoBehaviour
{
    public UISprite foregound;

    public AnimationCurve animationCurveAlpha = new AnimationCurve();

    public float fromAlpha;                             //起始时透明度
    public float toAlpha = 1f;                          //结束时透明度

    private float time;                                 //计时时间
    private float speed;                                //渐变速度

    /// <summary>
    /// Channel values are written on a 0..255 scale and divided by 255 to get Unity's 0..1 range.
    /// </summary>
    private Color colorYellow = new Color(242f, 200f, 22f, 255f) / 255f;        //黄
    private Color colorRed = new Color(242f, 0, 22f, 255f) / 255f;              //红

    private float soundTime;                            //音效计时
    private float soundSpeed;                           //音效速度

    private bool isOpenTwinkle = true;                  //是否开启闪烁
    private bool isWarning = true;                      //是否进行警告

    private Sound_UIPlay sound_UIPlay;                          //UI音效播放器

    /// <summary>
    /// Tracks the applied tint only so that the color is set once per change rather than every
    /// frame.
    /// </summary>
    private WarningGrade WARNINGGRADE = WarningGrade.Warning_Null;  //警告等级

    private float mValue = 1f;                          //比例

    public enum WarningGrade
    {
        Warning_Null,
        Warning_Grade1,     //黄
        Warning_Grade2      //红
    }
    /// <summary>
    /// 是否开启闪烁
    /// </summary>
    public bool TwinkleOpenStatu
    {
        get { return isOpenTwinkle; }
        set { isOpenTwinkle = value; }
    }
    /// <summary>
    /// 是否进行警告
    /// </summary>
    public bool WarningStatu
    {
        get { return isWarning; }
        set
        {
            isWarning = value;

            if (isWarning)
            {
                this.enabled = true;
            }
            else
            {
                this.enabled = false;

                foregound.alpha = 0f;

                WARNINGGRADE = WarningGrade.Warning_Null;
            }
        }
    }
    /// <summary>
    /// 跟随比例
    /// </summary>
    public float value
    {
        get 
        {
            return mValue;
        }
        set
        {
            mValue = Mathf.Clamp01(value);
        }
    }

    void Update()
    {
        // Above half the value no warning shows, so the pulse timer and grade are reset.
        if(mValue > 0.5f || !TwinkleOpenStatu)  // 剩余时间大于50% ||　不闪烁状态
        {
            time = 0f;

            if (foregound.alpha != 0)
            {
                foregound.alpha = 0;
            }

            if (WARNINGGRADE != WarningGrade.Warning_Null)
            {
                WARNINGGRADE = WarningGrade.Warning_Null;
            }
        }
        else if (mValue > 0.01f)    //剩余时间小于50%　大于0
        {
            if (TwinkleOpenStatu)   // 开启闪烁状态
            {
                TweenTwinkle();
            }
        }
        else                    // 剩余时间小于或等于1%
        {
            if (foregound.alpha != 0)
            {
                foregound.alpha = 0;
            }

            if (WARNINGGRADE != WarningGrade.Warning_Null)
            {
                WARNINGGRADE = WarningGrade.Warning_Null;
            }
        }
    }

    /// <summary>
    /// 闪烁动画
    /// </summary>
    void TweenTwinkle()
    {
        if (mValue > 0.25f)
        {
            soundSpeed = 1.5f;
            speed = 2f;

            if (WARNINGGRADE != WarningGrade.Warning_Grade1)
            {
                WARNINGGRADE = WarningGrade.Warning_Grade1;
                // Keeps the current alpha so that switching the tint does not break the pulse.
                foregound.color = new Color(colorYellow.r, colorYellow.g, colorYellow.b, foregound.alpha);
            }
        }
        else if (mValue > 0.125)
        {
            soundSpeed = 2;
            speed = 5;
        }
        else    // mValue <= 0.125
        {
            soundSpeed = 3;
            speed = 10;

            if (WARNINGGRADE != WarningGrade.Warning_Grade2)
            {
                WARNINGGRADE = WarningGrade.Warning_Grade2;
                foregound.color = new Color(colorRed.r, colorRed.g, colorRed.b, foregound.alpha);
            }
        }

        // 闪烁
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

        // 倒计时的音效
        soundTime += Time.deltaTime * soundSpeed;
        if (soundTime > 2f)
        {
            PlaySound();
            soundTime = 0f;
        }
    }

    void PlaySound()
    {
        // Created on first use only.
        if (sound_UIPlay == null)
        {
            sound_UIPlay = new Sound_UIPlay();
        }

        sound_UIPlay.PlayClock();
    }
}
