/*
 * Shows the player's avatar, cup count and name after an account has been secured. Init caches the
 * display widgets and wires up the Continue button. UpdateVal fills the widgets from
 * Game_PlayerData, so it needs Init to have run first. The escape key is overridden to do nothing,
 * which leaves Continue, and its game reload, as the way out of this panel.
 */
using UnityEngine;
using Sniper;

public class UISecuredSuccess : PanelBase
{
    #region 私有成员
    private Sniper.Avatar.AvatarNodeSc avatarModeSc;
    private UILabel labCup;
    private UILabel labName;
    private BubbleMgr bubbleMgr;
    #endregion

    #region 界面初始化
    protected override void Init()
    {
        if (isInit) return;
        isInit = true;
        InitSecuredSuccessInfo();
        InitGenerateButtons();
    }

    public override float FadeIn()
    {
        // Only the first bubble's delay is set here. The others keep whatever delays the BubbleMgr
        // already has.
        if (null == bubbleMgr)
        {
            bubbleMgr = base.gameObject.GetComponent<BubbleMgr>();
            bubbleMgr.bubbleList[0].delayTime = 0.0f;
        }
        return bubbleMgr.FadeIn();
    }

    public override float FadeOut(bool dontDestroy = false)
    {
        if (isFadeOut)
        {
            float dl = bubbleMgr.FadeOut() + 0.2f;
            DestroySelf(dl);
            return dl;
        }
        else
        {
            DestroySelf(dontDestroy ? UnFadeOutTime : 0.0f);
            return 0.0f;
        }
    }

    /// <summary>
    /// Left empty so that escape cannot close this panel.
    /// </summary>
    public override void OnEscapeKeyPressed()
    {
    }

    public override void UpdateVal()
    {
        SetSecuredSuccessInfo();
    }

    private void InitSecuredSuccessInfo()
    {
        Transform container = transform.Find("Adapte_S/Container");
        avatarModeSc = container.Find("Info/AvatarNodeSc").GetComponent<Sniper.Avatar.AvatarNodeSc>();
        labCup = container.Find("Info/MMR/Floor/Cup").GetComponent<UILabel>();
        labName = container.Find("Name").GetComponent<UILabel>();
    }
    
    private void InitGenerateButtons()
    {
        Transform container = transform.Find("Adapte_S/Container");
        ButtonBase.SetClickEvent(container.Find("BtnContinue"), OnClickContinue);
    }
    
    private void SetSecuredSuccessInfo()
    {
        // Reads from Game_PlayerData each time it is called, so calling UpdateVal again shows the
        // latest values.
        avatarModeSc.UpdateInfo(Game_PlayerData.BaseItem, true);
        labCup.text = Game_PlayerData.Cup.ToString();
        labName.text = Game_PlayerData.name;
    }
    #endregion

    #region 事件函数
    private void OnClickContinue(ButtonBase button)
    {
        // Continue reloads the whole game instead of just closing the panel.
        UILoadingLogic.ReloadGame();
    }
    #endregion

    #region 多语言接口
    public override void UpdateLanguage()
    {
        Transform container = transform.Find("Adapte_S/Container");
        LanguageUtil.SetText(container.Find("Title Anchor/biaotikuang/wenzi"), "Title_SecuredSuccess");

        LanguageUtil.SetText(container.Find("BtnContinue/BtnIcon/BtnInfo"), "BT_Continue");
    }
    #endregion

}
