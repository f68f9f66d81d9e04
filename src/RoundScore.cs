/*
 * Base for the per-round score popup. It holds the owner flag, player position, display type and a
 * running shot-quality streak that subclasses update, and it declares empty virtual hooks for
 * setup, scoring and showing or hiding. Its two concrete helpers replay praise effects: ShowPraise
 * walks a transform tree and hands each descendant to PlayTween, which activates it and restarts
 * its tweens. OnHideUp is the public callback a subclass raises once the popup has finished
 * hiding.
 */
using UnityEngine;
using System;

public class RoundScore : MonoBehaviour
{
    protected State.PlayerPosition PLAYER_POSITION;

    /// <summary>
    /// Raised by subclasses when the hide sequence ends. Listeners attach with +=, so it stays null
    /// when nobody has subscribed.
    /// </summary>
    public Action OnHideUp;

    protected bool m_IsSelf = true;
    protected RoundScoreType ROUND_SCORE_TYPE;

    public enum RoundScoreType
    {
        Number,           // 数字显示
        Distanse          // 与中心的距离
    }

    public enum ShootQuality
    {
        Ordinary   = 0,   // 普通
        Good       = 1,   // 优秀
        Great      = 2,   // Great(优良)
        Perfect    = 3,   // Perfent(完美)
        Wonderful  = 4,   // 太棒了
    }

    // Self_Shoot_Quality,Oppo_Shoot_Quality
    protected ShootQuality Self_Shoot_Quality = ShootQuality.Ordinary, Oppo_Shoot_Quality = ShootQuality.Ordinary;  

    protected string strSprNameGreat = "info_GREAT";
    protected string strSprNamePerfect = "info_PERFECT";
    protected string strSprNameWonderful = "info_WONDERFUL";

    protected Sniper.Audio.Sound_Target soundTarget = null;

    public bool isShowing = false;
    public bool isHideing = false;

    public virtual void Init()
    { 

    }

    public virtual void SetInfo(int score)
    { 

    }

    public virtual void SetIsSelf(bool isSelf)
    {
        this.m_IsSelf = isSelf;
    }

    public virtual void SetExtraShootDis(float extraShootDis, int score)
    { 

    }

    public virtual void SetPlayerPosition(State.PlayerPosition playerPosition)
    {
        this.PLAYER_POSITION = playerPosition;
    }

    public virtual void ShowRoundScore()
    {

    }

    public virtual void HideRoundScore()
    {

    }

    protected virtual void ShowUp()
    { 

    }

    protected virtual void HideUp()
    { 

    }

    /// <summary>
    /// Works depth-first. The root itself is not tweened, but every child and each of their
    /// descendants has its tweens restarted and any ParticleSystem on it played. A null root does
    /// nothing.
    /// </summary>
    protected void ShowPraise(Transform tScorePraise)
    {
        if (null == tScorePraise)
            return;
        
        for (int i = 0, len = tScorePraise.childCount; i < len; i++)
        {
            PlayTween(tScorePraise.GetChild(i).gameObject);
            ParticleSystem particle = tScorePraise.GetChild(i).GetComponent<ParticleSystem>();
            if (null != particle)
                particle.Play();

            ShowPraise(tScorePraise.GetChild(i));
        }
    }

    protected void PlayTween(GameObject gTween)
    {
        if (null == gTween)
        {
            Debug.Log("gTween is null !!!");
            return;
        }

        // The object is activated first so its tweens run while it is visible.
        if (!gTween.activeSelf)
            NGUITools.SetActive(gTween, true);

        UITweener[] groupTweener = gTween.GetComponents<UITweener>();
        if (null != groupTweener)
        {
            // ResetToBeginning before PlayForward makes each tweener replay from its start, even
            // if it already finished on an earlier show.
            for (int i = groupTweener.Length - 1; i >= 0; i--)
            {
                groupTweener[i].ResetToBeginning();
                groupTweener[i].PlayForward();
            }
        }

    }
}
