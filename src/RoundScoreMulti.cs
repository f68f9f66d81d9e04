/*
 * Shows one player's per-shot result bubble in a multiplayer match and times its pop-in and exit.
 * Init caches child widgets and the two top fly-to anchors, then hides everything. SetInfo or
 * SetExtraShootDis fills in a score or distance and updates that side's praise streak, which picks
 * the sprite and sound. ShowRoundScore starts an Invoke chain: ShowUp after 1 s calls
 * HideRoundScore, HideUp follows durationStep2 later and raises OnHideUp, and EneShowing then
 * clears isShowing. isShowing, m_IsSelf, the two quality streaks and soundTarget belong to
 * RoundScore.
 */
using UnityEngine;
using Sniper.Audio;

public class RoundScoreMulti : RoundScore
{
    //-----------分数-----------
    private GameObject gScore;
    private GameObject gScorePraise;
    private UILabel labScore;
    private UILabel labScoreDis;
    private UISprite sprMiss;
    private UISprite sprInfoPraise;
    private BubbleCellPosition scoreBubbleCellPosition;
    private BubbleCellScale scoreBubbleCellScale;
    private TweenScale scoreTweenScale;

    /// <summary>
    /// The step-1 curve drives the pop-in scale when the bubble appears; the step-2 curve drives
    /// the shrink when a numeric score leaves.
    /// </summary>
    public AnimationCurve animationCurveScaleStep1 = new AnimationCurve();
    public AnimationCurve animationCurveScaleStep2 = new AnimationCurve();

    private Transform leftFlytoPosition;
    private Transform rightFlytoPosition;

    /// <summary>
    /// Seconds for the two animation phases; durationStep2 also sets the delay before HideUp, so
    /// changing it shifts when OnHideUp fires.
    /// </summary>
    public float durationStep1 = 0.2f;
    public float durationStep2 = 0.1f;

    /// <summary>
    /// Extra delay before isShowing clears after HideUp: 0 normally, 0.6 when a praise banner was
    /// shown, so no new show can start until the banner has had its time.
    /// </summary>
    private float praiseHideTime;

    //初始化
    public override void Init()
    {
        Transform m_transform = this.transform;
        //-----------分数-----------
        gScore = m_transform.Find("Score").gameObject;
        gScorePraise = m_transform.Find("ScorePraise").gameObject;

        labScore = m_transform.Find("Score/LabScore").GetComponent<UILabel>();
        labScoreDis = m_transform.Find("Score/LabScoreDis").GetComponent<UILabel>();
        sprMiss = m_transform.Find("Score/Miss").GetComponent<UISprite>();
        sprInfoPraise = m_transform.Find("ScorePraise/UI_PlayInfo/InfoPraiseBg/InfoPraise").GetComponent<UISprite>();

        // The fly-to anchors are found two levels up, so this object must sit under a parent whose
        // parent holds Anchor_TopL and Anchor_TopR, each with a FlytoPosition child.
        Transform anchor_topLeft = this.transform.parent.parent.Find("Anchor_TopL");
        leftFlytoPosition = anchor_topLeft.Find("FlytoPosition");

        Transform anchor_topRight = this.transform.parent.parent.Find("Anchor_TopR");
        rightFlytoPosition = anchor_topRight.Find("FlytoPosition");

        scoreBubbleCellPosition = gScore.GetComponent<BubbleCellPosition>();
        scoreBubbleCellScale = gScore.GetComponent<BubbleCellScale>();
        scoreTweenScale = gScore.GetComponent<TweenScale>();

        // Everything starts hidden; SetInfo or SetExtraShootDis enables only the widgets a result
        // needs.
        labScore.enabled = sprInfoPraise.enabled = sprMiss.enabled = labScoreDis.enabled = false;

        soundTarget = new Sniper.Audio.Sound_Target();

        BubbleTools.SetActive(gScorePraise, false);
    }

