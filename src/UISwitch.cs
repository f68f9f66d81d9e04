using System;
using UnityEngine;

/// <summary>
/// An on/off switch (settings screen). A click on it flips IsOn, shows the new state and calls
/// OnStateChange with it; setting IsOn from code only changes the state (Refresh shows it).
/// The state is shown by the switch's sprites named "On" and "Off", whichever it has.
/// </summary>
public class UISwitch : MonoBehaviour
{
    public bool IsOn;

    public event Action<bool> OnStateChange;

    public void Refresh()
    {
        foreach (UISprite sprite in GetComponentsInChildren<UISprite>(true))
        {
            if (sprite.name == "On")
            {
                sprite.enabled = IsOn;
            }
            else if (sprite.name == "Off")
            {
                sprite.enabled = !IsOn;
            }
        }
    }

    void OnClick()
    {
        IsOn = !IsOn;
        Refresh();
        if (OnStateChange != null)
        {
            OnStateChange(IsOn);
        }
    }
}
