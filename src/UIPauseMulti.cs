/*
 * A pause panel variant that adds a leave-game button, which asks for confirmation through the
 * double-choice hint panel before leaving.
 */
using UnityEngine;

public class UIPauseMulti : UIPause
{
    protected override void Init()
    {
        base.Init();

        Transform tUI = transform.Find("Adapte_S/Container");

        // 离开游戏
        ButtonBase.SetClickEvent(tUI.Find("LeaveGameBtn"), OnClickLeaveGame, ButtonBase.TweenType.TweenColor);
    }

    /// <summary>
    /// 点击离开游戏
    /// </summary>
    private void OnClickLeaveGame(ButtonBase button)
    {
        if (null != UIMgr.Instance)
        {
            // The hint text is set and the confirm listener registered before the hint panel is
            // enabled, so the panel opens with both already in place.
            UIHint.strHintInfo_1 = LanguageUtil.GetValue("Info_Pause_Ask_Sure_Leave_Game");

            GameObject goPlayGame = UIMgr.Instance.GetPanelObj(UIMgr.UIPanelType.UIPlayGame);
            UIPlayGame playGameComponent = null != goPlayGame ? goPlayGame.GetComponent<UIPlayGame>() : null;

            if (null != playGameComponent)
            {
                // Registered only when the UIPlayGame panel exists; otherwise the hint still
                // opens, but without a leave action.
                UIHint.RegisterOnClickYesBeforeListener(playGameComponent.OnLeaveGame);
            }

            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIHintDouble, UIMgr.UIPanelMode.SubPanel_NoCache);
        }
        else
        {
            UIMgr.Instance.DisablePanel(type);
        }
    }

    public override void UpdateLanguage()
    {
        Transform tUI = transform.Find("Adapte_S/Container");

        SetText(tUI.Find("LeaveGameBtn/BtnIcon/BtnInfo"), "BT_Leave_Game");

        base.UpdateLanguage();
    }
}