    //设置数据
    public override void SetInfo(int score)
    {
        ROUND_SCORE_TYPE = RoundScoreType.Number;

        //---设置得分
        labScore.enabled = true;
        labScoreDis.enabled = false;

        if (score <= 0)
        {
        }
        else if (score < 10)
        {
            labScore.text = score.ToString();
        }
        else
        {
            labScore.text = score.ToString();
        }

        //显示脱靶
        sprMiss.enabled = score <= 0;

        //隐藏分数，因为如果是脱靶则隐藏分数
        labScore.enabled = !(score <= 0);

        // The fly target is the anchor's local position shifted by its parent's x and raised 640
        // units; e.g. an anchor at (-100, -50) under a parent at x = -300 gives (-400, 590). Any
        // other PLAYER_POSITION leaves the previous target untouched.
        Vector3 newPos = Vector3.zero;
        switch (PLAYER_POSITION)
        {
            case State.PlayerPosition.Left:
                newPos = leftFlytoPosition.localPosition;
                newPos.x += leftFlytoPosition.parent.localPosition.x;
                newPos.y += 640;
                scoreBubbleCellPosition.go = newPos;
                break;
            case State.PlayerPosition.Right:
                newPos = rightFlytoPosition.localPosition;
                newPos.x += rightFlytoPosition.parent.localPosition.x;
                newPos.y += 640;
                scoreBubbleCellPosition.go = newPos;
                break;
        }

        //---设置好评
        ShootQuality shootQuality = ShootQuality.Ordinary;
        // Each side keeps its own streak: every score of 10 or more moves it one step up the
        // ShootQuality integer order, capped at Wonderful, and any lower score resets it to
        // Ordinary. At Wonderful a further 10 stays at Wonderful; a following 9 drops back to
        // Ordinary.
        if (m_IsSelf)
        {
            if (score >= 10)
            {
                Self_Shoot_Quality = (ShootQuality)(((int)Self_Shoot_Quality + 1) > (int)ShootQuality.Wonderful
                    ? (int)ShootQuality.Wonderful : (int)Self_Shoot_Quality + 1);
            }
            else
            {
                Self_Shoot_Quality = ShootQuality.Ordinary;
            }
            shootQuality = Self_Shoot_Quality;
        }
        else
        {
            if (score >= 10)
            {
                Oppo_Shoot_Quality = (ShootQuality)(((int)Oppo_Shoot_Quality + 1) > (int)ShootQuality.Wonderful
                    ? (int)ShootQuality.Wonderful : (int)Oppo_Shoot_Quality + 1);
            }
            else
            {
                Oppo_Shoot_Quality = ShootQuality.Ordinary;
            }
            shootQuality = Oppo_Shoot_Quality;
        }

        // Ordinary and Good show no praise sprite and play the per-score sound; higher levels swap
        // in the matching sprite, resize it with MakePixelPerfect and play the praise sound
        // instead.
        switch (shootQuality)
        {
            case ShootQuality.Ordinary:
            case ShootQuality.Good:
                sprInfoPraise.enabled = false;

                //---Sound
                soundTarget.PlayScore(score);
                break;

            case ShootQuality.Great:
                sprInfoPraise.enabled = true;
                sprInfoPraise.spriteName = strSprNameGreat;
                sprInfoPraise.MakePixelPerfect();

                //---Sound
                soundTarget.PlayGreat();
                break;

            case ShootQuality.Perfect:
                sprInfoPraise.enabled = true;
                sprInfoPraise.spriteName = strSprNamePerfect;
                sprInfoPraise.MakePixelPerfect();

                //---Sound
                soundTarget.PlayPerfect();
                break;
            case ShootQuality.Wonderful:
                sprInfoPraise.enabled = true;
                sprInfoPraise.spriteName = strSprNameWonderful;
                sprInfoPraise.MakePixelPerfect();

                //---Sound
                soundTarget.PlayWonderful();
                break;
        }
    }

