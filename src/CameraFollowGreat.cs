/*
 * Drives the "great" follow camera. Reset chooses how far into the flight to start chasing the
 * bullet, a random side and height offset, a narrow starting field of view, a 0.65 time scale
 * through TimeMgr and a look-ahead distance picked by bullet id. While the bullet moves,
 * CameraMove rides a fixed offset beside it and later drifts along with its per-frame motion.
 * After the bullet stops, the time scale eases back to 1 and the camera closes in behind the
 * bullet. It then shakes, fires the look-target event and reports finished one second after the
 * shake begins.
 */
using UnityEngine;
using Sniper.Mgr;

public class CameraFollowGreat : ProcessFactoryBase
{
    private float t = 0;
    private Vector3 _vtMoveDir;
    private Vector3 _vtVerticalDir;
    private float _fFocusBulletPercent = 0.6f;
    private Vector3 _vtCameraOffPos = new Vector3(0.5f, 0.5f, -0.9f);
    private float _fFocusMoveDirOff = 0.5f;
    private float _fEnterTimeScale = 0.65f;

    private bool _bFastFollow = false;
    private float _fPercent = 0;
    private Vector3 _vtStopFocusPos;

    private float _fVelocityBuff = 0.7f;

    private Vector3 _bulletLastPos;
    private Vector3 _vtCrossDir;
    private Vector3 velocity;

    private float testFlyBeginTime;

    bool m_bFollowComplete;

    private float _fFocuesOff;

	public CameraFollowGreat(Camera bulletCam,float powerPercent):base(bulletCam)
	{}

    public override void Reset(Vector3 camStartPos, Vector3 hitPos, BulletBase bulletScript)
    {
        bulletBaseScript = bulletScript;
        _vtMoveDir = hitPos - camStartPos;
           float dis = _vtMoveDir.magnitude;

        // The chase point by distance: below 30 units it is 60% of the flight, from 30 to just
        // under 70 it is 50%, and beyond that 40%.
        if(dis < 30)
            _fFocusBulletPercent =0.6f;
        else if(dis >= 30 && dis<70 )
            _fFocusBulletPercent =0.5f;
        else
            _fFocusBulletPercent =0.4f;


        _vtMoveDir =_vtMoveDir/dis;

        _camFollowBullet.transform.parent = null;
        // Horizontal and perpendicular to the flight direction: the dot product is mx*1 +
        // mz*(-mx/mz) = 0.
        _vtVerticalDir = new Vector3(1, 0, -_vtMoveDir.x / _vtMoveDir.z).normalized;
        _vtCrossDir = Vector3.Cross(_vtVerticalDir, _vtMoveDir);
        _vtCameraOffPos.y = Random.Range(0.2f, 0.4f) * -1f;
        _vtCameraOffPos.x = Random.Range(0.4f, 0.5f) * 3f;
         // Random.Range with integers excludes the maximum, so this gives 1 to 999 and rd is 0 to
         // 3. Indoor scenes keep cases 0 and 1, which give a positive crossDir offset; other
         // scenes get cases 2 and 3, which give a negative one. The side, set by the sign of x,
         // stays random.
         int rd = UnityEngine.Random.Range(1,1000)%4;

          if(Application.loadedLevelName == "SceneIndoor")
          {

               rd = rd%2;
          }
          else
          {
               rd = (rd%2) +2;
          }
       

        switch (rd)
        {
            case 0:
                _vtCameraOffPos.y *= -1;
                _vtCameraOffPos.x *= 1;
                break;
            case 1:
                _vtCameraOffPos.y *= -1;
                _vtCameraOffPos.x *= -1;
                break;
            case 2:
                _vtCameraOffPos.y *= 1;
                _vtCameraOffPos.x *= -1;
                break;

            default:
                break;
        }

        Debug.Log(dis+"  "+_vtCameraOffPos);
        

        _bFastFollow = true;
        _fPercent = 0;
        t = 0;
        m_bFollowComplete = false;

        if (dis > 10)
        {
            m_fFocusBulletFOV = 6;
        }
        else
        {
            m_fFocusBulletFOV = -1.8f * dis + 24;
        }
        BaseMgr<TimeMgr>.Instance.TimeScale = _fEnterTimeScale;
        BulletCameraFOV = m_fFocusBulletFOV;
           testFlyBeginTime = Time.realtimeSinceStartup;

           int b_id = bulletScript.GetBulletId();

              // Look-ahead along the flight direction by bullet id: 0.07 from 5140 up, 0.04 for
              // 5110 to 5139, 0.03 for 5050 to 5109, and 0.02 otherwise.
              if(b_id>=5140)
                   _fFocuesOff = 0.07f;
                else if(b_id>=5110&&b_id<5140)
                   _fFocuesOff = 0.04f;
                else if(b_id>=5050&&b_id<5110)
                   _fFocuesOff = 0.03f;
                else 
                   _fFocuesOff = 0.02f;
    }

