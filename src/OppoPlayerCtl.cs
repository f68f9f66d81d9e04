/*
 * Base controller that replays an opponent's turn from network data. SetPlayerDir and SetShootInfo
 * feed aim directions and the shot result into an OppoPlayModel. Between StartCtl and StopCtl,
 * Update walks the Stand, Load and Aimming animation states, lerping the player's forward through
 * each queued direction and firing through OnLeave once the current shot has a result. A robot
 * opponent (id "-1") stores anchor-space points that become directions at playback, while other
 * opponents' data is converted to world space on arrival. Subclasses hook in through the protected
 * virtual methods.
 */
using UnityEngine;
using Sniper;
using Sniper.ProtoBuf;

public class OppoPlayerCtl : MonoBehaviour
{
    protected TargetsMgr _oTargetsMgr;

    public PlayerAniMgr playerMgr;
    public BulletBase bulletScript;

    protected CCShootResultResponse _oShootResultRes;

    protected bool nextDir;
    protected float lerpF;
    protected Vector3 playerDir = new Vector3(0, 0, -1);
    protected Vector3 playerCurrentDir = new Vector3(0, 0, -1);

    protected bool getShootInfo;

    protected bool m_bCanCtl;
    protected SimulateBulletResult m_oCurSimulateResult;
    public OppoPlayModel m_oOppoModel;

    private bool isRoboter;

    public CCShootResultResponse ShootResult  { get { return _oShootResultRes; } }
    public SimulateBulletResult CurSimulateResult { get { return m_oCurSimulateResult; } }

    protected NetMgr m_NetMgr;
    protected State.GameMode m_euGameMode;

    /// <summary>
    /// Robot mode is decided once here from the second player's id and does not change afterwards.
    /// </summary>
    void Awake ()
    {
        m_oCurSimulateResult = new SimulateBulletResult();
        int opponScoreListNum = GameData.Instance().playSceneData.RoomStatus.P2Data.ScoreListCount;
        isRoboter = (GameData.Instance().playSceneData.RoomStatus.P2Data.BaseData.Id == "-1");

        m_oOppoModel = new OppoPlayModel();
        m_bCanCtl = false;

        _oTargetsMgr = GameMgr.Instance.TargetMgr;
    }

    public void SetPlayerDir(Vector3 dir, int shootNum)
    {
        _SetPlayerDir(dir,shootNum);
    }
    
    /// <summary>
    /// For a non-robot, the direction is rotated from target 1's local space into world space
    /// before buffering; robot values are stored as given and converted later in GetWantedDir.
    /// </summary>
    protected virtual void _SetPlayerDir(Vector3 dir, int shootNum)
    {
        if (!isRoboter)
        {
            dir = _oTargetsMgr.TargetObjectTransform(1).TransformDirection(dir);
        }
        m_oOppoModel.AddDir(dir, shootNum);
    }

    public void SetShootInfo(CCShootResultResponse info)
    {
        _SetShootInfo(info);
    }

    /// <summary>
    /// Robots queue the raw anchor-space hit point, while others queue the world-space vector from
    /// the camera to the hit point, so both replays end aimed at the hit.
    /// </summary>
    protected virtual void _SetShootInfo(CCShootResultResponse shootRes)
    {
        CCShootInfo shootInfo = shootRes.ShootInfo;
        Vector3 hitPos = new Vector3(shootInfo.HitPos.X, shootInfo.HitPos.Y, shootInfo.HitPos.Z);

        if (isRoboter)
        {
            m_oOppoModel.AddShootInfo(shootRes, hitPos);
        }
        else
        {
            hitPos = _oTargetsMgr.GetAnchorTransform(1).TransformPoint(hitPos);
            Vector3 hitDir = hitPos - playerMgr.CameraWorldPos();
            m_oOppoModel.AddShootInfo(shootRes, hitDir);
        }
        getShootInfo = true;
    }

    public void SimulateMoveFinish()
    {
        m_oCurSimulateResult.m_euSimulateStep = EuSimulateStep.eu_move_end;
    }

