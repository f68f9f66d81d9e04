/*
 * Common base for the animation states: holds clip names, the animation manager and owning
 * machine, and the start time and length that timed subclasses compare against in CanExit.
 * PlayAnim sets speed and wrap mode on the named clip, starts it with or without a cross-fade and
 * asks the manager to play the sound for this state.
 */
using UnityEngine;

public abstract class BaseState
{
    protected const string standAni = "stand";
    protected const string amingAni = "miaozhunPOSE";
    protected const string shootAni = "shoot";
    public const string loadAni = "shangtang";
    protected const string standToAim = "stand to miaozhun";
    protected const float loadSpeed = 1;
    protected const string changingAni = "huandanjia";

    /// <summary>
    /// Identity of the state, read by AnimFSM to compare and record the current state.
    /// </summary>
    public AnimFSM.AnimState m_euState;
    protected PlayerAniMgr m_oAniMgr;
    protected AnimFSM m_oFSM;
    string m_strPlayingAnimName;
    /// <summary>
    /// Start time and expected clip length used by subclasses to block exit until the clip has run.
    /// </summary>
    protected float _fEnterTime;
    protected float _fAnimDuration;

    public BaseState(PlayerAniMgr oAniMgr, AnimFSM fsm, AnimFSM.AnimState state)
    {
        m_euState = state;
        m_oAniMgr = oAniMgr;
        m_oFSM = fsm;
    }



    public abstract void Enter();

    public abstract void Exit();

    public abstract void Execute();

    public abstract bool CanExit();

    protected bool IsPlayingAnim(string name)
    {
        return m_oAniMgr.animation.IsPlaying(name);
    }

    /// <summary>
    /// Clip length divided by speed, e.g. a 2 s clip at speed 2 gives 1 s; a speed of 0 gives
    /// infinity.
    /// </summary>
    public float GetAnimDuration(string name, float speed = 1)
    {
        return m_oAniMgr.animation[name].length / speed;
    }

    public void PlayAnim(string name, WrapMode wrapMode, bool isFade = true,float speed = 1, float fadeLength = 0.2f)
    {
        //播放动画前，验证动画是否存在;
        Animation anim = m_oAniMgr.animation;
        AnimationState state = anim[name];
        // A missing clip only logs an error: no sound plays and the recorded clip name stays as it
        // was.
        if (null != state)
        {
            // Remembered so PlayingAnimNormalize reads the last clip started through this method.
            m_strPlayingAnimName = name;
            state.speed = speed;
            state.wrapMode = wrapMode;
            if (isFade)
            {
                anim.CrossFade(name, fadeLength);
            }
            else
            {
                anim.Play(name);
            }
            // The sound is keyed by this state's identity and plays on both the fade and the
            // direct path.
            m_oAniMgr.PlaySound(m_euState);
        }
        else
        {
            Debug.LogError(name + " is not exist");
        }
    }

    /// <summary>
    /// Stops all clips on the component, not only the one this state started.
    /// </summary>
    public void Stop()
    {
        m_oAniMgr.animation.Stop();
    }

    protected float PlayingAnimNormalize()
    {
        return m_oAniMgr.animation[m_strPlayingAnimName].normalizedTime;
    }
}
