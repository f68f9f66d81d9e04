/*
 * Runs the profile editor panel, where the local player picks a new name and avatar. Init hides
 * the avatar scroll view, and FadeIn shows it again after the bubble fade ends, provided the
 * avatar floor is active. UpdateAfterStart wires the name field, the buttons and the
 * UICenterOnAvatar picker, whose own coroutine later calls UpdateVal to centre on the current
 * avatar once its sprite list exists. The OK button validates the name, then sends one of three
 * update kinds to the server and applies the same change to the local player data before closing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UIPlayerProfile : PanelBase
{
	private const string validSpriteName = "ICON_naGood";
	private const string invalidSpriteName = "ICON_naBad";
	
	private UIInput nameEditor;
 	private GameObject warningLabelObj;
	private UISprite validSprite;
	
	private UICenterOnAvatar centerOnAvatar;	
	UIScrollView avatarScrollView;
	
    List< UISprite > avatarSpriteList;
	
	Transform tAvatarFloor;

	BubbleMgr bubbleMgr;

	IEnumerator ShowAvatarScrollView(float delay)
	{
        yield return new WaitForSeconds(delay);
        // Checks activeInHierarchy again after the wait, because the floor's state is read at that
        // moment rather than when the coroutine started.
        if (tAvatarFloor.gameObject.activeInHierarchy)
        {
            avatarScrollView.gameObject.SetActive(true);
        }        
	}

	protected override void Init()
	{
		Transform tBack = transform.Find( "Adapte_S/Container" );
		tAvatarFloor = tBack.Find( "AvatarFloor" );
		avatarScrollView = tAvatarFloor.Find( "ScrollView" ).GetComponent<UIScrollView>();

        // Kept hidden until ShowAvatarScrollView re-enables it after the fade-in.
        avatarScrollView.gameObject.SetActive(false);
	}

    public override void UpdateVal()
    {
        // The picker's list is null until UICenterOnAvatar.Start runs, so the call from
        // UpdateAfterStart may find nothing; the picker's coroutine calls this method again
        // afterwards.
        if (tAvatarFloor.gameObject.activeInHierarchy
			&& null != centerOnAvatar
			&& null != centerOnAvatar.AvatarSpriteList)
        {
            for (int i = 0; i < centerOnAvatar.AvatarSpriteList.Count; ++i)
            {
                // Matches by sprite name: the current avatar id is turned into a name and compared
                // with each child's sprite, and the first match is centred.
                if (Sniper.Avatar.AvatarMgr.Instance.GetAvatarNameOfId(Game_PlayerData.BaseItem.m_AvatarId).Equals(centerOnAvatar.AvatarSpriteList[i].spriteName))
                {
                    centerOnAvatar.CenterOn(centerOnAvatar.AvatarSpriteList[i].transform);
                    break;
                }
            }
        }
    }
		
	protected override void UpdateAfterStart()
	{		
		#region transformBegin
		Transform tBack = transform.Find( "Adapte_S/Container" );
		#endregion transformEnd
	
		avatarScrollView.panel.depth = Depth + 1;
        if (tAvatarFloor.gameObject.activeInHierarchy)
        {
            // The picker is hooked up only when the avatar floor is active; otherwise
            // centerOnAvatar stays null.
            centerOnAvatar = avatarScrollView.transform.GetChild(0).GetComponent<UICenterOnAvatar>();
            centerOnAvatar.onCenterChange = OnCenterOnChildChange;
        }
		
		Transform tUnderArea = tBack.Find("UnderArea");
		nameEditor = tUnderArea.Find("NameEditor").GetComponent<UIInput>();
		nameEditor.defaultText = Game_PlayerData.name;
		
		// The handler is bound by method name, so renaming OnNameChange breaks this binding.
		EventDelegate ed = new EventDelegate(this, "OnNameChange");
		nameEditor.onChange.Add(ed);
		
		validSprite = tUnderArea.Find("ValidSprite").GetComponent<UISprite>();
		warningLabelObj = tUnderArea.Find( "WarningLabel" ).gameObject;
		warningLabelObj.SetActive(false);
		validSprite.gameObject.SetActive(false);

		ButtonBase.SetClickEvent(tUnderArea.Find("OkBtn"), OnOkBtnClick, ButtonBase.TweenType.TweenColor);
		ButtonBase.SetClickEvent(tUnderArea.Find("CancelBtn"), OnCancelBtnClick, ButtonBase.TweenType.TweenColor);
		ButtonBase.SetClickEvent(tBack.Find("Title Anchor/CrossBtn"), OnCrossBtnClick, ButtonBase.TweenType.TweenColor);
        
        UpdateVal();
	}
	
	public override float FadeIn()
	{
		// Cleared on every open; OnOkBtnClick sets it to true.
		Game_InteractData.IsClickOk_UIPlayerProfile = false;

        if (null == bubbleMgr)
        {
            bubbleMgr = transform.GetComponent<BubbleMgr>();
            // Only the first cell's delay is forced to zero, and only on the first open, when
            // bubbleMgr is looked up.
            bubbleMgr.bubbleList[0].delayTime = 0f;
        }
		float fadeTime = bubbleMgr.FadeIn() + 0.2f;

        StartCoroutine(ShowAvatarScrollView(fadeTime));
		
		return fadeTime;
	}
	
	public override float FadeOut( bool dontDestroy )
	{
		
		if ( isFadeOut )
		{
            // The scroll view is hidden at once instead of fading with the cells.
            avatarScrollView.gameObject.SetActive(false);

			float fadeTime = bubbleMgr.FadeOut() + 0.2f;
			int sign = ( dontDestroy ) ? -1 : 1;
			
			DestroySelf( fadeTime * sign );
			
			return fadeTime;
		}
		else
		{
			DestroySelf ( ( dontDestroy ) ? UnFadeOutTime : 0f );
			return 0f;
		}
		
	}
	
	void OnCenterOnChildChange()
	{
        Debug.Log("Selected Avatar " + centerOnAvatar.centeredObject.name);
	}

	public void OnNameChange()
	{
        Game_InteractData.Input_Name = nameEditor.label.text;

		// An empty field hides both the validity sprite and the warning.
		if( nameEditor.label.text == string.Empty )
		{
			validSprite.gameObject.SetActive( false );	
			warningLabelObj.SetActive(false);
			return;
		}

        string filter = string.Empty;
        State.AlterNameState alterNameState = InputUtil.IsPermitName(Game_InteractData.Input_Name, Game_PlayerData.name, ref filter);
        // Only Ok shows the valid sprite; every other state, including NoChange and Null, shows
        // the warning and the invalid sprite.
        switch (alterNameState)
        {
            case State.AlterNameState.Ok:
                warningLabelObj.SetActive(false);
                validSprite.spriteName = validSpriteName;
                break;
            default:
                warningLabelObj.SetActive(true);
                validSprite.spriteName = invalidSpriteName;
                break;
        }
		validSprite.gameObject.SetActive( true );	
	}
	
	private void OnOkBtnClick( ButtonBase btnBase )
	{
		Game_InteractData.IsClickOk_UIPlayerProfile = true;
		
		// The selected avatar is the sprite name of whichever picker child is centred at click
		// time.
		string centeredAvatar = centerOnAvatar.centeredObject.GetComponent<UISprite>().spriteName;
		
		//send update info
		string szFilter = string.Empty;

        Game_InteractData.Input_Name = nameEditor.value;
        State.AlterNameState alterNameState = InputUtil.IsPermitName(Game_InteractData.Input_Name, Game_PlayerData.name, ref szFilter);
        switch (alterNameState)
        {
            case State.AlterNameState.Ok:
                break;
            case State.AlterNameState.Null:
                break;
            case State.AlterNameState.NoChange:
                break;
            case State.AlterNameState.TooLong:
                UIHint.strHintInfo_1 = LanguageUtil.GetValue("Info_Profile_Name_Too_Long");
                break;
            case State.AlterNameState.NonFormat:
                UIHint.strHintInfo_1 = LanguageUtil.GetValue("Info_Profile_Name_NonFormat");
                break;
            case State.AlterNameState.ContainSwearWord:
                UIHint.strHintInfo_1 = LanguageUtil.GetValue("Info_Profile_Name_Have_Swear_Word");
                UIHint.strHintInfo_2 = szFilter;
                break;
            default:
                break;
        }

        // Any state other than Ok, NoChange or Null opens the hint panel, if it is not already
        // present, and keeps the profile open. The hint strings are filled above for the three
        // known error states.
        if (alterNameState != State.AlterNameState.Ok
            && alterNameState != State.AlterNameState.NoChange
            && alterNameState != State.AlterNameState.Null)
        {
            if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UIHintSingle))
            {
                UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIHintSingle, UIMgr.UIPanelMode.SubPanel_Cache);
            }
            return;
        }

        // Ok with a different avatar sends both changes, and Ok with the same avatar sends only
        // the name with avatar id 0. NoChange or Null sends only a changed avatar, with a null
        // local name. With nothing changed, the panel just closes.
        if (alterNameState == State.AlterNameState.Ok
            && !centeredAvatar.Equals(Sniper.Avatar.AvatarMgr.Instance.GetAvatarNameOfId(Game_PlayerData.BaseItem.m_AvatarId)))
        {
            // Each accepted change is sent to the server and applied to the local player data at
            // once, using the same flag for both.
            m_NetMgr.SendUpdateBaseInfoRequest(Game_InteractData.Input_Name,
                Sniper.Avatar.AvatarMgr.Instance.GetAvatarIdOfName(centeredAvatar),
                (int)State.AlterBaseInfoFlag.alter_name_avater);

            Game_PlayerData.AlterBaseInfoAlter(Game_InteractData.Input_Name, 
                                               Sniper.Avatar.AvatarMgr.Instance.GetAvatarIdOfName(centeredAvatar),
                                               State.AlterBaseInfoFlag.alter_name_avater);

            OnEscapeKeyPressed();
        }
        else if (alterNameState == State.AlterNameState.Ok
                 && centeredAvatar.Equals(Sniper.Avatar.AvatarMgr.Instance.GetAvatarNameOfId(Game_PlayerData.BaseItem.m_AvatarId)))
        {
            m_NetMgr.SendUpdateBaseInfoRequest(Game_InteractData.Input_Name, 
                                                0,
                                                (int)State.AlterBaseInfoFlag.only_alter_name);

            Game_PlayerData.AlterBaseInfoAlter(Game_InteractData.Input_Name, 
                                               0,
                                               State.AlterBaseInfoFlag.only_alter_name);

            OnEscapeKeyPressed();
        }
        else if (alterNameState == State.AlterNameState.NoChange || alterNameState == State.AlterNameState.Null)
        {
            if(!centeredAvatar.Equals(Sniper.Avatar.AvatarMgr.Instance.GetAvatarNameOfId(Game_PlayerData.BaseItem.m_AvatarId)))
            {
                m_NetMgr.SendUpdateBaseInfoRequest(Game_InteractData.Input_Name,
                                                   Sniper.Avatar.AvatarMgr.Instance.GetAvatarIdOfName(centeredAvatar),
                                                   (int)State.AlterBaseInfoFlag.only_alter_avater);

                Game_PlayerData.AlterBaseInfoAlter(null, 
                                                   Sniper.Avatar.AvatarMgr.Instance.GetAvatarIdOfName(centeredAvatar),
                                                   State.AlterBaseInfoFlag.only_alter_avater);

                OnEscapeKeyPressed();
            }
            else
            {
                OnEscapeKeyPressed();
            }
        }
	}
    /// <summary>
    /// Cancel and the cross button both close the panel without saving anything.
    /// </summary>
    void OnCancelBtnClick(ButtonBase btnBase)
    {
        OnEscapeKeyPressed();
    }
	void OnCrossBtnClick( ButtonBase btnBase )
	{
		OnEscapeKeyPressed();
	}
	
	public override void OnEscapeKeyPressed()
	{
		UIMgr.Instance.DisablePanel( UIMgr.UIPanelType.UIPlayerProfile, false );
	}
}
