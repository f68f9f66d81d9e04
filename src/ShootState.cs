/*
 * Shooting state that only plays the shoot sound on entry, leaves the current animation untouched,
 * and can be left at any moment.
 */
using UnityEngine;

public class ShootState : BaseState
{
    public ShootState(PlayerAniMgr oAniMgr, AnimFSM oFSM)
        : base(oAniMgr, oFSM, AnimFSM.AnimState.Shoot)
    {
    }

    public override void Enter()
    {
        m_oAniMgr.PlaySound(m_euState);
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
