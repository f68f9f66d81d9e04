/*
 * Animated progress bar toward a stage's gold score, with the bronze and silver stars placed along
 * it at their share of the gold score. Init must run first: it finds the stars and labels,
 * positions them, stores the thresholds and starts an animation through AddScore(0). AddScore
 * raises the total and sets a new target fill. Update then interpolates the fill over about one
 * second and lights each star once as the fill passes it, playing a sound. ResetScore returns the
 * total, fill and stars to their starting state without running Init again.
 */
using UnityEngine;

public class ScoreSlider : MonoBehaviour 
{
    private GameObject goldStar;
    private GameObject silverStar;
    private GameObject bronzeStar;

    private UISlider slider;
    private UILabel scoreLabel;
    private UILabel targetScoreLabel;

    private int goldScore;
    private int silverScore;
    private int bronzeScore;

    private int totalScore;

    /// <summary>
    /// Start and end of the current fill animation, both as fractions of the gold score.
    /// </summary>
    private float oldSilderValue;
    private float newSliderValue;

    /// <summary>
    /// Animation progress from 0 to 1, advanced by frame time.
    /// </summary>
    private float ctl;

    /// <summary>
    /// Star positions as fractions of the bar, used both for placing the stars and for the lighting
    /// test in Update.
    /// </summary>
    private float bronzePos;
    private float silverPos;

    private bool isScoreChange = false;

    /// <summary>
    /// Each star lights only once until ResetScore clears these flags.
    /// </summary>
    bool hasFlashBronzeStar;
    bool hasFlashSilverStar;
    bool hasFlashGoldStar;

    private string starGraySpriteName = "UI_stageStar_gray";
    private string starSpriteName = "UI_stageStar";

    public void Init(int gScore, int sScore, int bScore, int curScore = 0)
    {
        if (null == bronzeStar)
            bronzeStar = transform.Find("BronzeStar").gameObject;
        if (null == silverStar)
            silverStar = transform.Find("SilverStar").gameObject;
        if (null == goldStar)
            goldStar = transform.Find("GoldenStar").gameObject;
        if(null == targetScoreLabel)
        {
            Transform tTarget = transform.Find("TotalScoreLabel");
            if(tTarget != null)
            {
                targetScoreLabel = tTarget.GetComponent<UILabel>();
                // Before any score is added, the target label shows the bronze threshold.
                targetScoreLabel.text = '/' + bScore.ToString();
            }
        }
        if (null == scoreLabel)
        {
            Transform tScore = transform.Find("ScoreLabel");
            if (tScore != null)
            {
                scoreLabel = tScore.GetComponent<UILabel>();
            }
        }

        int sliderWidth = transform.GetComponent<UIWidget>().width;
        // The gold score is the full bar, so a star's x is its fraction times the widget width.
        // Example: gold 100, bronze 40 and width 500 give bronzePos 0.4 and x 200. The gold star
        // keeps its scene position.
        bronzePos = (float)bScore / (float)gScore;
        bronzeStar.transform.localPosition = new Vector3(Mathf.RoundToInt(bronzePos * sliderWidth), bronzeStar.transform.localPosition.y, 0);

        silverPos = (float)sScore / (float)gScore;
        silverStar.transform.localPosition = new Vector3(Mathf.RoundToInt(silverPos * sliderWidth), silverStar.transform.localPosition.y, 0);

        slider = transform.GetComponent<UISlider>();
        slider.value = 0;

        goldScore = gScore;
        silverScore = sScore;
        bronzeScore = bScore;
        totalScore = curScore;

        // The star's first child is moved under the slider and labelled with its threshold.
        // Multiplying Vector3.right by the rounded x keeps the horizontal position and sets y and
        // z to zero.
        Transform tFlyRoot = goldStar.transform.GetChild(0);
        tFlyRoot.parent = transform;
        tFlyRoot.GetChild(0).GetComponent<UILabel>().text = gScore.ToString();
        tFlyRoot.localScale = Vector3.one;
        // -- 飞行球体的定位发生意想不到的错误,暂时做此修改 --
        tFlyRoot.localPosition = Vector3.right * Mathf.Round(tFlyRoot.localPosition.x);

        tFlyRoot = silverStar.transform.GetChild(0);
        tFlyRoot.parent = transform;
        tFlyRoot.GetChild(0).GetComponent<UILabel>().text = sScore.ToString();
        tFlyRoot.localScale = Vector3.one;
        // -- 飞行球体的定位发生意想不到的错误,暂时做此修改 --
        tFlyRoot.localPosition = Vector3.right * Mathf.Round(tFlyRoot.localPosition.x);

        tFlyRoot = bronzeStar.transform.GetChild(0);
        tFlyRoot.parent = transform;
        tFlyRoot.GetChild(0).GetComponent<UILabel>().text = bScore.ToString();
        tFlyRoot.localScale = Vector3.one;
        // -- 飞行球体的定位发生意想不到的错误,暂时做此修改 --
        tFlyRoot.localPosition = Vector3.right * Mathf.Round(tFlyRoot.localPosition.x); 

        // Starts the fill animation toward curScore.
        AddScore(0);
    }

