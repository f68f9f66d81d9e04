/*
 * Runs the camera for a slow-motion shot as a per-frame state machine. Reset computes the flight
 * direction, two path thresholds and a time scale. CameraMove then aims at the muzzle and releases
 * the bullet, waits for it to pass the first threshold, then jumps it near the end and follows it
 * to impact. It stares with shake for 1.5 seconds and finishes. Timing uses realtimeSinceStartup,
 * so camera progress does not depend on the TimeMgr scale it changes. The optional handlers fire
 * when the bullet is released and when it stops.
 */
using System;
using UnityEngine;
using Sniper.Mgr;
using System.Timers;


public class CamMoveProcessSlow : ProcessFactoryBase
	{
    private Action BeginMoveHandlerEvent;
    private Action EndMoveHandlerEvent;

    /// <summary>发射力度</summary>
    private float power;

    /// <summary>
    /// CameraMove moves through focus, set position, look at hit, stare, and complete, in that
    /// order. IsProcessFinish is true only at complete.
    /// </summary>
    private enum EuFollowStep
    {
        eu_focus_send_bullet = 0,
        eu_set_camera_pos_and_euler,
        eu_look_bullet_hit_target,
        eu_follow_complete,
        eu_stare,
        eu_default,
    };

    #region 飞行参数

        //1步 距离
        private float bulletMoveDisDurationStep1 = 0.6f;
        //2步 距离
        private float bulletMoveDisDurationStep2 = 3f;

        /// <summary>
        /// This is the unit direction from the camera start to the hit point.
        /// </summary>
        private Vector3 _vtMoveDir;
        private Vector3 dir2;
        
        //1步 比例
        private float step1Percent;

        //1步 相机位置
        public float step1CameraVertiOff = 0.75f;
        private Vector3 step1CamPos;

        //2步 比例
        private float step2Percent;

        //2步 相机位置
        private Vector3 stepCamPos;

        //子弹飞行时相机相对子弹的最终位置
        private Vector3 cameraRelaBulletPos = new Vector3(0.119f, -0.526f, 0.04886f);
        /// <summary>
        /// This is the camera offset, in the bullet's local space, used right after the bullet is
        /// jumped ahead.
        /// </summary>
        private Vector3 localPos2 = new Vector3(0.2f, -3f, 0.2f);

        //控制器
        private float _fBeginTime;

        //发射子弹
        private bool _bSendBullet;

        //计算过程比例
        private float _fPercent;

        private EuFollowStep m_euFollowStep;
    #endregion

    float timeScale;

    float testFlyBeginTime;

	/// <summary>
	/// Both handlers may be null; the calls later check for null before firing.
	/// </summary>
	public CamMoveProcessSlow (Camera bulletCam , float powerPercent, Action BulletBeginMoveHandler=null, Action BulletEndMoveHandler=null) : base(bulletCam)
	{
        power = powerPercent;

        if (BulletBeginMoveHandler != null)
        {
            BeginMoveHandlerEvent = BulletBeginMoveHandler;
        }

        if (BulletEndMoveHandler != null)
        {
            EndMoveHandlerEvent = BulletEndMoveHandler;
        }
	}

    /// <summary>
    /// 重置
    /// </summary>
    public override void Reset(Vector3 camStartPos, Vector3 hitPos, BulletBase bulletScript)
    {
        bulletBaseScript = bulletScript;
        // The bullet stays inactive until the focus step passes 0.2, and the follow camera is
        // detached from its parent.
        bulletBaseScript.gameObject.SetActive(false);
        _camFollowBullet.transform.parent = null;

        #region 数据重置
        _vtMoveDir = hitPos - camStartPos;
        float distance = _vtMoveDir.magnitude;  
        // If hitPos equals camStartPos, distance is 0 and the direction becomes NaN.
        _vtMoveDir = _vtMoveDir / distance;
        // This gives the path fraction equal to 0.6 units, and step2Percent places the jump 3
        // units short of the end. With distance 300 these are 0.002 and 0.99.
        step1Percent = (bulletMoveDisDurationStep1 / distance);
        // This is a horizontal vector built from -z and -x. For example, a direction of (0,0,1)
        // gives (-1,0,0), the side the camera swings to.
        dir2 = new Vector3(-_vtMoveDir.z, 0, -_vtMoveDir.x).normalized;

        _fBeginTime = Time.realtimeSinceStartup;
        _fPercent = 0;
        _bSendBullet = true;

        //计算步骤2 的常量数据
        step2Percent = 1 - (bulletMoveDisDurationStep2 / distance);
        #endregion

        m_euFollowStep = EuFollowStep.eu_focus_send_bullet;

        //子弹命中过程
        float fTotalMoveDis = (bulletMoveDisDurationStep2 + bulletMoveDisDurationStep1);
        float fBulletFlySpeed = 1f/(10f * BulletBase.CalSpeedFactor(5f, power));
        float fBulletFlySpeed2 = 1f / (10f * BulletBase.CalSpeedFactor(distance, power));
        // fTotalMoveDis cancels out, so this equals 0.1 * 5 / distance * fBulletFlySpeed2 /
        // fBulletFlySpeed. With equal speed factors and distance 50, that is 0.01.
        timeScale = 0.1f / (fBulletFlySpeed / 5f * fTotalMoveDis) * (fBulletFlySpeed2 / distance * fTotalMoveDis);
        testFlyBeginTime = Time.realtimeSinceStartup;

        BulletCameraFOV = 60;
    }

    public override bool IsProcessFinish()
    {
        return (m_euFollowStep == EuFollowStep.eu_follow_complete );
    }

    // 投射物移动过程中，每帧要干的活儿
    public override void CameraMove()
    {
        switch (m_euFollowStep)
        {
            case EuFollowStep.eu_focus_send_bullet:

                // Progress runs at 0.75 per real second, reaching 1 after about 1.33 s. The bullet
                // is released once, at about 0.27 s, when the slow time scale is applied and the
                // begin handler fires.
                float percent = (Time.realtimeSinceStartup - _fBeginTime) * 0.75f;

                if (percent >= 1)
                {
                    percent = 1;
                    m_euFollowStep = EuFollowStep.eu_set_camera_pos_and_euler;
                }
                else if (percent > 0.2f && _bSendBullet )
                {                    
                    TimeMgr.Instance.TimeScale = timeScale;
                    bulletBaseScript.gameObject.SetActive(true);
                    _bSendBullet = false;

                    if(BeginMoveHandlerEvent != null)
                    {
                        BeginMoveHandlerEvent();
                    }
                }

                //1步骤 相机位置与角度
                
				_camFollowBullet.transform.position = bulletBaseScript.StartMovePos + Vector3.Lerp(_vtMoveDir, dir2, percent) * step1CameraVertiOff;
                // The camera swings from the flight direction toward dir2 at up to 0.75 units from
                // the start point. It looks at a target that slides 0.2 units down the path.
                Vector3 targetPos = Vector3.Lerp(bulletBaseScript.StartMovePos, bulletBaseScript.StartMovePos + _vtMoveDir * 0.2f, percent);
                _camFollowBullet.transform.LookAt(targetPos);
				break;

            case EuFollowStep.eu_set_camera_pos_and_euler:

				//比例大于 指定值时   相机和子弹分离
				if (bulletBaseScript.BulletMovePercent > step1Percent )
                {
                    // Past the first threshold, the bullet is teleported to the second threshold.
                    // The camera is placed behind it and the time scale is halved.
                    bulletBaseScript.BulletMovePercent = step2Percent;
                    //子弹的位置
                    bulletBaseScript.transform.position = Vector3.Lerp(bulletBaseScript.StartMovePos ,bulletBaseScript.EndMovePos , step2Percent);

                    //相机的位置
                    _camFollowBullet.transform.position = bulletBaseScript.transform.TransformPoint(localPos2);
                    _camFollowBullet.transform.LookAt(bulletBaseScript.transform.position);

                    m_euFollowStep = EuFollowStep.eu_look_bullet_hit_target;
                    _fBeginTime = Time.realtimeSinceStartup; 

                    TimeMgr.Instance.TimeScale = timeScale/2;
                }
				break;

            case EuFollowStep.eu_look_bullet_hit_target:
				// Once the bullet stops, the stare begins: shake is set up from the current pose,
				// normal time is restored, and the end handler fires.
				if (false == bulletBaseScript.IsBulletMoving)
				{
					m_euFollowStep = EuFollowStep.eu_stare;
                    InitShakeData(_camFollowBullet.transform.position, _camFollowBullet.transform.forward);
                    _fBeginTime = Time.realtimeSinceStartup;

					TimeMgr.Instance.ResetTimeScale();

                    if(EndMoveHandlerEvent != null)
                    {
                        EndMoveHandlerEvent();
                    }
				}
				else
				{
				    // This is seconds spent in this step, used as the Lerp factor. Lerp clamps at
				    // 1, so the camera reaches its offset behind the bullet after one real second.
				    _fPercent = Time.realtimeSinceStartup - _fBeginTime;

                    // A squared distance under 7, which is within about 2.65 units of the end,
                    // restores normal time before impact.
                    if (NetHelper.VectorMagnitudeSquare(bulletBaseScript.transform.position - bulletBaseScript.EndMovePos) < 7f)
                    {
                        TimeMgr.Instance.ResetTimeScale();
                    }

                    Vector3 vtPos = bulletBaseScript.transform.TransformPoint(cameraRelaBulletPos);
                    _camFollowBullet.transform.position = Vector3.Lerp(_camFollowBullet.transform.position, vtPos, _fPercent);
                    _camFollowBullet.transform.LookAt(bulletBaseScript.transform.position);
                }

				break;

            case EuFollowStep.eu_stare:
                // After 1.5 real seconds the process completes and the bullet is told the camera
                // is looking at the target. CameraShake still runs on that frame.
                if ( Time.realtimeSinceStartup - _fBeginTime > 1.5f)
                {
                    m_euFollowStep = EuFollowStep.eu_follow_complete;
                    TimeMgr.Instance.ResetTimeScale();
                    bulletBaseScript.CameraLookTargetEvent();
                }
                CameraShake();


				break;

			default:
				break;
		}
    }
}
