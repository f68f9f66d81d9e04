/*
 * Shows the single-player fail screen with a fixed 0.2 s fade. Init wires the buttons and writes
 * the final score. Leave uses the inherited handler to load the main scene, and Try again reloads
 * the scene of the current stage.
 */
using UnityEngine;
using Sniper.Mgr;
using Sniper.FileType.ConfigItem;

public class UISingleFail : UISingleResult
{
    const float fadeTime = 0.2f;

    protected override void Init()
    {
        GetAllComponents();
    }

    public override float FadeIn()
    {
        return fadeTime;
    }

    public override float FadeOut(bool dontDestroy)
    {
        // Always schedules destruction after fadeTime, whatever dontDestroy is.
        DestroySelf(fadeTime);
        return fadeTime;
    }

    void GetAllComponents()
    {
        var tOurView = transform.Find("Adapte_S/Anchor_Bottom/Container");
        ButtonBase.SetClickEvent(tOurView.Find("LeaveBtn"), OnLeaveBtnClick, ButtonBase.TweenType.TweenColor);
        ButtonBase.SetClickEvent(tOurView.Find("TryAgainBtn"), OnTryAgainBtnClick, ButtonBase.TweenType.TweenColor);

        tOurView = transform.Find("Adapte_S/Anchor_Top/Container");
        UILabel label = tOurView.Find("FinalScoreLabel").GetComponent<UILabel>();
        // Reads the final score once, at Init. A score that changes later is not shown.
        label.text = GameData.Instance().GameStateManager.SingleFinalScore.ToString();
    }

    void OnTryAgainBtnClick(ButtonBase btnBase)
    {
        var stageCfg = GameData.Instance().ConfigFileMgr.StageCfg[GameData.Instance().InteractData.CurrentStageId];
        // Casts the stage config's m_Scene number to SceneNameUtil.SceneType and passes the enum
        // name as the scene to load.
        UILoadingLogic.LoadToGameScene(((SceneNameUtil.SceneType)stageCfg.m_Scene).ToString());
    }

    public override void UpdateLanguage()
    {
        var tOurView = transform.Find("Adapte_S/Anchor_Bottom/Container");

        LanguageUtil.SetText(tOurView.Find("LeaveBtn/BtnIcon/BtnInfo"), "BT_Leave");
        LanguageUtil.SetText(tOurView.Find("TryAgainBtn/BtnIcon/BtnInfo"), "BT_Try_Again");
    }
}
