/*
 * Builds and removes crate models for display. GenerateCrate loads the model prefab named by the
 * box's model config and lets the crate set itself up from the box. It then places the crate at
 * the origin of tCrateParent with no rotation and unit scale. DestroyCrate removes it again.
 */
using UnityEngine;
using Sniper.FileType.ConfigItem;


public class UICrateDisplay : MonoBehaviour
{
    
    public Transform tCrateParent;
    public Camera camCrate;

    void Awake()
    {
        // Whatever was assigned to camCrate is replaced by the child "Camera Crate".
        camCrate = transform.Find("Camera Crate").GetComponent<Camera>();
    }

    public CrateBase GenerateCrate(BoxCfgItem boxInfo) 
    {
        // tCrateParent must already be set, since nothing shown here assigns it.
        CrateBase crate = GenPrefab<CrateBase>(GameData.Instance().ConfigFileMgr.ModelCfg[boxInfo.m_ModelId].m_Name);
        crate.SetID(boxInfo);
        crate.transform.SetParent(this.tCrateParent);
        crate.transform.localPosition = Vector3.zero;
        crate.transform.localEulerAngles = Vector3.zero;
        crate.transform.localScale = Vector3.one;

		return crate;
	}
	
	public void DestroyCrate(CrateBase crateScript)
	{
		// Unity's null comparison also skips objects that have already been destroyed.
		if ( null != crateScript )
		{
			Destroy(crateScript.gameObject);
		}
	}

	private T GenPrefab <T>(string pfbName) where T : Component
	{
        GameObject prefab = AssetsFileDataMgr.LoadPfb(pfbName);
		prefab.name = pfbName;
		// The result is null if the prefab lacks T, and GenerateCrate's SetID call would then
		// fail.
		T component = prefab.GetComponent<T>();
		return component;
	}
}
