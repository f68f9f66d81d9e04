/*
 * Single-player pause panel. It adds a quit button that loads the main scene, and it sets that
 * button's label from the language table before the base panel updates its own text.
 */
using UnityEngine;

public class UIPauseSingle : UIPause 
{
    protected override void Init()
    {
        base.Init();

        Transform tBg_PM = transform.Find("Adapte_S/Container");

        ButtonBase.SetClickEvent(tBg_PM.Find("QuitBtn")
                                 , OnClickQuit
                                 , ButtonBase.TweenType.TweenColor);
    }

	public void OnClickQuit(ButtonBase button)
    {
        UILoadingLogic.LoadToMainScene();
    }

    public override void UpdateLanguage()
    {
        Transform tBg_PM = transform.Find("Adapte_S/Container");

        UILabel labQuit = tBg_PM.Find("QuitBtn/BtnIcon/BtnInfo").GetComponent<UILabel>();
        labQuit.text = LanguageUtil.GetValue("BT_Quit");
 
        base.UpdateLanguage();
    }
}
