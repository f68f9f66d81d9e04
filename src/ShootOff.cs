/*
 * Shows the shoot-off rules panel for two seconds. Init caches the label and parts and deactivates
 * the object. SetShootOffInfo picks the rule text by game mode, guarded by isShowed so a second
 * call while the panel is up does nothing. It then shows the panel, and HideShootOff runs 2 s
 * later to clear the guard, hide the parts and raise onHideUp.
 */
using UnityEngine;
using System;

public class ShootOff : MonoBehaviour
{
    private GameObject gShootOffTitle;
    private GameObject gShootBg;

    private UILabel labShootOffInfo;

    public Action onHideUp;

    [HideInInspector]
    public bool isShowed;

    public void Init()
    {
        Transform myTransform = transform;

        labShootOffInfo = myTransform.Find("BG/ShootOffInfo").GetComponent<UILabel>();

        gShootBg = myTransform.Find("BG").gameObject;
        gShootOffTitle = myTransform.Find("ShootOffTitle").gameObject;

        NGUITools.SetActive(gameObject, false);
    }

    public void SetShootOffInfo(State.GameMode gameMode)
    {
        if (isShowed)
        {
            return;
        }

        isShowed = true;

        // Modes other than Round and Timing keep the previous text.
        if (gameMode == State.GameMode.Round)
        {
            labShootOffInfo.text = LanguageUtil.GetValue("Info_PlayGame_ShootOff_Round_Rule");
        }
        else if (gameMode == State.GameMode.Timing)
        {
            labShootOffInfo.text = LanguageUtil.GetValue("Info_PlayGame_ShootOff_Timing_Rule");
        }
        ShowShootOff();
    }

    //猜先规则用户显示
    public void ShowShootOff()
    {      
        NGUITools.SetActive(gameObject, true);
        BubbleTools.SetActive(gShootOffTitle, true, true);
        BubbleTools.SetActive(gShootBg, true, true);
        // The display time is fixed; isShowed stays true until this hide runs.
        Invoke("HideShootOff",2);
    }

    //猜先规则用户隐藏
    public void HideShootOff()
    {   
        isShowed = false;

        BubbleTools.SetActive(gShootOffTitle, false, true);
        BubbleTools.SetActive(gShootBg, false, true);
        HideUp();
    }

    public void HideUp()
    {
        if (onHideUp != null)
        {
            onHideUp();
        }
    }

    #region RunTimeUpdateLanguage
    public void UpdateLanguage()
    {
    }
    #endregion
}
