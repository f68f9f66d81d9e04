/*
 * Window for one mail: it looks up the mail whose id is in Game_InteractData.Open_ExmailItemId and
 * shows its subject, send time and body. Up to four attachments are listed in a grid of cloned
 * CardCommon cells. Init has to run before UpdateVal, because it caches the button transforms and
 * cells that SetMailWindowInfo uses. Delete sends a user-delete request, closes the window and
 * removes the local entry. Collect sends a user-receive request and points the currency particle
 * origin at the first cell. Which of the two buttons shows depends on the attachment flag and the
 * mail's m_State value.
 */
using UnityEngine;
using System.Collections.Generic;
using Sniper.FileType.UserItem;

public class UIMailWindow : PanelBase
{
    private Transform tBtnDelete = null;
    private Transform tBtnCollect = null;

    private BubbleMgr bubbleMgr = null;

    //CardCommon组件
    private UIGrid m_GirdCardCommon = null;
    private List<CardCommon> list_CardCommon = null;

    /// <summary>
    /// Cached mail, looked up again on every UpdateVal.
    /// </summary>
    private ExMailItem m_ExMailItem = null;

    #region 继承与接口实现

    protected override void Init()
    {
        if (isInit) return;
        isInit = true;

        InitMailWindowInfo();
        InitGenerateButtons();
        InitGenerateCardCommon();

    }

    public override void UpdateVal()
    {
        SetMailWindowInfo();
    }

    public override float FadeIn()
    {
        // BubbleMgr is fetched on the first fade-in only; later calls reuse it.
        if (null == bubbleMgr)
        {
            bubbleMgr = gameObject.GetComponent<BubbleMgr>();
            bubbleMgr.bubbleList[0].delayTime = 0;
        }
        return bubbleMgr.FadeIn(0, -1);
    }

    public override float FadeOut(bool dontDestroy = false)
    {
        // isFadeOut selects the animated path; the delay given to DestroySelf is negated when
        // dontDestroy is set, so 0.5 s becomes -0.5.
        if (isFadeOut)
        {
            float tweenTime = bubbleMgr.FadeOut() + 0.2f;
            int destroyFlag = dontDestroy ? (-1) : (1);
            DestroySelf(tweenTime * destroyFlag);
            return tweenTime;
        }
        else
        {
            // Without animation the delay is UnFadeOutTime when kept, otherwise 0, and no fade
            // time is reported.
            DestroySelf((dontDestroy) ? UnFadeOutTime : 0);
            return 0;
        }
    }

    #endregion

    private void InitMailWindowInfo()
    {
        //获取容器的Transform
        Transform tContainer = transform.Find("Adapte_S/Container");
        // A missing container leaves the labels and the cached buttons unset.
        if (null == tContainer)
        {
            Debug.Log("tContainer is null!!! ");
            return;
        }

        UILabel labMailSubject = tContainer.Find("MailTitle/LabMailSubject").GetComponent<UILabel>();
        UILabel labMailSendTime = tContainer.Find("MailTitle/LabMailSendTime").GetComponent<UILabel>();
        UILabel labMailContent = tContainer.Find("MailContent/MailContent").GetComponent<UILabel>();

        tBtnDelete = tContainer.Find("BtnDelete");
        tBtnCollect = tContainer.Find("BtnCollect");
        //初始时未知的量
        m_ExMailItem = PanelBase.Game_PlayerComData.GetExMailItem(PanelBase.Game_InteractData.Open_ExmailItemId);
        if (m_ExMailItem != null)
        {
            labMailSubject.text = m_ExMailItem.m_MailItem.m_Subject;
            // The id is divided by 1000 and formatted as a date-time, so it carries the send time
            // in milliseconds.
            labMailSendTime.text = TimeUtil.GetTimeString_ymdhms(m_ExMailItem.m_MailItem.m_MailId / 1000);
            labMailContent.text = m_ExMailItem.m_MailItem.m_Content;
        }

        
    }

