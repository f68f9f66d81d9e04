/*
 * A tappable entry in a dialling-code list. Init caches the background sprite and code label and
 * wires the click. SetCodeInfo stores an IDDCfgItem and shows its m_Des text. A click hands this
 * item and its stored config to m_PhoneInput, which must be assigned by the owner. Init must run
 * before the other methods, because they use the cached widgets.
 */
using Sniper.FileType.ConfigItem;
using UnityEngine;

public class CodeItem : MonoBehaviour
{
    private UISprite sprBackground;
    private UILabel labCode;

    [HideInInspector]
    public PhoneInput m_PhoneInput;
    private IDDCfgItem m_IDDCfgItem;

    /// <summary>
    /// The channels are divided by 255 to get Unity's 0–1 range: index 0 is white and index 1 is
    /// grey at 191/255 ≈ 0.75.
    /// </summary>
    static Color[] colBackground = { new Color(255, 255, 255, 255) / 255, new Color(191, 191, 191, 255) / 255 };

    public void Init()
    {
        Transform trans = this.transform;
        sprBackground = trans.Find("Input_CodeBg").GetComponent<UISprite>();
        labCode = trans.Find("Input_Code").GetComponent<UILabel>();

        ButtonBase.SetClickEvent(trans, OnClickCodeItem, ButtonBase.TweenType.TweenScale);
    }

    public void SetCodeInfo(IDDCfgItem iDDCfgItem)
    {
        // A null item is logged and ignored, so the previous config and label stay in place.
        if (iDDCfgItem == null)
        {
            Debug.LogError("IDDCfgItem is null !!! ");
            return;
        }

        m_IDDCfgItem = iDDCfgItem;
        labCode.text = m_IDDCfgItem.m_Des;
    }

    public void SetColor(int colorId = 0)
    {
        // Out-of-range ids are clamped rather than thrown, so -1 gives white and 5 gives grey.
        sprBackground.color = colBackground[Mathf.Clamp(colorId, 0, colBackground.Length - 1)];
    }

    private void OnClickCodeItem(ButtonBase button)
    {
        m_PhoneInput.SetCodeItem(this, m_IDDCfgItem);
    }
}
