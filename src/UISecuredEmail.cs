/*
 * Shows the email-binding panel in one of two views, an input view and a check view, which are
 * switched by activating one child and deactivating the other. Init runs once and opens in the
 * input view, unless the static IsInputStatus was cleared beforehand. The title comes from the
 * shared Game_InteractData.SecuredMode and is applied again on each FadeIn, so a cached panel
 * reopened in a different mode updates its title.
 */
using UnityEngine;

public class UISecuredEmail : PanelBase 
{
    #region 私有成员
    private EmailInput m_EmailInput;
    private EmailCheck m_EmailCheck;
    private BubbleMgr bubbleMgr;
    /// <summary>
    /// When false at Init, the panel opens in the check view. Init then sets it back to true, so
    /// only that one opening is affected.
    /// </summary>
    public static bool IsInputStatus = true;
    #endregion

    protected override void Init()
    {
        if (isInit) return;
        isInit = true;
        InitSecuredEmailInfo();
        InitGenerateButtons();
        SetSecuredEmailInfo();
        if (IsInputStatus)
        {
            Init_To_Input();
        }
        else
        {
            Input_To_Check();
            IsInputStatus = true;
        }
    }

    public override float FadeIn()
    {
        // If the panel was already initialized, this is a reopening, and the title is refreshed
        // from the current SecuredMode.
        if (isInit)
        {
            SetSecuredEmailInfo();
        }
        if (bubbleMgr == null)
        {
            bubbleMgr = transform.GetComponent<BubbleMgr>();

            // Uses the same staggering as the other secured panels: bubble i waits i × 0.02 + 0.2
            // s, and bubble 0 waits none.
            bubbleMgr.bubbleList[0].delayTime = 0.0f;
            for (int i = 1; i < bubbleMgr.bubbleList.Count; i++)
            {
                bubbleMgr.bubbleList[i].delayTime = i * 0.02f + 0.2f;
            }
        }
        return bubbleMgr.FadeIn();
    }

    public override float FadeOut(bool dontDestroy)
    {
        if (isFadeOut)
        {
            // The delay is passed to DestroySelf unchanged, whatever dontDestroy is.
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

    #region 界面初始化
    /// <summary>
    /// 初始化安全账号中心的基本数据
    /// </summary>
    private void InitSecuredEmailInfo()
    {
        Transform container = transform.Find("Adapte_S/Container");
        m_EmailCheck = container.Find("Check").GetComponent<EmailCheck>();
        m_EmailInput = container.Find("Input").GetComponent<EmailInput>();
    }
    /// <summary>
    /// 初始化安全账号中心的按钮数据
    /// </summary>
    private void InitGenerateButtons()
    {
        Transform container = transform.Find("Adapte_S/Container");
        ButtonBase.SetClickEvent(container.Find("Title Anchor/CrossBtn"), OnClickCross);
    }
    /// <summary>
    /// 设置界面数据
    /// </summary>
    private void SetSecuredEmailInfo()
    {
        Transform container = transform.Find("Adapte_S/Container");
        UILabel titleLab = container.Find("Title Anchor/biaotikuang/wenzi").GetComponent<UILabel>();
        // Modes other than Add and Recovery leave the title text as it was.
        if (Game_InteractData.SecuredMode == State.SecuredMode.Add)
        {
            titleLab.text = "ADD YOUR E-MAIL";
        }
        else if (Game_InteractData.SecuredMode == State.SecuredMode.Recovery)
        {
            titleLab.text = "RECOVERY YOUR E-MAIL";
        }
    }
    #endregion

    #region 事件函数
    private void OnClickCross(ButtonBase button)
    {
        OnEscapeKeyPressed();
    }
    #endregion

    #region 资源切换函数
    public void Init_To_Input()
    {        
        NGUITools.SetActive(m_EmailInput.gameObject, true);
        NGUITools.SetActive(m_EmailCheck.gameObject, false);
    }

    /// <summary>
    /// The check view's timer is started before the view is shown. Both view fields must already be
    /// set by InitSecuredEmailInfo.
    /// </summary>
    public void Input_To_Check()
    {
        m_EmailCheck.StartTiming();
        NGUITools.SetActive(m_EmailInput.gameObject, false);
        NGUITools.SetActive(m_EmailCheck.gameObject, true);
    }
    #endregion

    #region 公共接口
    /// <summary>
    /// Email界面接纳一次输入成功的窗口关闭动画
    /// </summary>
    public void OnCloseWindow()
    {
        OnEscapeKeyPressed();
    }
    #endregion

    #region 多语言接口
    public override void UpdateLanguage()
    {
    }
    #endregion
}
