// Replaces NGUI's UICamera (written for this project from its callers): delivers touches to UI objects.
// There is no screen geometry here (every widget is a placeholder), so nothing is raycast: the player names the
// touched object and calls Press / Drag / Release / Click. The object gets OnPress(true), OnDrag(delta),
// OnPress(false) and OnClick through SendMessage (its MonoBehaviours and its UIEventListener), and
// genericEventHandler gets the same messages, as NGUI sends them.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>The state of the (single) touch being delivered.</summary>
    public class MouseOrTouch
    {
        public Vector2 pos;          // where the touch is now, in screen pixels
        public Vector2 lastPos;      // where it was at the previous event
        public Vector2 delta;        // movement since the previous event
        public Vector2 totalDelta;   // movement since the press
        public GameObject pressed;   // the object that was pressed (gets drag and release)
        public bool dragStarted;
    }

    const float DragThreshold = 4f;    // movement (pixels) after which a held touch drags
    const float ClickThreshold = 40f;  // movement (pixels) after which a release is no longer a click

    public static GameObject genericEventHandler;
    public static GameObject selectedObject;
    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static RaycastHit lastHit;
    public static Camera currentCamera;

    static UICamera mMain;

    void OnEnable()
    {
        if (mMain == null) mMain = this;
    }

    void OnDisable()
    {
        if (mMain == this) mMain = null;
    }

    /// <summary>Whether a touch reaches go: it is active and takes touches (a disabled collider takes none).</summary>
    public static bool Touchable(GameObject go)
    {
        return go != null && go.activeInHierarchy && System.Array.TrueForAll(go.GetComponents<Collider>(), c => c.enabled);
    }

    /// <summary>Puts a touch down on target at screenPos. False (and nothing sent) if target takes no touch.</summary>
    public static bool Press(GameObject target, Vector2 screenPos)
    {
        if (!Touchable(target)) return false;
        if (currentTouch.pressed != null) Release(currentTouch.pos);
        currentCamera = mMain != null ? mMain.GetComponent<Camera>() : Camera.main;
        currentTouch = new MouseOrTouch { pos = screenPos, lastPos = screenPos, pressed = target };
        RaycastHit hit = new RaycastHit();
        hit.point = target.transform.position;
        lastHit = hit;
        selectedObject = target;
        Notify(target, UIEventListener.Event.OnPress, true);
        return true;
    }

    /// <summary>Moves the held touch to screenPos; the pressed object gets OnDrag(delta) once it drags.</summary>
    public static void Drag(Vector2 screenPos)
    {
        MouseOrTouch t = currentTouch;
        if (t.pressed == null) return;
        t.lastPos = t.pos;
        t.pos = screenPos;
        t.delta = screenPos - t.lastPos;
        t.totalDelta += t.delta;
        if (!t.dragStarted && t.totalDelta.magnitude > DragThreshold) t.dragStarted = true;
        if (t.dragStarted && t.delta != Vector2.zero) Notify(t.pressed, UIEventListener.Event.OnDrag, t.delta);
    }

    /// <summary>Lifts the held touch at screenPos: OnPress(false), then OnClick unless the touch moved too far.</summary>
    public static void Release(Vector2 screenPos)
    {
        MouseOrTouch t = currentTouch;
        GameObject go = t.pressed;
        if (go == null) return;
        if (screenPos != t.pos) Drag(screenPos);
        t.pressed = null;
        Notify(go, UIEventListener.Event.OnPress, false);
        if (t.totalDelta.magnitude <= ClickThreshold && Touchable(go))
            Notify(go, UIEventListener.Event.OnClick, null);
    }

    /// <summary>A tap on target: Press and Release at the same point. False if target takes no touch.</summary>
    public static bool Click(GameObject target)
    {
        Vector2 pos = currentTouch.pos;
        if (!Press(target, pos)) return false;
        Release(pos);
        return true;
    }

    static void Notify(GameObject go, UIEventListener.Event ev, object arg)
    {
        Send(go, ev.ToString(), arg);
        if (genericEventHandler != null && genericEventHandler != go) Send(genericEventHandler, ev.ToString(), arg);
    }

    static void Send(GameObject go, string message, object arg)
    {
        if (go == null) return;
        if (arg == null) go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        else go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
    }
}
