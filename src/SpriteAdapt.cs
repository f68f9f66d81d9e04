/*
 * Walks up to the nearest ancestor holding a UIPanel and divides this widget's width by that
 * ancestor's local x scale, truncating: width 200 under scale 2 becomes 100.
 */
using UnityEngine;

public class SpriteAdapt : MonoBehaviour {
	
	void Start () {
        AdaptScale();
	}
	
	void AdaptScale() {
        Transform parentObj = transform.parent;
        while (null != parentObj) {
            if (null != parentObj.GetComponent<UIPanel>()) {
                UIWidget selfWidget = transform.GetComponent<UIWidget>();
                if (null != selfWidget) {
                    selfWidget.width = (int)(selfWidget.width / parentObj.localScale.x);
                }
                break;
            }
            parentObj = parentObj.parent;
        }
    }
}