    virtual public void UpdateScoreFinish()
    {
        m_oCurSimulateResult.m_euSimulateStep = EuSimulateStep.eu_simulate_finish;
        playerMgr.ChangePlayerAnimationState(AnimFSM.AnimState.Stand);
        GameMgr.Instance.UpdateScoreFinishSendChangeTurn(false);
    }

    /// <summary>
    /// The score passed to the simulation is the pre-shot sum plus this shot's ring number when
    /// positive: 42 before and a 9-ring hit gives 51, while a ring number of 0 or less adds
    /// nothing.
    /// </summary>
    public void OnLeave(CCShootResultResponse res)
    {
        GameMgr.Instance.playEquippedMgr.GetBulletScriptOppoPlayer();

        int ringSum = res.PreShootScoreSum;
        if (res.ShootInfo.RingNumber > 0)
        {
            ringSum += res.ShootInfo.RingNumber;
        }
        m_oCurSimulateResult.BulletBeginMove(res.ShootNum, ringSum);

        _OnLeave(res);
    }

    protected virtual void _OnLeave(CCShootResultResponse shootResult)
    {
        _oShootResultRes = shootResult;
    }


    public void ResetPlayer()
    {
        playerMgr.transform.eulerAngles = GameMgr.Instance.opponEuler;
        playerMgr.ResetPlayer();
    }

    /// <summary>
    /// Guarded by m_bCanCtl so repeated calls don't restart the turn. nextDir is cleared so the
    /// first Aimming frames keep lerping toward the current playerDir before a new direction is
    /// dequeued.
    /// </summary>
    public void StartCtl()
    {
        if (!m_bCanCtl)
        {
            playerMgr.GunScript.SetRecusivelyLayer(14);
            m_bCanCtl = true;
            nextDir = false;
            playerMgr.ChangePlayerAnimationState(AnimFSM.AnimState.Stand);
            _StartCtl();
        }
    }

    virtual public void SetPlayerMgr(PlayerAniMgr mgr, NetMgr netMgr)
    {
        m_NetMgr = netMgr;
        playerMgr = mgr;
        m_euGameMode = GameData.Instance().GameStateManager.GameMode;
    }

    virtual protected void _StartCtl()
    {
    }

    public void StopCtl()
    {
        playerMgr.GunScript.SetRecusivelyLayer(21);
        _StopCtl();
    }
    virtual protected void _StopCtl()
    {
    }

    virtual protected void OnBulletHit()
    {
    }

    void Update()
    {
        // While the game is in its end-UI or over state, the player is forced back to Stand
        // regardless of m_bCanCtl.
        if (GameData.Instance().g_euGameState != EuCameraState.eu_display_end_ui && GameData.Instance().g_euGameState != EuCameraState.eu_over_state)
        {
            if (m_bCanCtl)
            {
                _Update();
            }
            else
            {
            }
        }
        else
        {
            playerMgr.ChangePlayerAnimationState(AnimFSM.AnimState.Stand);
        }
    }

    virtual protected void _Update()
    {
        CameraMove();
    }

    protected void CameraMove()
    {
        switch (playerMgr.curState)
        {
            // In Stand, buffered directions start the Load animation; a robot first faces target
            // 1's aim point and records when that load animation ends. With no data, the model
            // moves on to a later buffered shot if one exists.
            case AnimFSM.AnimState.Stand:
                if (m_oOppoModel.CurShootProc.HasData())
                {
                    if (isRoboter)
                    {
                        Transform targetAimTrf = _oTargetsMgr.GetAimPos(1);
                        transform.forward = (targetAimTrf.position - playerMgr.CameraWorldPos()).normalized;

                        _fLoadEndTime = Time.time + playerMgr.AnimFSM.CurState.GetAnimDuration("shangtang", 1f);
                    }
                    playerMgr.ChangePlayerAnimationState(AnimFSM.AnimState.Load);
                }
                else if (m_oOppoModel.IsExistNextValidShootProc())
                {
                    Debug.LogError("shift curShootProc to next valid data" + playerMgr.curState);
                    m_oOppoModel.ShiftNextShoot();
                }
                break;
            case AnimFSM.AnimState.Load:
                if (playerMgr.AnimFSM.CanExit())
                {
                    playerMgr.ChangePlayerAnimationState(AnimFSM.AnimState.Aimming);
                }
                break;
            case AnimFSM.AnimState.Aimming:
                AimState();
                break;
            case AnimFSM.AnimState.Shoot:
                break;
            default:
                Debug.LogWarning("not deal state " + playerMgr.curState);
                break;
        }
    }