    public override void CameraMove()
    {
        float percent = bulletBaseScript.BulletMovePercent;
        if (bulletBaseScript.IsBulletMoving)
        {
            // Before the chase point, the last position is refreshed every frame, so on the first
            // chase frame velocity is one frame's displacement. The camera eases toward itself
            // plus 0.7 of that displacement, with a lerp factor of 15*deltaTime (about 0.25 at 60
            // fps).
            if (percent >= _fFocusBulletPercent)
            {
                velocity = bulletBaseScript.transform.position - _bulletLastPos;
                _bulletLastPos = bulletBaseScript.transform.position;
               
                Vector3 tqos = _camFollowBullet.transform.position+velocity*_fVelocityBuff;
                _camFollowBullet.transform.position = Vector3.Lerp(_camFollowBullet.transform.position,tqos, 15*Time.deltaTime);
            }
            else
            {
                _bulletLastPos = bulletBaseScript.transform.position;
                _camFollowBullet.transform.position = _bulletLastPos + _vtMoveDir * _fFocusMoveDirOff + _vtVerticalDir * _vtCameraOffPos.x + _vtCrossDir * _vtCameraOffPos.y;
              
            }

            Vector3 lookPot = bulletBaseScript.transform.position+_vtMoveDir*_fFocuesOff;

            _camFollowBullet.transform.LookAt(lookPot,Vector3.up);
        }
        else
        {
            // Mathf.Lerp clamps its factor, so the time scale is 1 once BulletMovePercent reaches
            // 2/3; at 0.4 it is 0.65 + 0.35*0.6 = 0.86.
            BaseMgr<TimeMgr>.Instance.TimeScale = Mathf.Lerp(_fEnterTimeScale,1,percent*1.5f);

            if (_bFastFollow)
            {
                // Fast follow lasts half a second (2*deltaTime reaches 1).
                _fPercent += 2f * Time.deltaTime;
                if (_fPercent >= 1f)
                {
                    // The final spot is 0.9 units behind the bullet along the flight direction
                    // (the z offset is -0.9); the shake starts from there.
                    Vector3 tPos = bulletBaseScript.transform.position + _vtMoveDir * _vtCameraOffPos.z;
                    _bDoLookTargetEvent = true;
                    _fPercent = 1;
                    _bFastFollow = false;
                    t = 0;
                    _camFollowBullet.transform.position = tPos;
                    var tv3 = (bulletBaseScript.transform.position - _camFollowBullet.transform.position).normalized;
                    _vtStopFocusPos = tPos +tv3*_vtCameraOffPos.z;
                    InitShakeData(tPos, tv3);
                }
                else
                {
                    float clerp = Mathf.Clamp01(_fPercent * 2);


                    Vector3 curOffVec = Vector3.Lerp(_vtCameraOffPos, Vector3.zero, clerp);

                    // The leftover chase velocity fades as fast follow goes on, and its vertical
                    // part is dropped so the camera stays level while closing in.
                    velocity = Vector3.Lerp(velocity,Vector3.zero,clerp);                        
                    velocity.y=0;
                    Vector3 resultPos = bulletBaseScript.transform.position + velocity*-_fVelocityBuff+ _vtMoveDir * _vtCameraOffPos.z;
                    _camFollowBullet.transform.position = Vector3.Lerp(_camFollowBullet.transform.position, resultPos, _fPercent);
                }

                BulletCameraFOV = Mathf.Lerp(m_fFocusBulletFOV, 60, Mathf.Clamp01(_fPercent));
                _camFollowBullet.transform.rotation = Quaternion.LookRotation(bulletBaseScript.transform.position - _camFollowBullet.transform.position);

            }
            else
            {

                if (!CameraShake() && _bDoLookTargetEvent)
                {
                    _bDoLookTargetEvent = false;
                    bulletBaseScript.CameraLookTargetEvent();
                }

                t += Time.deltaTime;

                // The process finishes once a second has passed after the shake started.
                if (t >= 1f && !m_bFollowComplete)
                {
                    m_bFollowComplete = true;
                }

                _camFollowBullet.transform.LookAt(bulletBaseScript.transform.position);

            }
        }
    }

    public override bool IsProcessFinish()
    {
        return m_bFollowComplete;
    }

}
