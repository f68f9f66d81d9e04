/*
 * Drives one shooter character, either the local player or the opponent. Init places it, records
 * its side, binds the bullet object and bullet-time camera, and builds the animation state machine
 * that Update ticks each frame. SetID applies the role's head and materials from config. SetGun
 * parents the gun parts to bone anchors, swaps in that gun's clips and adds reload animation
 * events that call back into the sound methods. A shot goes through StartBulletTime, which picks a
 * camera follow type and starts the bullet; the bullet's hit callbacks then reach the registered
 * listeners and the ring flashing.
 */
using UnityEngine;
using Sniper.Audio;
using Sniper.FileType.ConfigItem;
/// <summary>
/// 角色动画的状态控制
/// </summary>
public class PlayerAniMgr : MonoBehaviour
{
/// <summary>
/// Female takes the value 2, following Male=1.
/// </summary>
public enum PlayerSex
{
	Male=1,
	Female,
}
    #region Const
    /// <summary>
    /// Child transform names; SetID finds the Hand and Body renderers by these names.
    /// </summary>
    public const string Hand = "Hand";
    public const string Head = "Head";
    public const string Body = "Body";

    /// <summary>
    /// Keys under which gun-specific clips sit on the Animation component; each asset is loaded as
    /// gun name + "_" + key, e.g. "AWM_shoot".
    /// </summary>
    public const string changeMagazineAni = "huandanjia";
    public const string aimingAni = "miaozhunPOSE";
    public const string loadAni = "shangtang";
    public const string shootAni = "shoot";
    public const string standAni = "stand";
    public const string stand2Aiming = "stand to miaozhun";
    #endregion

    /// <summary>
    /// Set at the end of SetGun; CameraStandAniName reads its name, so SetGun must have run first.
    /// </summary>
    private GameObject gunGo;
    private GunBase m_gunScript;
    /// <summary>
    /// Built lazily by InitFSM, and left null when playerType is neither Player nor OppoPlayer.
    /// </summary>
    private AnimFSM m_oAnimFSM;
    public PlayerSex playerSex=PlayerSex.Male;
    public GameObject gunBoneParent;
    /// <summary>
    /// Indexed by the role config's head id minus one, so head id 1 selects heads[0].
    /// </summary>
    public GameObject[] heads;
    [HideInInspector]
    public GameObject head;

	public Vector3 cameraPos;
	public Vector3 cameraEulerAngle;
	public Vector3 thirdPersonCameraPos;
	public Vector3 thirdPersonCameraEuler;


    //当前弹夹大小
    private int magazineSize;

    //子弹游家夹
    private GameObject bulletGo;
    private BulletBase bulletBaseScript;

    //子弹相机
    public BulletCamCtl bulletTimeScript;
    //玩家的类别
    private GameMgr.RoundPlayer playerType = GameMgr.RoundPlayer.no_exist;
    private GunAnimMgr.GunAnimInfo m_GunAnimInfo;

    //相机对准目标事件
    private System.Action CameraLookTargetListener;
    //子弹结束事件
    private System.Action BulletMoveEndListener;
	
	/// <summary>
	/// Counts consecutive hits with a ring number of 10 or more outside Timing mode; GetFollowType
	/// resets it after a lower hit, a miss or an eye follow.
	/// </summary>
	private int m_iContinusHitEyeTimes;

    /// <summary>
    /// Calls InitFSM while the field is null, so before Init, or for an unknown player type, every
    /// access retries and returns null.
    /// </summary>
    public AnimFSM AnimFSM
    {
        get
        {
            if (m_oAnimFSM == null)
            {
                InitFSM();
            }
            return m_oAnimFSM;
        }
    }

    /// <summary>
    /// One-shot flag: the next hitting shot with ringNumber above 0 consumes it in GetFollowType.
    /// </summary>
    private bool m_bForceHitEyeFollow;

    /// <summary>
    /// Order matters: playerType must be set before InitFSM, which branches on it. Assigning
    /// BulletGo also subscribes this object to the bullet's hit events, so objBullet needs a
    /// BulletBase component.
    /// </summary>
    public void Init(Vector3 pos, Vector3 euler, GameMgr.RoundPlayer type, GameObject objBullet, BulletCamCtl bulletCamCtl)
    {
        transform.position = pos;
        transform.eulerAngles = euler;
        playerType = type;
        BulletGo = objBullet;
        bulletTimeScript = bulletCamCtl;
        //初始化动画状态机 并进入stand状态
        InitFSM();
        ChangePlayerAnimationState(AnimFSM.AnimState.Stand);
    }

