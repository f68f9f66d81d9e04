/*
 * Drives a standard opponent's turn on target group 1. On start, it jumps the model to the
 * opponent's current round count and starts those targets moving. When a shot leaves, it stops the
 * targets, plays the shoot animation, works out the world-space landing point and hands it to the
 * game's bullet-time sequence. Bullet-move-end and camera-look-target callbacks registered in
 * SetPlayerMgr route back to ResetPlayer and OnBulletHit.
 */
using UnityEngine;
using Sniper.ProtoBuf;
using Sniper;

public class NormalOppoPlayer : OppoPlayerCtl
{
    public NormalOppoPlayer()
    {
    }

    public override void SetPlayerMgr(PlayerAniMgr mgr, NetMgr netMgr)
    {
        base.SetPlayerMgr(mgr, netMgr);
        playerMgr.RegisterBulletMoveEndAction(ResetPlayer);
        playerMgr.RegisterCameraLookTargetAction(OnBulletHit);
    }

    protected override void _StartCtl()
    {
        int shootNum = GameData.Instance().playSceneData.RoomStatus.P2Data.RoundCnt;
        m_oOppoModel.ForceShift(shootNum);
        GameMgr.Instance.TargetMgr.StartTargetsMov(1);
    }

    protected override void _OnLeave(CCShootResultResponse shootResult)
    {
        base._OnLeave(shootResult);
        CCShootInfo shoot = shootResult.ShootInfo;

        GameMgr.Instance.TargetMgr.StopTargetsMov(1);
        playerMgr.ChangePlayerAnimationState(AnimFSM.AnimState.Shoot);

        //动态计算hitpos
        Vector3 hitPos = new Vector3(shoot.HitPos.X, shoot.HitPos.Y, shoot.HitPos.Z);        
        // A positive ring number pins the local z to 0.041 before the point is converted from
        // target 1's anchor space to world space; GetHitPos applies the same rule.
        if (shoot.RingNumber > 0)
        {
            hitPos.z = 0.041f;
        }
        hitPos = _oTargetsMgr.GetAnchorTransform(1).TransformPoint(hitPos);
        BulletHitInfo hitInfo = CameraCtl.CheckHitPosByRay(playerMgr.GunScript.muzzle.transform.position, hitPos);

        // When the muzzle-to-hit ray check reports canHit false, the bullet's end point is
        // replaced by the position that check returned.
        bool hitMore = hitInfo.canHit;
        if (!hitMore)
        {
            hitPos = hitInfo.hitPos;
        }

        Vector3 no = playerMgr.GunScript.muzzle.transform.position;
        // Only on round 5 with a positive ring number is the forced eye-follow turned on, and it
        // happens before bullet time starts.
        if (m_oOppoModel.CurShootProc.ShootResult.RoundNum == 5 && shoot.RingNumber > 0)
        {
            playerMgr.EnableForceHitEyeFollow();
        }
        
        GameMgr.Instance.StartOppoPlayerBulletTime(shoot.RingNumber, shoot.RingIndex, hitPos, hitMore
            , _oTargetsMgr.oppoPlayerBulletHole.transform, playerMgr.GunScript.muzzle.transform
            ,shoot.RingIndex, 1,hitInfo.trsHit);
        GameMgr.Instance.StopRoundTimer();
        m_bCanCtl = false;
    }

    override protected void OnBulletHit()
    {
        GameMgr.Instance.ShowShootResult(m_oOppoModel.CurShootProc.ShootResult, false, UpdateScoreFinish);
    }

    protected override void _StopCtl()
    {
        base._StopCtl();
        m_bCanCtl = false;
    }
}
