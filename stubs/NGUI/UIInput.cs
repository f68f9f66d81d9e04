// Replaces NGUI's UIInput (written for this project from its callers): a text field. Its label shows the value
// (or defaultText while the value is empty); a new value calls onChange (no script of the game listens for the
// keyboard's done key).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mValue = "";
    string mDefaultText = "";

    public string defaultText
    {
        get => mDefaultText;
        set { mDefaultText = value ?? ""; UpdateLabel(); }
    }

    public string value
    {
        get => mValue;
        set
        {
            string v = value ?? "";
            if (mValue == v) return;
            mValue = v;
            UpdateLabel();
            EventDelegate.Execute(onChange);
        }
    }

    void UpdateLabel()
    {
        if (label == null) label = GetComponentInChildren<UILabel>();
        if (label != null) label.text = mValue.Length > 0 ? mValue : mDefaultText;
    }
}
