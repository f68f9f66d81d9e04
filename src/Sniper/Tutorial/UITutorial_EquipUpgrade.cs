/*
 * Guided equip-and-upgrade tutorial built on the mask base. Each expected button, recognized by
 * name through UIMgr's global click reports, records a TutorialEquipUpgradeStep and moves the
 * uncovered area and the pointer to the next target. The expected path is: Arsenal button, "Tab
 * 2", the equipped card, the arsenal weapon card, Select, then Upgrade. After Upgrade the mask
 * opens to a large area and the panel disables itself. Init finds one anchor (pointer parent) and
 * one position (mask center) per target, and UpdateAfterStart begins at the Arsenal. The
 * weapon-window step is reached only through the public SetWeaponWindowPosition.
 */
using UnityEngine;

namespace Sniper.Tutorial
{
    public class UITutorial_EquipUpgrade : UITutorial_BlackMaskSc
    {
        /// <summary>
        /// Used only by Upgrade_To_None, centered at the origin. It is much larger than every
        /// target extent below.
        /// </summary>
        private Vector2 mask_NoneExtent = new Vector2(1000f, 1600f);

        /// <summary>
        /// Vector2 literals stored as Vector3 with z = 0, matching the base class's Vector3 extent
        /// parameter. Values are in layout units, before AdapteSelfRate scaling.
        /// </summary>
        private Vector3 mask_ExtentConfirm = new Vector2(233.99998f, 78f);
        private Vector3 mask_ExtentArsenal = new Vector2(184.8f, 148.8f);
        private Vector3 mask_ExtentEquippedTab = new Vector2(240.00002f, 74.4f);
        private Vector3 mask_ExtentSelectedCard = new Vector2(184.8f, 234.00002f);
        private Vector3 mask_ExtentWeaponWindow = new Vector2(184.8f, 234.00002f);
        private Vector3 mask_ExtentEquip = new Vector2(192f, 72f);
        private Vector3 mask_ExtentUpgrade = new Vector2(192f, 72f);

        private Transform tAnchorConfirm;
        private Transform tAnchorArsenal;
        private Transform tAnchorEquippedTab;
        private Transform tAnchorSelectedCard;
        private Transform tAnchorWeaponWindow;
        private Transform tAnchorEquip;
        private Transform tAnchorUpgrade;

        private Transform tPositionConfirm;
        private Transform tPositionArsenal;
        private Transform tPositionEquippedTab;
        private Transform tPositionSelectedCard;
        private Transform tPositionWeaponWindow;
        private Transform tPositionEquip;
        private Transform tPositionUpgrade;

        protected override void OnPanelDisable()
        {
            // Removes the global click subscription that Init adds.
            UIMgr.Instance.Do_OnAllClick(OnClickAll, false);
        }

        /// <summary>
        /// Unlike the other tutorial panels, this Init has no isInit guard. Each call repeats the
        /// lookups and subscribes OnClickAll again.
        /// </summary>
        protected override void Init()
        {
            InitBlackMaskScInfo();
            InitEquipUpgradeInfo();

            UIMgr.Instance.Do_OnAllClick(OnClickAll, true);
        }

        public override float FadeIn()
        {
            return 0f;
        }

        public override float FadeOut(bool dontDestroy = false)
        {
            DestroySelf(0.4f);

            return 0f;
        }

        protected override void UpdateAfterStart()
        {
            Init_To_Arsenal();
        }

