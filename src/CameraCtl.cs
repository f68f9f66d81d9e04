/*
 * Steers the player's shooting camera and turns a touch gesture into a shot. StartCtl puts the
 * camera in a first-person stand pose and arms the gesture button. While the local player touches,
 * Update runs CameraMove, which takes the player through load or magazine change into aiming,
 * where finger slides turn a helper transform inside limits set by SetViewOff. Releasing the touch
 * (OnLeave) raycasts the aim into a ring, hit point and layer, sends the shot in multiplayer and
 * starts bullet time. A server result then comes in through OnGetShootResponse and is traced again
 * locally, while the simulate-step calls track the round, and StopCtl ends in a detached
 * third-person view.
 */
using UnityEngine;
using System.Collections.Generic;
using Sniper;
using static State;
using Sniper.ProtoBuf;

/// <summary>
/// camera 
/// </summary>
public class CameraCtl : MonoBehaviour
{
    /// <summary>
    /// Child name looked up under this camera's parent in _Awake to find the targets root.
    /// </summary>
    protected const string m_TargetsPath = "Targets";                  //targets of gameobject path
    /// <summary>
    /// Path under the first UIRoot to the gesture shooting button.
    /// </summary>
    protected const string m_CtlBtnBasePath = "CamCtlWidget/CamCtlWidget";     //ctl btn base object path
    /// <summary>
    /// Child of this camera that holds the bullet-time camera script.
    /// </summary>
    protected const string m_BulletTimeCamPath = "BulletEffectCam";//BulletTimeRun Camera path
      
    public PlayerAniMgr playerMgr;         //player gameobject
    protected GameObject targets;                 // tagets gameobject
    protected NetMgr m_NetMgr;
    /// <summary>
    /// Ring score of the last shot: -1 from GetHitRingNumber when nothing on the Target layer was
    /// hit, 0 when the struck object is not under the current target object.
    /// </summary>
    public int ringNumber;
    /// <summary>
    /// Ring index of the last shot, written by GetHitRingNumber or taken from the server response.
    /// </summary>
    public int hitRingNumIndex;

    /// <summary>
    /// Seconds gathered while aiming; each time it reaches one second it resets and the direction
    /// is sent by SendPlayerDir.
    /// </summary>
    protected float send_dir_timer;

    protected GestureRecognitionShoot ctlBtnBase; //基于手势识别的射击button

    public BulletCamCtl bulletTimeScript;     // prefab BulletTimeCam script

    public List<GameObject> targetList;

    public TargetsMgr targetsMgr;

    protected BulletBase bulletScript;

    /// <summary>
    /// Helper object whose rotation holds the aim direction; _SetAimingDir points it at the target
    /// and Aimming turns it from touch slides.
    /// </summary>
    protected GameObject dirHelper;

    protected Vector3 m_vtWindDir;          //current wind direction
    protected float m_fCurWindValue;        //current wind strenth
    /// <summary>
    /// Realtime when aiming began, used in single mode to grow the turn speed with aim duration.
    /// </summary>
    private float m_fBeginAimTime;
    /// <summary>
    /// True between StartCtl and a shot or StopCtl; _Update moves the camera only while it is set.
    /// </summary>
    private bool m_bCanCtl;
    private bool m_bPlayerTurn;

    //for mulit
    public bool m_bHadSendShootInfo;

    /// <summary>
    /// Set on the first touching frame so the aim sight fov is applied once per touch; cleared when
    /// the player drops back to stand.
    /// </summary>
    private bool m_bCameraLockTarget;

    private bool aimTargetStatus; 
    /// <summary>
    /// monitor for game camera_idle state, when the camera angle is larger than a limit, shake camera
    /// </summary>
    private CameraIdleMgr m_oCameraIdle;
    /// <summary>
    /// Cur round's ShootResultRes from Server.
    /// </summary>
    protected CCShootResultResponse _oCurShootResultRes;
    /// <summary>
    /// record multi simulater result data
    /// </summary>
    private SimulateBulletResult m_oCurSimulateResult;

    private GameMgr m_oGameMgr;

    /// <summary>
    /// Pitch and yaw of the aim in degrees, clamped to the x and y bounds below.
    /// </summary>
    private Vector3 _vtCurDirEuler;
    /// <summary>
    /// Bounds around the starting aim, computed by SetViewOff.
    /// </summary>
    private float xMin;
    private float xMax;
    private float yMin;
    private float yMax;
    /// <summary>
    /// Normalized eye-to-sight direction of the last shot, sent to the server and used for the
    /// bullet move.
    /// </summary>
    protected Vector3 aimDir;
    /// <summary>
    /// Eye position of the last shot; _OnGetShootResponse traces the server result again from it.
    /// </summary>
    protected Vector3 _vtEyePos;
    private Vector3 _vtBeginAimPos;
    /// <summary>
    /// Sum of normalized slide deltas since aiming began; this sum, not only the latest delta, sets
    /// the turn rate, so the aim keeps turning while the finger rests away from where it started.
    /// </summary>
    private Vector3 _vtSlideDir;
    private float _fSlideDelta;
    private Vector3 _vtLastTouchPos;
    /// <summary>
    /// Half-widths in degrees of the allowed pitch and yaw ranges; SetViewOff replaces them.
    /// </summary>
    private float xOff = 10f;
    private float yOff = 15f;
    private bool _bFirstSetPlayerForward = true;

    public BulletBase BulletScript
    {
        set { bulletScript = value; }
    }

    /// <summary>
    /// whether it's player's turn
    /// </summary>
    public bool IsPlayerTurn
    {
        get
        {
            return m_bPlayerTurn;
        }
    }
    /// <summary>
    /// check whether sight point is target
    /// </summary>
    public bool m_AimTargetStatus
    {
        get { return aimTargetStatus; }
    }

    /// <summary>
    /// Cur round's ShootResultRes from Server.
    /// </summary>
    public CCShootResultResponse ShootResultRes { get { return _oCurShootResultRes; } }

