/*
 * Rewinds the loading clip if it is playing, otherwise moves straight on to Stand; leaving is
 * blocked until the rewind time has passed in real time.
 */
using UnityEngine;

public class BackToStandState : BaseState
{
    float animDuration = 0.0f;
    float _fEnterStateTime = 0.0f;

    public BackToStandState(PlayerAniMgr oAniMgr, AnimFSM oFSM)
        : base(oAniMgr, oFSM, AnimFSM.AnimState.BackToStand)
    {
    }

    public override void Enter()
    {
        string anim = BaseState.loadAni;
        if (IsPlayingAnim(anim))
        {
            AnimationState state = m_oAniMgr.animation[anim];
            // Time already played becomes the wait, e.g. a 2 s clip at normalizedTime 0.75 gives
            // 1.5 s before CanExit returns true.
            animDuration = state.length * state.normalizedTime;
            _fEnterStateTime = Time.realtimeSinceStartup;
            // Speed -1 plays backwards at normal rate from the current frame, so rewinding takes
            // as long as the part already played.
            state.speed = -1;
        }
        else
        {
            m_oFSM.ChangeState(AnimFSM.AnimState.Stand);
        }
    }

    public override void Execute()
    {
    }

    public override void Exit()
    {
    }

    public override bool CanExit()
    {
        // Real time since startup, so Time.timeScale does not stretch the wait.
        return Time.realtimeSinceStartup - _fEnterStateTime >= animDuration;
    }
}
