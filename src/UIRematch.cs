/*
 * Drives the rematch prompt, where the player agrees or rejects. The panel rejects on the player's
 * behalf when the countdown to RematchEndTime runs out or the game state already shows a
 * rejection. Init wires both buttons and greys out Agree when the arena entry fee exceeds the
 * player's coins. Each frame, PanelUpdate refreshes the remaining seconds. Both choices send the
 * request, write the state into Game_GameStateMgr, close the panel and refresh the UI.
 */
using UnityEngine;
using static State;
using Sniper.FileType.ConfigItem;
using Sniper.Util;

public class UIRematch : PanelBase
{
    private UILabel labRematchRemainTime;
    /// <summary>
    /// Set by the first rejection, so PanelUpdate does not reject again while the state stays
    /// RematchReject.
    /// </summary>
    private bool IsTimeOutReject = false;
    private BubbleMgr bubbleMgr;

    protected override void Init()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");

        //RemainTime
        labRematchRemainTime = tContainer.Find("RematchRemainTime").GetComponent<UILabel>();

        //初始化按钮
        ButtonBase.SetClickEvent(tContainer.Find("BtnAgree"),
            OnAgreeBtnClick, ButtonBase.TweenType.TweenColor);
        ButtonBase.SetClickEvent(tContainer.Find("BtnReject"),
            OnRejectBtnClick, ButtonBase.TweenType.TweenColor);


        //检查玩家
        ArenaCfgItem cur_arena_item = Game_ConfigFileMgr.ArenaCfg[Game_GameStateMgr.ArenaId];
        if (cur_arena_item.m_EntryFeesItem.m_Num > GameData.Instance().PlayerData.coin)
        {
            WidgetUtil.SetButtonActive(tContainer.Find("BtnAgree").gameObject, false,
                TextColorUtil.IconColorType.Yellow, TextColorUtil.IconColorType.Yellow_Gray);
        }
    }

    public override void OnEscapeKeyPressed()
    {

    }

    /// <summary>
    /// Last whole second shown, -1 before the first frame, so the label is rewritten only when the
    /// second changes.
    /// </summary>
    private long lastShowTime = -1;
    protected override void PanelUpdate()
    {
        if (Game_GameStateMgr.CurRematchState == RematchState.RematchNone)
        {
            // Time left; dividing by 1000 gives the seconds shown, so 5400 shows 5s until the
            // value drops below 5000.
            long endTime = Game_InteractData.RematchEndTime - TimeUtil.CurrentTimeMills_Server();
            if (endTime >= 0)
            {
                if (lastShowTime != endTime / 1000)
                {
                    lastShowTime = endTime / 1000;
                    labRematchRemainTime.text = lastShowTime + "s";
                }
            }
            else
            {
                //时间到
                OnRejectBtnClick(null);
            }
        }
        else if (!IsTimeOutReject && Game_GameStateMgr.CurRematchState == RematchState.RematchReject)
        {
            OnRejectBtnClick(null);
        }
    }


    private void OnAgreeBtnClick(ButtonBase btnBase)
    {
        m_NetMgr.SendRematchRequest(RematchState.RematchAgree);
        Game_GameStateMgr.CurRematchState = RematchState.RematchAgree;
        UIMgr.Instance.DisablePanel(this.type);

        if (null != UIMgr.Instance)
        {
            UIMgr.Instance.UpdateUI();
        }
    }

    private void OnRejectBtnClick(ButtonBase btnBase)
    {
        // The flag is set first so later frames skip the RematchReject branch; the opponent's
        // state is also reset to RematchNone.
        IsTimeOutReject = true;
        m_NetMgr.SendRematchRequest(RematchState.RematchReject);
        Game_GameStateMgr.CurRematchState = RematchState.RematchReject;
        Game_GameStateMgr.OppoRematchState = RematchState.RematchNone;
        UIMgr.Instance.DisablePanel(this.type);

        if (null != UIMgr.Instance)
        {
            UIMgr.Instance.UpdateUI();
        }
    }

    public override float FadeIn()
    {
        if (bubbleMgr == null)
        {
            bubbleMgr = transform.GetComponent<BubbleMgr>();
        }
        
        // bubbleMgr is found on the first fade-in and FadeOut relies on it; the returned duration
        // adds 0.3 to the bubble fade.
        return bubbleMgr.FadeIn(0)+.3f;
    }

    public override float FadeOut(bool dontDestroy)
    {
        if (isFadeOut)
        {
            float FadeOutTime = bubbleMgr.FadeOut()+.3f;
            // The sign of the delay given to DestroySelf carries dontDestroy: it is negative when
            // that flag is true.
            DestroySelf(FadeOutTime * (dontDestroy ? -1 : 1));
            return FadeOutTime;
        }
        else
        {
            DestroySelf(dontDestroy ? UnFadeOutTime : 0);
            return 0;
        }
    }


    public override void UpdateLanguage()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");
        UILabel label = tContainer.Find("Title Anchor/biaotikuang/wenzi").GetComponent<UILabel>();
        if (null != label)
        {
            label.text = LanguageUtil.GetValue("Title_Rematch");
        }

        label = tContainer.Find("RematchInfo").GetComponent<UILabel>();
        if (null != label)
        {
            label.text = LanguageUtil.GetValue("Info_Rematch_Ask_To_Rematch");
        }

        label = tContainer.Find("BtnAgree/BtnIcon/BtnInfo").GetComponent<UILabel>();
        if (null != label)
        {
            label.text = LanguageUtil.GetValue("BT_Agree");
        }

        label = tContainer.Find("BtnReject/BtnIcon/BtnInfo").GetComponent<UILabel>();
        if (null != label)
        {
            label.text = LanguageUtil.GetValue("BT_Reject");
        }
    }
}