        private void InitEquipUpgradeInfo()
        {
            Transform tResidentAnchorBottom = null;
            Transform tResidentAnchorTop = null;
            Transform tResidentAnchorCenter = null;

            // The Arsenal pair sits under Adapte_H and the rest under Adapte_S. A missing child
            // leaves its field null. GetPositionOfTran then returns Vector2.zero and SetPoint
            // draws no pointer for that target.
            tResidentAnchorBottom = transform.Find("Adapte_H/Anchor_Bottom");
            tAnchorArsenal = tResidentAnchorBottom.Find("AnchorArsenal");
            tPositionArsenal = tResidentAnchorBottom.Find("PositionArsenal");

            tResidentAnchorTop = transform.Find("Adapte_S/Anchor_Top");
            tAnchorEquippedTab = tResidentAnchorTop.Find("AnchorEquippedTab");
            tPositionEquippedTab = tResidentAnchorTop.Find("PositionEquippedTab");
            tAnchorSelectedCard = tResidentAnchorTop.Find("AnchorSelectedCard");
            tPositionSelectedCard = tResidentAnchorTop.Find("PositionSelectedCard");
            tAnchorWeaponWindow = tResidentAnchorTop.Find("AnchorWeaponWindow");
            tPositionWeaponWindow = tResidentAnchorTop.Find("PositionWeaponWindow");

            tResidentAnchorCenter = transform.Find("Adapte_S/Anchor_Center");
            tAnchorEquip = tResidentAnchorCenter.Find("AnchorEquip");
            tPositionEquip = tResidentAnchorCenter.Find("PositionEquip");
            tAnchorUpgrade = tResidentAnchorCenter.Find("AnchorUpgrade");
            tPositionUpgrade = tResidentAnchorCenter.Find("PositionUpgrade");
            tAnchorConfirm = tResidentAnchorCenter.Find("AnchorConfirm");
            tPositionConfirm = tResidentAnchorCenter.Find("PositionConfirm");
        }

        private void OnClickAll(GameObject button)
        {
            // Every click UIMgr reports passes through here, and names matching no branch are
            // ignored. The first matching branch wins. "Tab 2" and "CardWeaponEquiped" match by
            // substring, the rest by exact name. A repeated click records its step again and
            // reruns the transition.
            if (button.name.Equals("ArsenalBtn"))
            {
                // Complete it!
                TutorialInfoMgr.CompleteTutorialEquipUpgradeStep(TutorialEquipUpgradeStep.go_arsenal);

                Arsenal_Complete();
            }
            else if (button.name.Contains("Tab 2"))
            {
                // Complete it!
                TutorialInfoMgr.CompleteTutorialEquipUpgradeStep(TutorialEquipUpgradeStep.go_equippedTab);

                EquippedTab_To_SelectedCard();
            }
            else if (button.name.Contains("CardWeaponEquiped"))
            {
                // Complete it!
                TutorialInfoMgr.CompleteTutorialEquipUpgradeStep(TutorialEquipUpgradeStep.go_selected_card);

                SelectedCard_Complete();
            }
            else if (button.name.Equals("CardWeaponArenal"))
            {
                // Complete it!
                TutorialInfoMgr.CompleteTutorialEquipUpgradeStep(TutorialEquipUpgradeStep.go_weapon_window);

                WeaponWindow_To_Equip();
            }
            else if (button.name.Equals("SelectBtn"))
            {
                // Complete it!
                TutorialInfoMgr.CompleteTutorialEquipUpgradeStep(TutorialEquipUpgradeStep.equip);

                Equip_To_Upgrade();
            }
            else if (button.name.Equals("UpgradeBtn"))
            {
                // Complete it!
                TutorialInfoMgr.CompleteTutorialEquipUpgradeStep(TutorialEquipUpgradeStep.upgrade);

                Upgrade_To_None();
            }
        }

        private void Init_To_Arsenal()
        {
            Do_SetPoint(0.3f, tAnchorArsenal, LanguageUtil.GetValue("Info_Turorial_Go_Arsenal"), PointMode.Point_Up, true);

            // Without the special offer, the area starts at zero size on the Arsenal. With it, the
            // area starts at the confirm button with the confirm extent. Either way it then moves
            // to the Arsenal extent over 0.3 s, matching the pointer's 0.3 s delay.
            if (!Singleton<TutorialCtrl>.Instance.IsSpecialOffer)
            {
                TutorialBlackMaskSc_SetFixedArea(GetPositionOfTran(tPositionArsenal), Vector3.zero);
            }
            else
            {
                TutorialBlackMaskSc_SetFixedArea(GetPositionOfTran(tPositionConfirm), mask_ExtentConfirm);
            }
            TutorialBlackMaskSc_SetMoveToArea(GetPositionOfTran(tPositionArsenal), mask_ExtentArsenal, 0.3f);
        }

