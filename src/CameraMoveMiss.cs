/*
 * Drives the camera for a shot that misses. Reset picks one of two modes. If the first target
 * plane is closer along z than the hit point, the camera travels along the bullet's path up to
 * that plane. Otherwise it trails the bullet back along the flight direction, with the trailing
 * distance capped when a raycast hits something. While the bullet moves, the camera stays 0.4
 * units along upDir from its chosen point and looks at the bullet. After the bullet stops, it
 * fires the look-target event once and finishes one second later.
 */
using UnityEngine;

public class CameraMoveMiss : ProcessFactoryBase
{
    private float t = 0;
	
    private bool _bLookBullet = false;
    //这个系数是跟整个距离相关
    private float _fOffPercent =0;
    private bool _bHitObject = false;//是否撞到障碍物
    private bool _bNoMoreTarget = false;

    private Vector3 _vtMoveDir;
    private Vector3 vertiDir;
    private Vector3 upDir;

    private float dis ;
    private float _fOffMaxDis;

    private Vector3 wantedPos;
	public CameraMoveMiss(Camera bulletCam,float powerPercent):base(bulletCam)
	{}
	
	public override void Reset (Vector3 camStartPos, Vector3 hitPos, BulletBase bulletScript)
	{
		bulletBaseScript = bulletScript;
		_camFollowBullet.transform.parent = null;
        _bHitObject = false;
        _vtMoveDir = hitPos - camStartPos;
        dis = _vtMoveDir.magnitude;
        _vtMoveDir = _vtMoveDir / dis;
        vertiDir = new Vector3(-_vtMoveDir.z, 0, _vtMoveDir.x).normalized;
        upDir = Vector3.Cross(vertiDir, _vtMoveDir);
        

        #region 场景中如果有目标面
        float vtTarZPos = GameMgr.Instance.TargetMgr.GetTargetZPlane(0);

        _bNoMoreTarget = false;
        float disFirstZPos = Mathf.Abs(vtTarZPos - camStartPos.z);
        // Compares z-distances only, while dis is the full 3D distance.
        if (disFirstZPos < Mathf.Abs(hitPos.z - camStartPos.z))
        {
            _bNoMoreTarget = true;
            _fOffPercent = Mathf.Abs(vtTarZPos - camStartPos.z) / dis;
            //预留2估计值，以放置背景墙
            if ((1-_fOffPercent) * dis < 2)
            {
                // Keeps the camera at least 2 units short of the end of the path. Example: dis 20
                // and a plane 19 units away in z gives 0.95; that leaves 1 unit, so the fraction
                // becomes 18/20 = 0.9.
                _fOffPercent = (dis - 2f) / dis;
            }
           
        }
        else
        {
            //自由模式
            RaycastHit ray;

            // A layer mask of -1 tests every layer, reaching 0.5 units past the hit point. A hit
            // 15 units away caps trailing at 3 units.
            if(Physics.Raycast(camStartPos,_vtMoveDir,out ray,dis+0.5f,-1))
            {
                _fOffMaxDis =  Vector3.Distance(camStartPos, ray.point) *0.2f;
                _bHitObject = true;
            }
            else
            {
                _fOffMaxDis = 2f;
            }

            
        }

        #endregion

                _camFollowBullet.transform.position = bulletBaseScript.StartMovePos;
		
		_bLookBullet = false;
		
		t = 0;
		
        // Example field of view: a first plane 5 units away in z gives 5 * -2 + 30 = 20; anything
        // over 10 units gives 10.
        if (disFirstZPos > 10)
        {
            m_fFocusBulletFOV = 10;
        }
        else
        {
            m_fFocusBulletFOV = disFirstZPos * -2 + 30;
        }

        BulletCameraFOV = m_fFocusBulletFOV;
    }

    public override void CameraMove()
    {

        // Lerps from the fixed starting value rather than the current one, so each frame gives a
        // value near the focus field of view. For example, 10 with deltaTime 0.02 gives 11.
        BulletCameraFOV = Mathf.Lerp(m_fFocusBulletFOV, 60, Time.deltaTime);
        
            if (bulletBaseScript.IsBulletMoving)
            {
                float per = bulletBaseScript.BulletMovePercent;
                if (_bNoMoreTarget)
                {
                    wantedPos = Vector3.Lerp(bulletBaseScript.StartMovePos, bulletBaseScript.EndMovePos, per*_fOffPercent);
                }
               else
                {
                    // The trailing distance grows with flight progress and is capped only when the
                    // raycast in Reset hit something.
                    float rayDis = per * dis ;
                    if (_bHitObject && rayDis > _fOffMaxDis)
                    {
                        rayDis = _fOffMaxDis;
                    }
                    wantedPos = bulletBaseScript.transform.position - _vtMoveDir * rayDis;
                    
                }

                 _camFollowBullet.transform.position = wantedPos + upDir * 0.4f;
          
                _camFollowBullet.transform.LookAt(bulletBaseScript.transform);
            }
            else
            {
                // The first frame after the bullet stops fires the event; t counts only on later
                // frames.
                if (!_bLookBullet)
                {
                    _bLookBullet = true;
                    BulletCameraFOV = 60;
                    bulletBaseScript.CameraLookTargetEvent();
                }
                else
                {
                    t += Time.deltaTime;
                }
           
        }
    }

    public override bool IsProcessFinish()
	{
		return t>=1f;
	}
	
}
