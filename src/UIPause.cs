/*
 * Pause panel with two buttons: Resume asks UIMgr to disable this panel's type, and Setting opens
 * the UISet panel as an uncached sub-panel on top. Fading in and out scales the
 * "Adapte_S/Container" node to full size and to zero over fadeTime.
 */
using UnityEngine;

public class UIPause : PanelBase 
{
	/// <summary>
	/// Used both as the tween length and as the destroy delay, so the panel is removed just as the
	/// scale-out ends.
	/// </summary>
	private const float fadeTime = 0.2f;

    protected override void Init()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");

        ButtonBase.SetClickEvent(tContainer.Find("ResumeBtn"), OnResumeBtnClick, ButtonBase.TweenType.TweenColor);
        ButtonBase.SetClickEvent(tContainer.Find("SettingBtn"), OnSettingBtnClick, ButtonBase.TweenType.TweenColor);
	}

    /// <summary>
    /// ResumeBtn回调
    /// </summary>
    /// <param name="btnBase"></param>
    private void OnResumeBtnClick(ButtonBase btnBase)
    {
        UIMgr.Instance.DisablePanel(type, false);
    }

    /// <summary>
    /// SettingBtn回调
    /// </summary>
    /// <param name="btnBase"></param>
    private void OnSettingBtnClick(ButtonBase btnBase)
    {
        UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UISet, UIMgr.UIPanelMode.SubPanel_NoCache);
    }

	/// <summary>
	/// 淡入
	/// </summary>
	/// <returns></returns>
    public override float FadeIn()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");
        // Tweens from whatever scale the container has at that moment up to Vector3.one.
        TweenScale.Begin(tContainer.gameObject, fadeTime, Vector3.one);
        return fadeTime;
	}
	
	/// <summary>
	/// 淡出
	/// </summary>
	/// <returns></returns>
    public override float FadeOut(bool dontDestroy)
	{
        if (true == isFadeOut)
        {
            Transform tContainer = transform.Find("Adapte_S/Container");
            // Scales the container to zero and destroys the panel after the same fadeTime.
            TweenScale.Begin(tContainer.gameObject, fadeTime, Vector3.zero);
            DestroySelf(fadeTime);
            return fadeTime;
        }
        else
        {
            // Without an animated fade-out nothing is tweened: destruction waits UnFadeOutTime
            // when dontDestroy is true and happens at once otherwise.
            DestroySelf(dontDestroy == true ? UnFadeOutTime : 0f);
            return 0f;
        }
    }

    public override void UpdateLanguage()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");
        SetText(tContainer.Find("Title Anchor/biaotikuang/wenzi"), "Title_Pause");
        SetText(tContainer.Find("ResumeBtn/BtnIcon/BtnInfo"), "BT_Resume");
        SetText(tContainer.Find("SettingBtn/BtnIcon/BtnInfo"), "BT_Setting");
    }
}
