/*
 * Loads scene UI displays by type name, parents them under this object and stacks them 100 units
 * apart vertically. The static instance is set in Awake, and the weapon display is loaded at the
 * same time. The crate and match-field displays load on first access through their properties.
 */
using UnityEngine;

/// <summary>
/// 管理场景ui的开启和关闭
/// </summary>
public class UISceneMgr : MonoBehaviour
{
	public enum UISceneType
	{
        UIWeaponDisplay = 1,
        UICrateDisplay = 2,
        UIMatchFieldDisplay = 3,
    }

	/// <summary>
	/// Null until Awake runs.
	/// </summary>
	static UISceneMgr instance;
	public static UISceneMgr Instance {
		get{ return instance; }
	}

    UIWeaponDisplay uiWeaponDisplay;
    public UIWeaponDisplay m_uiWeaponDisplay{
        get {
            if(null == uiWeaponDisplay)
                uiWeaponDisplay = EnablePanel(UISceneType.UIWeaponDisplay).GetComponent<UIWeaponDisplay>();
            return uiWeaponDisplay;
            }
    }

    UICrateDisplay uiCrateDisplay;
    public UICrateDisplay m_uiCrateDisplay {
        get {
            if (null == uiCrateDisplay)
                uiCrateDisplay = EnablePanel(UISceneType.UICrateDisplay).GetComponent<UICrateDisplay>();
            return uiCrateDisplay;
        }
    }

    UIMatchFieldDisplay uiMatchFieldDisplay;
    public UIMatchFieldDisplay m_uiMatchFieldDisplay {
        get {
            if (null == uiMatchFieldDisplay)
                uiMatchFieldDisplay = EnablePanel(UISceneType.UIMatchFieldDisplay).GetComponent<UIMatchFieldDisplay>();
            return uiMatchFieldDisplay;
        }
    }

    void Awake()
	{
		instance = this;
        uiWeaponDisplay = EnablePanel(UISceneType.UIWeaponDisplay).GetComponent<UIWeaponDisplay>();
    }

	/// <summary>
	/// Loads the asset named after the enum value and parents it here with identity rotation and
	/// scale; a null load is returned unchanged. The weapon display sits at the origin, the crate
	/// display at y = -100 and the match-field display at y = -200.
	/// </summary>
	public GameObject EnablePanel(UISceneType type)
	{
		GameObject gObj = AssetsFileDataMgr.LoadUIAsset(type.ToString());
		if(null != gObj)
		{
			gObj.transform.SetParent(transform);
			gObj.transform.localEulerAngles = Vector3.zero;
			gObj.transform.localScale = Vector3.one;
			switch(type)
			{
                case UISceneType.UIWeaponDisplay:
                    gObj.transform.localPosition = Vector3.zero;
                    break;
                case UISceneType.UICrateDisplay:
                    gObj.transform.localPosition = new Vector3(0,-100,0);
                    break;
                case UISceneType.UIMatchFieldDisplay:
                    gObj.transform.localPosition = new Vector3(0, -200, 0);
                    break;
            }
		}
		return gObj;
	}
}
