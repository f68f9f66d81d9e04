/*
 * Holds one instance of each animation state keyed by AnimState, starts in Stand, and switches
 * states only when the current one allows exit. Each state receives this machine, so a state can
 * request a change itself, as BackToStandState does inside its Enter. Callers drive per-frame work
 * through Execute and can bypass the exit check with ForceToStandAfterChangeGun.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AnimFSM
{
    public enum AnimState
    {
        Stand,
        Shoot,
        Aimming,
        Load,
        ChangingMagazine,
        AimToStand,
        BackToStand,
    }

    Dictionary<AnimState, BaseState> m_dict;

    /// <summary>
    /// Set to the outgoing state on each successful ChangeState; the forced return to Stand leaves
    /// it unchanged.
    /// </summary>
    AnimState m_euLastState;

    BaseState m_oCurState;
    public bool m_bUser;
    public AnimFSM(PlayerAniMgr oAniMgr, bool bUser)
    {

        m_bUser = bUser;

        m_dict = new Dictionary<AnimState, BaseState>();

        BaseState standState = new StandState(oAniMgr, this);
        m_dict.Add(AnimState.Stand, standState);
        m_dict.Add(AnimState.Load, new LoadState(oAniMgr, this));
        m_dict.Add(AnimState.Aimming, new AimState(oAniMgr, this));
        m_dict.Add(AnimState.ChangingMagazine, new ChangeMagzineState(oAniMgr, this));
        m_dict.Add(AnimState.Shoot, new ShootState(oAniMgr, this));
        m_dict.Add(AnimState.BackToStand, new BackToStandState(oAniMgr, this));
        m_dict.Add(AnimState.AimToStand, new AimToStandState(oAniMgr, this));

        // Stand is entered directly, with no CanExit or Exit call, because no state was current
        // yet.
        m_oCurState = standState;
        m_oCurState.Enter();
    }

    public BaseState CurState { get { return m_oCurState; } }

    public AnimState AniState { get { return m_oCurState.m_euState; } }

    /// <summary>
    /// Returns true when already in the requested state or when the switch happened, and false when
    /// the key is missing or the current state refuses to exit.
    /// </summary>
    public bool ChangeState(AnimState state)
    {
        if(!m_dict.ContainsKey(state))
        {
            Debug.LogError("not contain key " + state);
            return false;
        }
        if(state == this.AniState)
        {
            return true;
        }

        if(m_oCurState.CanExit())
        {
            m_euLastState = m_oCurState.m_euState;
            m_oCurState.Exit();
            // The new state becomes current before its Enter runs, so a state that calls
            // ChangeState from Enter is treated as the one being left.
            m_oCurState = m_dict[state];
            m_oCurState.Enter();
            return true;
        }

        return false;

    }

    public void Execute()
    {
        if(null != m_oCurState)
            m_oCurState.Execute();
    }

    /// <summary>
    /// Stops every clip and enters Stand without asking CanExit or calling Exit on the old state.
    /// </summary>
    public void ForceToStandAfterChangeGun()
    {
        m_oCurState.Stop();
        m_oCurState = m_dict[AnimState.Stand];
        m_oCurState.Enter();
    }

    public bool CanExit()
    {
        return m_oCurState.CanExit();
    }

    public void RegisterAimStateCameraEvent(Action EnterAimEvent, Action ExitAimEvent)
    {
        if (m_dict.ContainsKey(AnimState.Aimming))
        {
            // The Aimming entry is always an AimState, since the constructor stores one there.
            AimState aimState = m_dict[AnimState.Aimming] as AimState;
            aimState.RegisterAimStateCameraEvent(EnterAimEvent, ExitAimEvent);
        }
    }

}
