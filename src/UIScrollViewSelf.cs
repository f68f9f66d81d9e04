/*
 * Drag-to-scroll container that moves its first child along one axis. Press(true) records the
 * touch point and builds a plane through it. Each Drag projects the touch onto that plane and
 * shifts the child by the axis-constrained difference, raising OnScroll. Press(false) picks the
 * nearest cell as centerIndex and raises OnFinish. While not pressed, LateUpdate either eases the
 * child toward that cell (onCenter) or pushes it back inside the content range. Cell size and
 * count come from a UIGridSelf found in the children during Start.
 */
using System;
using UnityEngine;


public class UIScrollViewSelf : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical
    }
    public Movement movement;

    protected Vector3 mMomentum = Vector3.zero;
    /// <summary>
    /// Base movement speed: offsets are Time.deltaTime × 100 × delta, so the default 8 gives 800
    /// units per second.
    /// </summary>
    public float delta = 8f;
    public float momentumAmount = 35f;
    public bool onCenter = true;

    protected UnityEngine.Plane mPlane;

    UIPanel panel;
    public UIPanel mPanel
    {
        get
        {
            if (null == panel)
            {
                panel = gameObject.GetComponent<UIPanel>();
            }
            return panel;
        }
    }

    protected UIGridSelf mGrid;
    protected Transform mTrans;
    Transform mChild;
    float cellLength = 100f;

    bool mPress;
    Vector3 mLastPos;

    bool mScroll;

    [HideInInspector]
    public float cellCount = 1f;
    public int centerIndex = 0;

    public Action OnScroll;
    public Action OnFinish;

    protected virtual void Awake()
    {}

    protected virtual void Start()
    {
        // The first child is the content that every Move call shifts.
        mChild = gameObject.transform.GetChild(0);

        mGrid = gameObject.GetComponentInChildren<UIGridSelf>();

        mTrans = transform;

        if (null != mGrid)
        {
            if (mGrid.arrangement == UIGridSelf.Arrangement.Horizontal)
            {
                cellLength = mGrid.cellWidth;
            }
            else if(mGrid.arrangement == UIGridSelf.Arrangement.Vertical)
            {
                cellLength = mGrid.cellHeight;
            }

            // A wrapping grid has maxIndex logical cells; otherwise the count is the real number
            // of children under the content.
            if(mGrid.OnWarpContent)
            {
                cellCount = mGrid.maxIndex;
            }
            else
            {
                cellCount = mChild.transform.childCount;
            }
           
        }
    }


    protected virtual void LateUpdate()
    {
        // Nothing is corrected while a finger is down; Drag alone moves the content then.
        if (!mPress)
        {
            Vector3 offset = Vector3.zero;

            if(Movement.Horizontal == movement)
            {
                if (onCenter)
                {
                    // The content is centred when its x equals -centerIndex × cellLength; a gap
                    // larger than 1 unit keeps it easing and raises OnScroll so a wrapping grid
                    // can follow.
                    if (Mathf.Abs(centerIndex * cellLength + mChild.localPosition.x) > 1f)
                    {
                        offset = CalculationOffsetCenterPosition();

                        if(null != OnScroll)
                        {
                            OnScroll();
                        }
                    }
                }
                else
                {
                    // Without centring, content dragged past either end is pushed back at constant
                    // speed. The allowed x range is from -(cellCount-1) × cellLength up to 0; for
                    // 5 cells of 100 that is -400 to 0.
                    if (mChild.transform.localPosition.x > 0)
                    {
                        offset = new Vector3(-Time.deltaTime * 100 * delta, 0, 0);
                    }
                    else if (mChild.transform.localPosition.x < -(cellCount - 1) * cellLength)
                    {
                        offset = new Vector3(Time.deltaTime * 100 * delta, 0, 0);
                    }
                }
            }
            else if (Movement.Vertical == movement)
            {
                if(onCenter)
                {
                    if (Mathf.Abs(centerIndex * cellLength + mChild.localPosition.y) > 1f)
                    {
                        offset = CalculationOffsetCenterPosition();
                    }
                }
                else
                {
                    if (mChild.transform.localPosition.y > 0)
                    {
                        offset = new Vector3(0, -Time.deltaTime * 100 * delta, 0);
                    }
                    else if (mChild.transform.localPosition.y < -(cellCount - 1) * cellLength)
                    {
                        offset = new Vector3(0, Time.deltaTime * 100 * delta, 0);
                    }
                }
            }

            // Applied every frame; it is zero when no correction is needed.
            MoveRelative(offset);
		}
	}

    protected virtual Vector3 CalculationOffsetCenterPosition()
    {
        if (Movement.Horizontal == movement)
        {
            // Speed scales with distance: 0.02 per unit, clamped to 0.01–2. A 50-unit gap gives
            // force 1 (800 units/s at delta 8), and gaps of 100 or more are capped at 2.
            float force = Mathf.Clamp(Mathf.Abs(centerIndex * cellLength + mChild.localPosition.x) * 0.02f, 0.01f, 2f);

            // Content to the left of its target moves right, and otherwise left.
            if (-centerIndex * cellLength > mChild.localPosition.x)
            {
                return new Vector3(Time.deltaTime * 100 * delta * force, 0, 0);
            }
            else
            {
                return new Vector3(-Time.deltaTime * 100 * delta * force, 0, 0);
            }
        }
        else if(Movement.Vertical == movement)
        {
            return Vector3.zero;
        }

        return Vector3.zero;
    }

    protected virtual void CalculationCenterIndex()
    {
        float min = float.MaxValue;
        // Only x is read, so snapping is measured along the horizontal axis.
        float currentIndex = mChild.localPosition.x;

        for (int i = 0; i < cellCount ; i++)
        {
            // Picks the cell whose resting position -i × cellLength is closest. For example, x =
            // -230 with cells of 100 gives index 2 (30 away); on a tie the lower index wins
            // because the comparison is strict.
            float offset = Mathf.Abs(-i * cellLength - currentIndex);
            if(min>offset)
            {
                min = offset;
                centerIndex = i;
            }
        }
    }

    protected virtual void OnFinishScroll()
    {
        mScroll = false;

        if (null != OnFinish)
        {
            OnFinish();
        }
    }

    public void Press(bool press)
    {
        mPress = press;

        if (mPress)
        {
            mScroll = true;

            // centerIndex is reset while dragging and chosen again on release.
            centerIndex = 0;

            mMomentum = Vector3.zero;

            mLastPos = UICamera.lastHit.point;

            // The plane faces back along this object's rotation and passes through the hit point,
            // so later touches can be projected onto the same surface.
            mPlane = new UnityEngine.Plane(transform.rotation * Vector3.back, mLastPos);
        }
        else
        {
            // Release snaps by choosing the nearest cell; LateUpdate then eases toward it.
            CalculationCenterIndex();
            OnFinishScroll();
        }
    }

    public void MoveAbsolute(Vector3 offset)
    {
        mChild.transform.position += offset;
    }

    public void MoveRelative(Vector3 offset)
    {
        mChild.transform.localPosition += offset;
    }

    public void MoveNextContent()
    {
        // Stops at the last cell, so stepping past the end leaves centerIndex unchanged; the
        // easing in LateUpdate does the actual move.
        centerIndex = Mathf.Clamp(centerIndex + 1, 0, (int)cellCount - 1);
        OnFinishScroll();
    }

    public void MoveLastContent()
    {
        centerIndex = Mathf.Clamp(centerIndex - 1, 0, (int)cellCount);
        OnFinishScroll();
    }

    public void Drag()
    {
        if (NGUITools.GetActive(gameObject) && enabled && mPress)
        {
            Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);

            float dist = 0f;

            if (mPlane.Raycast(ray, out dist))
            {
                Vector3 currentPos = ray.GetPoint(dist);
                // The step is the difference from the previous projected point, and the stored
                // point then advances so steps do not add up twice.
                Vector3 offset = currentPos - mLastPos;
                mLastPos = currentPos;

                if (offset.x != 0f || offset.y != 0f || offset.z != 0f)
                {
                    // The offset is converted to local space to zero the off-axis components and
                    // then converted back to world space for MoveAbsolute.
                    offset = mTrans.InverseTransformDirection(offset);

                    if (Movement.Horizontal == movement)
                    {
                        offset.y = 0;
                        offset.z = 0;
                    }
                    else if (Movement.Vertical == movement)
                    {
                        offset.x = 0;
                        offset.z = 0;
                    }

                    offset = mTrans.TransformDirection(offset);
                }

                mMomentum = Vector3.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);

                MoveAbsolute(offset);
            }

            // OnScroll is raised on every Drag while pressed, even when the ray misses the plane.
            if (null != OnScroll)
            {
                OnScroll();
            }
        }
    }

    public void ResetPosition()
    {
        // Jumps straight to the first cell with no easing and raises OnFinish.
        mChild.transform.localPosition = Vector3.zero;

        centerIndex = 0;
        OnFinishScroll();
    }
}
