// Replaces NGUI's UIEventListener (written for this project from its callers): receives the touch messages that
// UICamera sends to its object and hands them to delegates, so code can listen without a script of its own.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    /// <summary>The touch messages UICamera sends.</summary>
    public enum Event { OnPress, OnClick, OnDrag }

    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    void OnClick() { onClick?.Invoke(gameObject); }
    void OnPress(bool isPressed) { onPress?.Invoke(gameObject, isPressed); }
    void OnDrag(Vector2 delta) { onDrag?.Invoke(gameObject, delta); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
