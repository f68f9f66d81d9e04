/*
 * Shows one achievement mission as a card and lets the player claim its reward. SetMissionInfo
 * loads the player's state item and the config item for an id, derives one of three states, and
 * fills the icon, texts, progress bar and reward widgets that Init looked up. OnClickClaim is
 * accepted only in the Completed state; it sends the reward request and stores the next mission id
 * in m_AchNectId. The next UpdateVal then either asks the owning UIMission to remove the card or
 * shows the next or current mission with tweening. Localized title and button texts are cached in
 * static fields shared by every card.
 */
using UnityEngine;
using Sniper;
using Sniper.FileType.UserItem;
using Sniper.FileType.ConfigItem;
using Sniper.Util;
using Sniper.Mgr;

public class CardMission : CardItem
{
    /// <summary>
    /// Display state of a mission. SetMissionInfo picks Rewarded before Completed, and Completing
    /// only when neither flag is set.
    /// </summary>
    public enum AchState
    {
        Completing = 0,
        Completed = 1,
        Rewarded = 2
    }

    UISprite sprAchIcon = null;
    UISprite sprAchIconIv = null;
    UILabel labDes = null;             //文字介绍
    UILabel labProgress = null;        //任务进度整数显示
    UISlider sldProgress = null;       //任务进度
    UISprite sprProgress = null;
    UILabel labRewardNum = null;       //任务奖励价钱
    UISprite sprRewardType = null;     //任务奖励钱币类型
    Transform tAwardContainer = null;  //任务奖励容器
    Transform tClaimBtn = null;        //领取按钮
    Transform tRewarded = null;
    ButtonBase btnClaim = null;
    UISprite sprClaimButton = null;
    UILabel labClaimInfo = null;

    private int m_AchId = -1;          // 任务ID
    private int m_AchNectId = -2;      // 任务完成后下一个任务ID初始值为 －2 为了判断是否为最后一个任务
    private AchState ACH_STATE;        // 任务状态

    AchStateItem m_AchStateItem;
    AchCfgItem m_AchCfgInfo;

    [HideInInspector]
    public UIMission m_UIMission;

    /// <summary>
    /// Both steps must run before SetMissionInfo, which uses the widget references and btnClaim
    /// that they set.
    /// </summary>
    protected override void Init()
    {
        InitMissionInfo();
        InitGenerateButtons();
    }

    void InitMissionInfo()
    {
        Transform tDetails = transform.Find("Container");

        Transform tSplit = tDetails.Find("MissionSplit");
        sprAchIcon = tSplit.Find("MissionICON").GetComponent<UISprite>();
        sprAchIconIv = tSplit.Find("MissionICON/MissionICONLv").GetComponent<UISprite>();
        labName = tSplit.Find("MissionName").GetComponent<UILabel>();
        labDes = tSplit.Find("MissionDescription").GetComponent<UILabel>();
        sldProgress = tSplit.Find("MissonProgress").GetComponent<UISlider>();
        sprProgress = tSplit.Find("MissonProgress/GreenBar").GetComponent<UISprite>();
        labProgress = tSplit.Find("MissonProgress/ProgressNumber").GetComponent<UILabel>();

        tAwardContainer = tDetails.Find("AwardContainer");
        labRewardNum = tAwardContainer.Find("Mount").GetComponent<UILabel>();
        sprRewardType = tAwardContainer.Find("AwardType").GetComponent<UISprite>();

        tClaimBtn = tDetails.Find("ClaimBtn");
        sprClaimButton = tClaimBtn.Find("BtnIcon").GetComponent<UISprite>();
        labClaimInfo = tClaimBtn.Find("BtnIcon/BtnInfo").GetComponent<UILabel>();
        tRewarded = tDetails.Find("Rewarded");
    }

    void InitGenerateButtons()
    {
        Transform trans = transform.Find("Container");
        btnClaim = ButtonBase.SetClickEvent(trans.Find("ClaimBtn"), OnClickClaim);
        ButtonBase.SetClickEvent(transform.GetChild(0));
    }

