// Replaces NGUI's UIPanel (written for this project from its callers): a group of widgets with a depth, an alpha
// and a clip region. A scroll view moves its panel's transform and shifts clipOffset the other way, so the
// region on screen stays while the content moves (finalClipRegion is the region in the panel's local space).
using UnityEngine;

public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    public int depth;
    public bool widgetsAreStatic;
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    public Vector2 clipSoftness = new Vector2(4f, 4f);
    public Vector4 baseClipRegion = new Vector4(0f, 0f, 720f, 1280f);
    public OnClippingMoved onClipMove;

    float mAlpha = 1f;
    Vector2 mClipOffset;

    public override float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }

    public Vector2 clipOffset
    {
        get => mClipOffset;
        set
        {
            if (mClipOffset == value) return;
            mClipOffset = value;
            onClipMove?.Invoke(this);
        }
    }

    public Vector4 finalClipRegion =>
        new Vector4(baseClipRegion.x + mClipOffset.x, baseClipRegion.y + mClipOffset.y, baseClipRegion.z, baseClipRegion.w);

    public override Vector3[] worldCorners
    {
        get
        {
            Vector4 r = finalClipRegion;
            float hw = r.z * 0.5f, hh = r.w * 0.5f;
            return Corners(r.x - hw, r.y - hh, r.x + hw, r.y + hh);
        }
    }

    /// <summary>Moves target (in this panel) back inside the clip region if its widgets stick out.</summary>
    public void ConstrainTargetToBounds(Transform target, bool immediate)
    {
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, target, false);
        Vector4 r = finalClipRegion;
        Vector3 offset = Vector3.zero;
        float hw = r.z * 0.5f, hh = r.w * 0.5f;
        offset.x = Fit(b.min.x, b.max.x, r.x - hw, r.x + hw, true);
        offset.y = Fit(b.min.y, b.max.y, r.y - hh, r.y + hh, false);
        if (offset.sqrMagnitude < 0.0001f) return;
        Vector3 local = offset;
        if (target.parent != null)
            local = target.parent.InverseTransformPoint(transform.TransformPoint(offset))
                  - target.parent.InverseTransformPoint(transform.position);
        if (immediate) target.localPosition += local;
        else SpringPosition.Begin(target.gameObject, target.localPosition + local, 13f);
    }

    // The shift that brings [min, max] into [lo, hi]; content larger than the region keeps its left / top edge in.
    static float Fit(float min, float max, float lo, float hi, bool keepLow)
    {
        if (max - min > hi - lo) return keepLow ? lo - min : hi - max;
        if (min < lo) return lo - min;
        if (max > hi) return hi - max;
        return 0f;
    }
}
