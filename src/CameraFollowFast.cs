/*
 * Drives the fast-follow camera. Reset puts the camera 40% along the flight path and 3 units to
 * the side, narrows the field of view by distance and halves Time.timeScale. While the bullet
 * flies, CameraMove watches from that fixed spot until the bullet passes 40% or has missed, then
 * tracks a point beside the path and restores the time scale. After the bullet stops, the camera
 * closes in behind it and widens to 60 degrees, then shakes and fires the look-target event.
 */
using UnityEngine;

public class CameraFollowFast : ProcessFactoryBase
{
	private float t = 0;
	
	private float factor = 0;

    
	private bool _bTailFollow = false;
	private bool _bFastFollow = false;
	private float _fPercent = 0;
	private Vector3 _vtStopFocusPos;

    private Vector3 _vtStarePos1;
    private Vector3 _vtStarePos2;

    private float del;

    private Vector3 cameraRelaBulletPos = new Vector3(0.119f, -0.526f, 0.04886f);
    private int oldCullingMask;
    private Vector3 vertiDir;
    private Vector3 movDir;
    private Vector3 upDir;
    
    private Vector3 _vtCameraOffPos = new Vector3(0.4f,0.2f,-0.9f);
    
	private float _fEnterTimeScale;
    private float _fposBuff;
	public CameraFollowFast(Camera bulletCam,float powerPercent):base(bulletCam)
	{}
	
	
	
	/// <summary>
	/// Example field of view: a 5-unit shot gives -1.8*5+24 = 15; anything over 10 units gives 6,
	/// which meets the formula at exactly 10; a miss overrides the value to 1.
	/// </summary>
	public override void Reset (Vector3 camStartPos, Vector3 hitPos, BulletBase bulletScript)
	{
		bulletBaseScript = bulletScript;
        Vector3 v3 = hitPos-camStartPos;
        float len= v3.magnitude;
        _bTailFollow = true;
        _camFollowBullet.transform.parent = null;
        _camFollowBullet.transform.position = bulletBaseScript.transform.TransformPoint(cameraRelaBulletPos);
		_camFollowBullet.camera.enabled = true;
		_bFastFollow = false;
		_fPercent = 0;


        movDir = (bulletBaseScript.EndMovePos - bulletBaseScript.StartMovePos).normalized;
        // Rotates the flight direction 90 degrees in the xz-plane; upDir is then perpendicular to
        // both. For movDir (0,0,1), vertiDir is (-1,0,0) and upDir is (0,1,0).
        vertiDir = new Vector3(-movDir.z, 0, movDir.x).normalized;
        upDir = Vector3.Cross(vertiDir, movDir);

        if (len > 10)
        {
            m_fFocusBulletFOV = 6;
        }
        else
        {
            m_fFocusBulletFOV = -1.8f * len + 24;
        }

        float shotToP34 = 3f;
        
        Time.timeScale = 0.5f;
        if (!bulletBaseScript.IsBulletHitTarget)
        {
            m_fFocusBulletFOV = 1f;
        }
        BulletCameraFOV = m_fFocusBulletFOV;


        del = 0.4f;
        Vector3 lerpPos = Vector3.Lerp(bulletBaseScript.StartMovePos, bulletBaseScript.EndMovePos, del);
        lerpPos += vertiDir * shotToP34;



        _camFollowBullet.transform.position = lerpPos;

        // The culling mask is replaced for the opening shot and restored once tracking begins in
        // CameraMove.
        oldCullingMask = _camFollowBullet.cullingMask;
        _camFollowBullet.cullingMask = 40960;


    }

