/*
 * A rifle with two bolt meshes, where the loaded bullet's model replaces the magazine mesh. SetID
 * matches the base except that both bolts take material 2 and the magazine keeps its own.
 * SetBullet destroys the current magazine, loads the bullet's model prefab, strips it to a plain
 * mesh in the magazine's place on layer "Gun", and then runs the base SetBullet.
 */
using Sniper.FileType.ConfigItem;
using UnityEngine;

public class MosinFinal : GunBase
{
	[Header("Double Bolt")]
	public GameObject m_gBolt01;

	public GameObject m_gBolt02;

	public override void SetID(GunCfgItem gunInfo)
	{
		if (gunInfo == null)
		{
			return;
		}
		m_gunInfo = gunInfo;
		base.gameObject.name = gunName;
		System.Collections.Generic.List<int> matIdList = m_gunInfo.MatIdList;
		System.Collections.Generic.List<Material> list = new System.Collections.Generic.List<Material>();
		for (int i = 0; i < matIdList.Count; i++)
		{
			int key = matIdList[i];
			string name = GameData.Instance().ConfigFileMgr.MaterialCfg.Dict[key].m_Name;
			list.Add(AssetsFileDataMgr.LoadMat(name));
		}
		base.transform.GetComponent<MeshRenderer>().material = list[Mathf.Min(0, list.Count - 1)];
		if (null != m_gBolt01)
		{
			m_gBolt01.GetComponent<MeshRenderer>().material = list[Mathf.Min(2, list.Count - 1)];
		}
		if (null != m_gBolt02)
		{
			m_gBolt02.GetComponent<MeshRenderer>().material = list[Mathf.Min(2, list.Count - 1)];
		}
		if (null != qiangtuo)
		{
			qiangtuo.GetComponent<MeshRenderer>().material = list[Mathf.Min(3, list.Count - 1)];
		}
		list = null;
	}

	public override void SetBullet(BulletBase bulletScript, float antiWind)
	{
		// The parent is read before Destroy, so the new model can take the old magazine's slot.
		Transform parent = magzine.transform.parent;
		parent = magzine.transform.parent;
		Object.Destroy(magzine.gameObject);
		int modelId = bulletScript.m_bulletInfo.m_ModelId;
		BulletBase bulletBase = GenPrefab<BulletBase>(GameData.Instance().ConfigFileMgr.ModelCfg[modelId].m_Name);
		if (null != bulletBase)
		{
			bulletBase.SetID(bulletScript.m_bulletInfo);
			magzine = bulletBase.gameObject;
			magzine.transform.SetParent(parent);
			magzine.transform.localPosition = Vector3.zero;
			magzine.transform.localEulerAngles = Vector3.zero;
			magzine.transform.localScale = Vector3.one;
			Transform child = bulletBase.bulletSlug.transform.GetChild(0);
			// Removes child 0 of the slug from the magazine copy.
			Object.Destroy(child.gameObject);
			// Only the BulletBase component is removed, so the model stays as a plain mesh.
			Object.Destroy(bulletBase);
		}
		Transform[] componentsInChildren = magzine.GetComponentsInChildren<Transform>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			// Layer "Gun" is set on the root and on every child of the new magazine.
			componentsInChildren[i].gameObject.layer = LayerMask.NameToLayer("Gun");
		}
		base.SetBullet(bulletScript, antiWind);
	}

	public override void SetDestory()
	{
		if (null != m_gBolt01)
		{
			m_gBolt01.transform.SetParent(base.transform);
		}
		if (null != m_gBolt02)
		{
			m_gBolt02.transform.SetParent(base.transform);
		}
		// Unlike the base, the magazine is reparented without a null check.
		magzine.transform.SetParent(base.transform);
		Object.Destroy(base.gameObject);
	}

	private T GenPrefab<T>(string pfbName) where T : Component
	{
		// The loaded object is named after its prefab; the result is null if it lacks a T
		// component.
		GameObject gameObject = AssetsFileDataMgr.LoadPfb(pfbName);
		gameObject.name = pfbName;
		return gameObject.GetComponent<T>();
	}
}