    //设置增时赛的信息
    public override void SetExtraShootDis(float extraShootDis, int score)
    {
        // Distance results replace the score label and force the praise sprite off, yet the streak
        // update and sound choice still run on score.
        ROUND_SCORE_TYPE = RoundScoreType.Distanse;

        labScore.enabled = sprMiss.enabled = false;
        labScoreDis.enabled = true;
        sprInfoPraise.enabled = false; //增时赛好评都关闭
        // Rounds to three decimals before formatting: 1.23456 becomes 1234.56, rounds to 1235 and
        // shows as "1.235".
        float distanceMilli = Mathf.Round(extraShootDis * 1000) / 1000;

        Debug.Log(string.Format("{0:0.000}", distanceMilli));
        labScoreDis.text = string.Format("{0:0.000}", distanceMilli);

        // The streak update mirrors SetInfo, so a distance shot also advances or resets the praise
        // level that ShowRoundScore reads.
        ShootQuality shootQuality = ShootQuality.Ordinary;
        if (m_IsSelf)
        {
            if (score >= 10)
            {
                Self_Shoot_Quality = (ShootQuality)(((int)Self_Shoot_Quality + 1) > (int)ShootQuality.Wonderful
                    ? (int)ShootQuality.Wonderful : (int)Self_Shoot_Quality + 1);
            }
            else
            {
                Self_Shoot_Quality = ShootQuality.Ordinary;
            }

            shootQuality = Self_Shoot_Quality;

        }
        else
        {
            if (score >= 10)
            {
                Oppo_Shoot_Quality = (ShootQuality)(((int)Oppo_Shoot_Quality + 1) > (int)ShootQuality.Wonderful
                    ? (int)ShootQuality.Wonderful : (int)Oppo_Shoot_Quality + 1);
            }
            else
            {
                Oppo_Shoot_Quality = ShootQuality.Ordinary;
            }
            shootQuality = Oppo_Shoot_Quality;
        }

        switch (shootQuality)
        {
            case ShootQuality.Ordinary:
            case ShootQuality.Good:
                sprInfoPraise.enabled = false;

                //---Sound
                soundTarget.PlayScore(score);
                break;

            case ShootQuality.Great:
                sprInfoPraise.enabled = true;
                sprInfoPraise.spriteName = strSprNameGreat;
                sprInfoPraise.MakePixelPerfect();

                //---Sound
                soundTarget.PlayGreat();
                break;

            case ShootQuality.Perfect:
                sprInfoPraise.enabled = true;
                sprInfoPraise.spriteName = strSprNamePerfect;
                sprInfoPraise.MakePixelPerfect();

                //---Sound
                soundTarget.PlayPerfect();
                break;
            case ShootQuality.Wonderful:
                sprInfoPraise.enabled = true;
                sprInfoPraise.spriteName = strSprNameWonderful;
                sprInfoPraise.MakePixelPerfect();

                //---Sound
                soundTarget.PlayWonderful();
                break;
        }
    }

    //单轮分数显示
    public override void ShowRoundScore()
    {
        // The guard drops repeat calls until EneShowing runs at the end of the chain, so a second
        // show during an animation is ignored, not queued.
        if (isShowing)
        {
            return;
        }

        isShowing = true;

        //---设置动画参数
        scoreBubbleCellPosition.duration = durationStep1;
        scoreBubbleCellScale.duration = durationStep1;
        scoreTweenScale.animationCurve = animationCurveScaleStep1;

        BubbleTools.SetActive(gScore, true, true);
        
        //---好评播报
        praiseHideTime = 0;
        if (m_IsSelf)
        {
            if (Self_Shoot_Quality >= ShootQuality.Great)
            {
                BubbleTools.SetActive(gScorePraise, true, false);
                ShowPraise(gScorePraise.transform.Find("UI_PlayInfo"));
                praiseHideTime = 0.6f;
            }
        }
        else
        {
            if (Oppo_Shoot_Quality >= ShootQuality.Great)
            {
                BubbleTools.SetActive(gScorePraise, true, false);
                ShowPraise(gScorePraise.transform.Find("UI_PlayInfo"));
                praiseHideTime = 0.6f;
            }
        }

        // With the default durations: shown at 0 s, HideRoundScore at 1 s, HideUp at 1.1 s, and
        // isShowing cleared at 1.1 s, or at 1.7 s after a praise.
        this.Invoke("ShowUp", 1);
    }

    //单轮分数隐藏
    public override void HideRoundScore()
    {
        
            // Only a visible numeric score gets the step-2 shrink with the third argument true; a
            // miss or a distance result is hidden through the two-argument call.
            if (ROUND_SCORE_TYPE == RoundScoreType.Number && labScore.enabled)
            {
                //设置动画参数
                scoreBubbleCellPosition.duration = durationStep2;
                scoreBubbleCellScale.duration = durationStep2;
                scoreTweenScale.animationCurve = animationCurveScaleStep2;

                BubbleTools.SetActive(gScore, false, true);
            }
            else
            {
                BubbleTools.SetActive(gScore, false);
            }
       

        // HideUp runs after durationStep2 whichever branch was taken.
        this.Invoke("HideUp", durationStep2);
    }

    //显示
    protected override void ShowUp()
    {
        HideRoundScore();
    }

    //隐藏
    protected override void HideUp()
    {
        // OnHideUp is raised before isShowing clears, so a listener that calls ShowRoundScore at
        // once is rejected by the guard.
        if (OnHideUp != null)
        {
            OnHideUp();
        }
        this.Invoke("EneShowing", praiseHideTime);
    }

    private void EneShowing(){
        isShowing = false;
    }
}
