using UnityEngine;

/// <summary>
/// The game's button. A tap on its object (NGUI's press, release and click, through the object's
/// UIEventListener) calls OnTouch and OnPress when the touch goes down and OnClick when it is a click.
/// While the touch is down the button shows it by the tween that tweenerType names (a little smaller, or
/// grayed). A button that is not isActive, or not enabled, shows nothing and ignores clicks.
/// </summary>
public class ButtonBase : MonoBehaviour
{
    public enum TweenType
    {
        None,
        TweenScale,
        TweenColor,
        TweenRotation,
    }

    public delegate void OperateButtonDelegate(ButtonBase button);

    public event OperateButtonDelegate OnClick;
    public event OperateButtonDelegate OnTouch;
    public event OperateButtonDelegate OnPress;

    public TweenType tweenerType = TweenType.TweenScale;
    public int index;
    public bool isActive = true;

    private const float pressTime = 0.1f;
    private static readonly Color pressedColor = new Color(0.7f, 0.7f, 0.7f, 1f);
    private static readonly Vector3 pressedAngles = new Vector3(0f, 0f, -10f);

    private bool isPressed;
    private Vector3 releasedScale;
    private Color releasedColor;
    private Quaternion releasedRotation;

    /// <summary>
    /// Makes the object a button (adding a ButtonBase if it has none) whose click calls onClick.
    /// </summary>
    public static ButtonBase SetClickEvent(GameObject go, OperateButtonDelegate onClick = null, TweenType tweenType = TweenType.TweenScale)
    {
        if (null == go)
        {
            Debug.LogError("ButtonBase.SetClickEvent: no button object");
            return null;
        }
        ButtonBase button = go.GetComponent<ButtonBase>();
        if (null == button)
        {
            button = go.AddComponent<ButtonBase>();
        }
        button.Listen();
        button.OnClick = onClick;
        button.tweenerType = tweenType;
        return button;
    }

    public static ButtonBase SetClickEvent(Transform trans, OperateButtonDelegate onClick = null, TweenType tweenType = TweenType.TweenScale)
    {
        return SetClickEvent(null == trans ? null : trans.gameObject, onClick, tweenType);
    }

    void Awake()
    {
        Listen();
    }

    private void Listen()
    {
        UIEventListener listener = UIEventListener.Get(gameObject);
        listener.onPress -= OnListenerPress;
        listener.onPress += OnListenerPress;
        listener.onClick -= OnListenerClick;
        listener.onClick += OnListenerClick;
    }

    private bool CanUse
    {
        get { return enabled && isActive; }
    }

    private void OnListenerPress(GameObject go, bool pressed)
    {
        if (pressed)
        {
            if (!CanUse)
            {
                return;
            }
            ShowPressed(true);
            if (OnTouch != null)
            {
                OnTouch(this);
            }
            if (OnPress != null)
            {
                OnPress(this);
            }
        }
        else
        {
            ShowPressed(false);
        }
    }

    private void OnListenerClick(GameObject go)
    {
        if (CanUse && OnClick != null)
        {
            OnClick(this);
        }
    }

    private void ShowPressed(bool pressed)
    {
        if (isPressed == pressed)
        {
            return;
        }
        isPressed = pressed;
        switch (tweenerType)
        {
            case TweenType.TweenScale:
                if (pressed)
                {
                    TweenScale releasing = GetComponent<TweenScale>();   // a release still under way: its end is the released scale
                    releasedScale = null != releasing && releasing.enabled ? releasing.to : transform.localScale;
                }
                TweenScale.Begin(gameObject, pressTime, pressed ? releasedScale * 0.9f : releasedScale);
                break;
            case TweenType.TweenColor:
                UIWidget[] widgets = GetComponents<UIWidget>();
                if (widgets.Length > 0)
                {
                    UIWidget widget = widgets[0];
                    if (pressed)
                    {
                        TweenColor releasing = GetComponent<TweenColor>();
                        releasedColor = null != releasing && releasing.enabled ? releasing.to : widget.color;
                    }
                    TweenColor.Begin(gameObject, pressTime, pressed ? releasedColor * pressedColor : releasedColor);
                }
                break;
            case TweenType.TweenRotation:
                if (pressed)
                {
                    releasedRotation = transform.localRotation;
                }
                transform.localRotation = pressed ? releasedRotation * Quaternion.Euler(pressedAngles) : releasedRotation;
                break;
        }
    }
}