    /// <summary>
    /// The local player's machine is built with true and gets GameMgr's aim-state enter and exit
    /// camera callbacks; the opponent's is built with false and gets none.
    /// </summary>
    private void InitFSM()
    {
        if(playerType == GameMgr.RoundPlayer.Player)
        {
            m_oAnimFSM = new AnimFSM(this, true);
            m_oAnimFSM.RegisterAimStateCameraEvent(GameMgr.Instance.EnterAimStateSetMainCameraPos, GameMgr.Instance.ExitAimStateSetMainCameraPos);
        }

        else if(playerType == GameMgr.RoundPlayer.OppoPlayer)
        {
            m_oAnimFSM = new AnimFSM(this, false);
        }

        
    }

	/// <summary>
	/// Only Load and Shoot have a sound here; other states play nothing.
	/// </summary>
	public void PlaySound(AnimFSM.AnimState state)
	{
		if(state == AnimFSM.AnimState.Load)
		{
			PlaySound_GunLoading();
        }
        else if (state == AnimFSM.AnimState.Shoot)
        {
            PlaySound_GunShoot();
        }
	}

    //GunInfo

    /// <summary>
    /// 当前Gun的Camera
    /// </summary>
    /// <value>The sight camera.</value>
    public GameObject SightCamera
    {
        // Logs and returns null until SetGun has supplied a gun.
        get 
        {
            if(null != m_gunScript)
            {
                return m_gunScript.SightCamera;
            }
            Debug.Log("GunScript is null");
            return null;
        }
    }

    public Vector3 SightCenter
    {
        // Unlike SightCamera, this does no null check, so it throws before SetGun.
        get { return m_gunScript.SightCenter; }
    }

    public Transform MainCameraPosition
    {
        get 
        {
            if (null == m_gunScript)
            {
                Debug.Log("m_gunScript is null !!!");
                return null;
            }
            return m_gunScript.MainCameraPosition;
        }
    }

    public GunBase GunScript
    {
        get { return m_gunScript; }
    }

    public AnimFSM.AnimState curState
    {
        get 
        {
            // Fallback for when no state machine can be built: logs and reports Stand.
            if (null == AnimFSM)
            {
                Debug.LogError("AnimFSM is null");
                return AnimFSM.AnimState.Stand;
            }
            return AnimFSM.AniState;
        }
    }

    public GameObject BulletGo
    {
        get { return bulletGo; }
        set 
        {
            bulletGo = value;
            // Caches the component so DisplayBulletMov and StartBulletTime can use it directly.
            bulletBaseScript = bulletGo.GetComponent<BulletBase>();
            bulletBaseScript.RegisterHitEvent(CameraLookTargetDelegate, BulletMoveEndDelegate);
        }
    }

    public BulletBase BulletBaseScript
    {
        get 
        {
            if (null == bulletBaseScript)
            {
                // Re-fetches from bulletGo when the cache is empty.
                bulletBaseScript = bulletGo.GetComponent<BulletBase>();
            }
            return bulletBaseScript; 
        }
    }


    public string CameraStandAniName
    {
        get 
        {
            // For a gun object named "AWM" this gives "AWM_StandCameraState".
            return gunGo.name + "_StandCameraState";
        }
    }

    public string GunAimmingAni
    {
        get 
        {
            return aimingAni;
        }
    }
    public string GunShootAni
    {
        get 
        {
            return shootAni;
        }
    }

    public bool IsChangeMagazine
    {
        // True once magazineSize reaches zero. For example, Magazine 5 takes five OnBulletTimeEnd
        // calls without a ReloadMagazine.
        get { return magazineSize <= 0; }
    }

    //子弹飞行是否模拟结束
    public bool IsSimulateBulletMoveFinish
    {
        get { return bulletTimeScript.IsSimulatingBulletFly(); }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (null != AnimFSM)
        {
            // Advances the current animation state once per frame.
            AnimFSM.Execute();
        }
    }

