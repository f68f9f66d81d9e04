/*
 * Single-player round score popup. Init caches the score label, miss sprite and praise sprite and
 * hides them. SetInfo picks what to display and which sound to play from the score and the streak
 * of high scores, and ShowRoundScore shows the result. The popup closes itself on timers:
 * ShowRoundScore schedules ShowUp after 1 second, ShowUp calls HideRoundScore, and that schedules
 * HideUp, which raises OnHideUp. Init must run before SetInfo, because SetInfo uses the cached
 * components and the sound object that Init creates.
 */
using UnityEngine;
using Sniper.FileType.ConfigItem;

public class RoundScoreSingle : RoundScore
{
    private GameObject gScore;
    private GameObject gScorePraise;
    private UILabel labScore;
    private UISprite sprMiss;
    private UISprite sprInfoPraise;

    public override void Init()
    {
        Transform Tform = this.transform;
        this.gScore = Tform.Find("Score").gameObject;
        this.gScorePraise = Tform.Find("ScorePraise").gameObject;

        this.labScore = Tform.Find("Score/LabScore").GetComponent<UILabel>();
        this.sprMiss  = Tform.Find("Score/Miss").GetComponent<UISprite>();

        this.sprInfoPraise = Tform.Find("ScorePraise/UI_PlayInfo/InfoPraiseBg/InfoPraise").GetComponent<UISprite>();
        this.soundTarget   = new global::Sniper.Audio.Sound_Target();

        this.labScore.enabled = false;
        this.sprMiss.enabled  = false;
        this.sprInfoPraise.enabled = false;

        BubbleTools.SetActive(this.gScorePraise, false, false, false);
    }

    public override void SetInfo(int score)
    {
        if (0 >= score)
        { 
            
        }
        else if (10 > score)
        {
            labScore.text = score.ToString();
        }
        else if (10 == score)
        {
            labScore.text = score.ToString();
        }
        else if (12 == score)
        {
            labScore.text = score.ToString();
        }

        // A score of zero or less shows the miss sprite instead of the number.
        this.sprMiss.enabled  = (0 >= score);
        this.labScore.enabled = (0 < score);

        // Each score of 10 or more raises the streak one step, capped at Wonderful, and any lower
        // score resets it. Example: 10, 12, 10 gives Good, Great, Perfect, and a following 7 drops
        // back to Ordinary.
        if (10 <= score)
            Self_Shoot_Quality = Self_Shoot_Quality + 1 > ShootQuality.Wonderful ? ShootQuality.Wonderful : Self_Shoot_Quality + 1;
        else
            Self_Shoot_Quality = ShootQuality.Ordinary;

        // Ordinary and Good keep the praise sprite hidden and play the score sound. From Great up,
        // the sprite shows the matching image, resized to its native size by MakePixelPerfect, and
        // the matching sound plays.
        switch (Self_Shoot_Quality)
        {
            case ShootQuality.Ordinary:
            case ShootQuality.Good:
                this.sprInfoPraise.enabled = false;
                soundTarget.PlayScore(score);
                break;
            case ShootQuality.Great:
                this.sprInfoPraise.enabled = true;
                this.sprInfoPraise.spriteName = this.strSprNameGreat;
                this.sprInfoPraise.MakePixelPerfect();
                soundTarget.PlayGreat();
                break;
            case ShootQuality.Perfect:
                this.sprInfoPraise.enabled = true;
                this.sprInfoPraise.spriteName = this.strSprNamePerfect;
                this.sprInfoPraise.MakePixelPerfect();
                soundTarget.PlayPerfect();
                break;
            case ShootQuality.Wonderful:
                this.sprInfoPraise.enabled = true;
                this.sprInfoPraise.spriteName = this.strSprNameWonderful;
                this.sprInfoPraise.MakePixelPerfect();
                soundTarget.PlayWonderful();
                break;
        }
    }

    public override void ShowRoundScore()
    {
        BubbleTools.SetActive(this.gScore, true, true, false);
        // The praise object is activated only for Great and above, matching the sprite choice made
        // in SetInfo.
        if (ShootQuality.Great <= Self_Shoot_Quality)
        {
            BubbleTools.SetActive(this.gScorePraise, true, false, false);
            ShowPraise(gScorePraise.transform.Find("UI_PlayInfo"));
        }

        // Invoke looks the method up by its name string, so renaming ShowUp would break this
        // timer.
        base.Invoke("ShowUp", 1f);
    }

    public override void HideRoundScore()
    {
        BubbleTools.SetActive(this.gScore, false, true, false);
        // Praise gets extra time on screen. From show to OnHideUp takes 1 + 1.5 = 2.5 seconds with
        // praise and 1 + 0.2 = 1.2 seconds without.
        if (ShootQuality.Great <= Self_Shoot_Quality)
            base.Invoke("HideUp", 1.5f);
        else
            base.Invoke("HideUp", 0.2f);
    }

    protected override void ShowUp()
    {
        HideRoundScore();
    }

    protected override void HideUp()
    {
        // The null check covers the case where no listener is attached.
        if (null != OnHideUp)
        {
            OnHideUp();
        }
    }
}