        private void Arsenal_To_EquippedTab()
        {
            Do_SetPoint(0.3f, tAnchorEquippedTab, LanguageUtil.GetValue("Info_Turorial_Go_EquippedTab"), PointMode.Point_Down, true);
            TutorialBlackMaskSc_SetMoveToArea(GetPositionOfTran(tPositionEquippedTab), mask_ExtentEquippedTab, 0.3f);
        }

        private void EquippedTab_To_SelectedCard()
        {
			Do_SetPoint(0.3f, tAnchorSelectedCard, LanguageUtil.GetValue("Info_Turorial_Go_Selected_Card"), PointMode.Point_Down, true);
            TutorialBlackMaskSc_SetMoveToArea(GetPositionOfTran(tPositionSelectedCard), mask_ExtentSelectedCard, 0.3f);
            // The UpdateUITutorial calls run only after the mask has been changed for the new
            // step.
            UIMgr.Instance.UpdateUITutorial();
        }

        private void SelectedCard_To_WeaponWindow()
        {
            Do_SetPoint(0.3f, tAnchorWeaponWindow, LanguageUtil.GetValue("Info_Turorial_Go_Weapon_Window"), PointMode.Point_Down, true);
            // Snaps the area to zero size at the window position so it grows from there to the
            // full window extent.
            TutorialBlackMaskSc_SetFixedArea(GetPositionOfTran(tPositionWeaponWindow), Vector3.zero);
            TutorialBlackMaskSc_SetMoveToArea(GetPositionOfTran(tPositionWeaponWindow), mask_ExtentWeaponWindow, 0.3f);
        }

        private void WeaponWindow_To_Equip()
        {
            // The Equip and Upgrade steps show no pointer; only the area moves, over 0.6 s here.
            ClosePoint(false);

            TutorialBlackMaskSc_SetMoveToArea(GetPositionOfTran(tPositionEquip), mask_ExtentEquip, 0.6f);
        }

        private void Equip_To_Upgrade()
        {
            TutorialBlackMaskSc_SetMoveToArea(GetPositionOfTran(tPositionUpgrade), mask_ExtentUpgrade, 0.4f);
            UIMgr.Instance.UpdateUITutorial();
        }

        private void Upgrade_To_None()
        {
            TutorialBlackMaskSc_SetMoveToArea(Vector2.zero, mask_NoneExtent, 0.4f);

            // isStatic is cleared before DisablePanel is asked to disable this panel's type.
            isStatic = false;

            UIMgr.Instance.DisablePanel(type);
            UIMgr.Instance.UpdateUITutorial();
        }

        private void Arsenal_Complete()
        {
            // Hides the pointer and collapses the area at the equipped tab. After 1.6 s,
            // Arsenal_To_EquippedTab grows it and shows the next pointer. Invoke finds that method
            // by name.
            ClosePoint(false);

            TutorialBlackMaskSc_SetFixedArea(GetPositionOfTran(tPositionEquippedTab), Vector3.zero);

            Invoke("Arsenal_To_EquippedTab", 1.6f);
            UIMgr.Instance.UpdateUITutorial();
        }

        private void SelectedCard_Complete()
        {
            ClosePoint(false);

            // Collapses the area at the current weapon-window position and shows no pointer. The
            // next step waits for SetWeaponWindowPosition.
            TutorialBlackMaskSc_SetFixedArea(GetPositionOfTran(tPositionWeaponWindow), Vector3.zero);
            UIMgr.Instance.UpdateUITutorial();
        }

        /// <summary>
        /// Moves the window marker to the given transform's world position. The anchor gets the
        /// marker's local x and a local y half the window extent lower: 234 * 0.5 = 117 units
        /// below. Both lie under Anchor_Top, so the local values share a parent. A null input keeps
        /// the previous spot, but the step still proceeds.
        /// </summary>
        public void SetWeaponWindowPosition(Transform tPosition)
        {
            if (null != tPosition)
            {
                tPositionWeaponWindow.position = tPosition.position;
                tAnchorWeaponWindow.localPosition = new Vector3(tPositionWeaponWindow.localPosition.x, tPositionWeaponWindow.localPosition.y - ((float)this.mask_ExtentWeaponWindow.y * 0.5f), 0);
            }

            SelectedCard_To_WeaponWindow();
        }
    }
}
