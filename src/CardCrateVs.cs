/*
 * Shows one timed crate slot and keeps it in step with the player's time-box data. SetCrateState
 * looks up the box by its local slot id, caches it with its state, and switches the slot's
 * sprites, overlays, collider and icon tween to match. Update then polls the cached box while it
 * is opening, refreshing the countdown and the instant-open cost, and calls SetCrateState again
 * when the box's own state value changes. A click sends an open request, opens the crate info
 * panel, or does nothing, depending on the cached state.
 */
using UnityEngine;
using Sniper.FileType.UserItem;
using Sniper.FileType.ConfigItem;

public class CardCrateVs : CardCrate
{
    private Transform tNameFloor;

    private UILabel labRemainTime;
    private UILabel labOpenImmMoneyNum;
    private TweenLoopHelper tweenLoopHelperGoodsIcon;

    private BoxCollider boxCollider;

    private Transform tLocked;
    private Transform tUnlock;
    private Transform tSelected;
    private Transform tOpenImm;
    private Transform tOpenNow;

    /// <summary>
    /// Sprite for the quality floor when the slot holds no box.
    /// </summary>
    protected static string m_QualityCrateNoneName = "UI_crateSlot";
    /// <summary>
    /// Indexed by the box's m_Quality, so with five entries the quality must be 0 to 4.
    /// </summary>
    protected static string[] m_QualityCrateName = new string[]
    {
        "UI_stageBG5",
        "UI_stageBG1",
        "UI_stageBG2",
        "UI_stageBG3",
        "UI_stageBG4"
    };
    /// <summary>
    /// Title sprites for the name floor, indexed by the same quality value as m_QualityCrateName.
    /// </summary>
    protected static string[] m_QualityCrateTitleName = new string[] 
    {
        "UI_stageBG2title",
        "UI_stageBG1title",
        "UI_stageBG2title",
        "UI_stageBG3title",
        "UI_stageBG4title"
    };

    private int crateLocalId = 0;

    /// <summary>
    /// Starts at long.MaxValue so the first countdown tick always writes the label.
    /// </summary>
    private long lastRemainTime = long.MaxValue;
    /// <summary>
    /// Starts at -1 so the first poll while opening always writes the cost label, unless the cost
    /// itself is -1.
    /// </summary>
    private int lastImmediatelyOpenCost = -1;

    private TimeBoxItem User_TimeBoxItem;
    /// <summary>
    /// Stays Box_None until SetCrateState runs, so Update does nothing before then.
    /// </summary>
    private State.BoxTimeState Box_Time_State = State.BoxTimeState.Box_None;

    private BoxCfgItem m_VsBoxInfo;

    void Update()
    {
        if (Box_Time_State == State.BoxTimeState.Box_Opening)
        {
            // m_RemindTime is read as milliseconds and truncated to whole seconds. For example,
            // 90500 becomes 90.
            long remainTime = User_TimeBoxItem.m_RemindTime / 1000;
            // The label is rewritten only when the whole-second value changes, and never at zero.
            // At zero the label keeps its last shown value.
            if (remainTime > 0 && remainTime != lastRemainTime)
            {
                labRemainTime.text = TimeUtil.GetTimeString_hms(remainTime);
                lastRemainTime = remainTime;
            }

            if (lastImmediatelyOpenCost != User_TimeBoxItem.m_ImmediatelyOpenCost)
            {
                lastImmediatelyOpenCost = User_TimeBoxItem.m_ImmediatelyOpenCost;

                labOpenImmMoneyNum.text = lastImmediatelyOpenCost.ToString();
            }


            // The box's state no longer matches the cached one, so SetCrateState re-derives the
            // state and rebuilds the whole slot for the same local id.
            if ((int)Box_Time_State != User_TimeBoxItem.m_StateLoc)
            {
                SetCrateState(crateLocalId);
            }
        }
    }

    protected override void Init()
    {
        InitComponents();
        InitGenerateButtons();
    }

    private void InitComponents()
    {
        // The first child holds all the visuals. Each path lookup below must exist, or the
        // GetComponent call on the missing result fails.
        Transform tComp = transform.GetChild(0);

        tNameFloor = tComp.Find("NameFloor");
        labName = tComp.Find("NameFloor/Name").GetComponent<UILabel>();
        sprGoodsIcon = tComp.Find("GoodsIcon").GetComponent<UISprite>();
        sprQualityFloor = tComp.GetComponent<UISprite>();
        sprNameFloor = tComp.Find("NameFloor").GetComponent<UISprite>();

        tweenLoopHelperGoodsIcon = sprGoodsIcon.gameObject.GetComponent<TweenLoopHelper>();
        // The icon tween starts off. SetCrateState turns it on only for a box that can be opened.
        tweenLoopHelperGoodsIcon.TweenEnable = false;

        boxCollider = transform.GetComponent<BoxCollider>();

        tLocked = tComp.Find("Locked");
        tUnlock = tComp.Find("Unlock");
        tSelected = tComp.Find("Selected");
        tOpenImm = tComp.Find("OpenImm");
        labRemainTime = tComp.Find("OpenImm/TimeRemain/TimeLabel").GetComponent<UILabel>();
        labOpenImmMoneyNum = tComp.Find("OpenImm/BtnIcon/MoneyNum").GetComponent<UILabel>();

        tOpenNow = tComp.Find("OpenNow");

        UpdateLanguage();
    }
    
