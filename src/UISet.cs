/*
 * Settings panel for music and sound volume, the notification and vibration switches, and account
 * linking or recovery. Init shows the link status, and UpdateAfterStart binds the buttons,
 * switches and sliders to Game_SettingData; every change is written back there at once. Opening
 * the link or recovery subpanel clears isFadeOut so this panel closes without animation, and
 * FadeIn sets it again. In offline mode or outside the main UI scene, SetOffline hides the link
 * area and drops bubbles.
 */
using UnityEngine;

public class UISet : PanelBase
{
    private UISlider musicSlider;
    private UISlider soundSlider;

    private UILabel musicValLabel;
    private UILabel soundValLabel;

    public UILabel noticeSwitchLabel;
    public UISprite noticeSwitchThumb;

    public UILabel vibratorSwitchLabel;
    public UISprite vibratorSwitchThumb;

    /// <summary>
    /// Components above 1 are divided by 255, so 239 becomes about 0.94 and alpha 255 becomes 1.
    /// </summary>
    Color onCol = new Color(239f, 191f, 13f, 255) / 255;
    Color offCol = new Color(138f, 144f, 155f, 255) / 255;

    /// <summary>
    /// The link status is set at Init, while buttons, switches and sliders wait for
    /// UpdateAfterStart.
    /// </summary>
    protected override void Init()
    {
        InitSetInfo();
    }

    protected override void UpdateAfterStart()
    {
        InitAllButtons();
    }

    private BubbleMgr bubbleMgr;
    public override float FadeIn()
    {
        // Restores the animated close that OnLinkAccount and OnRecoverAccount turn off.
        isFadeOut = true;
        if (bubbleMgr == null)
        {
            bubbleMgr = transform.GetComponent<BubbleMgr>();
            // Runs before the delays are set, so the loop covers only the bubbles that remain.
            SetOffline();
            bubbleMgr.bubbleList[0].delayTime = 0;

            for (int i = 1; i < bubbleMgr.bubbleList.Count; i++)
            {
                // Staggered start: bubble 1 waits 0.22, bubble 2 waits 0.24 and bubble 5 waits
                // 0.3.
                bubbleMgr.bubbleList[i].delayTime = i * 0.02f + 0.2f;
            }
        }

        return bubbleMgr.FadeIn(0);
    }

    public override float FadeOut(bool dontDestroy)
    {
        if (isFadeOut)
        {
            // The closing delay is the bubble fade plus 0.2, negative when dontDestroy is true.
            float FadeOutTime = bubbleMgr.FadeOut() + .2f;
            DestroySelf(FadeOutTime * (dontDestroy ? -1 : 1));
            return FadeOutTime;
        }
        else
        {
            DestroySelf(dontDestroy ? UnFadeOutTime : 0);
            return 0;
        }
    }

    private void InitSetInfo()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");
        Transform tArea = tContainer.Find("LinkArea");
        UISprite linkIcon = tArea.Find("LinkStatusCell/Icon_Linked").GetComponent<UISprite>();
        UISprite unlinkIcon = tArea.Find("LinkStatusCell/Icon_Unlinked").GetComponent<UISprite>();
        UILabel infoLink = tArea.Find("LinkStatusCell/Info_Link").GetComponent<UILabel>();

