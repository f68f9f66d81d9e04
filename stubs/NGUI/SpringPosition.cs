// Replaces NGUI's SpringPosition (written for this project from its callers): eases transform.localPosition
// toward `target` in the player loop (faster with a higher strength) and stops there.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
    public Vector3 target;
    public bool updateScrollView;   // NGUI updates the scroll view's bars as it moves; none are drawn here

    float strength = 10f;

    protected virtual void Update()
    {
        Transform t = transform;
        t.localPosition = Vector3.Lerp(t.localPosition, target, 1f - System.MathF.Exp(-strength * RealTime.deltaTime));
        if ((t.localPosition - target).sqrMagnitude < 0.01f)
        {
            t.localPosition = target;
            enabled = false;
        }
    }

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null) sp = go.AddComponent<SpringPosition>();
        sp.target = pos;
        sp.strength = strength;
        sp.updateScrollView = false;
        sp.enabled = true;
        return sp;
    }
}