    private void InitGenerateButtons()
    {
        ButtonBase.SetClickEvent(transform, OnCrateBtnClick, ButtonBase.TweenType.TweenScale);
    }

    private void OnCrateBtnClick(ButtonBase btnBase)
    {
        // An empty slot only logs. It also returns before CrateOpenMgr is notified.
        if (Box_Time_State == State.BoxTimeState.Box_None)
        {
            Debug.Log("Crate is null !!!");
            return;
        }
        else if (Box_Time_State == State.BoxTimeState.Box_CanOpen)
        {
            // A ready box sends an open request for the cached config id and this slot's local id.
            CardItem.m_NetMgr.SendHandleTimeBoxRequest(100, m_VsBoxInfo.m_Id, 1, 1, crateLocalId);
        }
        else
        {
            // Unopened and opening boxes record this slot in the shared interaction data first, so
            // the info panel shows the box that was clicked.
            CardItem.Game_InteractData.CurrentBoxTimeLocalId = crateLocalId;
            UICrateInfo.BOXINFO_MODE = UICrateInfo.BoxInfoMode.BoxTime;
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UICrateInfo, UIMgr.UIPanelMode.SubPanel_Cache);
        }
		
		if(Sniper.Mgr.BaseMgr<Sniper.Mgr.CrateOpenMgr>.Instance != null)
		{
			Sniper.Mgr.BaseMgr<Sniper.Mgr.CrateOpenMgr>.Instance.To_OnClickCrateVs(btnBase, crateLocalId, Box_Time_State);
		}
    }

    /// <summary>
    /// Must run before Update or a click does anything useful. Update reads User_TimeBoxItem only
    /// while Opening, and that state is set only when a box exists.
    /// </summary>
    public void SetCrateState(int localId )
    {
        crateLocalId = localId;
        User_TimeBoxItem = CardItem.Game_PlayerAssetData.GetTimeBoxs(localId);
        if (User_TimeBoxItem == null)
        {
            Box_Time_State = State.BoxTimeState.Box_None;
        }
        else
        {
            // The box's m_StateLoc is cast straight to BoxTimeState, which is the same value
            // Update compares against.
            Box_Time_State = (State.BoxTimeState)User_TimeBoxItem.m_StateLoc;
        }

        if (Box_Time_State != State.BoxTimeState.Box_None)
        {
            NGUITools.SetActive(tNameFloor.gameObject, true);
            sprGoodsIcon.enabled = true;
            boxCollider.enabled = true;

            m_VsBoxInfo = User_TimeBoxItem.m_BoxInfo;
            labName.text = m_VsBoxInfo.m_Name;
            // Quality picks both the floor and the title sprite. For example, quality 2 gives
            // "UI_stageBG2" and "UI_stageBG2title".
            sprQualityFloor.spriteName = m_QualityCrateName[m_VsBoxInfo.m_Quality];
            sprGoodsIcon.spriteName = CardItem.Game_ConfigFileMgr.PictureCfg[m_VsBoxInfo.m_IconId].m_Name;
            sprNameFloor.spriteName = m_QualityCrateTitleName[m_VsBoxInfo.m_Quality];
        }
        else
        {
            NGUITools.SetActive(tNameFloor.gameObject, false);
            sprGoodsIcon.enabled = false;
            // Turning off the collider stops an empty slot from taking clicks.
            boxCollider.enabled = false;

            sprQualityFloor.spriteName = m_QualityCrateNoneName;
        }

        // An unopened box shows Locked while another box is already opening, and Unlock otherwise,
        // so exactly one of the two is visible.
        NGUITools.SetActive(tLocked.gameObject, Box_Time_State == State.BoxTimeState.Box_UnOpen && CardItem.Game_PlayerAssetData.IsBoxTimeOpening);
        NGUITools.SetActive(tUnlock.gameObject, Box_Time_State == State.BoxTimeState.Box_UnOpen && !CardItem.Game_PlayerAssetData.IsBoxTimeOpening);
        NGUITools.SetActive(tOpenImm.gameObject, State.BoxTimeState.Box_Opening == Box_Time_State);
        NGUITools.SetActive(tSelected.gameObject, State.BoxTimeState.Box_Opening == Box_Time_State);
        NGUITools.SetActive(tOpenNow.gameObject, State.BoxTimeState.Box_CanOpen == Box_Time_State);

       
        this.tweenLoopHelperGoodsIcon.TweenEnable = ( State.BoxTimeState.Box_CanOpen == Box_Time_State );
    }

    public void UpdateLanguage()
    {
    }


}//CardCrateVS
