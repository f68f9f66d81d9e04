/*
 * Guides the player from the store button to the special offer, its purchase button and a confirm
 * button, with a mask hole and pointer for each stage. The steps live in TutorialInfoMgr, and
 * OnClickAll advances only when the clicked name matches the current step. Init subscribes to the
 * global click event and the window-close event; if the crate tutorial has already run, the store
 * step starts 0.1 seconds after the crate-open window closes, otherwise at once. After the
 * purchase, a coroutine polls the sight part's unlock flag for up to 10 seconds. Confirm_To_None
 * closes the panel and tells TutorialCtrl to move to the equipment upgrade step.
 */
using System.Collections;
using UnityEngine;

namespace Sniper.Tutorial
{
    public class UITutorial_SpecialOffer : UITutorial_BlackMaskSc
    {
        private Transform tAnchorStore;
        private Transform tAnchorSpecialOffer;
        private Transform tAnchorPurchase;
        private Transform tAnchorConfirm;

        private Transform tPositionStore;
        private Transform tPositionSpecialOffer;
        private Transform tPositionPurchase;
        private Transform tPositionConfirm;

        /// <summary>
        /// Hole sizes declared as Vector3 but built from Vector2, so z is 0.
        /// </summary>
        private Vector3 mask_ExtentStore = new Vector2(184f + 0.8f, 148f + 0.8f);
        private Vector3 mask_ExtentSpecialOffer = new Vector2(237f + 0.6f, 336f);
        private Vector3 mask_ExtentPurchase = new Vector2(286f, 78f);
        private Vector3 mask_ExtentConfirm = new Vector2(233f + 0.99998f, 78f);

        protected override void Init()
        {
            if (isInit) return;
            isInit = true;

            InitBlackMaskScInfo();
            InitSpecialOfferInfo();

            UIMgr.Instance.Do_OnAllClick(OnClickAll, true);
            PanelBase.Do_OnWindowClose(OnWindowClose, true);
        }

        protected override void OnPanelDisable()
        {
            // Both disable and destroy remove the two handlers, so they are dropped however the
            // panel goes away.
            UIMgr.Instance.Do_OnAllClick(OnClickAll, false);
            PanelBase.Do_OnWindowClose(OnWindowClose, false);
        }

        private void OnDestroy()
        {
            UIMgr.Instance.Do_OnAllClick(OnClickAll, false);
            PanelBase.Do_OnWindowClose(OnWindowClose, false);
        }

        public override float FadeIn()
        {
            return 0f;
        }

        public override float FadeOut(bool dontDestroy = false)
        {
            // Destroys the panel at once whatever dontDestroy says.
            DestroySelf(0f);
            return 0f;
        }

        protected override void UpdateAfterStart()
        {
            // Without the crate tutorial the store step starts now; otherwise a zero-size hole
            // sits at the store and OnWindowClose starts the step once the crate window closes.
            if (Singleton<TutorialCtrl>.Instance.IsOpenCrate == false)
            {
                Init_To_Store();
            }
            else
            {
                TutorialBlackMaskSc_SetFixedArea(GetPositionOfTran(tPositionStore), Vector2.zero);
            }
        }

        private void InitSpecialOfferInfo()
        {
            Transform trans = null;

            // The store anchor sits under Adapte_H, while the others sit under Adapte_S.
            trans = transform.Find("Adapte_H/Anchor_Bottom");
            tAnchorStore = trans.Find("AnchorStore");
            tPositionStore = trans.Find("PositionStore");

            trans = transform.Find("Adapte_S/Anchor_Top");

            tAnchorSpecialOffer = trans.Find("AnchorSpecialOffer");
            tPositionSpecialOffer = trans.Find("PositionSpecialOffer");

            trans = transform.Find("Adapte_S/Anchor_Center");

            tAnchorPurchase = trans.Find("AnchorPurchase");
            tPositionPurchase = trans.Find("PositionPurchase");

            tAnchorConfirm = trans.Find("AnchorConfirm");
            tPositionConfirm = trans.Find("PositionConfirm");
        }

        private void OnClickAll(GameObject button)
        {
            // Independent checks, each gated on its own step, so clicks on same-named buttons
            // outside the tutorial step change nothing.
            if (button.name.Equals("StoreBtn"))
            {
                if (TutorialInfoMgr.GetTutorialSpecialOfferStep() == TutorialSpecialOfferStep.go_store)
                {
                    TutorialInfoMgr.CompleteTutorialSpecialOfferStep(TutorialSpecialOfferStep.go_store);
                    Store_Complete();
                }
            }

            if (button.name.Equals("BtnBuy"))
            {
                if (TutorialInfoMgr.GetTutorialSpecialOfferStep() == TutorialSpecialOfferStep.go_specialOffer)
                {
                    TutorialInfoMgr.CompleteTutorialSpecialOfferStep(TutorialSpecialOfferStep.go_specialOffer);
                    SpecialOffer_To_Purchase();
                }
            }

            if (button.name.Equals("BtnPurchase"))
            {
                if (TutorialInfoMgr.GetTutorialSpecialOfferStep() == TutorialSpecialOfferStep.purchase)
                {
                    TutorialInfoMgr.CompleteTutorialSpecialOfferStep(TutorialSpecialOfferStep.purchase);
                    StartCoroutine(To_Purchase_Complete());
                }
            }

            if (button.name.Equals("BtnConfirm"))
            {
                if (TutorialInfoMgr.GetTutorialSpecialOfferStep() == TutorialSpecialOfferStep.confirm)
                {
                    TutorialInfoMgr.CompleteTutorialSpecialOfferStep(TutorialSpecialOfferStep.confirm);
                    Confirm_To_None();
                }
            }
        }

