/*
 * A Unity component that builds a rifle from attachable parts and works out its shooting numbers.
 * Awake makes a hidden smoke effect and an empty muzzle marker under the child named Sight. SetID
 * stores the config item and applies materials, and SetLv picks the index that every per-level
 * list is read with. Each Set* part method reparents its part and recomputes the stat that part
 * feeds. Power, Magazine, MoveBuffByDurationTime and the FOV methods read that shared state later.
 * Power and the level lists need SetID first, and SetMuzzle needs the smoke object from Awake.
 */
using System.Collections.Generic;
using Sniper.FileType.ConfigItem;
using UnityEngine;
using Sniper;

public class GunBase : MonoBehaviour
{
	[Header("Gun Name")]
	public string gunName = string.Empty;

	[Header("Gun Mesh")]
	public GameObject bolt;

	public GameObject magzine;

	public GameObject qiangtuo;

	[Header("Parts Position")]
	public Transform tSightPosition;

	public Transform tCheekpiecePosition;

	public Transform tHandlePosition;

	public Transform tMuzzlePosition;

	[HideInInspector]
	public GameObject muzzle;

	private GameObject bulletSmoke;

	private Sight sight;

	private GameObject gunSight;

	protected GunCfgItem m_gunInfo;

	/// <summary>
	/// FOV that SetSightFovToStand blends toward when the player stops aiming.
	/// </summary>
	public float m_fFovBeforeAim = 8f;

	/// <summary>
	/// Scope FOV in degrees; SetSight and UpdateSight overwrite this default.
	/// </summary>
	public float m_fFovAfterAim = 8f;

	/// <summary>
	/// Multiplier applied by MoveBuffByDurationTime; UpdateCheekpiece lowers it below 1 as
	/// cheekpiece stability rises.
	/// </summary>
	public float m_fPartsMoveStability = 1f;

	protected GameObject bulletShell;

	protected BulletShellFlip bulletShellFlipScript;

	protected Vector3 bulletStartPos;

	protected Quaternion bulletStartRotation;

	public Vector3 bulletShellLocalPos;

	/// <summary>
	/// Stored as a fraction: SetBullet turns an antiWind of 30 into 0.3.
	/// </summary>
	public float m_fAntiWind;

	/// <summary>
	/// Muzzle power, which the Power property adds on top of the level's base power.
	/// </summary>
	public float m_fPartsPower;

	/// <summary>
	/// Index into each per-level list of m_gunInfo; SetLv keeps it at 0 or above.
	/// </summary>
	private int m_Lv;

	/// <summary>
	/// FOV last chosen by SetSightFovToAim, returned by ValidFov.
	/// </summary>
	private float m_fValidFov;

	/// <summary>
	/// These defaults equal what UpdateHandle yields for a HoldStability of 0.
	/// </summary>
	private int _iStep1MoveTime = 5000;

	private int _iStep2MoveTime = 10000;

	private int _iStep3MoveTime = 5000;

	public Vector3 SightCenter
	{
		get
		{
			// Falls back to the Sight child's position, which SetBullet stores in gunSight.
			if (sight == null)
			{
				return gunSight.transform.position;
			}
			return sight.SightCenter;
		}
	}

	public GameObject SightCamera
	{
		get
		{
			if (sight == null)
			{
				return null;
			}
			return sight.SightCamera;
		}
	}

	public Transform MainCameraPosition
	{
		get
		{
			if (null == sight)
			{
				Debug.Log("sight is null !!!");
				return null;
			}
			return sight.MainCameraPosition;
		}
	}

	public string Name
	{
		get
		{
			return gunName;
		}
	}

	public GunCfgItem Properties
	{
		get
		{
			return m_gunInfo;
		}
	}

	public Sight MSight
	{
		get
		{
			return sight;
		}
	}

	public float Power
	{
		get
		{
			// Sums muzzle power and level power; for example, muzzle 10 plus PowerList[2] = 50 at
			// level 2 gives 60.
			return m_fPartsPower + m_gunInfo.PowerList[m_Lv];
		}
	}

	public int Magazine
	{
		get
		{
			// Gives 1 before SetID has supplied a config.
			return (m_gunInfo != null) ? m_gunInfo.MagazineList[m_Lv] : 1;
		}
	}

