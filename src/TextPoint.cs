/*
 * Shows a text string on one of two child variants, Down or Up, found under a "Container" child,
 * and hides the other variant. Each variant's transform, "Floor" sprite and "Info" label are
 * looked up the first time they are needed and kept in fields, so later calls skip the Find calls.
 */
using UnityEngine;

public class TextPoint : MonoBehaviour {
	public enum PointDir{
		Down,
		Up,
	}

	private Transform tDown;
	private Transform tUp;
	private UISprite sprFloorDown;
	private UISprite sprFloorUp;
	private UILabel  labInfoDown;
	private UILabel  labInfoUp;

	private UISprite sprFloor;
	private UILabel  labInfo;

	public void SetTextInfo(PointDir pointDir, string strTextInfo){
		if(null == tDown){
			Transform t1 = gameObject.transform.Find("Container");
			tDown = t1.Find("Down");
		}

		if(null == tUp){
			Transform t2 = gameObject.transform.Find("Container");
			tUp = t2.Find("Up");
		}

		switch(pointDir)
		{
		case PointDir.Down:
			if(null == sprFloorDown ||
		   		null == labInfoDown){
				sprFloorDown = tDown.Find("Floor").GetComponent<UISprite>();
				labInfoDown = tDown.Find("Info").GetComponent<UILabel>();
			}
			sprFloor = sprFloorDown;
			labInfo = labInfoDown;
			break;
		case PointDir.Up:
			if(null == sprFloorUp ||
				null == labInfoUp){
				sprFloorUp = tUp.Find("Floor").GetComponent<UISprite>();
				labInfoUp = tUp.Find("Info").GetComponent<UILabel>();
			}
			sprFloor = sprFloorUp;
			labInfo = labInfoUp;

			break;
		}
			
		// The variant matching pointDir is shown and the other is hidden, even if the other was
		// shown by an earlier call.
		NGUITools.SetActive(tDown.gameObject, PointDir.Down == pointDir);
		NGUITools.SetActive(tUp.gameObject, PointDir.Up == pointDir);

		// If the chosen variant has no UILabel on its Info child, the text goes to a UILabel on
		// this object instead.
		if(null == labInfo)
		{
			labInfo = gameObject.GetComponent<UILabel>();
		}

		labInfo.text = strTextInfo;
	}

	public void ShowTextPoint(){
		BubbleTools.SetActive (gameObject, true, true, false);
	}

	public void HideTextPoint(){
		BubbleTools.SetActive (gameObject, false, false, false);
	}
}
