/*
 * Base for single-player result panels, sharing the leave-to-main-scene click handler.
 */
using UnityEngine;

public class UISingleResult : PanelBase
{
    protected void OnLeaveBtnClick(ButtonBase btnBase)
    {
        UILoadingLogic.LoadToMainScene();
    }
}