	public float ValidShootDis
	{
		get
		{
			return m_gunInfo.OffsetStartList[m_Lv];
		}
	}

	public float OverShootDisOff
	{
		get
		{
			return m_gunInfo.OffsetDegreeList[m_Lv];
		}
	}

	public float FovFactor
	{
		get
		{
			return Var.GetFovFactor(m_fFovAfterAim);
		}
	}

	public float SightFov()
	{
		if (MSight != null)
		{
			return MSight.m_fCurFov;
		}
		return 0f;
	}

	public float ValidFov()
	{
		return m_fValidFov;
	}

	private void Awake()
	{
		// Smoke and muzzle marker both hang under this Sight child, so they follow the scope.
		Transform transform = base.transform.Find("Sight");
		Object original = Resources.Load("Pfb/SmokeEffect");
		if (null != original)
		{
			bulletSmoke = Object.Instantiate(original) as GameObject;
			Resources.UnloadUnusedAssets();
			original = null;
			bulletSmoke.transform.SetParent(transform);
			bulletSmoke.transform.localPosition = Vector3.zero;
			bulletSmoke.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			bulletSmoke.transform.localScale = Vector3.one;
			bulletSmoke.SetActive(false);
		}
		else
		{
			Debug.Log("SmokeEffect is null !!!");
		}
		// Empty marker with no renderer; SetMuzzle moves it to the muzzle tip.
		muzzle = new GameObject();
		muzzle.transform.SetParent(transform);
		muzzle.transform.localPosition = Vector3.zero;
		muzzle.transform.localEulerAngles = Vector3.zero;
		muzzle.transform.localScale = Vector3.one;
		muzzle.SetActive(false);
	}

	public virtual void SetBullet(BulletBase bulletScript, float antiWind)
	{
		if (null == bulletScript)
		{
			return;
		}
		// The shell is parented under Sight and hidden; its local start position becomes the start
		// point of the flip that DisplayBulletShell plays.
		bulletScript.SetInitBullet();
		bulletShell = bulletScript.bulletShell;
		gunSight = base.transform.Find("Sight").gameObject;
		bulletShell.transform.parent = gunSight.transform;
		bulletShell.transform.localPosition = bulletShellLocalPos;
		bulletStartPos = bulletShell.transform.localPosition;
		bulletStartRotation = bulletShell.transform.rotation;
		bulletShellFlipScript = bulletShell.GetComponent<BulletShellFlip>();
		bulletShell.SetActive(false);
		m_fAntiWind = antiWind / 100f;
	}

	public virtual void SetSight(Sight sightScript)
	{
		if (null == sightScript)
		{
			Debug.LogError("sightScript is null");
			return;
		}
		sight = sightScript;
		if (null == tSightPosition)
		{
			// With no mount point assigned, the part attaches to the gun root instead.
			tSightPosition = base.transform;
		}
		sightScript.transform.SetParent(tSightPosition);
		sightScript.transform.localPosition = Vector3.zero;
		sightScript.transform.localEulerAngles = Vector3.zero;
		Transform child = sightScript.transform.GetChild(0);
		if (null != child)
		{
			child.transform.localPosition = Vector3.zero;
			child.transform.localEulerAngles = Vector3.zero;
		}
		// Twice atan(0.2/(Zoom*0.95+5)), in degrees. Zoom 0 gives about 4.58° and Zoom 10 gives
		// about 1.58°, so higher zoom narrows the view.
		m_fFovAfterAim = Mathf.Atan(0.2f / (sightScript.Zoom * 0.95f + 5f)) * 360f / Mathf.PI;
	}

	public virtual void UpdateSight(Sight sightScript)
	{
		m_fFovAfterAim = Mathf.Atan(0.2f / (sightScript.Zoom * 0.95f + 5f)) * 360f / Mathf.PI;
	}