    public void AddScore(int score)
    {
        // Negative amounts are ignored.
        totalScore += Mathf.Max(0, score);
        
        isScoreChange = true;
        ctl = 0;
        // Starting from the current slider value lets a new score continue smoothly from a fill
        // that is still animating.
        oldSilderValue = slider.value;
        // The value is clamped so totals above gold keep the bar full.
        newSliderValue = Mathf.Clamp01((float)totalScore / (float)goldScore);
        // The foreground is hidden while the target fill is at most 1%.
        slider.foregroundWidget.gameObject.SetActive(newSliderValue > 0.01f);

        if (null != scoreLabel)
            TweenNumber.StartScroll(scoreLabel, totalScore, -1, 0.5f);

        // The label shows the next threshold not yet reached: bronze below bronze, silver from
        // bronze up to just below silver, and gold from silver on. Example: bronze 40, silver 70,
        // gold 100 and a total of 55 give /70.
        if (null != targetScoreLabel)
        targetScoreLabel.text = '/' + (totalScore >= silverScore ? goldScore.ToString() : 
			(totalScore >= bronzeScore ? silverScore.ToString() : bronzeScore.ToString()));
    }

    /// <summary>
    /// 重置为初始
    /// </summary>
    public void ResetScore()
    {
        oldSilderValue = 0;
        oldSilderValue = 0;
        slider.value = 0;
        totalScore = 0;
        // Setting ctl to 1 and isScoreChange to false stops any fill animation in progress.
        ctl = 1;
        isScoreChange = false;
        hasFlashBronzeStar = false;
        hasFlashSilverStar = false;
        hasFlashGoldStar = false;

        goldStar.GetComponent<UISprite>().spriteName = starGraySpriteName;
        silverStar.GetComponent<UISprite>().spriteName = starGraySpriteName;
        bronzeStar.GetComponent<UISprite>().spriteName = starGraySpriteName;

        scoreLabel.text = totalScore.ToString();
        if (null != targetScoreLabel)
		targetScoreLabel.text = '/' + (totalScore >= silverScore ? goldScore.ToString() : 
			(totalScore >= bronzeScore ? silverScore.ToString() : bronzeScore.ToString()));
    }

    void Update()
    {
        if (!isScoreChange)
            return;

        // Because AddScore resets ctl to 0, the fill reaches its target after one second of frame
        // time.
        ctl += Time.deltaTime;
        if (ctl > 1)
        {
            ctl = 1;
            isScoreChange = false;
        }

        slider.value = Mathf.Lerp(oldSilderValue, newSliderValue, ctl);

        // The 0.01 margin lets a star light when the fill lands just short of its position. More
        // than one star can light in the same frame.
        if (!hasFlashBronzeStar && slider.value > bronzePos-0.01f)
        {
            TweenScale tween = bronzeStar.GetComponent<TweenScale>();
            bronzeStar.GetComponent<UISprite>().spriteName = starSpriteName;
            tween.ResetToBeginning();
            tween.PlayForward();
            hasFlashBronzeStar = true;

            PlaySound();
        }

        if (!hasFlashSilverStar && slider.value >  silverPos -0.01f)
        {
            TweenScale tween = silverStar.GetComponent<TweenScale>();
            silverStar.GetComponent<UISprite>().spriteName = starSpriteName;
            tween.ResetToBeginning();
            tween.PlayForward();
            hasFlashSilverStar = true;

            PlaySound();
        }

        // Gold sits at the end of the bar, so it lights once the fill passes 0.99.
        if (!hasFlashGoldStar && slider.value > 0.99f)
        {
            TweenScale tween = goldStar.GetComponent<TweenScale>();
            goldStar.GetComponent<UISprite>().spriteName = starSpriteName;
            tween.ResetToBeginning();
            tween.PlayForward();
            hasFlashGoldStar = true;

            PlaySound();
        }
    }


    Sniper.Audio.Sound_UIPlay sound_UIPlay;
    /// <summary>
    /// The sound object is created on first use and reused afterwards.
    /// </summary>
    void PlaySound()
    {
        if (sound_UIPlay == null)
            sound_UIPlay = new Sniper.Audio.Sound_UIPlay();

        sound_UIPlay.PlayStar();
    }
}
