using UnityEngine;

/// <summary>
/// A bubble that grows from nothing to its own scale (times targetScale) when it pops in, and shrinks back
/// when it pops out.
/// </summary>
public class BubbleCellScale : BubbleCellBase
{
    public float targetScale = 1f;

    private bool hasScale;
    private Vector3 restScale;

    protected override void Apply(float shown, bool fadingIn)
    {
        if (!hasScale)
        {
            hasScale = true;
            restScale = transform.localScale;
        }
        transform.localScale = restScale * (targetScale * shown);
    }
}