    public void BulletMoveAhead(Vector3 aimDir)
    {
        m_gunScript.OnShoot(1, true);
    }

    public void ResetPlayer()
    {
        ChangePlayerAnimationState(AnimFSM.AnimState.Stand);
    }

	/// <summary>
	/// Looks up the role by id, then resolves each material id through MaterialCfg to a name and
	/// loads that material.
	/// </summary>
	public void SetID(int id, int armorId=-1)
    {
        RoleCfgItem roleItem = GameData.Instance().ConfigFileMgr.RoleCfg.Dict[id];
        int gloveMaterialId = roleItem.m_GloveMatId;
        int headMaterialId = roleItem.m_HeadMatId;
        int bodyMaterialId = roleItem.m_BodyMatId;
        int headItemid = roleItem.m_HeadId;
        // The clamp keeps head inside the array, while the loop below only activates an exact
        // match. With 3 heads and head id 5, head is heads[2] and all three heads are deactivated.
        head = heads[Mathf.Clamp(headItemid - 1, 0, heads.Length - 1)];

        for (int i = 0, max = heads.Length; i < max; i++)
        {
            if (headItemid - 1 == i)
            {
                heads[i].gameObject.SetActive(true);
            }
            else
            {
                heads[i].gameObject.SetActive(false);
            }
        }
        string gloveMaterialName = GameData.Instance().ConfigFileMgr.MaterialCfg.Dict[gloveMaterialId].m_Name;
        string headMaterialName = GameData.Instance().ConfigFileMgr.MaterialCfg.Dict[headMaterialId].m_Name;
        string bodyMaterialName = GameData.Instance().ConfigFileMgr.MaterialCfg.Dict[bodyMaterialId].m_Name;
        Material gloveMat = AssetsFileDataMgr.LoadMat(gloveMaterialName);
        Material headMat = AssetsFileDataMgr.LoadMat(headMaterialName);
        Material bodyMat = AssetsFileDataMgr.LoadMat(bodyMaterialName);
        // Hand and body renderers are found by child name; the head renderer comes from the head
        // chosen above.
        transform.Find(Hand).GetComponent<SkinnedMeshRenderer>().material = gloveMat;
        transform.Find(Body).GetComponent<SkinnedMeshRenderer>().material = bodyMat;
        head.GetComponent<SkinnedMeshRenderer>().material = headMat;



    }


    public void SetGun(GunBase gunScript)
    {
        // A null gun is ignored and the previous gun stays current.
        if (null == gunScript)
        {
            return;
        }
        // Assigned before the map check, so a gun missing from GunAnimMgr becomes current without
        // clips, parenting or magazine reset.
        m_gunScript = gunScript;

        if(GunAnimMgr.map_GunAnimInfo.ContainsKey(m_gunScript.Name))
		{
			m_GunAnimInfo = GunAnimMgr.map_GunAnimInfo[m_gunScript.Name];
		}
		else
		{
			Debug.LogError("GunAnimInfo "+m_gunScript.Name + "Non-Existent");
			return;
		}


        // m_GunName names the bone container under gunBoneParent, while clips are loaded by the
        // gun's own Name.
        string gunName = m_GunAnimInfo.m_GunName;

        //Gun
        LoadGunAnimation(m_gunScript.Name);

        Transform GunContainerTransform = gunBoneParent.transform.Find(gunName);
        // Each part is snapped to the "Anchor" child of its container.
        SetPos(m_gunScript.gameObject, GunContainerTransform.Find("Anchor"));

        // AWM and MosinFinal carry two bolt models under BoltName + "01" and "02"; every other gun
        // has a single bolt under BoltName.
        if ("AWM" == m_gunScript.Name)
        {
            AWM AwmScript = m_gunScript.gameObject.GetComponent<AWM>();
            if (null != AwmScript)
            {
                Transform bolt01Container = GunContainerTransform.Find(m_GunAnimInfo.m_BoltName + "01");
                Transform bolt02Container = GunContainerTransform.Find(m_GunAnimInfo.m_BoltName + "02");
                SetPos(AwmScript.m_gBolt01, bolt01Container.Find("Anchor"));
                SetPos(AwmScript.m_gBolt02, bolt02Container.Find("Anchor"));
            }
        }
        else if ("MosinFinal" == m_gunScript.Name)
        {
            MosinFinal MosinScript = m_gunScript.gameObject.GetComponent<MosinFinal>();
            if (null != MosinScript)
            {
                // The variable names are swapped relative to AWM, so m_gBolt02 ends up under
                // BoltName + "01" and m_gBolt01 under BoltName + "02".
                Transform bolt02Container = GunContainerTransform.Find(m_GunAnimInfo.m_BoltName + "01");
                Transform bolt01Container = GunContainerTransform.Find(m_GunAnimInfo.m_BoltName + "02");
                SetPos(MosinScript.m_gBolt02, bolt02Container.Find("Anchor"));
                SetPos(MosinScript.m_gBolt01, bolt01Container.Find("Anchor"));
            }
        }
        else
        {
            Transform boltGunContainerTransform = GunContainerTransform.Find(m_GunAnimInfo.m_BoltName);
            SetPos(m_gunScript.bolt, boltGunContainerTransform.Find("Anchor"));
        }
        //AWP、Mhurn 只有一个bolt模型    Mosin有两个bolt模型  AWM有两个bolt模型
        SetPos(m_gunScript.magzine, GunContainerTransform.Find(m_GunAnimInfo.m_MagazineName).Find("Anchor"));

        gunGo = m_gunScript.gameObject;

        // Smoke stays off until an eye-follow bullet time turns it on.
        m_gunScript.SetBulletSmokeActive(false);
        // The new gun starts with a full magazine.
        magazineSize = m_gunScript.Magazine;
    }