    private float _fLoadEndTime;
    void AimState()
    {
        // A robot in async mode waits until one second after the recorded load end before aiming.
        if (isRoboter && Time.time < (_fLoadEndTime + 1f) && m_euGameMode == State.GameMode.e_AsyncMode)
        {
            return;
        }

        // nextDir is set once the previous lerp reached 1. The next queued direction then becomes
        // the target, starting from the current forward. When the queue is empty, the shot fires
        // if a result exists and CanShoot allows it; otherwise the model skips ahead to a later
        // shot.
        if (nextDir)
        {
            if (m_oOppoModel.CurShootProc.HasData())
            {
                playerCurrentDir = playerMgr.transform.forward;
                playerDir = GetWantedDir();
                lerpF = 0;
                nextDir = false;
            }
            else
            {
                if (m_oOppoModel.CurShootProc.IsCanShoot())
                {
                    if (CanShoot())
                    {
                        OnLeave(m_oOppoModel.CurShootProc.Shoot());
                    }
                    return;
                }
                else if (m_oOppoModel.IsExistNextValidShootProc())
                {
                    Debug.LogError("shift curShootProc to next valid data" + playerMgr.curState);
                    m_oOppoModel.ShiftNextShoot();
                }
                return;
            }
        }
        // lerpF is clamped at 1 so the last frame lands exactly on playerDir and the next frame
        // pulls a new direction.
        lerpF += Time.deltaTime * m_oOppoModel.GetExecuteSpeed(isRoboter);
        if (lerpF > 1)
        {
            lerpF = 1;
            nextDir = true;
        }
        playerMgr.transform.forward = Vector3.Lerp(playerCurrentDir, playerDir, lerpF);
    }

    /// <summary>
    /// Robot entries are anchor-space points, so they are turned into a world-space vector from the
    /// camera to that point.
    /// </summary>
    private Vector3 GetWantedDir()
    {
        Vector3 dir = m_oOppoModel.CurShootProc.GetWantedDir();
        if (isRoboter)
        {
            Vector3 hitPos = _oTargetsMgr.GetAnchorTransform(1).TransformPoint(dir);
            dir = hitPos - playerMgr.CameraWorldPos();
        }
        return dir;
    }

    /// <summary>
    /// Returns Vector3.zero with an error log before any shot has left; otherwise it returns the
    /// last left shot's world-space hit point, with z pinned to 0.041 for a positive ring number.
    /// </summary>
    public Vector3 GetHitPos()
    {
        if (_oShootResultRes == null)
        {
            Debug.LogError("oppon _oShootResultRes is null");
            return Vector3.zero;
        }
        CCShootInfo shootInfo = _oShootResultRes.ShootInfo;
        Vector3 hitPos = new Vector3(shootInfo.HitPos.X, shootInfo.HitPos.Y, shootInfo.HitPos.Z);
        if (shootInfo.RingNumber > 0)
        {
            hitPos.z = 0.041f;
        }
        hitPos = _oTargetsMgr.GetAnchorTransform(1).TransformPoint(hitPos);
        return hitPos;
    }

    /// <summary>
    /// Only robots wait on the targets manager for group 1; other opponents may fire as soon as
    /// their queue is empty.
    /// </summary>
    bool CanShoot()
    {
        if (isRoboter)
        {
            return GameMgr.Instance.TargetMgr.CanShoot(1);
        }
        else
        {
            return true;
        }
    }
}
