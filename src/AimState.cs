/*
 * Aim state that loops the aim pose clip and calls the camera handlers stored through
 * RegisterAimStateCameraEvent on entry and on exit; it never blocks leaving.
 */
using UnityEngine;
using System;

public class AimState : BaseState
{
    public AimState(PlayerAniMgr oAniMgr, AnimFSM oFSM)
        : base(oAniMgr, oFSM, AnimFSM.AnimState.Aimming)
    {
    }
    public override void Enter()
    {
        if(null != EnterHandlerEvent)
        {
            EnterHandlerEvent();
        }
        // Starts without a cross-fade, so the pose snaps in at speed 1 instead of blending.
        PlayAnim(amingAni, WrapMode.Loop, false);
    }

    public override void Execute()
    {
    }

    public override void Exit()
    {
        if (null != ExitHandlerEvent)
        {
            ExitHandlerEvent();
        }
    }

    public override bool CanExit()
    {
        return true;
    }

    #region event handle
    Action EnterHandlerEvent;
    Action ExitHandlerEvent;
    /// <summary>
    /// A null argument leaves the earlier handler in place rather than clearing it.
    /// </summary>
    public void RegisterAimStateCameraEvent(Action EnterAimEvent , Action ExitAimEvent)
    {
        if (null != EnterAimEvent)
        {
            this.EnterHandlerEvent = new Action(EnterAimEvent);
        }
        if (null != ExitAimEvent)
        {
            this.ExitHandlerEvent = new Action(ExitAimEvent);
        }
    }

    #endregion
}