    /// <summary>
    /// record multi simulater result data
    /// </summary>
    public SimulateBulletResult CurSimulateResult { get { return m_oCurSimulateResult; } }

    /// <summary>
    /// get the current wind data
    /// </summary>
    public void InitWindData(float wind, Vector3 windDir)
    {
        // Stored for GetHitPoint, which passes them into the bullet's hit calculation.
        m_fCurWindValue = wind;
        m_vtWindDir = windDir;
    }



    private void Awake()
    {
        // Created here rather than in _Awake, so derived classes that override _Awake still get
        // the helper.
        dirHelper = new GameObject("DirectionHelper");
        _Awake(); 
        m_oGameMgr = GameMgr.Instance;
    }
    /// <summary>
    /// 获取初始化对象
    /// </summary>
    protected virtual void _Awake()
    {
        // Targets is a sibling of this camera, found through the parent, and the same TargetsMgr
        // is handed to the bullet-time camera.
        targets = transform.parent.Find(m_TargetsPath).gameObject;
        targetsMgr = targets.GetComponent<TargetsMgr>();

        bulletTimeScript = transform.Find(m_BulletTimeCamPath).GetComponent<BulletCamCtl>();
        bulletTimeScript.targetsMgr = targetsMgr;

        // The button's touch starts aiming and its release fires the shot through OnLeave; it
        // stays inactive until StartCtl.
        ctlBtnBase = UIRoot.list[0].transform.Find(m_CtlBtnBasePath).GetComponent<GestureRecognitionShoot>();
        ctlBtnBase.OnTouch += OnTouch;
        ctlBtnBase.OnLeave += OnLeave;

        ctlBtnBase.isActive = false;

        // Simulation tracking exists only outside single mode, so the simulate-step and
        // shoot-response methods need a non-single game.
        if (GameData.Instance().GameStateManager.GameMode != GameMode.Single)
        {
            m_oCurSimulateResult = new SimulateBulletResult();
        }
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="aniName">动作名字</param>
    /// <param name="fadeLen">过渡时间</param>
    public void PlayAnimation(string aniName, float fadeLen = 0.5f)
    {
        // Null or empty names are ignored.
        if (string.IsNullOrEmpty(aniName))
            return;

        WrapMode mod = WrapMode.Loop;
        // The aim and squat states loop, names ending in _StandCameraState play once, and any
        // other name is logged but still played looping.
        switch (aniName)
        {
            case "AmingCameraState":
            case "SquatCameraState":
                mod = WrapMode.Loop;
                break;
            default:
                if (aniName.EndsWith("_StandCameraState"))
                {
                    mod = WrapMode.Once;
                }
                else
                {
                    Debug.LogError("not deal name " + aniName);
                }
                break;
        }
        _PlayAnimation(aniName, mod, fadeLen);
    }

    /// <summary>
    /// 播放动画接口
    /// </summary>
    /// <param name="aniName">动作名字</param>
    /// <param name="mod">播放模式</param>
    /// <param name="fadeLen">过渡时间</param>
    protected void _PlayAnimation(string aniName, WrapMode mod, float fadeLen = 0.5f)
    {
        // Animation is switched on before the parent check, so a parentless camera ends with the
        // component enabled but nothing played.
        if (!animation.enabled)
        {
            animation.enabled = true;
        }

        if (transform.parent == null)
            return;

        animation[aniName].wrapMode = mod;
        // Fades at or below 0.001 seconds play at once instead of cross-fading.
        if (fadeLen > 0.001f)
            animation.CrossFade(aniName, fadeLen);
        else
            animation.Play(aniName);
    }

	/// <summary>
    /// 设置瞄准时镜头位置
    /// </summary>
    public void SetAimingPosition()
    {
        _SetAimingPosition();
    }

    /// <summary>
    /// 设置瞄准时镜头位置
    /// </summary>
    protected virtual void _SetAimingPosition()
    {
        // playerMgr may not be set yet, so it is taken from GameMgr on demand.
        if (null == playerMgr)
        {
            playerMgr = m_oGameMgr.playerMgr;
        }
        // Stopping and disabling the animation keeps clips from overriding the local transform set
        // below.
        if (animation.enabled)
        {
            animation.Stop();
            animation.enabled = false;
        }
        // Parents the camera to the player's aim camera point and tweens it there over 0.15
        // seconds with zero local rotation.
        transform.SetParent(playerMgr.MainCameraPosition);
        TweenPosition.Begin(gameObject, 0.15f, Vector3.zero);
        transform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// 根据靶子位置，设置枪&眼看向靶子的方向
    /// </summary>
    public void SetAimingDir()
    {
        _SetAimingDir();
    }

    protected virtual void _SetAimingDir()
    {
        // Only target 0 is used; the aim point is its aim position shifted at random within the
        // mover's aimPosRandomRange, e.g. a range of (0.2, 0.1) moves it up to 0.2 sideways and
        // 0.1 vertically.
        Transform trsTarget = targetsMgr.GetTarget(0);
        Transform trsAim = targetsMgr.GetAimPos(0);
        var move = trsTarget.GetComponent<TargetMoveBase>();
        if (null != trsAim && null != move)
        {
            Vector3 vtTar = trsAim.position;
            vtTar.x += move.aimPosRandomRange.x * Random.Range(-1f, 1f);
            vtTar.y += move.aimPosRandomRange.y * Random.Range(-1f, 1f);
            // The resulting Euler angles become the starting aim; with no aim point or mover
            // nothing changes and the previous aim stays.
            dirHelper.transform.forward = (vtTar - transform.position).normalized;
            _vtCurDirEuler = dirHelper.transform.eulerAngles;
        }
    }
    /// <summary>
    /// 退出瞄准，动画结束
    /// </summary>
    public void ExitAimingSet()
    {
        StandStateMainCameraPos();
    }
    /// <summary>
    /// 站置位置
    /// </summary>
    public void StandStateMainCameraPos()
    {
        // Reparents to the player, then samples frame 0 of the stand clip and disables animation
        // so the camera holds that pose without playing it.
        if (transform.parent != playerMgr.transform)
        {
            transform.parent = playerMgr.transform;
        }
        animation.enabled = true;
        AnimationState st = animation[playerMgr.CameraStandAniName];
        animation.Play(playerMgr.CameraStandAniName);
        st.time = 0;
        animation.Sample();
        animation.Stop();
        animation.enabled = false;
    }

    /// <summary>
    /// whether the player can touch and shot
    /// </summary>
    protected void OnTouch()
    {
        // Only the local player's touches start shooting.
        if (m_oGameMgr.IsSelf())
            _OnTouch();
    }

    /// <summary>
    /// send touch msg to server
    /// </summary>
    protected virtual void _OnTouch()
    {
        m_oGameMgr.OnEnterShoot();
    }
    /// <summary>
   /// 设置转动范围
   /// </summary>
    private void SetViewOff()
    {
        // Must run after SetAimingDir, which sets the helper rotation these bounds are centred on.
        Quaternion qu = dirHelper.transform.rotation;

        // A zero valid fov gives fixed offsets of 15 and 20 degrees; otherwise they grow linearly,
        // e.g. fov 2 gives xOff 10.2 and yOff 13.602.
        float fov = playerMgr.GunScript.ValidFov();
        if (fov < 0.001f)
        {
            xOff = 15f;
            yOff = 20f;
        }
        else
        {
            xOff = 4f * fov + 2.2f;
            yOff = 5.334f * fov + 2.934f;
        }
        // Bounds are centred on the starting Euler angles, e.g. x of 10 with xOff 10.2 gives -0.2
        // to 20.2.
        xMin = xMax = qu.eulerAngles.x;
        yMin = yMax = qu.eulerAngles.y;
        xMin -= xOff;
        xMax += xOff;
        yMin -= yOff;
        yMax += yOff;
    }
    /// <summary>
    /// 处理取消射击的情况
    /// </summary>
    public void OnLeave()
    {
        _OnLeave();
    }

    /// <summary>
    /// 处理取消射击的情况
    /// </summary>
    protected virtual void _OnLeave()
    {
        // A release counts as firing only in the Aimming state and on the local player's turn; any
        // other release is ignored.
        if (playerMgr.curState != AnimFSM.AnimState.Aimming)
            return;
        if (!m_oGameMgr.IsSelf())
            return;
        
        // 停止靶子移动
        targetsMgr.StopTargetsMov(0);

        bool can_hit = false;
        ctlBtnBase.isActive = false;
        Vector3 hit_pos = Vector3.zero;
        int hit_layer = -1;
        float hitDis;
        Transform hitTrans;
        // Fills hit_pos, hit_layer and hitDis and also updates ringNumber, hitRingNumIndex,
        // _vtEyePos, aimDir and duration, which the calls below read.
        can_hit = GetEndPosIfCanHitTarget(out hit_pos, out hit_layer, out hitDis,
            out hitTrans);
       

        playerMgr.ChangePlayerAnimationState(AnimFSM.AnimState.Shoot);
        // SendShootInfo returns the server round count, or -1 in single mode, so the follow camera
        // below can only be enabled in multiplayer.
        int roundCount = SendShootInfo(can_hit, hit_pos, ringNumber, hitRingNumIndex, hitDis);
        //第5圈开启30%追踪子弹投射热区
        if ((roundCount == 5) && (ringNumber > 0))
        {
            //focus on bullet track
            playerMgr.EnableForceHitEyeFollow();
        }
        m_oGameMgr.PlayerBulletMoveAhead(aimDir);
        var bt = m_oGameMgr.playEquippedMgr.GetBulletScriptPlayer();
        m_oGameMgr.StartPlayerBulletTime(ringNumber, hitRingNumIndex, hit_pos, can_hit, //命中结果
            targetsMgr.playerBulletHole.transform, //弹孔位置
            playerMgr.GunScript.muzzle.transform, //枪口位置
            hit_layer, //射击结果                
            hitTrans);
        m_oGameMgr.OnShot();
        // Blocks further camera control until StartCtl runs again.
        m_bCanCtl = false;
    }

    /// <summary>
    /// 判断射击点是否可以击中靶子，
    /// </summary>
    /// <param name="hitPos">输出:子弹到达的位置</param>
    /// <param name="hitLayer">输出:碰撞结果</param>
    /// <param name="hitDis">输出:碰撞点与靶中心点的距离</param>
    /// <param name="trsHit">输出:碰撞点的Transform</param>
    /// <returns>能否击中靶子</returns>
    public bool GetEndPosIfCanHitTarget(out Vector3 hitPos,
                                        out int hitLayer,
                                        out float hitDis,
                                        out Transform trsHit)
    {
        // Only target 0 decides the ring score.
        GameObject targerObject = targetsMgr.TargetObjectTransform(0).gameObject;
        // Target move time in milliseconds, e.g. 1.5 seconds gives 1500; SendShootInfo sends it
        // with the shot.
        duration = (int)(targetsMgr.GetTargetMoveTime() * 1000);
        Transform anchor = targetsMgr.GetAnchorTransform(0);
        Vector3 aniPosition = anchor.position;
        // Eye position and aim direction pass through NetHelper.FormatVector3, and these formatted
        // values are the ones SendShootInfo sends.
        _vtEyePos = NetHelper.FormatVector3(transform.position);
        Vector3 eyeForward = NetHelper.FormatVector3(playerMgr.SightCenter);
        aimDir = (eyeForward - _vtEyePos).normalized;
        aimDir = NetHelper.FormatVector3(aimDir);
        // One ray per target, each toward the wind-adjusted point on that target's z-plane.
        Ray[] bullet_movRay = _GetBulletMovRay(aimDir, _vtEyePos);

        //判断是不是击中了靶子
        bool isTarget = false;
        hitPos = Vector3.zero;
        bool isShooter = false;
        hitLayer = -1;
        int i = 0;
        RaycastHit hit = new RaycastHit();
        // Rays are tried in target order; a ray that misses moves its target to layer 1 so later
        // rays pass it, and the first hit on layers 10, 12, 16, 18 or 20 within 500 units stops
        // the search.
        for (; i < targetList.Count; i++)
        {
            if (Physics.Raycast(bullet_movRay[i], out hit, 500, (1 << 10) | (1 << 12) | (1 << 16) | (1 << 18) | (1 << 20)))
            {
                switch (hit.transform.gameObject.layer)
                {
                    // Layer 10 marks a target hit and layer 12 a shooter hit; other layers only
                    // record the point and layer.
                    case 10: { isTarget = true; } break;
                    case 12: { isShooter = true; } break;
                    default:
                        break;
                }
                hitPos = NetHelper.FormatVector3(hit.point);
                hitLayer = hit.transform.gameObject.layer;
                break;
            }
            SceneLayer.SetLayerRecursively(targetList[i], 1);
        }
        // After a break at i, target i was never moved, so restoring starts at i - 1; after a full
        // pass i equals the count and restoring starts at the last target.
        i--;
        for (; i >= 0; i--)
        {
            SceneLayer.SetLayerRecursively(targetList[i], (int)SceneLayer.Layers.Target);
        }

        // A Target-layer hit scores only if the struck object sits under the current target
        // object; a hit on some other target object scores 0 at distance 1000.
        if (targerObject != null && isTarget)
        {
            // firstly judge hit object is the target object  
            Transform parentTrans = hit.transform;
            while (parentTrans != null)
            {
                if (targerObject == parentTrans.gameObject)
                {
                    break;
                }
                parentTrans = parentTrans.parent;
            }
            if (parentTrans != null && targerObject == parentTrans.gameObject)
            {
                ringNumber = GetHitRingNumber(hit, out hitRingNumIndex, out hitDis);
            }
            else
            {
                hitDis = 1000f;
                ringNumber = 0;
            }
        }
        else
        {
            // Reached when no target was hit or targerObject is null; without a Target-layer hit
            // GetHitRingNumber gives -1 for ring, index and distance.
            ringNumber = GetHitRingNumber(hit, out hitRingNumIndex, out hitDis);
        }
        //如果没有碰撞到任何东西则，根据枪械精准度确定落点
        if (!isTarget && !isShooter)
        {
            // Unless a target or shooter was struck, including hits on the other masked layers,
            // the point becomes 60 units along the first ray.
            hitPos = bullet_movRay[0].origin + bullet_movRay[0].direction * 60f;
        }

        ////下面这段代码的作用是射线检测子弹位置到命中点位置之间是否有阻挡，如果有更新子弹落点
        //// check whether the hit position is correct
        BulletHitInfo BulletInfo = CheckHitPosByRay(this.transform.position, hitPos);
        // A second ray from the camera toward that point takes the first collider on any default
        // layer, so the final point and transform can differ from the scoring hit, while the
        // return value still reports the scoring result.
        hitPos = BulletInfo.hitPos;
        trsHit = BulletInfo.trsHit;
        return isTarget;
    }

    public static BulletHitInfo CheckHitPosByRay(Vector3 beginPos, Vector3 hitPos)
    {
        // Starts from the given point with no transform and canHit false; an unlimited-length ray
        // replaces them with the first collider struck, and canHit becomes true only for the
        // Target layer.
        BulletHitInfo BulletInfo = new BulletHitInfo();
        BulletInfo.canHit = false;
        BulletInfo.hitPos = hitPos;
        BulletInfo.trsHit = null;
        RaycastHit hitBullet;
        if (Physics.Raycast(beginPos, hitPos - beginPos, out hitBullet))
        {
            BulletInfo.hitPos = hitBullet.point;
            BulletInfo.trsHit = hitBullet.transform;

            if (hitBullet.transform.gameObject.layer == (int)SceneLayer.Layers.Target)
            {
                BulletInfo.canHit = true;
            }
        }
        return BulletInfo;
    }

    /// <summary>
    /// get hit target
    /// </summary>
    public TargetBase hitTargetBase;
    /// <summary>
    /// get ring number
    /// </summary>
    protected int GetHitRingNumber(RaycastHit hit, out int index, out float hitDis)
    {
        index = -1;
        if (hit.transform != null)
        {
            if (hit.transform.gameObject.layer == (int)SceneLayer.Layers.Target)
            {
                // The TargetBase is searched from the grandparent of the struck collider upward,
                // and its CalculateRingVal supplies ring, index and distance.
                hitTargetBase = hit.transform.parent.parent.GetComponentInParent<TargetBase>();
                if (hitTargetBase != null)
                {
                    return hitTargetBase.CalculateRingVal(hit, out index,out hitDis);
                }
            }    
        }
        // With no Target-layer hit, ring, index and distance are all -1 and hitTargetBase is
        // cleared.
        hitDis = -1.0f;
        hitTargetBase = null;
        return -1;
    }

    /// <summary>
    /// start control camera
    /// </summary>
    public void StartCtl()
    {
        // Does nothing once the game is over, and nothing while control is already on, so repeated
        // calls do not reset the turn.
        if (GameData.Instance().g_euGameState == EuCameraState.eu_over_state)
        {
            return;
        }
        if (!m_bCanCtl)
        {
            m_bCanCtl = true;
            m_bPlayerTurn = true;
            m_bHadSendShootInfo = false;
            if (playerMgr == null)
            {
                playerMgr = m_oGameMgr.playerMgr;
            }
            // Order: first-person camera pose, then face the target's initial forward, then stand
            // animation, then arm the button.
            SetCameraPosFirstShoot();

            playerMgr.SetForward(m_oGameMgr.TargetMgr.PlayerInitForward);

            PlayAnimation(playerMgr.CameraStandAniName);
            playerMgr.ChangePlayerAnimationState(AnimFSM.AnimState.Stand);
            ctlBtnBase.isActive = true;
            m_bCameraLockTarget = false;
        }
    }
    /// <summary>
    /// player doesn't touch when shot
    /// </summary>
    public void SetCameraPosFirstShoot()
    {
        // Goes back to a 60-degree fov with the gun on the TargetView layer and the head on
        // FirstView.
        SetCameraFov(60);

        playerMgr.GunScript.SetRecusivelyLayer((int)SceneLayer.Layers.TargetView);

        StandStateMainCameraPos();

        //camera return to former position, stop bullet camera
        if (bulletTimeScript != null)
        {
            bulletTimeScript.SetBulletCameraState(false);
        }
        playerMgr.head.layer = (int)SceneLayer.Layers.FirstView;
    }

    /// <summary>
    /// adjust main camera position
    /// </summary>
    public void SetCameraPosThirdShoot()
    {
        // Stops animation so it does not move the camera after it is placed.
        animation.Stop();
        playerMgr.head.layer = (int)SceneLayer.Layers.HeadView;
        //设置相机的坐标
        Vector3 camPos = playerMgr.thirdPersonCameraPos;
        Vector3 camRot = playerMgr.thirdPersonCameraEuler;
        //camera transform is relative to head
        if (m_oGameMgr.oppoPlayerMgr != null)
        {
            // The pose uses playerMgr's third-person offsets but is applied relative to the
            // opponent's transform; clearing the parent afterward keeps that world pose, and with
            // no opponent the camera detaches where it is.
            transform.parent = m_oGameMgr.oppoPlayerMgr.transform;
            transform.localPosition = camPos;
            transform.localEulerAngles = camRot;
        }
        transform.parent = null;
        //camera return to former position, stop bullet camera
        if (bulletTimeScript != null)
        {
            bulletTimeScript.SetBulletCameraState(false);
        }
    }
    /// <summary>
    /// need to be overrided
    /// </summary>
    protected virtual void _StartCtl()
    {
    }

    /// <summary>
    /// playerdie
    /// </summary>
    public void PlayerDie()
    {
        _PlayerDie();
    }
    protected virtual void _PlayerDie()
    {
    }
    /// <summary>
    /// Simulate Move Finish
    /// </summary>
    public void SimulateMoveFinish()
    {
        // Needs m_oCurSimulateResult, which exists only outside single mode; the step check lets
        // OnBulletTimeEnd run once per shot however often this is called.
        Debug.Log("SimulateMoveFinish " + m_oCurSimulateResult.m_euSimulateStep);
        if (m_oCurSimulateResult.m_euSimulateStep != EuSimulateStep.eu_move_end)
        {
            playerMgr.OnBulletTimeEnd();
            m_oCurSimulateResult.m_euSimulateStep = EuSimulateStep.eu_move_end;
        }
    }
    /// <summary>
    /// Waiting For ShootResultRes from server
    /// </summary>
    public void WaitingVerificationRes()
    {
        // Marks the move as ended first, then waits for the server; _OnGetShootResponse sees this
        // step and ends the round at once.
        SimulateMoveFinish();

        m_oCurSimulateResult.m_euSimulateStep = EuSimulateStep.eu_wait_verification_res;
    }
    /// <summary>
    /// Update ScoreBoard Finish
    /// </summary>
    public void UpdateScoreFinish()
    {
        // Final step; later responses for this shot are rejected.
        m_oCurSimulateResult.m_euSimulateStep = EuSimulateStep.eu_simulate_finish;
        m_oGameMgr.UpdateScoreFinishSendChangeTurn(true);
    }
    public void OnGetShootResponse(CCShootResultResponse response)
    {
        _OnGetShootResponse(response);
    }
    protected void _OnGetShootResponse(CCShootResultResponse response)
    {
        // Responses for another shot number, or for a shot whose simulation has finished, are
        // logged and dropped.
        if (response.ShootNum != CurSimulateResult.m_iSimulateShootNum)
        {
            Debug.LogError("cur num: " + CurSimulateResult.m_iSimulateShootNum + "  invalid shootNum: " + response.ShootNum);
            return;
        }

        if (CurSimulateResult.m_euSimulateStep == EuSimulateStep.eu_simulate_finish)
        {
            Debug.LogError("cur shoot msg has already simulate finish");
            return;
        }

        _oCurShootResultRes = response;

        // Score so far plus this shot's ring when positive, e.g. 35 before with ring 8 gives 43,
        // while a ring of 0 or -1 leaves 35.
        int pre_score = response.PreShootScoreSum;
        if (response.ShootInfo.RingNumber > 0)
            pre_score += response.ShootInfo.RingNumber;

        //更新累计得分
        m_oCurSimulateResult.UpdateTotalScore(pre_score);

        //计算射线
        hitRingNumIndex = response.ShootInfo.RingIndex;
        CCShootInfo ClubPos = response.ShootInfo;
        // The server hit point is local to target 0's anchor and is turned into world space below.
        Vector3 pos_temp = new Vector3(ClubPos.HitPos.X, ClubPos.HitPos.Y, ClubPos.HitPos.Z);

        // 加上标靶有偏移，所以改这个
        Vector3 hit_pos = targetsMgr.GetAnchorTransform(0).TransformPoint(pos_temp);

        RaycastHit hit;
        // Layer starts as Target when the server says the shot can hit, else 0, and keeps that
        // value if the ray misses.
        int layer = 0;
        if (ClubPos.CanHit)
            layer = (int)SceneLayer.Layers.Target;

        // Traces again from 2 units in front of the eye toward that point, on all layers up to
        // 1000 units; a hit replaces point and layer, and sets canHit true when the server gave a
        // positive ring and the collider is on the Target layer.
        Vector3 dir = (hit_pos - _vtEyePos).normalized;

        bool canHit = ClubPos.CanHit;
        if (Physics.Raycast(_vtEyePos + dir * 2, dir, out hit, 1000f, -1))
        {
            hit_pos = hit.point;
            layer = hit.transform.gameObject.layer;
            if (ClubPos.RingNumber > 0 && hit.transform.gameObject.layer == (int)SceneLayer.Layers.Target)
            {
                canHit = true;
            }
        }

        // 如果子弹飞行结束，直接以最终数据结束回合
        if (CurSimulateResult.m_euSimulateStep == EuSimulateStep.eu_wait_verification_res)
        {
            // Bullet flight already finished locally, so the round ends with the server data
            // instead of starting another bullet time.
            Debug.Log("eu_wait_verification_res direct end");
            m_oGameMgr.OnBulletTimeEnd(true);
            m_oGameMgr.MainCamCtl.bulletScript.CameraLookTargetEvent();
            return;
        }

        //第5圈开启下面追踪摄像头
        if ((GameMode.Multi == GameData.Instance().GameStateManager.GameMode) && (5 == response.RoundNum) && ClubPos.RingNumber > 0)
        {
            //focus on bullet track
            playerMgr.EnableForceHitEyeFollow();
        }
        // Otherwise bullet time replays from the server's ring and index and the traced point.
        m_oGameMgr.StartPlayerBulletTime(ClubPos.RingNumber, ClubPos.RingIndex, hit_pos, canHit,
            targetsMgr.playerBulletHole.transform,
            playerMgr.GunScript.muzzle.transform,
            layer,
            hit.transform);
    }

    /// <summary>
    /// reset  player
    /// </summary>
    public void ResetPlayer()
    {
        _ResetPlayer();
    }
    protected virtual void _ResetPlayer()
    {
        // Runs at bullet move end, registered by InitData; restores the stored player rotation and
        // stand state.
        playerMgr.transform.eulerAngles = m_oGameMgr.playerEuler;
        playerMgr.ChangePlayerAnimationState(AnimFSM.AnimState.Stand);      
    }
    /// <summary>
    /// stop camera control
    /// </summary>
    public void StopCtl()
    {
        // Order: end the shot, put the gun on layer 21, stand, reset fov, move to third person,
        // then disable control and the button.
        m_oGameMgr.PlayerShootEnd();
        if (playerMgr == null)
        {
            playerMgr = m_oGameMgr.playerMgr;
        }
        playerMgr.GunScript.SetRecusivelyLayer(21);

        playerMgr.ChangePlayerAnimationState(AnimFSM.AnimState.Stand);

        SetCameraFov(60);
        SetCameraPosThirdShoot();
        m_bCanCtl = false;
        ctlBtnBase.isActive = false;
        m_bPlayerTurn = false;
    }
    /// <summary>
    /// init related data
    /// </summary>
    public virtual void InitData(Vector3 playerEuler, BulletBase bulletbase)
    {
        // Sets the references later calls use and registers OnBulletHit and ResetPlayer as player
        // callbacks.
        bulletScript = bulletbase;
        playerMgr = m_oGameMgr.playerMgr;
        m_NetMgr = m_oGameMgr.m_NetMgr;

        playerMgr.RegisterCameraLookTargetAction(OnBulletHit);
        playerMgr.RegisterBulletMoveEndAction(ResetPlayer);
    }
    /// <summary>
    /// need to implement
    /// </summary>
    protected virtual void OnBulletHit()
    {
    }
    /// <summary>
    /// get shoot direction
    /// </summary>
    protected virtual Ray[] _GetBulletMovRay(Vector3 aim_dir, Vector3 eyePos)
    {
        // Ray i runs from the eye to the hit point GetHitPoint computed for z-plane i.
        float[] zPlaneList = targetsMgr.GetTargetsZPlane();
        Ray[] bullet_movRay = new Ray[zPlaneList.Length];
        Vector3[] hitPointList = GetHitPoint(eyePos, zPlaneList, aim_dir);

        for (int i = 0; i < targetList.Count; i++)
        {
            bullet_movRay[i] = new Ray(eyePos, hitPointList[i] - eyePos);
        }
        zPlaneList = null;
        hitPointList = null;
        return bullet_movRay;
    }

    /// <summary>
    /// get shoot hit point
    /// </summary>
    /// <param name="startPos">player-eve</param>
    /// <param name="zPlaneList">target  function -  get </param>
    /// <param name="dir">player's sight center of target </param>
    protected Vector3[] GetHitPoint(Vector3 startPos, float[] zPlaneList, Vector3 dir)
    {
        // Passes the wind stored by InitWindData and the gun's anti-wind, valid distance and
        // overshoot values to the bullet script.
        return playerMgr.BulletBaseScript.GetHitPoint(startPos, dir, m_fCurWindValue, m_vtWindDir, playerMgr.GunScript.m_fAntiWind,
            zPlaneList, playerMgr.GunScript.ValidShootDis, playerMgr.GunScript.OverShootDisOff);
    }

    /// <summary>
    /// FOV tween state: fovFloat is progress from 0 to 1, changeFov marks a running tween, and
    /// changeFovTime is its length in seconds.
    /// </summary>
    float fovFloat;
    int duration;
    bool changeFov;
    float startFOV;
    float targetFOV;
    float changeFovTime = 0.1f;
    public void StartChangeCameraFOV(float t)
    {
        fovFloat = 0;
        changeFov = true;
        // Starts from the main camera's current fov, so a new call mid-tween continues from where
        // it is.
        startFOV = m_oGameMgr.MainCamCtl.camera.fieldOfView;
        targetFOV = t;
    }
    void Update()
    {
        // The gaming state drives aiming, the UI animation state leaves the camera alone, and
        // every other state runs the idle camera.
        if (GameData.Instance().g_euGameState == EuCameraState.eu_gaming_state)
        {
            CameraMatching();
        }
        else if (GameData.Instance().g_euGameState != EuCameraState.eu_playing_ui_anim)
        {
            CameraNoMatching();
        }


        //fov changing
        if (changeFov)
        {
            // With changeFovTime 0.1 and 0.02-second frames, progress rises 0.2 per frame and the
            // fov reaches its target in five frames.
            fovFloat += Time.deltaTime / (changeFovTime);
            if (fovFloat >= 1.0f)
            {
                fovFloat = 1.0f;
                changeFov = false;
            }
            camera.fieldOfView = Mathf.Lerp(startFOV, targetFOV, fovFloat);
        }
    }
    void CameraNoMatching()
    {
        if (playerMgr == null)
            return;

        // Outside gaming the head uses the HeadView layer.
        if (playerMgr.head.layer != (int)SceneLayer.Layers.HeadView)
        {
            playerMgr.head.layer = (int)SceneLayer.Layers.HeadView;
        }
        // The idle manager is built once; trs1 is the left-side player and trs2 the right, and
        // with no opponent both are the local player.
        if (m_oCameraIdle == null)
        {
            Transform trs1;
            Transform trs2;
            if (m_oGameMgr.g_euPlayerPos == GameMgr.EuPlayerPos.Left)
            {
                trs1 = m_oGameMgr.playerMgr.transform;
                if (m_oGameMgr.oppoPlayerMgr != null)
                {
                    trs2 = m_oGameMgr.oppoPlayerMgr.transform;
                }
                else
                {
                    trs2 = trs1;
                }
            }
            else
            {
                trs2 = m_oGameMgr.playerMgr.transform;
                if (m_oGameMgr.oppoPlayerMgr != null)
                {
                    trs1 = m_oGameMgr.oppoPlayerMgr.transform;
                }
                else
                {
                    trs1 = trs2;
                }
            }

            m_oCameraIdle = new CameraIdleMgr(transform, trs1, trs2);
        }
        m_oCameraIdle.Update();
    }
    void CameraMatching()
    {
        // Only the local player's turn moves the camera.
        if (m_oGameMgr.IsSelf())
        {
            _Update();
        }
    }
    protected virtual void _Update()
    {
        if (m_bCanCtl)
        {
            CameraMove();
        }
    }
    /// <summary>
    /// camera move control
    /// </summary>
    protected void CameraMove()
    {
        // Without an active touch the player is taken back to stand, the sight fov reset, the lock
        // cleared and the UI told the shot was recalled; the state check keeps this to once per
        // drop.
        if (!ctlBtnBase.m_IsTouchStart || !ctlBtnBase.isActive)
        {
            if (playerMgr == null)
            {
                playerMgr = m_oGameMgr.playerMgr;
            }
            
            if (playerMgr.curState != AnimFSM.AnimState.Stand
                && playerMgr.curState != AnimFSM.AnimState.BackToStand)
            {
                playerMgr.ChangePlayerAnimationState(AnimFSM.AnimState.BackToStand);
                playerMgr.GunScript.SetSightFovToStand();
                m_bCameraLockTarget = false;
                m_oGameMgr.UIPlayGameCtl.OnRecallShoot();
            }
            return;
        }

        // First touching frame only: sets the aim sight fov from the target's vertical distance.
        if (!m_bCameraLockTarget)
        {
            m_bCameraLockTarget = true;
            float dis = targetsMgr.TargetVerticalDis;
            playerMgr.GunScript.SetSightFovToAim(dis);
        }

        // Touching moves stand to load or magazine change, waits until that animation allows exit,
        // then enters aim, and each Aimming frame turns the view.
        switch (playerMgr.curState)
        {
            case AnimFSM.AnimState.Stand:
            case AnimFSM.AnimState.BackToStand:
                SetCameraFov(60);
                bool isChangeMagazine = playerMgr.IsChangeMagazine;
                if (isChangeMagazine)
                {
                    playerMgr.ReloadMagazine();
                    playerMgr.ChangePlayerAnimationState(AnimFSM.AnimState.ChangingMagazine);
                }
                else
                {
                    playerMgr.ChangePlayerAnimationState(AnimFSM.AnimState.Load);
                }
                break;
            case AnimFSM.AnimState.ChangingMagazine:
                if (playerMgr.AnimFSM.CanExit())
                {
                    ToAim();
                }
                break;
            case AnimFSM.AnimState.Load:
                if (playerMgr.AnimFSM.CanExit())
                {
                    ToAim();
                }
                break;
            case AnimFSM.AnimState.Aimming:
                Aimming();
                break;
            default:
                Debug.Log("not deal state " + playerMgr.curState);
                break;
        }
    }

    /// <summary>
    /// ready to enter aim mode 
    /// </summary>
    private void ToAim()
    {
        // SetAimingDir must run before SetViewOff, which centres its limits on the helper rotation
        // it sets; the touch position here is the baseline for slides.
        SetAimingDir();
        m_oGameMgr.EnableSightCamera(true);
        m_fBeginAimTime = Time.realtimeSinceStartup;
        playerMgr.ChangePlayerAnimationState(AnimFSM.AnimState.Aimming);
        _vtBeginAimPos = curTouchPos;
        // Zooms to the gun's sight fov times Var.EXPAND_SIGHT_FOV_BUFF.
        SetCameraFov(playerMgr.GunScript.SightFov() * Var.EXPAND_SIGHT_FOV_BUFF);
        SetViewOff();
        _fSlideDelta = 0;
        _vtLastTouchPos = curTouchPos;
        _vtSlideDir = Vector3.zero;
    }
    /// <summary>
    /// initial touch position
    /// </summary>
    Vector3 InitTouchPos
    {
        get
        {
            return _vtBeginAimPos;
        }
    }
    /// <summary>
    /// current touch position
    /// </summary>
    Vector3 curTouchPos
    {
        get { return ctlBtnBase.TouchStandardPos; }
    }

    /// <summary>
    /// seting camera fov
    /// </summary>
    /// <param name="fov"></param>
    void SetCameraFov(float fov)
    {
        StartChangeCameraFOV(fov);
    }

    private void Aimming()
    {
        RaycastHit hit;
        // Aim status is true only when a ray from the camera toward the sight centre meets an
        // object tagged TargetRound within 300 units on layer 10.
        if (Physics.Raycast(transform.position, playerMgr.SightCenter - transform.position, out hit, 300f, 1 << 10)
            && hit.transform.gameObject.CompareTag("TargetRound"))
        {
            aimTargetStatus = true;

            m_oGameMgr.UIPlayGameCtl.UpdateAimTargetStatus(true);
        }
        else
        {
            aimTargetStatus = false;
            m_oGameMgr.UIPlayGameCtl.UpdateAimTargetStatus(false);
        }
        float treadmillSpeed;
        float scaleNum = 10*Var.SLIDE_SCREEN_SPEED_FACTOR;
        // Turn speed depends on aim time: in multiplayer the time comes from the battle message
        // handler, in single mode it is milliseconds since ToAim.
        if (GameData.Instance().GameStateManager.GameMode == GameMode.Multi)
        {
            treadmillSpeed = playerMgr.GunScript.MoveBuffByDurationTime(m_oGameMgr.m_oBattleNetMsgHandler.TimeDuration) * scaleNum;
        }
        else
        {
            int ms = (int)((Time.realtimeSinceStartup - m_fBeginAimTime) * 1000);
            treadmillSpeed = playerMgr.GunScript.MoveBuffByDurationTime(ms) * scaleNum;
        }
        
        //根据FOV 缩小速度
        treadmillSpeed *= Mathf.Lerp(1.0f, Var.FOV_SCALE_SPEED_FACTOR, playerMgr.GunScript.FovFactor);
        // Per-frame touch deltas are then clamped to 240 sideways and 400 vertically and
        // normalized, e.g. a 120 move gives 0.5 and an 800 vertical move gives 1 or -1.
        Vector3 slidevec = (curTouchPos - _vtLastTouchPos);
        
        // 减少单位卷积时间误差
        slidevec.x = Mathf.Clamp(slidevec.x, -240, 240) / 240f;
        slidevec.y = Mathf.Clamp(slidevec.y, -400, 400) / 400f;

        _vtLastTouchPos = curTouchPos;

        _vtSlideDir += slidevec;

        // Upward slides lower pitch and sideways slides change yaw, both clamped to the SetViewOff
        // bounds before the helper rotation is rebuilt and applied to the player.
        _vtCurDirEuler.x -= _vtSlideDir.y * treadmillSpeed * Time.deltaTime;
        _vtCurDirEuler.y += _vtSlideDir.x * treadmillSpeed * Time.deltaTime;
        _vtCurDirEuler.x = Mathf.Clamp(_vtCurDirEuler.x, xMin, xMax);
        _vtCurDirEuler.y = Mathf.Clamp(_vtCurDirEuler.y, yMin, yMax);
        dirHelper.transform.rotation = Quaternion.Euler(_vtCurDirEuler);
        var forward = dirHelper.transform.forward;

        playerMgr.SetForward(forward);

        // Uses RealTime so the send rate is once per second of real time.
        send_dir_timer += RealTime.deltaTime;
        if (send_dir_timer >= 1.0f)
        {
            send_dir_timer = 0;
            SendPlayerDir();
        }

    }

    /// <summary>
    /// 向服务器发送玩家方向信息
    /// </summary>
    protected void SendPlayerDir()
    {
        // 单机模式不发送该协议
        if (GameData.Instance().GameStateManager.GameMode == GameMode.Single)
        {
            return;
        }

        // Sends the player's facing relative to target 0, with the next score-list round, or 0
        // without scene data.
        Vector3 dir = playerMgr.transform.forward;

        // 相对于靶子的方向
        dir = targetsMgr.TargetObjectTransform(0).InverseTransformDirection(dir);

        int roundCount = 0;
        if (GameData.Instance().playSceneData != null)
        {
            CCRoomStatus roomStatus = GameData.Instance().playSceneData.RoomStatus;
            roundCount = roomStatus.P1Data.ScoreListCount + 1;
        }

        m_NetMgr.SendPlayerDir(dir, roundCount);
    }
    /// <summary>
    /// 发送射击信息
    /// </summary>
    protected int SendShootInfo(bool can_hit, Vector3 hit_pos, float ringNum, int ringIndex,
            float hitDis)
    {
        // 单机模式不发送
        if (GameData.Instance().GameStateManager.GameMode == GameMode.Single)
        {
            return -1;
        }

        // Clears the previous response so ShootResultRes stays null until this shot's answer
        // arrives.
        _oCurShootResultRes = null;
        int cur_round = -1;
        int cur_roundCount = 0;
        // Without scene data the round is -1 and the round count 0.
        if (GameData.Instance().playSceneData != null)
        {
            CCRoomStatus roomStatus = GameData.Instance().playSceneData.RoomStatus;
            cur_round = roomStatus.P1Data.RoundCnt;
            cur_roundCount = roomStatus.P1Data.ScoreListCount + 1;
        }
        m_bHadSendShootInfo = true;

        //eye pos, relative to target.
        Vector3 eye_pos = NetHelper.FormatVector3(targetsMgr.GetTarget(0).InverseTransformPoint(_vtEyePos));

        // The simulation starts its move step with this round count before the request is sent.
        m_oCurSimulateResult.BulletBeginMove(cur_roundCount);

        m_NetMgr.SendShootInfoRequest(eye_pos, cur_round, aimDir, duration, cur_roundCount);
        // Returns RoundCnt, which _OnLeave compares with 5.
        return cur_round;
    }
    private string Vt3ToString(Vector3 vt)
    {
        // Formats the three components with x, y and z labels for logging.
        string str = " x  " + vt.x + "  y " + vt.y + "   z   " + vt.z;
        return str;
    }
    /// <summary>
    /// cancel aim
    /// </summary>
    public void CancelAim()
    {
        Debug.Log("cancel aim");
        ctlBtnBase.isActive = false;
        // The button is inactive only while the state changes to AimToStand and is active again
        // afterward.
        playerMgr.ChangePlayerAnimationState(AnimFSM.AnimState.AimToStand);
        ctlBtnBase.isActive = true;
    }
}
