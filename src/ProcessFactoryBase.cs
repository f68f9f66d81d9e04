/*
 * Base class for the camera-move processes. It holds the bullet and the camera, and requires a
 * child camera named "MotionBlurCam" at construction. It exposes the camera's field of view and
 * runs a short, shrinking shake. BulletCamCtl calls Reset once and then CameraMove every frame
 * until IsProcessFinish returns true.
 */
using UnityEngine;
using System;
using Sniper;

public abstract class ProcessFactoryBase
{
	protected BulletBase bulletBaseScript;
	
	protected Camera _camFollowBullet;

    protected Camera _camMotionblur;

    private const int SHAKE_TOTAL_TIMES = 3;

    private int _iShakeTimes = 0;
    private float _fShakeRange = 0;
    private float _fdecreaseOff = 0.0012f;
    private Vector3 _vtShakeOriginPos = Vector3.zero;
    private Vector3 _vtShakeDir = Vector3.zero;
    private bool _bShake = false;

    private Vector3 camShakePos = Vector3.zero;

    protected float m_fFocusBulletFOV;

    /// <summary>
    /// Subclasses set this when the shake starts and clear it when the look-target event fires
    /// after the shake.
    /// </summary>
    protected bool _bDoLookTargetEvent = false;

	//return true is complete
	public abstract bool IsProcessFinish ();
	
	public abstract void Reset(Vector3 camStartPos,Vector3 hitPos,BulletBase bulletScript);
	
	public abstract void CameraMove();


    public ProcessFactoryBase(Camera bulletCam)
	{
		_camFollowBullet = bulletCam;

        _camMotionblur = _camFollowBullet.transform.FindChild("MotionBlurCam").camera;
    }


    protected float BulletCameraFOV
	{
		get
		{
			return _camFollowBullet.fieldOfView;
		}
		
		set
		{
			_camFollowBullet.fieldOfView = value;
		}
	}

    /// <summary>
    /// Rises as a square root and holds at 1 from 0.8; for example, t = 0.2 gives sqrt(0.25) = 0.5.
    /// </summary>
    protected float SqrtCurve(float t)
    {
        if (t < 0.8f)
        {
            return Mathf.Sqrt(t / 0.8f);
        }

        return 1;
    }

    /// <summary>
    /// Returns a horizontal unit vector perpendicular to initVec in the xz-plane.
    /// </summary>
    public Vector3 GetVerticalVector(Vector3 initVec)
    {
        Vector3 result;

        int rm = System.DateTime.Now.Second % 2;

        rm = 1;
        switch (rm)
        {
            case 0:
                result = new Vector3(-initVec.z / initVec.x, 0, 1);
                break;
            case 1:
                result = new Vector3(1, 0, -initVec.x / initVec.z );
                break;
            default:
                result = new Vector3(1, 0, -initVec.x / initVec.z );
                break;
        }
       

        return result.normalized;
    }

    /// <summary>
    /// Starts the shake and applies its first step at once.
    /// </summary>
    protected void InitShakeData(Vector3 curCamPos, Vector3 oriMoveDir)
    {
        _vtShakeOriginPos = curCamPos;
        _bShake = true;
        _vtShakeDir = oriMoveDir;
        _iShakeTimes = 0;

        _fdecreaseOff = UnityEngine.Random.Range(0.0015f, 0.002f);
        _fShakeRange = 3 * _fdecreaseOff * 2;
        CameraShake();
    }

    /// <summary>
    /// With a step size d between 0.0015 and 0.002, the range starts at 6d. Successive calls apply
    /// +6d, -5d, +4d and -3d along both the shake direction and world up. The fourth call sets
    /// _bShake to false but still moves the camera, then returns false; later calls do nothing and
    /// return false.
    /// </summary>
    protected bool CameraShake()
    {
        if (_bShake)
        {
            _iShakeTimes++;
            if (_iShakeTimes > SHAKE_TOTAL_TIMES)
            {
                _bShake = false;
            }

            float offRange = _fShakeRange;
            if (_iShakeTimes % 2 == 0)
            {
                offRange = -_fShakeRange;
            }

            //特别原因 水平面横向抖动要小，否则会增加视觉缺失感
            //特别原因 垂直平面貌似作用度不是很大，而且容易看到脸部移动
            camShakePos = _vtShakeOriginPos + _vtShakeDir * offRange + Vector3.up*(offRange);
            _camFollowBullet.transform.position = camShakePos;
            _fShakeRange -= _fdecreaseOff;
        }

        return _bShake;
    }

}
