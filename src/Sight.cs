/*
 * A weapon sight part. SetID loads materials from configuration and, for magnified types, shows
 * the plain lens meshes and hides the target arrow. SetSightCamera then builds a camera under the
 * sight centre that renders into a texture shown on the lens, swapping the plain lenses for that
 * lens and a crosshair. Each LateUpdate, once that camera exists, the camera is turned along the
 * line from the main camera through the sight centre and, while aiming, an arrow is rotated
 * towards the wanted target direction.
 */
using UnityEngine;
using Sniper.FileType.ConfigItem;
using System;

public class Sight : PartBase
{
    /// <summary>
    /// Only Double, Quadrupled and Eightfold get lens meshes, the arrow and a sight camera; Single
    /// receives only the body material.
    /// </summary>
    public enum SightType
    {
        //倍镜参数
        Single,
        Double,
        Quadrupled,
        Eightfold
    }
    public SightType Type;

    private GameObject gSightLenNear = null;
    private GameObject gSightLenFar = null;
    private GameObject gSightLen = null;
    private GameObject gCrosshair = null;

     GameObject sightCamera = null;
     GameObject sightCenter = null;

    /// <summary>
    /// Falls back to the centre object until SetSightCamera has created a camera, and is null if
    /// neither has been set.
    /// </summary>
    public GameObject SightCamera { get { return sightCamera == null ? sightCenter : sightCamera; } }
    public Vector3 SightCenter
    {
        get
        {
            if (sightCenter == null)
            {
                // Looked up once under the model root and cached for later reads.
                sightCenter = mTran.Find("SightCenter").gameObject;
            }

            return sightCenter.transform.position;
        }
    }


    /// <summary>
    /// The first child is the model root; every Find in this class searches beneath it.
    /// </summary>
    public Transform mTran
    {
        get
        {
            if (null == tran)
            {
				tran = this.transform.GetChild (0);
            }

            return tran;
        }
    }

    Transform tArrowTarget;
    Transform tran;
    Transform mainCameraPosition;
    public Transform MainCameraPosition
    {
        get
        {
            if (null == mainCameraPosition)
            {
                mainCameraPosition = mTran.Find("MainCameraPosition");
            }

            // Still null means the child is absent: a log line is written, null is returned and
            // the lookup repeats on the next access.
            if (null == mainCameraPosition)
            {
                Debug.Log("mainCameraPosition is null !!!");
            }

            return mainCameraPosition;
        }
    }

	SightCfgItem m_sightInfo = null;

    public SightCfgItem Properties
    {
        get { return m_sightInfo; }
    }

    public int Zoom
    {
        get
        {
            // Zoom comes from ZoomList at index m_Lv, or 1 when no config has been set.
            return m_sightInfo == null ? 1 : m_sightInfo.ZoomList[m_Lv];
        }
    }

    void LateUpdate()
    {
        // Nothing runs until a sight camera exists, so Single sights never update here;
        // SetSightCamera also disables this component.
        if (null != sightCamera && null != GameMgr.Instance && null != GameMgr.Instance.MainCamCtl)
        {
            Vector3 dirCamTargeet = SightCenter - GameMgr.Instance.MainCamCtl.transform.position;
            // Aiming the camera along main camera to sight centre makes the lens image follow the
            // shooter's line of sight.
            sightCamera.transform.forward = dirCamTargeet.normalized;

            // update aim target arrow
            if (GameMgr.Instance.playerMgr.curState == AnimFSM.AnimState.Aimming)
            {
                // The arrow is visible only while m_AimTargetStatus is false, and SetActive is
                // called only when the current state differs.
                if (NGUITools.GetActive(tArrowTarget.gameObject) != !GameMgr.Instance.MainCamCtl.m_AimTargetStatus)
                {
                    NGUITools.SetActive(tArrowTarget.gameObject, GameMgr.Instance.MainCamCtl.m_AimTargetStatus ? false : true);
                }

                if (!GameMgr.Instance.MainCamCtl.m_AimTargetStatus)
                {
                    float distTargetDst;
                    Vector3 wantedDir = GameMgr.Instance.TargetMgr.GetWantedDir(GameMgr.Instance.MainCamCtl.transform.position, dirCamTargeet, 0, out distTargetDst);
                    // The wanted direction is moved into the local space of m_TPlayerDir, whose x
                    // and y serve as a 2D screen direction.
                    Vector3 screenDirVet = GameMgr.Instance.m_TPlayerDir.InverseTransformDirection(wantedDir);

                    // Angle from +x is 0 to 180 and is negated when over 90° from +y, e.g. (0,-1)
                    // gives 90 then -90, covering the full circle.
                    float angl = Vector2.Angle(new Vector2(1, 0), screenDirVet);
                    angl = Vector2.Angle(new Vector2(0, 1), screenDirVet) > 90 ? -angl : angl;
                    tArrowTarget.localEulerAngles = new Vector3(0, 0, angl);
                }
            }
            else
            {
                // Outside the aim state the arrow is hidden.
                if (tArrowTarget.gameObject.activeInHierarchy)
                {
                    NGUITools.SetActive(tArrowTarget.gameObject, false);
                }
            }
        }
    }

