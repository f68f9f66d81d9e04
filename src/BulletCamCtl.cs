/*
 * Runs the bullet-time camera. StartBulletMove hands rendering from the main camera to this camera
 * and its first child. It picks one of four camera-move processes by follow type, building each
 * once and reusing it, and resets it with the shot's start, hit point and bullet. LateUpdate then
 * advances that process every frame until it reports finished. At that point it ends bullet time
 * through GameMgr, starts target movement from the saved index and moves this object to the main
 * camera's position. Only one flight can run at a time.
 */
using Sniper;
using UnityEngine;

public class BulletCamCtl : MonoBehaviour
{
    public enum BulletTimeType
    {
        Slow = 0,
        MOVE_BY_DISTANCE = 1,
    }

    public TargetsMgr targetsMgr;

    private CamMoveProcessSlow _oSlowMove;
    private CameraFollowGreat _oFollowGreat;
    private CameraFollowFast _oFollowFast;
    private CameraMoveMiss _oFollowMiss;

    protected int m_iStartMoveTargetIndex;

    protected BulletSpecialTail.EuFollowType m_eufollowType;

    public  BulletSpecialTail.EuFollowType CamFollowType
    {
        get {
            return m_eufollowType;
        }
    }
    /// <summary>
    /// Keeps the bullet camera off until a shot hands rendering over to it.
    /// </summary>
    void Start()
    {
        camera.enabled = false;
    }


    /// <summary>
    /// True from a successful StartBulletMove until LateUpdate clears the process after it
    /// finishes.
    /// </summary>
    public bool IsSimulatingBulletFly()
    {
        return !(camMoveProcess == null);
    }

    /// <summary>
    /// Returns false and changes nothing while a flight is running, so a second shot cannot replace
    /// the active process. Power is divided by 100 (80 becomes 0.8) and only reaches a process the
    /// first time it is built, because processes are cached.
    /// </summary>
    public bool StartBulletMove(BulletBase bulletBase, Vector3 camStartPos, Vector3 hitPos, float power, int targetIndex, BulletSpecialTail.EuFollowType followType,bool isUser)
    {
        if (IsSimulatingBulletFly())
        {
            return false;
        }

       
        // Kept for the OnBulletTimeEnd call once the flight finishes.
        m_bUser = isUser;

		m_eufollowType = followType;

        SetBulletCameraState(true);

        switch (followType)
        {
            // 靠近目标镜头 
            case BulletSpecialTail.EuFollowType.eu_hit_target_eye:
                
                // The sound callbacks are bound only when this process is first built; later shots
                // reuse the same Sound_Game instance captured in the closures.
                if (_oSlowMove == null)
                {
                    Sniper.Audio.Sound_Game gme =new Sniper.Audio.Sound_Game();
                    _oSlowMove = new CamMoveProcessSlow(camera, power / 100, delegate
                    {
                        gme.PlayBulletFly();
                    }, delegate
                    {
                        gme.StopBulletFly();
                    });
                }
                camMoveProcess = _oSlowMove;
                break;

            case BulletSpecialTail.EuFollowType.eu_great_follow:
                if (_oFollowGreat == null)
				{
                    _oFollowGreat = new CameraFollowGreat(camera, power / 100);
                }
				camMoveProcess = _oFollowGreat;
				break;
            // 后续镜头 
            case BulletSpecialTail.EuFollowType.eu_fast_follow:
                if (_oFollowFast == null)
                {
                    _oFollowFast = new CameraFollowFast(camera, power / 100);
                }
				camMoveProcess = _oFollowFast;
                break;
                   
			case BulletSpecialTail.EuFollowType.eu_miss_target:
				if (_oFollowMiss == null)
				{
					_oFollowMiss = new CameraMoveMiss(camera, power / 100);
				}
				camMoveProcess = _oFollowMiss;
				break;
				
            default: Debug.LogError("not deal " + followType); break;
        }

        // Reset places the camera and sets the process's start state before LateUpdate first calls
        // CameraMove.
        camMoveProcess.Reset(camStartPos, hitPos, bulletBase);

        //删除粒子屏蔽层
        camera.cullingMask = camera.cullingMask | 32768;
        canCamMov = true;
      
        // LateUpdate passes this index to TargetsMgr when the flight ends.
        m_iStartMoveTargetIndex = targetIndex;
        return true;
    }
    /// <summary>
    /// Passing true turns the main camera off and this camera and its first child's camera on;
    /// false does the reverse. The object needs at least one child.
    /// </summary>
    public void SetBulletCameraState(bool active)
    {
        GameMgr.Instance.MainCamCtl.camera.enabled = !active;
        camera.enabled = active;
        transform.GetChild(0).camera.enabled = active;
    }

    public bool IsFollowing
    {
        get { return canCamMov; }
    }
    bool canCamMov;
    ProcessFactoryBase camMoveProcess;


	 bool m_bUser;

     /// <summary>
     /// LateUpdate runs after every Update of the frame, so the process reads bullet positions
     /// already updated this frame.
     /// </summary>
     void LateUpdate()
    {
        if (!canCamMov)
        {
            return;
        }

        
        if (camMoveProcess == null)
        {
            return;
        }

        if (!camMoveProcess.IsProcessFinish())
        {
            camMoveProcess.CameraMove();
        }
        else
        {
            // The process is cleared before OnBulletTimeEnd runs, so IsSimulatingBulletFly is
            // already false and a new StartBulletMove can succeed from inside that call.
            canCamMov = false;
            camMoveProcess = null;
            GameMgr.Instance.OnBulletTimeEnd(m_bUser);
            if (targetsMgr != null)
            {
                targetsMgr.StartTargetsMov(m_iStartMoveTargetIndex);
            }
            transform.position = GameMgr.Instance.MainCamCtl.transform.position;
        }

    }

 }
