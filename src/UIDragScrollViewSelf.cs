/*
 * Forwards presses and drags on this object to a UIScrollViewSelf through UIEventListener
 * callbacks, looking for the view among the object's parents when none is assigned.
 */
using UnityEngine;

public class UIDragScrollViewSelf : MonoBehaviour {

    public UIScrollViewSelf scrollViewSelf; 

    private bool mPress;
	
    void Start ()
    {
        if (scrollViewSelf == null)
        {
            scrollViewSelf = gameObject.GetComponentInParent<UIScrollViewSelf>();
        }
        UIEventListener.Get(gameObject).onPress = OnPressScroll;
        UIEventListener.Get(gameObject).onDrag = OnDragScroll;
	}

    void OnPressScroll(GameObject button, bool pressed)
    {
        // A press also requires this component to be enabled, while a drag only checks that it is
        // active.
        if (scrollViewSelf && enabled && NGUITools.GetActive(gameObject))
        {
            scrollViewSelf.Press(pressed);
        }
    }

    void OnDragScroll(GameObject button, Vector2 delta)
    {
        if (scrollViewSelf && NGUITools.GetActive(this))
        {
            scrollViewSelf.Drag();
        }
    }
}
