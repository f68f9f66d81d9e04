using UnityEngine;

/// <summary>
/// One "bubble" animation on a UI object: the object pops in (FadeIn) and out (FadeOut) over duration
/// seconds, after delayTime when asked to wait. Subclasses say what moves (Apply); the panels' BubbleMgr and
/// BubbleTools start them. Times are real time, as the UI runs while the game is slowed or paused.
/// </summary>
public abstract class BubbleCellBase : MonoBehaviour
{
    public float delayTime;
    public float duration = 0.2f;

    private float shown = 1f;       // 0: hidden, 1: in place
    private float target = 1f;
    private float wait;
    private bool deactivateWhenHidden;

    public bool IsHidden
    {
        get { return shown <= 0f && target <= 0f; }
    }

    /// <summary>Starts popping in (from hidden); returns the seconds it takes.</summary>
    public float FadeIn(bool useDelay = true)
    {
        if (shown >= 1f)
        {
            shown = 0f;
        }
        return Play(1f, useDelay, false);
    }

    /// <summary>Starts popping out; the object is deactivated once hidden if deactivate is set. Returns the seconds it takes.</summary>
    public float FadeOut(bool useDelay = true, bool deactivate = false)
    {
        if (!gameObject.activeInHierarchy)
        {
            Show(false);
            return 0f;
        }
        return Play(0f, useDelay, deactivate);
    }

    /// <summary>Puts the object in place (or hidden) at once.</summary>
    public void Show(bool visible)
    {
        shown = target = visible ? 1f : 0f;
        wait = 0f;
        deactivateWhenHidden = false;
        Apply(shown, visible);
    }

    private float Play(float to, bool useDelay, bool deactivate)
    {
        target = to;
        wait = useDelay ? delayTime : 0f;
        deactivateWhenHidden = deactivate;
        Apply(shown, to > 0f);
        return wait + duration * Mathf.Abs(to - shown);
    }

    void Update()
    {
        if (shown == target)
        {
            return;
        }
        float delta = RealTime.deltaTime;
        if (wait > 0f)
        {
            wait -= delta;
            if (wait > 0f)
            {
                return;
            }
            delta = -wait;
        }
        float step = duration > 0f ? delta / duration : 1f;
        shown = target > shown ? Mathf.Min(shown + step, target) : Mathf.Max(shown - step, target);
        Apply(shown, target > 0f);
        if (shown <= 0f && deactivateWhenHidden)
        {
            deactivateWhenHidden = false;
            foreach (BubbleCellBase cell in GetComponents<BubbleCellBase>())
            {
                if (!cell.IsHidden)
                {
                    return;
                }
            }
            gameObject.SetActive(false);
        }
    }

    /// <summary>Shows the object shown of the way in (0 hidden, 1 in place), popping in or out.</summary>
    protected abstract void Apply(float shown, bool fadingIn);
}