        //初始化关联信息
        if(Game_PlayerData.Account.IsNotBindAnyThirdAct())
        {
            linkIcon.enabled = false;
            unlinkIcon.enabled = true;
            // The key itself is written here; UpdateLanguage later sets the same label from the
            // same key through SetText.
            infoLink.text = "Topic_UnlinkedAccount";
        }
        else
        {
            linkIcon.enabled = true;
            unlinkIcon.enabled = false;
            infoLink.text = "Topic_LinkedAccount";
        }
    }


    private void InitAllButtons()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");

        //关闭按钮
        ButtonBase.SetClickEvent(tContainer.Find("Title Anchor/CrossBtn").gameObject,
            OnCrossBtnClick, ButtonBase.TweenType.TweenScale);

        ButtonBase.SetClickEvent(tContainer.Find("LinkArea/LinkAccountCell/BtnLinkAccount").gameObject,
            OnLinkAccount, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tContainer.Find("LinkArea/RecoverAccountCell/BtnRecoverAccount").gameObject,
            OnRecoverAccount, ButtonBase.TweenType.TweenScale);

        //推送开关
        UISwitch noticeSwitch = tContainer.Find("SetArea/NotificationCell/NoticeBtn").GetComponent<UISwitch>();
        // Each call of InitAllButtons adds another handler to both switches and both sliders.
        noticeSwitch.OnStateChange += OnSwitchNoticeBtnClick;
        noticeSwitch.IsOn = Game_SettingData.Notification;
        noticeSwitch.Refresh();

        //震动开关
        UISwitch vibratorSwitch = tContainer.Find("SetArea/VibratorCell/VibratorBtn").GetComponent<UISwitch>();
        vibratorSwitch.OnStateChange += OnSwitchVibratorBtnClick;
        vibratorSwitch.IsOn = Game_SettingData.Vibrator;
        vibratorSwitch.Refresh();

        //Music
        if (null == musicSlider)
        {
            musicSlider = tContainer.Find("SetArea/MusicCell/MusicSlider").GetComponent<UISlider>();
        }
        if (null == musicValLabel)
        {
            musicValLabel = tContainer.Find("SetArea/MusicCell/MusicVal").GetComponent<UILabel>();
        }

        //Sound
        if (null == soundSlider)
        {
            soundSlider = tContainer.Find("SetArea/SoundCell/SoundSlider").GetComponent<UISlider>();
        }
        if (null == soundValLabel)
        {
            soundValLabel = tContainer.Find("SetArea/SoundCell/SoundVal").GetComponent<UILabel>();
        }




        // Stored volumes run from 0 to 100 and sliders from 0 to 1, so 75 becomes 0.75.
        musicSlider.value = Game_SettingData.MusicVolume * 0.01f;
        soundSlider.value = Game_SettingData.SoundVolume * 0.01f;
        // Bound by method name, so renaming OnMusicVolChange or OnSoundVolChange means changing
        // these strings too.
        EventDelegate disMusic = new EventDelegate(this, "OnMusicVolChange");
        musicSlider.onChange.Add(disMusic);
        musicValLabel.text = Game_SettingData.MusicVolume + "%";

        EventDelegate disSound = new EventDelegate(this, "OnSoundVolChange");
        soundSlider.onChange.Add(disSound);
        soundValLabel.text = Game_SettingData.SoundVolume + "%";
    }


    private void OnSwitchNoticeBtnClick(bool isOn)
    {
        // Saves the choice first, then restyles: on puts the label right in onCol with a white
        // thumb, off puts it left in offCol with a black thumb.
        Game_SettingData.SetNotification(isOn);

        if (isOn)
        {
            noticeSwitchLabel.text = "ON";
            noticeSwitchLabel.color = onCol;
            noticeSwitchLabel.pivot = UIWidget.Pivot.Right;
            noticeSwitchThumb.color = Color.white;
        }
        else
        {
            noticeSwitchLabel.text = "OFF";
            noticeSwitchLabel.color = offCol;
            noticeSwitchLabel.pivot = UIWidget.Pivot.Left;
            noticeSwitchThumb.color = Color.black;
        }

    }

    private void OnSwitchVibratorBtnClick(bool isOn)
    {
        // Same saving and styling as the notification switch, applied to the vibration label and
        // thumb.
        Game_SettingData.SetVibrator(isOn);

        if (isOn)
        {
            vibratorSwitchLabel.text = "ON";
            vibratorSwitchLabel.color = onCol;
            vibratorSwitchLabel.pivot = UIWidget.Pivot.Right;
            vibratorSwitchThumb.color = Color.white;
        }
        else
        {
            vibratorSwitchLabel.text = "OFF";
            vibratorSwitchLabel.color = offCol;
            vibratorSwitchLabel.pivot = UIWidget.Pivot.Left;
            vibratorSwitchThumb.color = Color.black;
        }

    }

    //BackButton
    void OnCrossBtnClick(ButtonBase btnBase)
    {
        OnEscapeKeyPressed();
    }

    void OnLinkAccount(ButtonBase btnBase)
    {
        if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UISecuredAccount))
        {
            // Cleared so the else branch of FadeOut runs and this panel closes without its bubble
            // fade; the subpanel opens only if it is not already up.
            isFadeOut = false;
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UISecuredAccount,
                UIMgr.UIPanelMode.SubPanel_Cache);
        }
    }

    void OnRecoverAccount(ButtonBase btnBase)
    {
        if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIRecoveryMethod))
        {
            isFadeOut = false;
            UIMgr.Instance.EnablePanel(
                UIMgr.UIPanelType.UIRecoveryMethod,
                UIMgr.UIPanelMode.SubPanel_Cache);
        }
    }

    public override void OnEscapeKeyPressed()
    {
        // Closes by fixed type; the cross button routes here too.
        UIMgr.Instance.DisablePanel(UIMgr.UIPanelType.UISet);
    }


    #region 设置声音操作
    public void OnMusicVolChange()
    {
        // Truncates: a slider value of 0.756 stores and shows 75.
        int vol = (int)(musicSlider.value * 100);
        musicValLabel.text = vol + "%";
        Game_SettingData.SetMusicVolume(vol);
    }

    public void OnSoundVolChange()
    {
        int vol = (int)(soundSlider.value * 100);
        soundValLabel.text = vol + "%";
        Game_SettingData.SetSoundVolume(vol);
    }
    #endregion

    /// <summary>
    /// Same as OnRecoverAccount but public and without a button argument.
    /// </summary>
    public void On_To_RecoverAccount()
    {
        if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIRecoveryMethod))
        {
            isFadeOut = false;
            UIMgr.Instance.EnablePanel(
                UIMgr.UIPanelType.UIRecoveryMethod, 
                UIMgr.UIPanelMode.SubPanel_Cache);
        }
    }

    public override void UpdateLanguage()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");

        SetText(tContainer.Find("Title Anchor/biaotikuang/wenzi"), "Title_Setting");
        SetText(tContainer.Find("SetArea/MusicCell/Label"), "Topic_Music");
        SetText(tContainer.Find("SetArea/SoundCell/Label"), "Topic_Sounds");
        SetText(tContainer.Find("SetArea/NotificationCell/Label"), "Topic_Notifiction");
        SetText(tContainer.Find("SetArea/VibratorCell/Label"), "Topic_Vibrator");

        // Picks the same key as InitSetInfo from the account's binding state.
        SetText(tContainer.Find("LinkArea/LinkStatusCell/Info_Link"),
            Game_PlayerData.Account.IsNotBindAnyThirdAct() ? "Topic_UnlinkedAccount" : "Topic_LinkedAccount");
        SetText(tContainer.Find("LinkArea/LinkAccountCell/BtnLinkAccount/BtnIcon/BtnInfo"), "BT_Link_Your_Account");
        SetText(tContainer.Find("LinkArea/RecoverAccountCell/BtnRecoverAccount/BtnIcon/BtnInfo"), "BT_Recover_Existing_Account");
    }

    void SetOffline()
    {
        // Either offline mode or any scene other than SceneNameUtil.MainUIScene hides the link
        // area.
        if (Game_InteractData.EnterGameMode == State.EnterGameMode.OfflineMode
            || Application.loadedLevelName != SceneNameUtil.MainUIScene)
        {
            //离线模式移除fb界面
            Transform tContainer = transform.Find("Adapte_S/Container/LinkArea");
            // A zero scale hides the area while leaving it in the hierarchy.
            tContainer.localScale = Vector3.zero;
            int _index = bubbleMgr.bubbleList.Count - 1;
            // Removes the last three entries of bubbleList: with 8 entries, indices 7, 6 and 5 go.
            for (int i = 0; i <= 2; i++) {
                bubbleMgr.bubbleList.RemoveAt(_index);
                _index--;
            }
        }
    }

}