	public virtual void SetCheekpiece(Cheekpiece cheekpieceScript)
	{
		if (null == cheekpieceScript)
		{
			return;
		}
		if (null == tCheekpiecePosition)
		{
			tCheekpiecePosition = base.transform;
		}
		cheekpieceScript.transform.SetParent(tCheekpiecePosition);
		cheekpieceScript.transform.localPosition = Vector3.zero;
		cheekpieceScript.transform.localEulerAngles = Vector3.zero;
		Transform child = cheekpieceScript.transform.GetChild(0);
		if (null != child)
		{
			child.transform.localPosition = Vector3.zero;
			child.transform.localEulerAngles = Vector3.zero;
		}
		UpdateCheekpiece(cheekpieceScript);
	}

	public virtual void UpdateCheekpiece(Cheekpiece cheekpieceScript)
	{
		// MoveStability 50 gives 1 - 45/100 = 0.55; at 100 the result is 0.1.
		m_fPartsMoveStability = 1f - cheekpieceScript.MoveStability * 0.9f / 100f;
	}

	public virtual void SetHandle(Handle handleScript)
	{
		if (null == handleScript)
		{
			return;
		}
		if (null == tHandlePosition)
		{
			tHandlePosition = base.transform;
		}
		handleScript.transform.SetParent(tHandlePosition);
		handleScript.transform.localPosition = Vector3.zero;
		handleScript.transform.localEulerAngles = Vector3.zero;
		Transform child = handleScript.transform.GetChild(0);
		if (null != child)
		{
			child.transform.localPosition = Vector3.zero;
			child.transform.localEulerAngles = Vector3.zero;
		}
		UpdateHandle(handleScript);
	}

	public virtual void UpdateHandle(Handle handleScript)
	{
		int num = 5000;
		int num2 = 10000;
		int num3 = 5000;
		// HoldStability 20 gives step times of 7000, 9000 and 4000, which delays the first
		// movement penalty and shortens the middle stage.
		_iStep1MoveTime = num + handleScript.HoldStability * 100;
		_iStep2MoveTime = num2 - handleScript.HoldStability * 50;
		_iStep3MoveTime = num3 - handleScript.HoldStability * 50;
	}

	public virtual void SetMuzzle(Muzzle muzzleScript)
	{
		if (null == muzzleScript)
		{
			return;
		}
		if (null == tMuzzlePosition)
		{
			tMuzzlePosition = base.transform;
		}
		muzzleScript.transform.SetParent(tMuzzlePosition);
		muzzleScript.transform.localPosition = Vector3.zero;
		muzzleScript.transform.localEulerAngles = Vector3.zero;
		Transform child = muzzleScript.transform.GetChild(0);
		if (null != child)
		{
			child.transform.localPosition = Vector3.zero;
			child.transform.localEulerAngles = Vector3.zero;
		}
		// Muzzle marker and smoke move to the attached muzzle's tip, so every muzzle fires its
		// smoke from its own end.
		Transform transform = muzzle.transform;
		Vector3 position = muzzleScript.tMuzzlePosition.position;
		bulletSmoke.transform.position = position;
		transform.position = position;
		m_fPartsPower = muzzleScript.Power;
	}

	public virtual void UpdateMuzzle(Muzzle muzzleScript)
	{
		m_fPartsPower = muzzleScript.Power;
	}

	public virtual void SetID(int id)
	{
		SetID(GameData.Instance().ConfigFileMgr.GunCfg.Dict[id]);
	}

	public virtual void SetID(GunCfgItem gunInfo)
	{
		if (gunInfo == null)
		{
			return;
		}
		m_gunInfo = gunInfo;
		base.gameObject.name = gunName;
		// Materials are used in config order: 0 for the body, 1 for the magazine, 2 for the bolt,
		// 3 for qiangtuo. Mathf.Min clamps to the last one, so with two materials the bolt and
		// qiangtuo both take index 1.
		List<int> matIdList = m_gunInfo.MatIdList;
		List<Material> list = new List<Material>();
		for (int i = 0; i < matIdList.Count; i++)
		{
			int key = matIdList[i];
			string name = GameData.Instance().ConfigFileMgr.MaterialCfg.Dict[key].m_Name;
			list.Add(AssetsFileDataMgr.LoadMat(name));
		}
		base.transform.GetComponent<MeshRenderer>().material = list[Mathf.Min(0, list.Count - 1)];
		if (magzine != null)
		{
			magzine.GetComponent<MeshRenderer>().material = list[Mathf.Min(1, list.Count - 1)];
		}
		if (bolt != null)
		{
			bolt.GetComponent<MeshRenderer>().material = list[Mathf.Min(2, list.Count - 1)];
		}
		if (qiangtuo != null)
		{
			qiangtuo.GetComponent<MeshRenderer>().material = list[Mathf.Min(3, list.Count - 1)];
		}
		list = null;
	}