    /// <summary>
    /// Loads the gun animation.
    /// </summary>
    /// <param name="gunName">Gun name.</param>
    private void LoadGunAnimation(string gunName)
    {
        // Each key is cleared first, so a clip missing for the new gun leaves that key empty
        // rather than keeping the previous gun's clip.
        DoLoadAnimation(gunName, changeMagazineAni);
        DoLoadAnimation(gunName, aimingAni);
        DoLoadAnimation(gunName, loadAni);
        DoLoadAnimation(gunName, shootAni);
        DoLoadAnimation(gunName, standAni);
        DoLoadAnimation(gunName, stand2Aiming);

        // Runs after loading, so the events attach to the newly loaded reload clip.
        SetAnimationEvent();
    }


    private void UnloadAnimation(string aniName)
    {
        // Uses the legacy Animation component on this GameObject.
        AnimationClip clip = animation.GetClip(aniName);
        if (null != clip)
        {
            animation.RemoveClip(clip);
        }
    }

    private void DoLoadAnimation(string gunName, string aniName)
    {
        UnloadAnimation(aniName);
        // For example, AWM with changeMagazineAni loads "AWM_huandanjia".
        AnimationClip clip = AssetsFileDataMgr.LoadAnimation(gunName + "_" + aniName);
        if (clip != null)
        {
            animation.AddClip(clip, aniName);
        }
    }

    /// <summary>
    /// Sets the animation event.
    /// 设置动画帧
    /// </summary>
    private void SetAnimationEvent()
    {
        // Events go only on the reload clip. Frame numbers convert at 30 frames per second, so
        // frame 45 gives 1.5 s; a value of 0 or less adds no event.
        AnimationClip clip = animation.GetClip(changeMagazineAni);

        if (null != clip)
        {
            AnimationEvent ae = new AnimationEvent();
            if (m_GunAnimInfo.m_Reload_AnimFramePullMagazine > 0)
            {
                ae.functionName = "GunPullMagazine";
                ae.time = m_GunAnimInfo.m_Reload_AnimFramePullMagazine * (1 / 30.0f);
                clip.AddEvent(ae);
            }

            if (m_GunAnimInfo.m_Reload_AnimFramePushMagazine > 0)
            {
                ae.functionName = "GunPushMagazine";
                ae.time = m_GunAnimInfo.m_Reload_AnimFramePushMagazine * (1 / 30.0f);
                clip.AddEvent(ae);
            }

            if (m_GunAnimInfo.m_Reload_AnimFramePullBolt_Start > 0)
            {
                ae.functionName = "GunPullBolt";
                ae.time = m_GunAnimInfo.m_Reload_AnimFramePullBolt_Start * (1 / 30.0f);
                clip.AddEvent(ae);
            }

            if (m_GunAnimInfo.m_Reload_AnimFramePushBolt_Start > 0)
            {
                // The push-bolt frame also calls GunPullBolt, so both bolt frames play the loading
                // sound.
                ae.functionName = "GunPullBolt";
                ae.time = m_GunAnimInfo.m_Reload_AnimFramePushBolt_Start * (1 / 30.0f);
                clip.AddEvent(ae);
            }

            if (m_GunAnimInfo.m_AnimFramePutBullets != null)
            {
                // Adds one event per listed frame; frames [60, 75] give GunPutBullet at 2.0 s and
                // 2.5 s.
                for (int i = 0, max = m_GunAnimInfo.m_AnimFramePutBullets.Count; i < max; i++)
                {
                    ae.functionName = "GunPutBullet";
                    ae.time = m_GunAnimInfo.m_AnimFramePutBullets[i] * (1/30.0f);
                    clip.AddEvent(ae);
                }
            }
        }
    }

