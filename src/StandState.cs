/*
 * Idle state that loops the stand clip with the default 0.2 s cross-fade and never blocks leaving.
 */
using UnityEngine;

public class StandState : BaseState
{
    public StandState(PlayerAniMgr oAniMgr, AnimFSM oFSM)
        : base(oAniMgr, oFSM, AnimFSM.AnimState.Stand)
    {
    }
    public override void Enter()
    {
        PlayAnim(standAni, WrapMode.Loop);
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
