/*
 * Waiting panel that polls the login state on each update and closes itself once login succeeds;
 * fade-in takes no time, and fade-out hides it at once and returns 0.
 */
using UnityEngine;
using Sniper;
using Sniper.Mgr;
using Sniper.FileType.ConfigItem;

//等待UI.
public class UIConnecting : PanelBase
{
    public UIConnecting()
    {
    }


    public override void UpdateVal()
    {

    }
    
    protected override void PanelUpdate() 
    {
        // Checked on every PanelUpdate until NetSM reports SUCCESS, at which point the panel
        // disables its own type.
        if (NetSM.loginState.state == MStateMachine._State.SUCCESS)
        {
            UIMgr.Instance.DisablePanel(type, true);
        }
    }
    
    //退出.
    public override void OnEscapeKeyPressed() 
    {
       
    }

    public override float FadeIn()
    {
  		//处理不用计算时间.
    	return 0f;
    }

    //退出.
    public override float FadeOut(bool dontDestroy)
    {
    	NGUITools.SetActive(gameObject, false);

    	DestroySelf(-0.02f);
    	
    	return 0f;
    }
}
