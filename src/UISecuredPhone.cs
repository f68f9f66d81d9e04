/*
 * Shows the phone-binding panel, switching between an input view and a check view by activating
 * one child and deactivating the other. Init runs once and chooses the starting view from the
 * static IsInputStatus flag, which it resets to true after a one-time check-view opening. The
 * title comes from the shared Game_InteractData.SecuredMode and is refreshed on every FadeIn once
 * initialized. The view-switching methods are public and look up their child components themselves
 * if those are not yet cached, so they can be called before Init.
 */
using UnityEngine;

public class UISecuredPhone : PanelBase 
{
    #region 私有成员
    private PhoneCheck m_PhoneCheck;
    private PhoneInput m_PhoneInput;
    private BubbleMgr bubbleMgr;
    /// <summary>
    /// A false value makes the next Init open the check view instead of the input view. Init
    /// restores it to true right after.
    /// </summary>
    public static bool IsInputStatus = true;
    #endregion

    #region 界面初始化
    protected override void Init()
    {
        if (isInit) return;
        isInit = true;
        InitSecuredPhoneInfo();
        InitGenerateButtons();
        SetSecuredPhoneInfo();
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
        // On a reopening of an initialized panel, the title is re-read from SecuredMode.
        if (isInit)
        {
            SetSecuredPhoneInfo();
        }
        if (bubbleMgr == null)
        {
            bubbleMgr = transform.GetComponent<BubbleMgr>();

            // Bubble 0 starts at once. Each later bubble waits i × 0.02 + 0.2 s, so bubble 2 waits
            // 0.24 s.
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
            // The delay is the bubble fade time plus 0.2 s. It is negated for DestroySelf when
            // dontDestroy is set, while the positive value is returned.
            float dl = bubbleMgr.FadeOut() + 0.2f;
            int flag = dontDestroy ? -1 : 1;
            DestroySelf(dl * flag);
            return dl;
        }
        else
        {
            DestroySelf(dontDestroy ? UnFadeOutTime : 0.0f);
            return 0.0f;
        }
    }

    /// <summary>
    /// 初始化安全账号中心的基本数据
    /// </summary>
    private void InitSecuredPhoneInfo()
    {
        Transform container = transform.Find("Adapte_S/Container");
        m_PhoneCheck = container.Find("Check").GetComponent<PhoneCheck>();
        m_PhoneInput = container.Find("Input").GetComponent<PhoneInput>();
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
    private void SetSecuredPhoneInfo()
    {
        Transform container = transform.Find("Adapte_S/Container");
        UILabel titleLab = container.Find("Title Anchor/biaotikuang/wenzi").GetComponent<UILabel>();
        // Any other mode leaves the title untouched.
        if (Game_InteractData.SecuredMode == State.SecuredMode.Add)
        {
            titleLab.text = "ADD YOUR PHONE";
        }
        else if (Game_InteractData.SecuredMode == State.SecuredMode.Recovery)
        {
            titleLab.text = "RECOVERY YOUR PHONE";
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
    /// <summary>
    /// Lazy lookups let this work even if a caller switches views before Init has cached the
    /// components.
    /// </summary>
    public void Init_To_Input()
    {
        Transform container = transform.Find("Adapte_S/Container");
        if (null == m_PhoneCheck)
        {
            m_PhoneCheck = container.Find("Check").GetComponent<PhoneCheck>();
        }
        if (null == m_PhoneInput)
        {
            m_PhoneInput = container.Find("Input").GetComponent<PhoneInput>();
        }

        NGUITools.SetActive(m_PhoneInput.gameObject, true);
        NGUITools.SetActive(m_PhoneCheck.gameObject, false);              
    }

    public void Input_To_Check()
    {
        Transform container = transform.Find("Adapte_S/Container");
        if (null == m_PhoneCheck)
        {
            m_PhoneCheck = container.Find("Check").GetComponent<PhoneCheck>();
        }
        if (null == m_PhoneInput)
        {
            m_PhoneInput = container.Find("Input").GetComponent<PhoneInput>();
        }
        NGUITools.SetActive(m_PhoneInput.gameObject, false);
        NGUITools.SetActive(m_PhoneCheck.gameObject, true);
        // The timer is started only after the check view has been activated.
        m_PhoneCheck.StartTiming();
    }
    #endregion

    #region 公共接口
    /// <summary>
    /// Phone界面接纳一次输入成功的窗口关闭动画
    /// </summary>
    public void OnCloseWindow()
    {
        OnEscapeKeyPressed();
    }
    #endregion
    #region 多语言接口
    public override void UpdateLanguage()
    {
        Transform container = transform.Find("Adapte_S/Container");
        // The language key depends on SecuredMode. No key is applied for other modes.
        if (Game_InteractData.SecuredMode == State.SecuredMode.Add)
        {
            SetText(container.Find(""), "Title_SecuredPhone_Add");
        }
        else if (Game_InteractData.SecuredMode == State.SecuredMode.Recovery)
        {
            SetText(container.Find(""), "Title_SecuredPhone_Recovery");
        }
    }
    #endregion

}