    /// <summary>
    /// Sets the position.
    /// </summary>
    /// <param name="gun">Gun.</param>
    /// <param name="posObj">Position object.</param>
    private void SetPos(GameObject gun, Transform posObj)
    {
        // Sets the local position and rotation to zero after reparenting, so the part sits exactly
        // on the anchor.
        gun.transform.parent = posObj;
        gun.transform.localPosition = Vector3.zero;
        gun.transform.localRotation = Quaternion.identity;
    }

    //动画状态控制
    public void ChangePlayerAnimationState(AnimFSM.AnimState state)
    {
        //判断playertype
        if ((playerType == GameMgr.RoundPlayer.Player) && (null != GameMgr.Instance.UIPlayGameCtl) && (AnimFSM.AnimState.Aimming == state))
        {
            // Only the local player entering Aimming, with the play UI present, starts the UI
            // aim-shoot flow and the breath sound, before the state changes.
            GameMgr.Instance.UIPlayGameCtl.OnStartAimShoot();
            PlaySound_Breath();
        }
        if (null != AnimFSM)
        {
            AnimFSM.ChangeState(state);
        }
        else
        {
            Debug.LogError("m_oAnimFSM is null");
        }
    }

    public void SetForward(Vector3 forward)
    {
        transform.forward = forward;
    }

    private void FlashingRingNumber(Transform trsHit, int hitRingIndex)
    {
        //处理目标闪环事件
        if((trsHit == null) || (hitRingIndex < 0))
        {
            return;
        }

        if (playerType == GameMgr.RoundPlayer.Player)
        {
            if(GameMgr.Instance.MainCamCtl.hitTargetBase != null)
            {
                // For the player, the ring flashed is the camera controller's stored
                // hitRingNumIndex; a different argument is only logged.
                if (hitRingIndex != GameMgr.Instance.MainCamCtl.hitRingNumIndex)
                {
                    Debug.LogError("flashing ring number player " + hitRingIndex + "  " + GameMgr.Instance.MainCamCtl.hitRingNumIndex);
                }

                GameMgr.Instance.MainCamCtl.hitTargetBase.FlashingRingNumber(GameMgr.Instance.MainCamCtl.hitRingNumIndex, trsHit);
            }
        }

        if (playerType == GameMgr.RoundPlayer.OppoPlayer)
        {
            if (hitRingIndex != GameMgr.Instance.OppoCtl.ShootResult.ShootInfo.RingIndex)
            {
                Debug.LogError("flashing ring number oppon " + hitRingIndex + "  " + GameMgr.Instance.OppoCtl.ShootResult.ShootInfo.RingIndex);
            }
            // The opponent's flash always goes to the target at index 1 and uses the passed ring
            // index.
            TargetBase curTargetBase = GameMgr.Instance.TargetMgr.TargetObjectTransform(1).GetComponent<TargetBase>();
            curTargetBase.FlashingRingNumber(hitRingIndex,trsHit);
        }      
    }

    private void DisplayBulletMov(Transform trsMuzzle, Vector3 hitPos, bool canHit, Transform holeContainer, float power, bool isSetBulletStartPos,
        int hitLayer, BulletSpecialTail.EuFollowType followType, int hitRingIndex, Transform trsHit, bool isPlayer)
    {
        // Argument order differs from this method's parameters: holeContainer and hitLayer come
        // before power.
        bulletBaseScript.StarMove(trsMuzzle, hitPos, holeContainer, hitLayer, power, isSetBulletStartPos,
            canHit, followType, hitRingIndex, trsHit, isPlayer);
    }

