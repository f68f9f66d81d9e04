// Replaces NGUI's UIDragScrollView (written for this project from the prefabs that hold it): a touch held on its
// object drags the scroll view above it (UIScrollView.Press and Drag).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    UIScrollView mScroll;

    UIScrollView Scroll => mScroll != null ? mScroll : (mScroll = NGUITools.FindInParents<UIScrollView>(transform));

    void OnPress(bool pressed)
    {
        if (enabled && Scroll != null) Scroll.Press(pressed);
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && Scroll != null) Scroll.Drag();
    }
}
