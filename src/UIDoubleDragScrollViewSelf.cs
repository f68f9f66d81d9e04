/*
 * Uses the same one-touch routing as UIDoubleDragScrollView, with a UIScrollViewSelf as the
 * horizontal view and a minDelta of 0.01. It also sets the horizontal panel's widgetsAreStatic
 * flag: true only while the vertical view owns the drag, and false on enable, on release and when
 * the horizontal view is picked. Start disables the component if either view is missing.
 */
using UnityEngine;

/// <summary>
/// 单层滑动界面进行处理，界面外层固定，不会随着界面滚动，而内部随着界面滚动的类
/// </summary>
public class UIDoubleDragScrollViewSelf : MonoBehaviour {

	public UIScrollViewSelf hScrollView;					//横向滚动
	public UIScrollView vScrollView;					    //纵向滚动

	bool mPress                                     = false;				// 检查是否点击到了

	public enum Movement															// 移动的方向
	{
		Horizontal = 1,																// 横向
		Vertical = 2,																	// 纵向
		Null = 3,																			// 没有移动
	}
	private Movement movement                       = Movement.Null;

	private float minDelta                          = 0.01f;						// 为了避免拉动的时候还需要移动scrollView所一个拉动的阈值，超过阈值scrollView才能拉动

	private Vector2 deltaTemp                       = Vector2.zero;
	
	void Start ()
	{
		if (null == hScrollView || null == vScrollView)
	   	{
			enabled = false;
			return;
		}
	}

    void OnEnable()
    {
        // Clears a static flag that was still set if the component was disabled during a vertical
        // drag.
        hScrollView.mPanel.widgetsAreStatic = false;
    }
	
	void OnPress(bool pressed)
	{
		// 得到是否点击上了
		mPress = pressed;
	
		// 如果没点击上
		if (!mPress)
		{
			hScrollView.Press(false);												// 横向滚动
			vScrollView.Press(false);												// 竖向滚动
			movement = Movement.Null;													// 不移动
			deltaTemp = Vector2.zero;
            hScrollView.mPanel.widgetsAreStatic = false;
		}

		if (mPress)
		{
			//横的里面向右移动
			if ( Mathf.Abs(deltaTemp.x) > minDelta && 
				Mathf.Abs(deltaTemp.x) > Mathf.Abs(deltaTemp.y))
			{
				movement = Movement.Horizontal;
                hScrollView.mPanel.widgetsAreStatic = false;
				hScrollView.Press(true);
			}

			//纵向向上移动
			if ( Mathf.Abs(deltaTemp.y) > minDelta && 
				Mathf.Abs(deltaTemp.y) > Mathf.Abs(deltaTemp.x))
			{
				movement = Movement.Vertical;
                // While the vertical view scrolls, NGUI stops checking the horizontal panel's
                // widgets for movement; the flag is cleared again on release.
                hScrollView.mPanel.widgetsAreStatic = true;
				vScrollView.Press(true);
			}
		}
	}
	
	void OnDrag(Vector2 delta)
	{
		// The drag that picks a view only presses it. Once movement is set, each further drag
		// calls Drag() on that view alone.
		deltaTemp = delta;
		// 没点击上
		if (Movement.Null == movement)
		{
			// touch已经按下
			if (mPress)
			{
				//横的里面向右移动
				if ( Mathf.Abs(deltaTemp.x) > minDelta && 
					Mathf.Abs(deltaTemp.x) > Mathf.Abs(deltaTemp.y))
				{
					movement = Movement.Horizontal;
                    hScrollView.mPanel.widgetsAreStatic = false;
                    hScrollView.Press(true);
				}

				//纵向向上移动
				if ( Mathf.Abs(deltaTemp.y) > minDelta && 
					Mathf.Abs(deltaTemp.y) > Mathf.Abs(deltaTemp.x))
				{
					movement = Movement.Vertical;
                    hScrollView.mPanel.widgetsAreStatic = true;
					vScrollView.Press(true);
				}
			}
		}
		else
		{
			// 左右移动
			if ( Movement.Horizontal == movement)
			{
				hScrollView.Drag();
			}
			// 上下移动
			else if(Movement.Vertical == movement)
			{
				vScrollView.Drag();
			}
		}
	}
}