    public override void UpdateVal()
    {
        // After a claim, m_AchNectId holds the config's next id. A value of -1 means there is no
        // next mission, so the card asks UIMission to remove it. A positive id, for example 5,
        // shows mission 5 with tweening. Otherwise (the reset value -2, or 0) the current m_AchId
        // is reloaded.
        if (m_AchNectId == -1)
        {
            m_UIMission.DeleteCardMission(this);
        }
        else
        {
            SetMissionInfo(m_AchNectId > 0 ? m_AchNectId : m_AchId, true);
        }
    }

    public void SetMissionInfo(int achId, bool isTween = false)
    {
        // Negative ids are rejected before any field changes. The later null checks return after
        // m_AchId and m_AchNectId have already been updated.
        if (achId < 0)
        {
            Debug.LogError(" CardMission SetMissionInfo  AchStateItem is null!!!");
            return;
        }
        m_AchId = achId;
        // Reset so that a following UpdateVal refreshes this mission, unless a new claim sets a
        // next id.
        m_AchNectId = -2;
        m_AchStateItem = Game_PlayerComData.GetAchStateItem(m_AchId);
        if (m_AchStateItem == null)
        {
            Debug.LogError("m_AchStateItem is null !!!");
            return;
        }
        m_AchCfgInfo = Game_ConfigFileMgr.AchCfg[m_AchStateItem.m_Id];
        if (m_AchCfgInfo == null)
        {
            Debug.LogError("m_AchCfgInfo is null !!!");
            return;
        }

        if (m_AchStateItem.m_Rewarded)
        {
            ACH_STATE = AchState.Rewarded;
        }
        else if (m_AchStateItem.m_Completed)
        {
            ACH_STATE = AchState.Completed;
        }
        else
        {
            ACH_STATE = AchState.Completing;
        }

        sprAchIcon.spriteName = Game_ConfigFileMgr.PictureCfg[m_AchCfgInfo.m_AchTypeIcon].m_Name;
        labName.text = m_AchCfgInfo.m_Name;
        // The config description is a format string whose placeholder receives the target count.
        labDes.text = string.Format(m_AchCfgInfo.m_Des, m_AchCfgInfo.m_Target); ;

        if (isTween)
        {
            // Compares against the current sprite before it is overwritten below, so the level
            // icon object is reactivated only when the difficulty level changes.
            if (!sprAchIconIv.spriteName.Equals(Game_ConfigFileMgr.PictureCfg[m_AchCfgInfo.m_DifcltLv].m_Name))
            {
                BubbleTools.SetActive(sprAchIconIv.gameObject, true);
            }
        }
        sprAchIconIv.spriteName = Game_ConfigFileMgr.PictureCfg[m_AchCfgInfo.m_DifcltLv].m_Name;
        sprAchIconIv.MakePixelPerfect();

        if (ACH_STATE == AchState.Rewarded)
        {
            // A rewarded mission always reads full, for example 10/10, whatever the stored
            // progress.
            labProgress.text = m_AchCfgInfo.m_Target + "/" + m_AchCfgInfo.m_Target;
        }
        else
        {
            labProgress.text = m_AchStateItem.m_Progress + "/" + m_AchCfgInfo.m_Target;
        }

        if (isTween)
        {
            // The bar animates from its current value to progress/target over one second; for
            // progress 3 and target 10 it moves to 0.3.
            TweenSlider.StartScroll(sldProgress, (float)m_AchStateItem.m_Progress / (float)m_AchCfgInfo.m_Target, sldProgress.value, TweenSlider.TweenSliderType.UniformTime, 1f);
        }
        else
        {
            sldProgress.value = (float)m_AchStateItem.m_Progress / (float)m_AchCfgInfo.m_Target;
        }
        
        // Reward ids 0 and 1 pick one of two currency sprites; any other id leaves the previous
        // sprite in place.
        if (m_AchCfgInfo.m_RewardsItem.m_Id == 0)
        {
            sprRewardType.spriteName = "UI_Mainmenu_Goldcoin";
        }
        else if (m_AchCfgInfo.m_RewardsItem.m_Id == 1)
        {
            sprRewardType.spriteName = "UI_Mainmenu_cash";
        }

        labRewardNum.text = m_AchCfgInfo.m_RewardsItem.m_Num.ToString();

        UILabel labClaim = btnClaim.transform.Find("BtnIcon/BtnInfo").GetComponent<UILabel>();
        // Completing shows a dimmed, inactive claim button, and Completed enables it. Rewarded
        // hides the reward and button, shows the claimed marker and darkens the progress bar.
        switch (ACH_STATE)
        {
            case AchState.Completing:
                // Reward Container
                NGUITools.SetActive(tAwardContainer.gameObject, true);

                // Claim Button
                NGUITools.SetActive(tClaimBtn.gameObject, true);

                // Rewarded
                NGUITools.SetActive(tRewarded.gameObject, false);

                sprProgress.color = Color.white;
                sprClaimButton.color = Color.black;
                btnClaim.isActive = false;
                TextColorUtil.SetTextColor(labClaimInfo, TextColorUtil.IconColorType.Yellow_Gray);
                break;
            case AchState.Completed:
                // Reward Container
                NGUITools.SetActive(tAwardContainer.gameObject, true);

                // Claim Button
                NGUITools.SetActive(tClaimBtn.gameObject, true);

                // Rewarded
                NGUITools.SetActive(tRewarded.gameObject, false);

                sprProgress.color = Color.white;
                sprClaimButton.color = Color.white;
                btnClaim.isActive = true;
                TextColorUtil.SetTextColor(labClaimInfo, TextColorUtil.IconColorType.Yellow);
                break;
            case AchState.Rewarded:
                // Reward Container
                NGUITools.SetActive(tAwardContainer.gameObject, false);

                // Claim Button
                NGUITools.SetActive(tClaimBtn.gameObject, false);

                // Rewarded
                NGUITools.SetActive(tRewarded.gameObject, true);

                sprProgress.color = Color.black;
                break;
        }
    }

