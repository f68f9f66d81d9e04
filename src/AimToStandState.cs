/*
 * Plays the stand-to-aim clip backwards from its current frame so the player returns from aiming
 * to standing; leaving is allowed at any time.
 */
using UnityEngine;

public class AimToStandState : BaseState
{
    float animDuration = 0.0f;
    float _fEnterStateTime = 0.0f;

    public AimToStandState(PlayerAniMgr oAniMgr, AnimFSM oFSM)
        : base(oAniMgr, oFSM, AnimFSM.AnimState.AimToStand)
    {
    }

    public override void Enter()
    {
        string anim = BaseState.standToAim;
        AnimationState state = m_oAniMgr.animation[anim];
        // Seconds already played, e.g. a 1 s clip at normalizedTime 0.5 gives 0.5 s.
        animDuration = state.length * state.normalizedTime;
        _fEnterStateTime = Time.realtimeSinceStartup;
        // A speed of -0.8 runs the clip in reverse at 80% rate, with no fade.
        PlayAnim(anim, WrapMode.Once, false, -0.8f);
    }

    public override void Execute()
    {
    }

    public override void Exit()
    {
    }

    public override bool CanExit()
    {
        return true;
    }
}
