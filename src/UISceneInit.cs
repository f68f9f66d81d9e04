/*
 * Opens the stage-choosing panel in Panel mode when the scene starts.
 */
using UnityEngine;
		
public class UISceneInit : MonoBehaviour
{
	void Start()
	{
		UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIChooseStage, UIMgr.UIPanelMode.Panel);
	}
}