    private void InitGenerateButtons()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");
        ButtonBase.SetClickEvent(tContainer.Find("Title Anchor/CrossBtn"), OnClickCross, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tContainer.Find("BtnDelete"), OnClickDelete, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tContainer.Find("BtnCollect"), OnClickCollect, ButtonBase.TweenType.TweenScale);
    }

    //生成4个奖励的UIItem
    private void InitGenerateCardCommon()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");
        list_CardCommon = new List<CardCommon>();
        m_GirdCardCommon = tContainer.Find("Grid").GetComponent<UIGrid>();
        // The grid's first child is the template; three clones join it for four cells, then the
        // grid lays them out.
        GameObject gCardCommon = m_GirdCardCommon.transform.GetChild(0).gameObject;
        list_CardCommon.Add(gCardCommon.GetComponent<CardCommon>());
        for (int i = 1; i < 4; i++)
        {
            GameObject gNew = Instantiate(gCardCommon) as GameObject;
            gNew.name = "CardCommon " + i;
            gNew.transform.parent = gCardCommon.transform.parent;
            gNew.transform.localScale = Vector3.one;
            list_CardCommon.Add(gNew.GetComponent<CardCommon>());
        }

        m_GirdCardCommon.Reposition();
    }

    private void SetMailWindowInfo()
    {
        m_ExMailItem = PanelBase.Game_PlayerComData.GetExMailItem(PanelBase.Game_InteractData.Open_ExmailItemId);
        if (m_ExMailItem != null)
        {


            // Collect shows while the mail has attachments and m_State is not 2; otherwise delete
            // shows.
            if (m_ExMailItem.m_MailItem.hasAttachment && m_ExMailItem.m_MailItem.m_State != 2)
            {
                BubbleTools.SetActive(tBtnDelete.gameObject, false);
                BubbleTools.SetActive(tBtnCollect.gameObject, true);
            }
            else
            {
                // When collect is currently on screen, the switch to delete goes through the
                // BubbleTools call with its third argument true; on first display the two-argument
                // form is used.
                if (tBtnCollect.gameObject.activeInHierarchy)
                {
                    BubbleTools.SetActive(tBtnDelete.gameObject, true, true);
                    BubbleTools.SetActive(tBtnCollect.gameObject, false, true);
                }
                else
                {
                    BubbleTools.SetActive(tBtnDelete.gameObject, true);
                    BubbleTools.SetActive(tBtnCollect.gameObject, false);
                }
            }

            if (m_ExMailItem.m_MailItem.hasAttachment)
            {
                NGUITools.SetActive(m_GirdCardCommon.gameObject, true);
                int i = 0;
                // Fills cells up to the smaller of the attachment count and four; 2 attachments
                // fill cells 0–1 and hide cells 2–3.
                for (; i < m_ExMailItem.m_MailItem.list_Attachment.Count && i < list_CardCommon.Count; i++)
                {
                    NGUITools.SetActive(list_CardCommon[i].gameObject, true);
                    list_CardCommon[i].SetComItem(m_ExMailItem.m_MailItem.list_Attachment[i]);
                }

                for (; i < list_CardCommon.Count; i++)
                    NGUITools.SetActive(list_CardCommon[i].gameObject, false);
            }
            else
            {
                NGUITools.SetActive(m_GirdCardCommon.gameObject, false);
            }
        }
    }

    void OnClickCross(ButtonBase buttonBase)
    {
        OnEscapeKeyPressed();
    }

    void OnClickDelete(ButtonBase buttonBase)
    {
        if (m_ExMailItem == null)
        {
            Debug.Log("m_ExMailItem is null");
            return;
        }

        // The request is sent before the window closes and the local entry is removed.
        PanelBase.m_NetMgr.SendHandleMailsRequest(State.MailHandleType.HANDLE_TYPE_USER_DELETE, (State.MailType)m_ExMailItem.m_MailItem.m_Type, new List<long> { m_ExMailItem.m_MailItem.m_MailId });
        OnEscapeKeyPressed();
        PanelBase.Game_PlayerComData.DeleteExMailItem(m_ExMailItem);
    }

    void OnClickCollect(ButtonBase buttonBase)
    {
        PanelBase.m_NetMgr.SendHandleMailsRequest(State.MailHandleType.HANDLE_TYPE_USER_RECEIVE, (State.MailType)m_ExMailItem.m_MailItem.m_Type, new List<long> { m_ExMailItem.m_MailItem.m_MailId });
        if (null != UINotify.Instance)
        {
            // The first attachment cell becomes the start point of the currency particle.
            UINotify.Instance.m_TOriginCurrenryParticle = list_CardCommon[0].transform;
        }
    }

    /// <summary>
    /// 对界面国际化
    /// </summary>
    public override void UpdateLanguage()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");
        LanguageUtil.SetText(tContainer.Find("Title Anchor/biaotikuang/wenzi"), "Title_Mail_Window");
        LanguageUtil.SetText(tContainer.Find("BtnCollect/BtnIcon/BtnInfo"), "Bt_Collect");
        LanguageUtil.SetText(tContainer.Find("BtnDelete/BtnIcon/BtnInfo"), "BT_Delete");
    }
}
