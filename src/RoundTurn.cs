/*
 * Plays the turn banner at the start of each round. Init caches children and parks the banner to
 * the left. SetInfo reads the room status to choose the your-turn or rival-turn sprite and the
 * round number. ShowRoundTurn slides the banner in with a lazily added TweenPosition and replays
 * the light tweens. After 0.36 s ShowUp pops the turn sprite in and plays a sound on the local
 * turn, and 1.5 s later HideUp slides it out.
 */
using UnityEngine;
using Sniper.ProtoBuf;
using Sniper.Audio;
public class RoundTurn : MonoBehaviour
{
    private GameObject gRoundTurn;
    //光子
    private GameObject gRoundLight1;
    private GameObject gRoundLight2;
    private GameObject gTurn;

    //---第几轮
    private UILabel labRound;

    private UISprite sprYourTurn;
    private UISprite sprRivalTurn;

    [HideInInspector]
    public bool isShowing = false;

    private TweenPosition tweenPosition;
    public AnimationCurve animationCurvePosition = new AnimationCurve();
    public AnimationCurve animationCurveScale = new AnimationCurve();

    private Sniper.Audio.Sound_UIPlay sound_UIPlay;
    //回合起始信息的初始化
    public void Init()
    {
        //---gObj
        gRoundTurn = this.gameObject;
        //gObj
        gRoundLight1 = this.transform.Find("BGLight 1").gameObject;
        gRoundLight2 = this.transform.Find("BGLight 2").gameObject;
        gTurn = this.transform.Find("Turn").gameObject;

        labRound = this.transform.Find("Round/RoundLabel").GetComponent<UILabel>();

        sprYourTurn = this.transform.Find("Turn/Your Turn").GetComponent<UISprite>();
        sprRivalTurn = this.transform.Find("Turn/Rival Turn").GetComponent<UISprite>();

        // Parks the banner off to the left before its first slide-in.
        gRoundTurn.transform.localPosition = new Vector3(-720, 0, 0);
    }

    //设置回合信息
    public void SetInfo()
    {
        // Turn 0 is treated as the local player's turn, here and in ShowUp, which plays the sound
        // only then.
        CCRoomStatus status = GameData.Instance().playSceneData.RoomStatus;
        //---设置出手方
        if (status.Turn == 0)
        {
            //---self
            sprYourTurn.enabled = true;
            sprRivalTurn.enabled = false;
        }
        else
        {
            //---oppo
            sprYourTurn.enabled = false;
            sprRivalTurn.enabled = true;
        }

        // The smaller of the two players' round counts, capped at 5, plus (ExtraGameCnt + 1) / 2
        // by integer division; e.g. counts 5 and 5 with 3 extra games give 5 + 2 = 7, and counts 3
        // and 2 with none give 2.
        int roundCnt = Mathf.Min(status.P1Data.RoundCnt, status.P2Data.RoundCnt);
        roundCnt = Mathf.Min(roundCnt, 5) + (status.ExtraGameCnt + 1) / 2;
        labRound.text = roundCnt.ToString() + "  (" + roundCnt.ToString() + "/5)";
    }

    //回合信息显示
    public void ShowRoundTurn()
    {
        if (isShowing)
        {
            return;
        }
        
        isShowing = true;

        // The TweenPosition is added on the first show or hide and reused after that; from and to
        // are reassigned on every call.
        if (null == tweenPosition)
        {
            tweenPosition = gRoundTurn.AddComponent<TweenPosition>();
            tweenPosition.animationCurve = animationCurvePosition;
            tweenPosition.duration = 0.4f;
        }
        tweenPosition.from = new Vector3(-760, 20, 0);
        tweenPosition.to = new Vector3(0, 20, 0);
        tweenPosition.PlayForward();

        // The turn sprite starts collapsed, and ShowUp then scales it from 2.4 down to 1 over 0.3
        // s.
        gTurn.transform.localScale = Vector3.zero;

        PlayTween(gRoundLight1);
        PlayTween(gRoundLight2);

        // The turn sprite pops in at 0.36 s, just before the 0.4 s slide ends.
        this.Invoke("ShowUp", 0.36f);


    }

    //回合信息隐藏
    public void HideRoundTurn()
    {
        
        // isShowing clears as the slide-out starts, so a new ShowRoundTurn can begin while the
        // banner is still moving.
        isShowing = false;
        
        if (null == tweenPosition)
        {
            tweenPosition = gRoundTurn.AddComponent<TweenPosition>();
            tweenPosition.animationCurve = animationCurvePosition;
            tweenPosition.duration = 0.4f;
        }
        tweenPosition.from = new Vector3(760, 20, 0);
        tweenPosition.to = new Vector3(0, 20, 0);
        // Reverse play runs back toward from, so the banner leaves toward (760, 20).
        tweenPosition.PlayReverse();
    }

    //显示
    private void ShowUp()
    {
        gTurn.transform.localScale = Vector3.one * 1.0f*2.4f;
        TweenScale tween = TweenScale.Begin(
            gTurn, 0.3f, Vector3.one );
        tween.animationCurve = animationCurveScale;


        if (GameData.Instance().playSceneData.RoomStatus.Turn == 0)
        {
            PlaySound();
        }

        this.Invoke("HideUp", 1.5f);
    }

    //隐藏
    private void HideUp()
    {
        HideRoundTurn();
    }

    #region Tween
    /// <summary>
    /// PlayTween
    /// </summary>
    private void PlayTween(GameObject gTween)
    {
        if (null == gTween)
        {
            Debug.Log("gTween is null !!!");
            return;
        }

        if (!gTween.activeSelf)
        {
            NGUITools.SetActive(gTween, true);
        }

        UITweener[] uiTweener = gTween.GetComponents<UITweener>();
        if (uiTweener != null)
        {
            // Every UITweener on the object is rewound and replayed, so the lights animate again
            // on each show.
            for (int i = uiTweener.Length - 1; i >= 0; --i)
            {
                uiTweener[i].ResetToBeginning();
                uiTweener[i].PlayForward();
            }
        }
    }
    #endregion

    #region Sound

    private void PlaySound()
    {
        if (sound_UIPlay == null)
        {
            sound_UIPlay = new Sound_UIPlay();
        }
        sound_UIPlay.PlayYourTurn();
    }
    #endregion
}
