/*
 * Blocking panel with a full-size background button; clicking it closes the topmost sub panel, and
 * both fades take no time.
 */
using UnityEngine;
using Sniper;
using Sniper.Mgr;
using Sniper.FileType.ConfigItem;

//禁用面板.
public class UIDisable : PanelBase
{
    public UIDisable()
    {
    }

    protected override void Init()
    {
		ButtonBase.SetClickEvent(transform.Find("Adapte_F/Bg"), OnBackBtnClick,ButtonBase.TweenType.None);
    }

    void OnBackBtnClick(ButtonBase btnBase)
    {
		// Nothing happens when UIMgr reports no sub panel on top.
		if (UIMgr.Instance.TopSubPanelType != UIMgr.UIPanelType.Null)
		{
			UIMgr.Instance.DisablePanel(UIMgr.Instance.TopSubPanelType, false);
		}
    }

    public override float FadeIn()
    {
    	return 0f;
    }

	//退出.
    public override float FadeOut(bool dontDestroy)
    {
    	return 0f;
    }
}