    void OnClickClaim(ButtonBase button)
    {
        // Claims only once the mission is completed and both data items are loaded; clicks in
        // other states do nothing.
        if (m_AchStateItem != null && m_AchCfgInfo != null && ACH_STATE == AchState.Completed)
        {
            m_NetMgr.SendGetAchRewardRequest(m_AchStateItem.m_Id);
            // The next id is stored before SetAchReward, which receives it, and UpdateVal consumes
            // it later.
            m_AchNectId = m_AchCfgInfo.m_NextId;
            Game_PlayerComData.SetAchReward(m_AchId, m_AchNectId);
            if (null != UINotify.Instance)
            {
                // Points the notifier's currency particle origin at this card's reward sprite.
                UINotify.Instance.m_TOriginCurrenryParticle = sprRewardType.transform;
            }

            if (BaseMgr<AchMgr>.Instance != null)
            {
                BaseMgr<AchMgr>.Instance.OnClaimAch(m_AchStateItem.m_Id);
            }
        }
    }

    /// <summary>
    /// Static caches shared by all cards. Each text is looked up once, and fetched again only while
    /// the result is empty.
    /// </summary>
    static private string Text_Topic_Rewards = string.Empty;
    static private string Text_BT_Claim = string.Empty;
    static private string Text_BT_Claimed = string.Empty;
    public override void UpdateLanguage()
    {
        if (string.IsNullOrEmpty(Text_Topic_Rewards))
        {
            Text_Topic_Rewards = LanguageUtil.GetValue("Topic_Rewards");
        }
        if (string.IsNullOrEmpty(Text_BT_Claim))
        {
            Text_BT_Claim = LanguageUtil.GetValue("BT_Claim");
        }
        if (string.IsNullOrEmpty(Text_BT_Claimed))
        {
            Text_BT_Claimed = LanguageUtil.GetValue("BT_Claimed");
        }

        tAwardContainer.Find("Award").GetComponent<UILabel>().text = Text_Topic_Rewards;
        tClaimBtn.Find("BtnIcon/BtnInfo").GetComponent<UILabel>().text = Text_BT_Claim;
        tRewarded.GetComponent<UILabel>().text = Text_BT_Claimed;
    }
}
