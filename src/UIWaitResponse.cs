/*
 * Wait overlay for network requests, reached through a lazily created singleton. RequestMsg
 * enables the floor collider at once and shows the floor and loading indicator only after
 * PLAY_ANIM_COST. A matching response, a matching timeout, HideWait or the passing of
 * MAX_WAIT_COST clears everything. Deadlines are absolute times on
 * TimeUtil.CurrentTimeMills_Server, with -1 meaning none, and PanelUpdate checks them each frame.
 */
using UnityEngine;

public class UIWaitResponse : PanelBase
{
    private long PLAY_ANIM_COST = 1000;
    private long playAnimTimeSinceStartup = -1;
    /// <summary>
    /// Request id being awaited, or -1 when there is none.
    /// </summary>
    private int target_request_msg = -1;
    private long waitTimeStartup = -1;
    private long MAX_WAIT_COST = 6000;

    private BoxCollider boxColliderFloor;
    private UISprite sprFloor;
    private Transform tLoading;

    private static UIWaitResponse instance = null;
    /// <summary>
    /// In a game scene with no instance yet, this enables the panel and runs its Init by hand;
    /// elsewhere it returns the current instance, which can be null.
    /// </summary>
    public static UIWaitResponse Instance
    {
        get
        {
            if (null == instance && SceneNameUtil.IsGameScene())
            {
                UIMgr.Instance.DoEnablePanel(UIMgr.UIPanelType.UIWaitResponse, false);

                instance = UIMgr.Instance.GetPanelObj(UIMgr.UIPanelType.UIWaitResponse).GetComponent<PanelBase>() as UIWaitResponse;
                instance.ManualInit();
            }
            return instance;
        }
    }

    private void OnDestroy()
    {
        instance = null;
    }

    protected override void Init()
    {
        if (isInit)
        {
            return;
        }

        isInit = true;

        Transform tContainer = transform.Find("Adapte_F");
        sprFloor = tContainer.Find("Floor").GetComponent<UISprite>();
        boxColliderFloor = tContainer.Find("FloorBoxCollider").GetComponent<BoxCollider>();

        tContainer = transform.Find("Adapte_S/Container");
        tLoading = tContainer.Find("Loading");

        // Init also registers the singleton, so a panel opened by UIMgr becomes the instance too,
        // and it starts hidden.
        instance = this;
        ClearWaitMsg();
    }

    public override float FadeIn()
    {
        return 0;
    }

    public override float FadeOut(bool dontDestroy = false)
    {
        return 0;
    }

    protected override void PanelUpdate()
    {
        // Each deadline fires once after it passes, since both handlers reset it to -1.
        if (playAnimTimeSinceStartup > 0 && playAnimTimeSinceStartup < TimeUtil.CurrentTimeMills_Server())
        {
            OnFinishPlayAnim();
        }

        if (waitTimeStartup > 0 && waitTimeStartup < TimeUtil.CurrentTimeMills_Server())
        {
            ClearWaitMsg();
        }
    }

    private void OnFinishPlayAnim()
    {
        boxColliderFloor.enabled = true;
        sprFloor.enabled = true;
        NGUITools.SetActive(tLoading.gameObject, true);
        playAnimTimeSinceStartup = -1;
    }

    private void ClearWaitMsg()
    {
        boxColliderFloor.enabled = false;
        sprFloor.enabled = false;
        NGUITools.SetActive(tLoading.gameObject, false);
        waitTimeStartup = -1;
        playAnimTimeSinceStartup = -1;
        target_request_msg = -1;
    }

    public void ManualInit()
    {
        Init();
    }

    public void RequestMsg(int request_msg)
    {
        boxColliderFloor.enabled = true;
        sprFloor.enabled = false;
        NGUITools.SetActive(tLoading.gameObject, false);

        target_request_msg = request_msg;
        playAnimTimeSinceStartup = TimeUtil.CurrentTimeMills_Server() + PLAY_ANIM_COST;
        waitTimeStartup = TimeUtil.CurrentTimeMills_Server() + MAX_WAIT_COST;
    }

    public void RequestTimeOut(int request_msg)
    {
        // Ignores timeouts for any request other than the one being awaited.
        if (target_request_msg < 0 || request_msg != target_request_msg)
        {
            return;
        }
        ClearWaitMsg();
    }

    public void ResponseMsg(int response_msg)
    {
        // Matches a response whose id differs from the request by exactly 1000 either way: request
        // 2001 accepts 3001 or 1001.
        if (target_request_msg < 0
            || Mathf.Abs(response_msg - target_request_msg) != 1000)
        {
            return;
        }
        ClearWaitMsg();
    }

    public void ShowWait()
    {
        boxColliderFloor.enabled = true;
        sprFloor.enabled = true;
        NGUITools.SetActive(tLoading.gameObject, true);
        playAnimTimeSinceStartup = -1;
        // Shows everything at once, skipping the delay, yet still clears after MAX_WAIT_COST.
        waitTimeStartup = TimeUtil.CurrentTimeMills_Server() + MAX_WAIT_COST;
    }

    public void HideWait()
    {
        ClearWaitMsg();
    }
}
