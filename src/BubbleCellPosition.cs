using UnityEngine;

/// <summary>
/// A bubble that flies in from `from` to `to` (local positions) when it pops in, and out from `to` to `go`
/// when it pops out. `to` is where the object stood when first animated unless set; `from` and `go` default to it.
/// </summary>
public class BubbleCellPosition : BubbleCellBase
{
    private Vector3? mFrom;
    private Vector3? mTo;
    private Vector3? mGo;

    public Vector3 to
    {
        get
        {
            if (!mTo.HasValue)
            {
                mTo = transform.localPosition;
            }
            return mTo.Value;
        }
        set { mTo = value; }
    }

    public Vector3 from
    {
        get { return mFrom.HasValue ? mFrom.Value : to; }
        set { mFrom = value; }
    }

    public Vector3 go
    {
        get { return mGo.HasValue ? mGo.Value : from; }
        set { mGo = value; }
    }

    protected override void Apply(float shown, bool fadingIn)
    {
        transform.localPosition = Vector3.Lerp(fadingIn ? from : go, to, shown);
    }
}
