// Replaces NGUI's UIRect (written for this project from its callers): what widgets and panels share:
// the top and bottom anchors (screens read and set their absolute offsets), alpha, corners and the cached
// transform.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public int absolute;
    }

    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();

    public GameObject cachedGameObject => gameObject;
    public Transform cachedTransform => transform;

    /// <summary>The nearest rectangle above this one in the hierarchy.</summary>
    public UIRect parent => transform.parent != null ? NGUITools.FindInParents<UIRect>(transform.parent) : null;

    public abstract float alpha { get; set; }

    /// <summary>Bottom-left, top-left, top-right, bottom-right, in world space.</summary>
    public abstract Vector3[] worldCorners { get; }

    protected Vector3[] Corners(float x0, float y0, float x1, float y1)
    {
        Transform t = transform;
        return new[]
        {
            t.TransformPoint(new Vector3(x0, y0, 0f)), t.TransformPoint(new Vector3(x0, y1, 0f)),
            t.TransformPoint(new Vector3(x1, y1, 0f)), t.TransformPoint(new Vector3(x1, y0, 0f)),
        };
    }
}
