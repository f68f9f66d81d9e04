// Replaces NGUI's UICenterOnChild (written for this project from its callers): sits on a scroll view's content
// and springs the scroll view so that one child (the one asked for, or the one nearest the middle when the drag
// ends) is in the middle of the clip region; that child is centeredObject.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    const float SpringStrength = 8f;

    UIScrollView mScrollView;
    GameObject mCenteredObject;

    public GameObject centeredObject => mCenteredObject;

    protected UIScrollView scrollView
    {
        get
        {
            if (mScrollView == null && transform.parent != null)
            {
                mScrollView = NGUITools.FindInParents<UIScrollView>(transform.parent);
                if (mScrollView != null) mScrollView.onDragFinished += Recenter;
            }
            return mScrollView;
        }
    }

    protected virtual void OnEnable() { Recenter(); }

    /// <summary>Centers on the active child nearest the middle of the clip region.</summary>
    public void Recenter()
    {
        UIScrollView sv = scrollView;
        if (sv == null) return;
        Vector3 center = RegionCenter(sv.panel);
        Transform closest = null;
        float best = float.MaxValue;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeInHierarchy) continue;
            float d = (t.position - center).sqrMagnitude;
            if (d < best) { best = d; closest = t; }
        }
        if (closest != null) CenterOn(closest);
    }

    /// <summary>Springs the scroll view so that target is in the middle of the clip region.</summary>
    public void CenterOn(Transform target)
    {
        UIScrollView sv = scrollView;
        if (target == null) return;
        mCenteredObject = target.gameObject;
        if (sv == null) return;
        UIPanel panel = sv.panel;
        Transform pt = panel.cachedTransform;
        Vector3 offset = pt.InverseTransformPoint(target.position) - pt.InverseTransformPoint(RegionCenter(panel));
        if (!sv.canMoveHorizontally) offset.x = 0f;
        if (!sv.canMoveVertically) offset.y = 0f;
        offset.z = 0f;
        SpringPanel.Begin(panel.cachedGameObject, pt.localPosition - offset, SpringStrength);
    }

    static Vector3 RegionCenter(UIPanel panel)
    {
        Vector3[] corners = panel.worldCorners;
        return (corners[0] + corners[2]) * 0.5f;
    }
}
