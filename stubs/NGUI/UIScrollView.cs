// Replaces NGUI's UIScrollView (written for this project from its callers): content under a clipped panel that
// a held touch drags. Moving the content moves this object and shifts the panel's clipOffset back (so the
// region stays on screen); bounds are the content's widget bounds in this object's space.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }
    public enum DragEffect { Momentum, MomentumAndSpring }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public OnDragNotification onDragFinished;

    UIPanel mPanel;
    bool mPressed;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            if (mPanel == null) mPanel = gameObject.AddComponent<UIPanel>();
            return mPanel;
        }
    }

    public Bounds bounds => NGUIMath.CalculateRelativeWidgetBounds(transform, false);

    public bool canMoveHorizontally => movement == Movement.Horizontal;
    public bool canMoveVertically => movement == Movement.Vertical;
    public bool shouldMoveHorizontally => canMoveHorizontally && bounds.size.x > panel.finalClipRegion.z;
    public bool shouldMoveVertically => canMoveVertically && bounds.size.y > panel.finalClipRegion.w;

    /// <summary>Moves the content by relative (this object's local space).</summary>
    public void MoveRelative(Vector3 relative) => SpringPanel.MovePanel(gameObject, relative);

    /// <summary>Brings the content's top-left corner to the clip region's top-left corner.</summary>
    public void ResetPosition()
    {
        DisableSpring();
        Vector3 shift = RegionShift(true);
        MoveRelative(-shift);
    }

    public void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }

    /// <summary>Scroll bars follow the content in NGUI; none are drawn here.</summary>
    public void UpdateScrollbars(bool recalculateBounds) { }

    /// <summary>A touch on the content went down or up; on release the content springs back inside.</summary>
    public void Press(bool pressed)
    {
        if (mPressed == pressed) return;
        mPressed = pressed;
        if (pressed) { DisableSpring(); return; }
        if (dragEffect == DragEffect.MomentumAndSpring)
        {
            Vector3 shift = RegionShift(false);
            if (shift.sqrMagnitude > 0.0001f) SpringPanel.Begin(gameObject, transform.localPosition - shift, 13f);
        }
        onDragFinished?.Invoke();
    }

    /// <summary>The held touch moved: the content follows it (UICamera.currentTouch.delta) along the allowed axes.</summary>
    public void Drag()
    {
        if (!mPressed || !enabled || !NGUITools.GetActive(gameObject)) return;
        Vector2 d = UICamera.currentTouch.delta;
        MoveRelative(new Vector3(canMoveHorizontally ? d.x : 0f, canMoveVertically ? d.y : 0f, 0f));
    }

    // How far (local space) the clip region must move to show the content: to its top-left corner when align
    // is set or the content is smaller than the region, otherwise only back inside the content.
    Vector3 RegionShift(bool align)
    {
        Bounds b = bounds;
        Vector3 s = Vector3.zero;
        if (b.size == Vector3.zero) return s;
        Vector4 r = panel.finalClipRegion;
        float left = r.x - r.z * 0.5f, right = r.x + r.z * 0.5f, bottom = r.y - r.w * 0.5f, top = r.y + r.w * 0.5f;
        if (canMoveHorizontally)
        {
            if (align || b.size.x <= r.z || left < b.min.x) s.x = b.min.x - left;
            else if (right > b.max.x) s.x = b.max.x - right;
        }
        if (canMoveVertically)
        {
            if (align || b.size.y <= r.w || top > b.max.y) s.y = b.max.y - top;
            else if (bottom < b.min.y) s.y = b.min.y - bottom;
        }
        return s;
    }
}