	public virtual void SetLv(int lv)
	{
		m_Lv = Mathf.Max(lv, 0);
	}

	public virtual void SetDestory()
	{
		// Bolt and magazine are pulled back under the root first, so destroying the root takes
		// them with it.
		if (bolt != null)
		{
			bolt.transform.SetParent(base.transform);
		}
		if (magzine != null)
		{
			magzine.transform.SetParent(base.transform);
		}
		Object.Destroy(base.gameObject);
	}

	public float MoveBuffByDurationTime(int durationTime)
	{
		float num = 1f;
		// Below step1 gives 1; at or past step1+step2 gives 2; anything between gives 1.25. With
		// default step times, 3000 gives 1, 8000 gives 1.25 and 15000 gives 2, and a stability of
		// 0.55 turns that 2 into 1.1.
		num = ((durationTime < _iStep1MoveTime) ? 1f : ((durationTime >= _iStep2MoveTime + _iStep1MoveTime) ? 2f : 1.25f));
		return num * m_fPartsMoveStability;
	}

	public void OnShoot(float speed = 1f, bool playMuzzle = true)
	{
		// Recoil runs before shell ejection, and both use the same speed.
		DisplayRecoil(speed);
		DisplayBulletShell(speed);
	}

	protected virtual void DisplayBulletShell(float speed)
	{
		if (!(bulletShellFlipScript != null))
		{
			return;
		}
		Debug.Log("DisplayBulletShell");
		bulletShell.SetActive(true);
		// The landing point lies 0.2 to 0.4 units to the camera's right, since Random.Range(0, 5)
		// returns an int from 0 to 4, and then 0.3 down. The arc's midpoint is raised 0.2 to 0.4
		// above the shell.
		Vector3 vector = bulletShell.transform.position + GameMgr.Instance.MainCamCtl.transform.right * (Random.Range(0, 5) * 0.05f + 0.2f);
		Vector3 vector2 = vector + Vector3.down * 0.3f;
		Vector3 b = (bulletShell.transform.position + vector2) / 2f;
		b.y = (bulletShell.transform.position + Vector3.up * (Random.Range(0, 5) * 0.05f + 0.2f)).y;
		bulletShellFlipScript.StartFlip(bulletStartPos, b, vector2, speed);
	}

	protected void DisplayRecoil(float speed)
	{
	}

	public void SetSightFovToAim(float dis)
	{
		float standardFovByDis = Var.GetStandardFovByDis(dis);
		// The larger of scope FOV and distance FOV wins, so aiming never zooms tighter than the
		// distance allows.
		if (m_fFovAfterAim < standardFovByDis)
		{
			m_fValidFov = standardFovByDis;
			MSight.SetFov(standardFovByDis);
		}
		else
		{
			m_fValidFov = m_fFovAfterAim;
			MSight.SetFov(m_fFovAfterAim);
		}
	}

	public void SetSightFovToStand()
	{
		// Moves 40% from aim FOV toward stand FOV; an aim FOV of 1.58 and a stand FOV of 8 give
		// about 4.15.
		MSight.SetFov(Mathf.Lerp(m_fFovAfterAim, m_fFovBeforeAim, 0.4f));
	}

	public void SetRecusivelyLayer(int layer)
	{
		// Starts at the gun's grandparent, so the gun must sit two levels deep, and its siblings
		// under that node change layer too.
		RecursivelyLayer(base.transform.parent.parent, layer);
	}

	private void RecursivelyLayer(Transform trs, int layer)
	{
		// Depth-first; each object is set before its children.
		trs.gameObject.layer = layer;
		int childCount = trs.childCount;
		for (int i = 0; i < childCount; i++)
		{
			Transform child = trs.GetChild(i);
			RecursivelyLayer(child, layer);
		}
	}

	public void SetBulletSmokeActive(bool isActive)
	{
		bulletSmoke.SetActive(isActive);
	}
}
