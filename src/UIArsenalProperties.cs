/*
 * Displays the equipped weapon through a camera render texture next to a WeaponInfo block, with a
 * button that opens UIPerformanceInfo. FadeIn sets the bubble delays and starts the fade, and 0.6
 * s later attaches the arsenal weapon camera and shows its texture at full scale. FadeOut shrinks
 * the texture after delayFadeOutTime and fades the bubbles, and disabling the panel unloads the
 * camera. FadeIn must run before FadeOut, because bubbleMgr is only fetched in SetBubbleList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sniper;
using Sniper.Tutorial;

public class UIArsenalProperties : PanelBase
{
    // Weapon Display Env
    private CameraTargetTexture cameraTargetTexture;
    private UITexture targetTexture;

    // Weapon Info
    private WeaponInfo weaponInfo;
    private readonly Vector3 weaponInfoPosition1 = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Used when BULLET_ACCESS_MODE casts to 0, which moves the info block down 32 units.
    /// </summary>
    private readonly Vector3 weaponInfoPosition2 = new Vector3(0f, -32f, 0f);

    [HideInInspector]
    public float delayFadeOutTime = 0.2f;

    private BubbleMgr bubbleMgr;

    private IEnumerator DelayFadeOut(float delay)
    {
        yield return new WaitForSeconds(delay);

        // Shrinks the texture to 0.005 over 0.4 s; DelayDoadTexture restores scale one on the next
        // fade-in.
        TweenScale.Begin(targetTexture.gameObject, 0.4f, new Vector3(0.005f, 0.005f, 0.005f));
        bubbleMgr.FadeOut();
    }

    private IEnumerator DelayDoadTexture(float delay)
    {
		yield return new WaitForSeconds(delay);
		cameraTargetTexture.SetCamera(UISceneMgr.Instance.m_uiWeaponDisplay.weaponDisplaySingle_Arsenal.camWeapon);
		UISceneMgr.Instance.m_uiWeaponDisplay.weaponDisplaySingle_Arsenal.UpdateResetTrail();
        targetTexture.mainTexture = cameraTargetTexture.m_RenerTexture;
        targetTexture.transform.localScale = Vector3.one;
    }

    protected override void OnPanelDisable()
    {
        if (null != cameraTargetTexture)
        {
            cameraTargetTexture.UnloadCamera();
        }
    }

    protected override void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;

        // Init ArsenalProperties
        InitArsenalPropertiesInfo();
        InitGenerateButtons();
    }

    public override void UpdateVal()
    {
        // Weapon
        weaponInfo.SetWeaponInfo(Game_PlayerData.m_EquippedWeaponItem);
        weaponInfo.transform.localPosition = (int)weaponInfo.BULLET_ACCESS_MODE == 0 ? weaponInfoPosition2 : weaponInfoPosition1;
        // Also pushes the same equipped item to the 3D weapon display that the render texture
        // shows.
        UISceneMgr.Instance.m_uiWeaponDisplay.UpdateWeaponArsenal(Game_PlayerData.m_EquippedWeaponItem);
    }

    public override float FadeIn()
    {
        StartCoroutine(DelayDoadTexture(0.6f));
        SetBubbleList();
        return bubbleMgr.FadeIn();
    }

    public override float FadeOut(bool dontDestroy = false)
    {
        StartCoroutine(DelayFadeOut(delayFadeOutTime));
        // The returned duration is the wait plus the 0.4 s scale tween, which is 0.6 s with the
        // default 0.2.
        return delayFadeOutTime + 0.4f;
    }

    // Init ArsenalProperties
    private void InitArsenalPropertiesInfo()
    {
        Transform trans_Container = transform.GetChild(0);

        cameraTargetTexture = trans_Container.Find("CameraTargetTexture").GetComponent<CameraTargetTexture>();
        targetTexture = trans_Container.Find("CameraTargetTexture/TargetTexture").GetComponent<UITexture>();
        weaponInfo = trans_Container.Find("Cell 1/WeaponInfo").GetComponent<WeaponInfo>();
    }

    private void InitGenerateButtons()
    {
        Transform trans_Container = transform.GetChild(0);

		ButtonBase.SetClickEvent(trans_Container.Find("Cell 1/BtnPerformanceInfo"), OnClickPerformanceInfo);
    }

    private void OnClickPerformanceInfo(ButtonBase button)
    {
        // Opens the performance panel only if none exists, so repeated clicks do not stack copies.
        if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIPerformanceInfo))
        {
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIPerformanceInfo, UIMgr.UIPanelMode.SubPanel_Cache);
        }
    }

    /// <summary>
    /// The first bubble starts at once and each later one 0.05 s after the one before it: four
    /// bubbles get 0, 0.05, 0.1 and 0.15. The list must hold at least one bubble.
    /// </summary>
    private void SetBubbleList()
    {
        if (null == bubbleMgr)
        {
            bubbleMgr = transform.GetComponent<BubbleMgr>();
        }

        bubbleMgr.bubbleList[0].delayTime = 0f;
        for (int i = 1; i < bubbleMgr.bubbleList.Count; ++i)
        {
            bubbleMgr.bubbleList[i].delayTime = i * 0.05f;
        }
    }

    public override void UpdateTutorial()
    {
        Transform container = transform.Find("Container");
        UIWidget uiMask = container.Find("TutorialMask").GetComponent<UIWidget>();
        bool bShowMask = false;
        if (TutorialInfoMgr.GetTutorialStep() == TutorialStep.tutorial_equip_upgrade)
        {
            // The mask stays up for the whole equip-upgrade step and is toggled only when its
            // state changes.
            bShowMask = true;
        }

        if (bShowMask != NGUITools.GetActive(uiMask.gameObject))
        {
            NGUITools.SetActive(uiMask.gameObject, bShowMask);
        }
    }
}
