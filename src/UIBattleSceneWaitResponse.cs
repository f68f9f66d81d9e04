/*
 * Shows a server-wait indicator as a lazily created singleton panel. RequestMsg hides the label,
 * floor sprite and loading object and sets a deadline in server milliseconds. PanelUpdate checks
 * that deadline each frame and shows them once it passes, so a reply that arrives within the delay
 * never shows the indicator. RequestTimeOut, ResponseMsg and HideWait all reset the panel through
 * ClearWaitMsg.
 */
using UnityEngine;

public class UIBattleSceneWaitResponse : PanelBase
{
	private UISprite sprFloor;
	private Transform tLoading;
	private UILabel lab;


	private long PLAY_ANIM_COST = 1000; //play animation consume time
	private long playAnimTimeSinceStartup = -1; // 播放动画的时间


	private int target_request_msg = -1; //等待服务器返回的消息码

	private long waitTimeStartup = -1;//请求消息发出的时间

	private long MAX_WAIT_COST = 6000; //6s out time;
	

	private static UIBattleSceneWaitResponse instance;
	public static UIBattleSceneWaitResponse Instance
	{
		get
		{
			// Outside a game scene the getter returns null when no panel exists yet. Otherwise it
			// creates the panel through UIMgr and runs ManualInit at once, so its references are
			// set before the caller uses them.
			if(null == instance && SceneNameUtil.IsGameScene())
			{
                UIMgr.Instance.DoEnablePanel(UIMgr.UIPanelType.UIBattleSceneWaitResponse, false);
				instance = UIMgr.Instance.GetPanelObj(UIMgr.UIPanelType.UIBattleSceneWaitResponse).GetComponent<PanelBase>() as UIBattleSceneWaitResponse;
				instance.ManualInit();
			}
			return instance;
		}
	}
	void OnDestroy()
	{
		// Clearing the static makes the next Instance access build a new panel instead of
		// returning a destroyed one.
		instance = null;
	}

	protected override void Init()
	{
        // The isInit guard lets ManualInit and the panel framework both call Init without
        // repeating the lookups.
        if (isInit) return;
        isInit = true;
		Transform t = transform.Find("Adapte_H");
		sprFloor = t.Find("Floor").GetComponent<UISprite>();
		t = transform.Find("Adapte_S/Container");
		tLoading = t.Find("Loading");
		lab = t.Find("Label").GetComponent<UILabel>();



		instance = this;
		ClearWaitMsg();
	}


	public override float FadeIn()
	{
		return 0f;
	}

	public override float FadeOut(bool dontDestroy = false)
	{
		return 0f;
	}

    protected override void PanelUpdate()
    {
        // A value above zero marks a pending reveal and -1 means none. With PLAY_ANIM_COST at
        // 1000, a request at server time 5000 reveals the indicator on the first frame after 6000.
        if (playAnimTimeSinceStartup > 0 && playAnimTimeSinceStartup < TimeUtil.CurrentTimeMills_Server())
        {
            OnFinishPlayAnim();
        }
    }

    private void OnFinishPlayAnim()
    {
        SetUI(true);
        playAnimTimeSinceStartup = -1;
    }

	



    private void SetUI(bool bActive)
    {
        lab.enabled = bActive;
        sprFloor.enabled = bActive;
        NGUITools.SetActive(tLoading.gameObject, bActive);
    }

	/// <summary>
	/// 隐藏等待
	/// </summary>
	private void ClearWaitMsg()
	{
        SetUI(false);

		waitTimeStartup = -1;

		playAnimTimeSinceStartup = -1;
		target_request_msg = -1;
	}
	
	/// <summary>
	/// use for first frame initialize, References befor caculate
	/// </summary>
	public void ManualInit()
	{
        Init();
	}

    /// <summary>
    /// 请求发送
    /// </summary>
    public void RequestMsg()
    {
        SetUI(false);
      
        playAnimTimeSinceStartup = TimeUtil.CurrentTimeMills_Server() + PLAY_ANIM_COST;
    }
	/// <summary>
	/// 超时清空信息
	/// </summary>
	public void RequestTimeOut()
	{
        ClearWaitMsg();
    }

    /// <summary>
    /// 收到服务器消息
    /// </summary>
    public void ResponseMsg()
    {
        ClearWaitMsg();
    }
	/// <summary>
	/// 隐藏表现
	/// </summary>
	public void HideWait()
	{
		ClearWaitMsg();
	}
}
