/*
 * Springs the UIScrollView on this object so that a given transform sits at the centre of its
 * panel. Movement is limited to the view's movable axes and clamped against tran_StartPosition.
 */
using UnityEngine;

public class UICenterOnClickSelf : MonoBehaviour {
    
    public Transform tran_StartPosition;		// 移动开始位置

    /// <summary>
    /// 第二种移动方法
    /// </summary>
    public void MovePos(Transform tranPosition)
    {
        if (null == tran_StartPosition)
        {
            return;
        }

        UIScrollView scrollView = gameObject.GetComponent<UIScrollView>();
        Vector3[] corners = scrollView.panel.worldCorners;

        // This is the midpoint of two opposite panel corners. It and the target are both taken
        // into panel-local space, so their difference is how far the panel must shift.
        Vector3 center = (corners[2] + corners[0]) * 0.5f;
        Transform trans = scrollView.panel.cachedTransform;

        Vector3 offset = trans.InverseTransformPoint(tranPosition.position);
        Vector3 toLocalCenter = trans.InverseTransformPoint(center);

        Vector3 fromTo = offset - toLocalCenter;

        if (!scrollView.canMoveHorizontally)
        {
            fromTo.x = 0f;
        }
        if (!scrollView.canMoveVertically)
        {
            fromTo.y = 0f;
        }
        fromTo.z = 0f;

        Vector3 targetPos = trans.localPosition - fromTo;

        if (scrollView.movement == UIScrollView.Movement.Horizontal)
        {
            float start_x = tran_StartPosition.localPosition.x;
            // Horizontal targets stay between start_x and start_x minus the amount by which the
            // content is wider than the clip: content 1000, clip 600 and start 0 give [-400, 0].
            // Other movement only has start_y as a floor.
            float max_x = start_x - (scrollView.bounds.max.x - scrollView.bounds.min.x - scrollView.panel.finalClipRegion.z);

            targetPos.x = Mathf.Clamp(targetPos.x, max_x, start_x);
            targetPos.x = Mathf.Round(targetPos.x);
            targetPos.y = Mathf.Round(targetPos.y);
        }
        else
        {
            float start_y = tran_StartPosition.localPosition.y;

            targetPos.y = Mathf.Clamp(targetPos.y, start_y, float.MaxValue);
            targetPos.x = Mathf.Round(targetPos.x);
            targetPos.y = Mathf.Round(targetPos.y);
        }

        SpringPanel.Begin(scrollView.panel.cachedGameObject, targetPos, 6f);
    }
}