    public override void CameraMove()
    {
        if (_bTailFollow)
        {
            // When the bullet stops, fast follow takes over. On a miss the look-target event fires
            // at once; on a hit it waits until the shake ends.
            if(!bulletBaseScript.IsBulletMoving)
            {
                _bTailFollow =false;
                _bFastFollow = true;

                if(!bulletBaseScript.IsBulletHitTarget)
                {
                    bulletBaseScript.CameraLookTargetEvent();
                }
            }

            // On a miss this branch is taken from the first frame, so the camera tracks
            // immediately instead of holding the opening shot.
            if (bulletBaseScript.BulletMovePercent >= del || !bulletBaseScript.IsBulletHitTarget)
            {
                bulletBaseScript.SetBulletTailLine(true);

                _camFollowBullet.cullingMask = oldCullingMask;
                Time.timeScale = 1f;
                // Tracks a point at 70% of the bullet's progress along the path, so the camera
                // trails the bullet, lifted and pushed sideways by the x and y offsets.
                var tvec = Vector3.Lerp(bulletBaseScript.StartMovePos, bulletBaseScript.EndMovePos, bulletBaseScript.BulletMovePercent*0.7f);
                _camFollowBullet.transform.position = tvec + upDir * _vtCameraOffPos.y + vertiDir * _vtCameraOffPos.x;


                _camFollowBullet.transform.LookAt(bulletBaseScript.transform);
            }
            else
            {
                bulletBaseScript.SetBulletTailLine(false);

                _camFollowBullet.transform.LookAt(bulletBaseScript.transform.position);
            }

        }
        else
        {

            if (_bFastFollow)
            {
                // Fast follow lasts about a third of a second of scaled time (deltaTime*3 reaches
                // 1).
                _fPercent += Time.deltaTime*3;
                if (_fPercent >= 1f)
                {
                    // The final spot is 0.9 units behind the bullet along the flight direction,
                    // because the z offset is -0.9; the shake starts from there.
                    Vector3 tPos = bulletBaseScript.transform.position + movDir * _vtCameraOffPos.z;
                    _bDoLookTargetEvent = true;
                    _fPercent = 1;
                    _bFastFollow = false;
                    t = 0;
                    _camFollowBullet.transform.position = tPos;
                    var tv3 = (bulletBaseScript.transform.position - _camFollowBullet.transform.position).normalized;
                    InitShakeData(tPos, tv3);
                    _vtStopFocusPos = tPos - tv3 * 0.8f;
                }
                else
                {

                    // The sideways and upward offsets shrink to zero by half of fast follow, while
                    // the 0.9 distance behind the bullet is kept throughout.
                    Vector3 curOffVec = Vector3.Lerp(_vtCameraOffPos, Vector3.zero, Mathf.Clamp01(_fPercent * 2));
                    Vector3 resultPos = bulletBaseScript.transform.position + upDir * curOffVec.y + vertiDir * curOffVec.x + movDir * _vtCameraOffPos.z;
                    _camFollowBullet.transform.position = Vector3.Lerp(_camFollowBullet.transform.position, resultPos, GameMgr.Instance._animCurve1.Evaluate(_fPercent));
                }

                // The field of view reaches 60 degrees a quarter of the way through fast follow (4
                // * 0.25 = 1).
                BulletCameraFOV = Mathf.Lerp(m_fFocusBulletFOV, 60, Mathf.Clamp01(4 * _fPercent));
            }
            else
            {
                // CameraShake returns false once its last step is done; the look-target event then
                // fires once, and t starts counting toward the end.
                if(!CameraShake() && _bDoLookTargetEvent)
                {
                    _bDoLookTargetEvent = false;
                    bulletBaseScript.CameraLookTargetEvent();
                }

                t+=Time.deltaTime;
            }

            _camFollowBullet.transform.LookAt(bulletBaseScript.transform);
        }
    }
    /// <summary>
    /// On a hit, finishes one second after the shake phase begins; on a miss, finishes as soon as
    /// tail follow ends.
    /// </summary>
    public override bool IsProcessFinish()
	{
        if (bulletBaseScript != null && bulletBaseScript.IsBulletHitTarget)
        {
            return !_bTailFollow && !_bFastFollow && t >= 1f;
        }
        return !_bTailFollow;
	}
	
}
