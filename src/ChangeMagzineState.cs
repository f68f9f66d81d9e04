/*
 * Plays the magazine-change clip once with a fade and blocks leaving until its full length has
 * passed in real time.
 */
using UnityEngine;

public class ChangeMagzineState : BaseState
{
    public ChangeMagzineState(PlayerAniMgr oAniMgr, AnimFSM oFSM)
        : base(oAniMgr, oFSM, AnimFSM.AnimState.ChangingMagazine)
    {
    }

    public override void Enter()
    {
        // Length at speed 1, the same speed PlayAnim applies by default.
        _fAnimDuration = GetAnimDuration(changingAni);
        _fEnterTime = Time.realtimeSinceStartup;
        PlayAnim(changingAni, WrapMode.Once);
    }

    public override void Execute()
    {
    }

    public override void Exit()
    {
    }

    public override bool CanExit()
    {
        return Time.realtimeSinceStartup - _fEnterTime >= _fAnimDuration;
    }
}
