/*
 * Plays the loading clip once and holds the machine in this state until the clip length has passed
 * in game time.
 */
using UnityEngine;

public class LoadState : BaseState
{
    public LoadState(PlayerAniMgr oAniMgr, AnimFSM oFSM)
        : base(oAniMgr, oFSM, AnimFSM.AnimState.Load)
    {
    }

    public override void Enter()
    {
        _fAnimDuration = GetAnimDuration(loadAni, loadSpeed);
        // Time.time follows Time.timeScale, unlike the real-time clock used by the other timed
        // states.
        _fEnterTime = Time.time;
        PlayAnim(loadAni, UnityEngine.WrapMode.Once);
    }

    public override void Execute()
    {
    }

    public override void Exit()
    {
    }

    public override bool CanExit()
    {
        return Time.time - _fEnterTime >= _fAnimDuration;
    }
}
