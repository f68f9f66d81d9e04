/*
 * Makes a scroll view's world scale uniform, using its scale along the scroll axis. It then
 * adjusts the panel clipping and the children so their visible size stays as before. Start runs
 * this once; when no UIScrollView exists or movement is neither vertical nor horizontal, it only
 * logs an error.
 */
using UnityEngine;

public class SubPanelPosition : MonoBehaviour {

	void Start () {
        UIScrollView scrollView = transform.GetComponent<UIScrollView>();
        float itemRatio = 1;
        if (scrollView && scrollView.movement == UIScrollView.Movement.Vertical) {
            itemRatio = transform.lossyScale.y;
        }
        else if (scrollView && scrollView.movement == UIScrollView.Movement.Horizontal) {
            itemRatio = transform.lossyScale.x;
        }
        else {
            Debug.LogError("Unsupported UIScrollView Movement");
            return;
        }
        // With a local scale of one, world scale (2, 0.5, 1) scrolling vertically gives itemRatio
        // 0.5 and local scale (0.25, 1, 0.5).
        transform.localScale = new Vector3(itemRatio / transform.lossyScale.x,
            itemRatio / transform.lossyScale.y, itemRatio / transform.lossyScale.z);

        UIPanel panel = transform.GetComponent<UIPanel>();
        panel.baseClipRegion = new Vector4(panel.baseClipRegion.x / transform.localScale.x,
            panel.baseClipRegion.y / transform.localScale.y, panel.baseClipRegion.z / transform.localScale.x,
            panel.baseClipRegion.w / transform.localScale.y);
        panel.clipOffset = new Vector2(panel.clipOffset.x / transform.localScale.x,
            panel.clipOffset.y / transform.localScale.y);

        //子对象统一恢复成原始大小
        for (int i = 0; i < transform.childCount; i++) {
            // Child world scale returns to what it would be under a unit scale here: 1 / 0.25 = 4
            // on x cancels the 0.25.
            transform.GetChild(i).localScale = new Vector3(1 / transform.localScale.x,
                1 / transform.localScale.y, 1 / transform.localScale.z);
        }
    }

}