	/// <summary>
	/// Shared by all PlaySound_ methods, each creating it on first use.
	/// </summary>
	private Sniper.Audio.Sound_Game soundGame;
	#region 音频播放

	void PlaySound_GunPullMagazine()
	{
		if(soundGame == null)
		{
			soundGame = new Sound_Game();
		}
		soundGame.PlayGunPullMagazine();
	}

	void PlaySound_GunPushMagazine()
	{
		if(soundGame == null)
		{
			soundGame = new Sound_Game();
		}
		soundGame.PlayGunPushMagazine();
	}

	void PlaySound_GunPutBullet()
	{
		if(soundGame == null)
		{
			soundGame = new Sound_Game();
		}
		soundGame.PlayGunPutBullet();
	}

	void PlaySound_GunLoading()
	{
		if(soundGame == null)
		{
			soundGame = new Sound_Game();
		}
		soundGame.PlayGunLoading();
    }

    void PlaySound_GunShoot()
    {
        if (soundGame == null)
        {
            soundGame = new Sound_Game();
        }
        soundGame.PlayShoot();
    }

    void PlaySound_Breath()
    {
        if (soundGame == null)
        {
            soundGame = new Sound_Game();
        }
        soundGame.PlayBreath();
    }

	#endregion

    public void StartBulletTime(int ringNumber, int ringIndex, Vector3 hitPos, bool canHit, Transform holeContainer, Transform trsMuzzle, int hitLayer,  int targetIndex, Transform trsHit)
    {
        // Falls back to the main camera controller's bullet-time script when none was given in
        // Init.
        if (bulletTimeScript == null)
        {
            bulletTimeScript = GameMgr.Instance.MainCamCtl.bulletTimeScript;
        }

        // When no bullet time is running, a new follow type is chosen and the bullet is told to
        // set its start position. Otherwise the running follow type is reused and the start
        // position is kept.
        bool bulletMoveEnd = !bulletTimeScript.IsSimulatingBulletFly();
        BulletSpecialTail.EuFollowType followType;
        if(bulletMoveEnd)
        {
			followType = GetFollowType(canHit, ringNumber, Vector3.Distance(trsMuzzle.position, hitPos));
        }
        else
        {
            followType = bulletTimeScript.CamFollowType;
        }

        // True only for the local player; it is passed both to the bullet and to the bullet-time
        // camera.
        bool bDir = playerType == GameMgr.RoundPlayer.Player;
        DisplayBulletMov(trsMuzzle, hitPos, canHit, holeContainer, GunScript.Power, bulletMoveEnd, 
            hitLayer, followType, ringIndex, trsHit, bDir);
        


        //子弹飞行倍速
        bool isBulletTimeStart = bulletTimeScript.StartBulletMove(bulletBaseScript, trsMuzzle.position, hitPos, GunScript.Power,
        targetIndex, followType, bDir);

        // Smoke appears only when bullet time actually started and the camera follows to the
        // target's eye.
        if (isBulletTimeStart)
        {
            if (followType == BulletSpecialTail.EuFollowType.eu_hit_target_eye)
            {
                m_gunScript.SetBulletSmokeActive(true);
            }
        }
    }

	public void EnableForceHitEyeFollow()
	{
		Debug.Log("EnableForceHitEyeFollow");
		// Makes the next hitting shot with ringNumber above 0 use eye follow.
		m_bForceHitEyeFollow = true;
	}
	
