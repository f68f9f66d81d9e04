using UnityEngine;
using Sniper.ProtoBuf;
using Sniper;

/// <summary>
/// 计时模式的对手: 双方同时射击, 对手的射击数据由服务器推送并在本地重放.
/// 对手的子弹不使用子弹时间(主角同时在射击), 子弹到达后直接结算, 接着重放下一枪
/// </summary>
public class TimingOppoPlayer : OppoPlayerCtl
{
    public override void SetPlayerMgr(PlayerAniMgr mgr, NetMgr netMgr)
    {
        base.SetPlayerMgr(mgr, netMgr);
        //没有子弹镜头看向靶子, 以子弹到达落点为结束
        playerMgr.RegisterBulletMoveEndAction(ResetPlayer);
        playerMgr.RegisterBulletMoveEndAction(OnBulletHit);
    }

    protected override void _StartCtl()
    {
        //从对手的下一枪开始重放(与主角发送的 shootNum 一致: 已射击次数 + 1)
        int shootNum = GameData.Instance().playSceneData.RoomStatus.P2Data.ScoreListCount + 1;
        m_oOppoModel.ForceShift(shootNum);
    }

    protected override void _OnLeave(CCShootResultResponse shootResult)
    {
        base._OnLeave(shootResult);
        CCShootInfo shoot = shootResult.ShootInfo;

        //靶子与倒计时为双方共用, 不停止
        playerMgr.ChangePlayerAnimationState(AnimFSM.AnimState.Shoot);

        Vector3 hitPos = new Vector3(shoot.HitPos.X, shoot.HitPos.Y, shoot.HitPos.Z);
        if (shoot.RingNumber > 0)
        {
            hitPos.z = 0.041f;
        }
        hitPos = _oTargetsMgr.GetAnchorTransform(1).TransformPoint(hitPos);
        BulletHitInfo hitInfo = CameraCtl.CheckHitPosByRay(playerMgr.GunScript.muzzle.transform.position, hitPos);

        bool hitMore = hitInfo.canHit;
        if (!hitMore)
        {
            hitPos = hitInfo.hitPos;
        }
        int hitLayer = null != hitInfo.trsHit ? hitInfo.trsHit.gameObject.layer : -1;

        GameMgr.Instance.StartOppoPlayerBulletTimingMode(shoot.RingNumber, shoot.RingIndex, hitPos, hitMore,
            _oTargetsMgr.oppoPlayerBulletHole.transform, playerMgr.GunScript.muzzle.transform, hitLayer, hitInfo.trsHit);
    }

    override protected void OnBulletHit()
    {
        GameMgr.Instance.OnBulletTimeEnd(false);

        //对手分数直接刷新, 不占用主角的回合分数显示
        UIPlay uiPlay = GameMgr.Instance.UIPlayGameCtl;
        if (null != uiPlay)
        {
            uiPlay.OnRefreshP2Score(m_oCurSimulateResult.m_iTotalScore);
        }
        UpdateScoreFinish();
    }

    protected override void _StopCtl()
    {
        base._StopCtl();
        m_bCanCtl = false;
    }
}