        private void OnWindowClose(UIMgr.UIPanelType type)
        {
            if (type == UIMgr.UIPanelType.UIOpenCrate)
            {
                // Invoked by name after 0.1 seconds, so renaming Init_To_Store breaks this call.
                Invoke("Init_To_Store", 0.1f);
            }
        }

        private void Init_To_Store()
        {
            // Selects the Daily store tab before the store opens; the hole then grows from zero to
            // the store size over 0.4, and no pointer is shown for this step.
            UIStore.current_ItemUIType = UIStore.ItemUIType.Daily;

            TutorialBlackMaskSc_SetFixedArea(GetPositionOfTran(tPositionStore), Vector2.zero);
            TutorialBlackMaskSc_SetMoveToArea(GetPositionOfTran(tPositionStore), mask_ExtentStore, 0.4f);
        }

        public void Store_Complete()
        {
            // Hides the pointer and collapses the hole at the offer position, then shows the offer
            // step 1.4 seconds later.
            ClosePoint();

            TutorialBlackMaskSc_SetFixedArea(GetPositionOfTran(tPositionSpecialOffer), Vector2.zero);
            Invoke("Store_To_SpecialOffer", 1.4f);
        }

        private void Store_To_SpecialOffer()
        {
            Do_SetPoint(0.3f, tAnchorSpecialOffer, LanguageUtil.GetValue("Info_Turorial_Go_SpecialOffer"), PointMode.Point_Down);
            TutorialBlackMaskSc_SetMoveToArea(GetPositionOfTran(tPositionSpecialOffer), mask_ExtentSpecialOffer, 0.3f);
            if (null != UIMgr.Instance)
            {
                UIMgr.Instance.UpdateUITutorial();
            }
        }

        private void SpecialOffer_To_Purchase()
        {
            Do_SetPoint(0.6f, tAnchorPurchase, LanguageUtil.GetValue("Info_Turorial_SpecialOffer_Purchase"), PointMode.Point_Down);
            TutorialBlackMaskSc_SetMoveToArea(GetPositionOfTran(tPositionPurchase), mask_ExtentPurchase, 0.6f);
            if (null != UIMgr.Instance)
            {
                UIMgr.Instance.UpdateUITutorial();
            }
        }

        /// <summary>
        /// Polls the sight part's unlock flag each frame for up to 10 seconds of unscaled time; a
        /// nonzero value ends the wait early.
        /// </summary>
        private IEnumerator To_Purchase_Complete()
        {
            ClosePoint();
            TutorialBlackMaskSc_SetFixedArea(GetPositionOfTran(tPositionConfirm), Vector2.zero);

            float time = 10f;
            float passTime = 0f;
            while (passTime < time)
            {
                passTime += Time.unscaledDeltaTime;

                var weapon = PanelBase.Game_PlayerAssetData.GetPartInfoItem(TutorialVar.EpuipUpgrade_SightId);

                if (weapon.m_Unlock != 0)
                {
                    break;
                }

                yield return new WaitForSeconds(0f);
            }

            // On timeout the step is reset to purchase, the weapon popover is reopened and the
            // purchase pointer shown again; on success the confirm pointer follows after 0.4
            // seconds.
            if (passTime >= time)
            {
                TutorialInfoMgr.SetTutorialSpecialOfferStep(TutorialSpecialOfferStep.purchase);
                UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIWeaponPopover1, UIMgr.UIPanelMode.SubPanel_Cache);
                SpecialOffer_To_Purchase();
            }
            else
            {
                Invoke("Purchase_To_Confirm", 0.4f);
            }
        }

        private void Purchase_To_Confirm()
        {
            Do_SetPoint(0.2f, tAnchorConfirm, LanguageUtil.GetValue("Info_Turorial_SpecialOffer_Confirm"), PointMode.Point_Down);
            TutorialBlackMaskSc_SetMoveToArea(GetPositionOfTran(tPositionConfirm), mask_ExtentConfirm, 0.2f);
            if (null != UIMgr.Instance)
            {
                UIMgr.Instance.UpdateUITutorial();
            }
        }

        private void Confirm_To_None()
        {
            ClosePoint();
            // isStatic is cleared before DisablePanel is called; TutorialCtrl then records
            // IsSpecialOffer and starts the equipment upgrade step.
            isStatic = false;

            UIMgr.Instance.DisablePanel(type, false);
            if (null != UIMgr.Instance)
            {
                UIMgr.Instance.UpdateUITutorial();
            }

            if (null != Singleton<TutorialCtrl>.Instance)
            {
                Singleton<TutorialCtrl>.Instance.IsSpecialOffer = true;
                Singleton<TutorialCtrl>.Instance.SpecialOffer_To_EquipUpgrade();
            }
        }
    }
}
