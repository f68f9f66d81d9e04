/*
 * Version update prompt offering Later and Update buttons. Init registers both buttons once,
 * guarded by isInit. After start, SetVersionUpdate reads the upgrade state from VersionMgr and,
 * for a forced update, hides Later and moves Update to x = 0. Later closes the panel and calls
 * SetIn_Finish on NetSM.checkRsState, while Update calls Platform.UpgradeClientVersion and leaves
 * the panel open.
 */
using UnityEngine;

public class UIVersionUpdate : PanelBase
{
    private BubbleMgr bubbleMgr;

    protected override void Init()
    {
        if (isInit)
        {
            return;
        }

        isInit = true;
        InitGenerageButtons();
    }

    public override float FadeIn()
    {
        if (bubbleMgr == null)
        {
            bubbleMgr = transform.GetComponent<BubbleMgr>();
            // Only the first bubble's delay is reset, and only on the first fade-in.
            bubbleMgr.bubbleList[0].delayTime = 0;
        }

        return bubbleMgr.FadeIn(0);
    }

    public override float FadeOut(bool dontDestroy = false)
    {
        if (isFadeOut)
        {
            float FadeOutTime = bubbleMgr.FadeOut() + .2f;
            // The closing delay is the bubble fade plus 0.2, negative when dontDestroy is true.
            DestroySelf(FadeOutTime * (dontDestroy ? -1 : 1));
            return FadeOutTime;
        }
        else
        {
            DestroySelf(dontDestroy ? UnFadeOutTime : 0);
            return 0;
        }
    }

    protected override void UpdateAfterStart()
    {
        SetVersionUpdate();
    }

    /// <summary>
    /// Left empty, so the back key does not dismiss this prompt.
    /// </summary>
    public override void OnEscapeKeyPressed()
    {

    }

    private void InitGenerageButtons()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");

        ButtonBase.SetClickEvent(tContainer.Find("BtnLater"), OnClickLater, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tContainer.Find("BtnUpdate"), OnClickUpdate, ButtonBase.TweenType.TweenScale);
    }

    private void SetVersionUpdate()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");
        UILabel labelHintInfo_1 = tContainer.Find("HintInfo_1").GetComponent<UILabel>();

        Transform btnLater = tContainer.Find("BtnLater");
        Transform btnUpdate = tContainer.Find("BtnUpdate");
        // States other than these two leave the hint label and both buttons untouched.
        switch (Sniper.Mgr.VersionMgr.Instance.client_upgrade_state)
        {
            case State.ClientUpgradeState.cv_state_update_no_force:
                LanguageUtil.SetText(labelHintInfo_1, "Info_Version_Update_No_Force");
                break;
            case State.ClientUpgradeState.cv_state_update_force:
                {
                    LanguageUtil.SetText(labelHintInfo_1, "Info_Version_Update_Force");
                    NGUITools.SetActive(btnLater.gameObject, false);
                    Vector3 pos = btnUpdate.localPosition;
                    // With Later hidden, Update moves to local x = 0.
                    pos.x = 0;
                    btnUpdate.localPosition = pos;
                }
                break;
        }
    }

    void OnClickLater(ButtonBase button)
    {
        Debug.Log("OnClickLater");
        UIMgr.Instance.DisablePanel(type);
        NetSM.checkRsState.SetIn_Finish();
    }

    void OnClickUpdate(ButtonBase button)
    {
        Platform.UpgradeClientVersion();
    }

    public override void UpdateLanguage()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");

        LanguageUtil.SetText(tContainer.Find("Title Anchor/biaotikuang/wenzi"), "Title_Version_Update");

        LanguageUtil.SetText(tContainer.Find("BtnLater/BtnIcon/BtnInfo"), "BT_Later");
        LanguageUtil.SetText(tContainer.Find("BtnUpdate/BtnIcon/BtnInfo"), "BT_Update");
    }
}
