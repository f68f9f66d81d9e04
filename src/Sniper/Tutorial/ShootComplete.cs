/*
 * Completion screen for the shooting tutorial. Init caches its floor and label area, makes the
 * whole root a tap target and starts hidden. ShowComplete activates the root, then the floor and
 * label area. Any tap records the shoot tutorial's complete step and starts loading the tutorial
 * match, in that order.
 */
using UnityEngine;
using Sniper;

namespace Sniper.Tutorial
{
public class ShootComplete : MonoBehaviour
{
    private UILabel lanComplete;
    private UILabel labPlayMatch;
    private UILabel labTapToContinue;

    private Transform tFloor;
    private Transform tLabArea;

    public void Init()
    {
        Transform thisTransform = transform;

        tFloor = thisTransform.Find("Floor");
        tLabArea = thisTransform.Find("LabArea");

        lanComplete = thisTransform.Find("LabArea/LabComplete").GetComponent<UILabel>();
        labPlayMatch = thisTransform.Find("LabArea/LabPlayMatch").GetComponent<UILabel>();
        labTapToContinue = thisTransform.Find("LabArea/TapToContinue/LabTapToContinue").GetComponent<UILabel>();

        // The click handler is attached to this object's own transform, so a tap anywhere on it
        // reaches OnClickScreen. TweenType.None gives it no press animation.
        ButtonBase.SetClickEvent(transform, OnClickScreen, ButtonBase.TweenType.None);

        NGUITools.SetActive((gameObject), false);
    }

    public void OnClickScreen(ButtonBase button)
    {
        // The step is recorded before the match load is started.
        TutorialInfoMgr.CompleteTutorialShootStep(TutorialShootStep.complete);

        UILoadingLogic.LoadToTutorialMatch();
    }

    public void ShowComplete()
    {
        NGUITools.SetActive((gameObject), true);

        BubbleTools.SetActive(tFloor.gameObject, true, true);
        BubbleTools.SetActive(tLabArea.gameObject, true, true);
    }

    public void HideComplete()
    {
        NGUITools.SetActive((gameObject), false);
    }

    private void ShowUp()
    {

    }

    private void HideUp()
    {

    }
}
}
