// Replaces NGUI's SpringPanel (written for this project from its callers): eases a scroll view's panel toward a
// local position, shifting the panel's clipOffset the other way so the visible region stays on screen.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    Vector3 target;
    float strength = 10f;

    protected virtual void Update()
    {
        Transform t = transform;
        Vector3 before = t.localPosition;
        Vector3 after = Vector3.Lerp(before, target, 1f - System.MathF.Exp(-strength * RealTime.deltaTime));
        bool done = (after - target).sqrMagnitude < 0.01f;
        if (done) after = target;
        MovePanel(gameObject, after - before);
        if (done) enabled = false;
    }

    /// <summary>Moves go's transform by offset and, if it has a panel, its clip region back by the same amount.</summary>
    internal static void MovePanel(GameObject go, Vector3 offset)
    {
        go.transform.localPosition += offset;
        UIPanel panel = go.GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset -= new Vector2(offset.x, offset.y);
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }
}