	private BulletSpecialTail.EuFollowType GetFollowType(bool canHit, int ringNumber, float dis)
	{
		BulletSpecialTail.EuFollowType followType;
        if (canHit)
        {
            // A forced eye follow returns early, so it skips the streak counter and the distance
            // check below.
            if (ringNumber > 0 && m_bForceHitEyeFollow)
            {
                m_bForceHitEyeFollow = false;
                return BulletSpecialTail.EuFollowType.eu_hit_target_eye;
            }
            else
            {
                // ringNumber is an int, so this means 10 or more. Outside Timing mode, the first
                // such hit gives great follow and the second in a row gives eye follow; Single
                // mode gives eye follow on every such hit.
                if (ringNumber > 9.9f && GameData.Instance().GameStateManager.GameMode != State.GameMode.Timing)
                {
                    m_iContinusHitEyeTimes++;
                    if (m_iContinusHitEyeTimes >= 2 || GameData.Instance().GameStateManager.GameMode == State.GameMode.Single)
                    {
                        followType = BulletSpecialTail.EuFollowType.eu_hit_target_eye;
                        m_iContinusHitEyeTimes = 0;
                    }
                    else
                    {
                        followType = BulletSpecialTail.EuFollowType.eu_great_follow;
                    }
                }
                else
                {
                    m_iContinusHitEyeTimes = 0;
                    // Range(1, 100) yields 1 to 99: 49 even values give great follow and 50 odd
                    // give fast follow.
                    if ((UnityEngine.Random.Range(1, 100) % 2) == 0)
                    {
                        followType = BulletSpecialTail.EuFollowType.eu_great_follow;
                    }
                    else
                    {
                        followType = BulletSpecialTail.EuFollowType.eu_fast_follow;
                    }
                }

                // Within 10 units, great follow is replaced by fast follow; eye follow is left as
                // is.
                if (dis <= 10 && followType == BulletSpecialTail.EuFollowType.eu_great_follow)
                {
                    followType = BulletSpecialTail.EuFollowType.eu_fast_follow;

                }
            }
        }
        else
        {
            //没中靶，特殊尾迹
            m_iContinusHitEyeTimes = 0;
            followType = BulletSpecialTail.EuFollowType.eu_miss_target;
        }
        return followType;
	}


    public void ReloadMagazine()
    {
        // Refills to the gun's full magazine size.
        magazineSize = m_gunScript.Magazine;
    }

    //判断是否模拟子弹移动结束
    public void OnBulletTimeEnd()
    {
        // Uses up one round, clears the smoke and returns to Stand.
        magazineSize--;
        m_gunScript.SetBulletSmokeActive(false);
        ChangePlayerAnimationState(AnimFSM.AnimState.Stand);
    }

    /// <summary>
    /// Forwards to whatever listeners are registered when the bullet reaches its target.
    /// </summary>
    void CameraLookTargetDelegate()
    {
        if (null != CameraLookTargetListener)
        {
            CameraLookTargetListener();
        }
    }

    public void RegisterCameraLookTargetAction(System.Action action)
    {
        CameraLookTargetListener += action;
    }

    void BulletMoveEndDelegate(Transform trsHit, int hitRingIndex)
    {
        if (null != BulletMoveEndListener)
        {
            // Listeners run before the ring flashing.
            BulletMoveEndListener();
        }
        FlashingRingNumber(trsHit, hitRingIndex);

    }

    public void RegisterBulletMoveEndAction(System.Action action)
    {
        BulletMoveEndListener += action;
    }

    public void StartOppoPlayerBulletTimingMode(int ringNumber, int ringIndex, Vector3 hitPos, bool canHit, Transform holeContainer, Transform trsMuzzle,
        int hitLayer, Transform trsHit)
    {
        // Always chooses a fresh follow type and sets the bullet's start position. No bullet-time
        // camera is started, and isPlayer is false.
        BulletSpecialTail.EuFollowType followType = GetFollowType(canHit, ringNumber, Vector3.Distance(trsMuzzle.position, hitPos));
        DisplayBulletMov(trsMuzzle, hitPos, canHit, holeContainer, GunScript.Power, true, hitLayer, followType, ringIndex, trsHit, false);
    }

    public Vector3 CameraWorldPos()
    {
        // Converts the local cameraPos offset to a world position using this transform.
        return transform.TransformPoint(cameraPos);
    }

	/// <summary>
	/// Targets of the reload animation events; Unity calls them by the names set in
	/// SetAnimationEvent, so a renamed method no longer gets called.
	/// </summary>
	public void GunPullMagazine()
	{
		PlaySound_GunPullMagazine();
	}
	void GunPushMagazine()
	{
		PlaySound_GunPushMagazine();
	}
	void GunPullBolt()
	{
		PlaySound_GunLoading();
	}
	void GunPutBullet()
	{
		PlaySound_GunPutBullet();
	}
}