    public override void SetID(int partID)
    {
        // Resolves the id through the sight config table and passes the entry to the typed
        // overload.
        var item = GameData.Instance().ConfigFileMgr.SightCfg[partID];

        this.SetID(item);
    }

    public void SetID(SightCfgItem sightInfo)
    {
        // Stored first so Zoom and Properties reflect the new entry before materials are applied.
        m_sightInfo = sightInfo;
        this.SetID<SightCfgItem>(m_sightInfo);
    }

    protected override void SetID<T>(T partInfo)
    {
        // Null part info returns before any lookup, leaving materials and child objects unchanged.
        if (partInfo == null)
        {
            return;
        }

        int matID = partInfo.m_MatId;
        string strMat = GameData.Instance().ConfigFileMgr.MaterialCfg.Dict[matID].m_Name;
        Material mat = AssetsFileDataMgr.LoadMat(strMat);
        mTran.Find("Sight").GetComponent<MeshRenderer>().material = mat;

        // Magnified types start with the plain lens meshes visible and the render lens and
        // crosshair hidden until SetSightCamera swaps them.
        if (this.Type == Sight.SightType.Double
            || this.Type == Sight.SightType.Quadrupled
            || this.Type == Sight.SightType.Eightfold)
        {
            gSightLenNear = mTran.Find("SightLenNear").gameObject;
            gSightLenFar = mTran.Find("SightLenFar").gameObject;
            gSightLen = mTran.Find("SightLen").gameObject;
            gCrosshair = mTran.Find("Crosshair").gameObject;

            NGUITools.SetActive(gSightLenNear,true);
            NGUITools.SetActive(gSightLenFar, true);
            NGUITools.SetActive(gSightLen,false);
            NGUITools.SetActive(gCrosshair,false);

            //aim target arrow
            this.tArrowTarget = mTran.Find("ArrowTarget");
            NGUITools.SetActive(this.tArrowTarget.gameObject,false);

            // Only a SightCfgItem carries a lens material id; other part info types leave the lens
            // meshes' material as it was.
            SightCfgItem data = partInfo as SightCfgItem;
            if (null != data)
            {
                strMat = GameData.Instance().ConfigFileMgr.MaterialCfg.Dict[data.m_LensMatId].m_Name;
                mat = AssetsFileDataMgr.LoadMat(strMat);
                gSightLenNear.GetComponent<MeshRenderer>().material = mat;
                gSightLenFar.GetComponent<MeshRenderer>().material = mat;
            }
        }
    }


    public void SetSightCamera()
    {
        // Runs only once: a camera already made, or a Single sight, makes later calls do nothing.
        if (null == sightCamera)
        {
            if (this.Type == SightType.Double
                || this.Type == SightType.Quadrupled
                || this.Type == SightType.Eightfold)
            {
                sightCamera = AssetsFileDataMgr.LoadPfb("SightCam");

                // Reading SightCenter fills the sightCenter field before SetParent uses it.
                sightCamera.transform.position = SightCenter;
                sightCamera.transform.SetParent(sightCenter.transform);
                sightCamera.transform.localEulerAngles = Vector3.zero;
                // A narrow 8° field of view is the starting magnification; SetFov can change it
                // later.
                sightCamera.camera.fieldOfView = 8.0f;
                // Both the camera and this component start disabled, so LateUpdate stays idle
                // until something enables it again.
                sightCamera.camera.enabled = false;
                this.enabled = false;

                // A fresh copy of the lens material receives this sight's render texture.
                Material mat = UnityEngine.Object.Instantiate(AssetsFileDataMgr.LoadMat("SightLenMat")) as Material;

                CameraTargetTexture cameraTex = mTran.Find("CameraTargetTexture").GetComponent<CameraTargetTexture>();
                cameraTex.SetCamera(sightCamera.camera);
                cameraTex.SetCameraClearFlags(CameraClearFlags.Skybox);
                gSightLen.GetComponent<MeshRenderer>().material = mat;
                gSightLen.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", cameraTex.m_RenerTexture);

                NGUITools.SetActive(gSightLenNear, false);
                NGUITools.SetActive(gSightLenFar, false);
                NGUITools.SetActive(gSightLen, true);
                NGUITools.SetActive(gCrosshair, true);
            }
        }
    }

    public void SetFov(float fov)
    {
        // The value is stored even without a camera, and SetSightCamera does not reapply it,
        // resetting the view to 8°.
        m_fCurFov = fov;
        if(sightCamera && sightCamera.camera)
        {
            sightCamera.camera.fieldOfView = fov;
        }
        
    }


    public float m_fCurFov;
}
