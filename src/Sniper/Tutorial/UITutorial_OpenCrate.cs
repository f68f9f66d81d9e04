/*
 * Walks the player through opening a crate, using a black mask with a highlighted hole and a
 * pointer with localized hint text. Init registers OnClickCrateVs with the crate-open manager and
 * OnClickAll with the UI manager's click event, and OnPanelDisable removes both. Each click checks
 * or completes a step stored in TutorialInfoMgr, and the X_To_Y methods move the pointer and mask
 * hole to the next anchor and position pair. Unlock and open clicks start coroutines that poll the
 * first time box in the player's asset data until its state changes or a timeout passes, then
 * advance or fall back to an earlier step. When the crate is opened, Open_To_None closes the panel
 * and hands control to TutorialCtrl's special-offer step.
 */
using System.Collections;
using UnityEngine;

namespace Sniper.Tutorial
{
    public class UITutorial_OpenCrate : UITutorial_BlackMaskSc
    {
        /// <summary>
        /// Anchor transforms are where the pointer is placed for each step; the position transforms
        /// below give the centre of the mask hole for the same step.
        /// </summary>
        private Transform tAnchorCrateVs;
        private Transform tAnchorUnlock;
        private Transform tAnchorImmOpen;
        private Transform tAnchorOpen;

        private Transform tPositionCrateVs;
        private Transform tPositionUnlock;
        private Transform tPositionImmOpen;
        private Transform tPositionOpen;

        /// <summary>
        /// Records which button (immediate open or normal open) started the current open wait, so
        /// To_Open_Complete completes that step on success.
        /// </summary>
        private TutorialCrateStep tutorialCrateStep = TutorialCrateStep.none;

        /// <summary>
        /// Holds the running open wait so that a new click, or moving on to the open step, can stop
        /// it first; this keeps at most one open wait alive.
        /// </summary>
        private Coroutine openCompleteCoroutine;

        /// <summary>
        /// Hole sizes per step, passed as the extent argument of the mask calls.
        /// </summary>
        private static Vector2 mask_CrateVsExtent = new Vector2(360f, 240f);

        private static Vector2 mask_UnlockExtent = new Vector2(192f, 72f);

        private static Vector2 mask_ImmOpenExtent = new Vector2(192f, 72f);

        private static Vector2 mask_OpenExtent = new Vector2(192f, 72f);

        private static Vector2 mask_NoneExtent = new Vector2(900f, 1600f);

        protected override void OnPanelDisable()
        {
           // Removes the handlers added in Init, so clicks no longer advance the tutorial once the
           // panel is disabled.
           Sniper.Mgr.BaseMgr<Sniper.Mgr.CrateOpenMgr>.Instance.Do_OnClickCrateVs(OnClickCrateVs,false);
           UIMgr.Instance.Do_OnAllClick(OnClickAll,false);
        }

        protected override void Init()
        {
            // The isInit guard keeps the handlers from being registered a second time if Init runs
            // again on the same instance.
            if (isInit) return;
            isInit = true;

            // Base mask setup runs before the transforms are looked up and before any handler is
            // registered that could use them.
            InitBlackMaskScInfo();
            InitOpenCrateInfo();

           Sniper.Mgr.BaseMgr<Sniper.Mgr.CrateOpenMgr>.Instance.Do_OnClickCrateVs(OnClickCrateVs,true);
           UIMgr.Instance.Do_OnAllClick(OnClickAll, true);
        }

        public override float FadeIn()
        {
            // No fade animation; a zero duration is returned.
            return 0f;
        }

        public override float FadeOut(bool dontDestroy = false)
        {
            // Destroys the panel at once whatever dontDestroy says.
            DestroySelf(0f);
            return 0f;
        }

        protected override void PanelUpdate()
        {
            // Polled on each panel update, and only during the immOpen step; once the first time
            // box reaches state 100 the stored step becomes open, and ImmOpen_To_Open also stops
            // any pending open wait.
            if (TutorialInfoMgr.GetTutorialCrateStep() == TutorialCrateStep.immOpen)
            {
                var timeBoxItem = PanelBase.Game_PlayerAssetData.GetTimeBoxs(0);
                if (timeBoxItem.m_StateLoc == 100)//立即打开完毕
                {
                    TutorialInfoMgr.SetTutorialCrateStep(TutorialCrateStep.open);
                    ImmOpen_To_Open();
                }
            }
        }

        protected override void UpdateAfterStart()
        {
            // Shows the first step, highlighting the crate, once the panel has started.
            Init_To_CrateVs();
        }

        private void InitOpenCrateInfo()
        {
            Transform trans = null;

            // Transform.Find returns null for a missing child, so a missing Anchor_Center makes
            // the lookups below throw.
            trans = transform.Find("Adapte_S/Anchor_Center");

            tAnchorCrateVs = trans.Find("AnchorCrateVs");
            tAnchorUnlock = trans.Find("AnchorUnlock");
            tAnchorImmOpen = trans.Find("AnchorImmOpen");
            tAnchorOpen = trans.Find("AnchorOpen");

            tPositionCrateVs = trans.Find("PositionCrateVs");
            tPositionUnlock = trans.Find("PositionUnlock");
            tPositionImmOpen = trans.Find("PositionImmOpen");
            tPositionOpen = trans.Find("PositionOpen");
        }

        private void OnClickAll(GameObject button)
        {
            // Dispatches by the clicked object's name, and other names are ignored; unlike
            // OnClickCrateVs, these branches do not check the current tutorial step.
            if (button.gameObject.name.Equals("BtnUnlock"))
            {
                OnClickUnlock(button);
            }
            else if (button.gameObject.name.Equals("BtnOpenUseMoney"))
            {
                OnClickImmOpen(button);
            }
            else if (button.gameObject.name.Equals("BtnOpenCash"))
            {
                OnClickOpen(button);
            }
            else { }
        }

        private void OnClickCrateVs(ButtonBase buttonBase, int localId, State.BoxTimeState boxTimeState)
        {
            // Acts only during the crateVs step. A crate that can already be opened skips the
            // unlock and open steps, marks open complete and ends the tutorial; any other crate
            // completes crateVs and shows the unlock pointer.
            if (TutorialInfoMgr.GetTutorialCrateStep() == TutorialCrateStep.crateVs)
            {
                if (boxTimeState == State.BoxTimeState.Box_CanOpen)//打开可用宝箱
                {
                    TutorialInfoMgr.CompleteTutorialCrateStep(TutorialCrateStep.open);
                    Open_To_None();
                }
                else//打开非可用宝箱
                {
                    TutorialInfoMgr.CompleteTutorialCrateStep(TutorialCrateStep.crateVs);
                    CrateVs_To_Unlock();
                }
            }
        }

        private void OnClickUnlock(GameObject button)
        {
            // The unlock step is completed before the wait; if the wait times out,
            // To_Unlock_Complete sets the step back to unlock.
            TutorialInfoMgr.CompleteTutorialCrateStep(TutorialCrateStep.unlock);
            StartCoroutine(To_Unlock_Complete());
        }

        private void OnClickImmOpen(GameObject button)
        {
            // Recording immOpen lets a successful wait complete that step; any earlier wait is
            // stopped so two waits never race.
            tutorialCrateStep = TutorialCrateStep.immOpen;
            if (null != openCompleteCoroutine) StopCoroutine(openCompleteCoroutine);
            openCompleteCoroutine = StartCoroutine(To_Open_Complete());
        }

        private void OnClickOpen(GameObject button)
        {
            tutorialCrateStep = TutorialCrateStep.open;
            if (null != openCompleteCoroutine) StopCoroutine(openCompleteCoroutine);
            openCompleteCoroutine = StartCoroutine(To_Open_Complete());
        }

        private void Init_To_CrateVs()
        {
            // Uses a fixed area rather than a move, so the hole appears on the crate at once;
            // To_Open_Complete also falls back here when its wait times out.
            Do_SetPoint(0.4f, tAnchorCrateVs, LanguageUtil.GetValue("Info_Turorial_Go_CrateVs"), PointMode.Point_Down);
            TutorialBlackMaskSc_SetFixedArea(GetPositionOfTran(tPositionCrateVs), mask_CrateVsExtent);
        }

        private void CrateVs_To_Unlock()
        {
            // Also shown again when the unlock wait times out.
            Do_SetPoint(0.6f, tAnchorUnlock, LanguageUtil.GetValue("Info_Turorial_Crate_Unlock"), PointMode.Point_Down);
            TutorialBlackMaskSc_SetMoveToArea(GetPositionOfTran(tPositionUnlock), mask_UnlockExtent, 0.6f);
            if (null != UIMgr.Instance)
            {
                UIMgr.Instance.UpdateUITutorial();
            }
        }

        private void Unlock_To_ImmOpen()
        {
            Do_SetPoint(0.3f, tAnchorImmOpen, LanguageUtil.GetValue("Info_Turorial_Crate_ImmOpen"), PointMode.Point_Down);
            TutorialBlackMaskSc_SetMoveToArea(GetPositionOfTran(tPositionImmOpen), mask_ImmOpenExtent, 0.3f);
            if (null != UIMgr.Instance)
            {
                UIMgr.Instance.UpdateUITutorial();
            }
        }

        private void ImmOpen_To_Open()
        {
            // Stopping and clearing the wait here keeps its timeout branch from later resetting
            // the step to crateVs after PanelUpdate has already advanced it.
            if (null != openCompleteCoroutine) StopCoroutine(openCompleteCoroutine);
            openCompleteCoroutine = null;
            Do_SetPoint(0.3f, tAnchorOpen, LanguageUtil.GetValue("Info_Turorial_Crate_Open"), PointMode.Point_Down);
            TutorialBlackMaskSc_SetMoveToArea(GetPositionOfTran(tPositionOpen), mask_OpenExtent, 0.3f);
            if (null != UIMgr.Instance)
            {
                UIMgr.Instance.UpdateUITutorial();
            }
        }

        private void Open_To_None()
        {
            // The mask hole is collapsed to zero and the pointer hidden before the panel is
            // disabled.
            ClosePoint();
            TutorialBlackMaskSc_SetFixedArea(Vector2.zero, Vector2.zero);
            if (null != UIMgr.Instance)
            {
                UIMgr.Instance.UpdateUITutorial();
            }

            // isStatic is cleared before DisablePanel is called.
            isStatic = false;
            UIMgr.Instance.DisablePanel(type, false);

            if (null != Singleton<TutorialCtrl>.Instance)
            {
                // IsOpenCrate is read by UITutorial_SpecialOffer to decide whether to start its
                // store step at once.
                Singleton<TutorialCtrl>.Instance.IsOpenCrate = true;
                Singleton<TutorialCtrl>.Instance.OpenCrate_To_SpecialOffer();
            }
        }

        /// <summary>
        /// Hides the pointer and shrinks the hole to zero over 0.2, then polls the first time box
        /// once per frame for up to 6 seconds of unscaled time, so the count keeps running even
        /// when timeScale is 0; at 60 fps that is about 360 polls.
        /// </summary>
        private IEnumerator To_Unlock_Complete()
        {
            ClosePoint();
            TutorialBlackMaskSc_SetMoveToArea(GetPositionOfTran(tPositionUnlock), Vector2.zero, 0.2f);
            UIMgr.Instance.UpdateUITutorial();

            float time = 6f;
            float passTime = 0f;
            while (passTime <= time)
            {
                passTime += Time.unscaledDeltaTime;
                var timeBoxItem = PanelBase.Game_PlayerAssetData.GetTimeBoxs(0);
                if (timeBoxItem.m_StateLoc == 2)
                {
                    break;
                }

                yield return new WaitForSeconds(0f);
            }

            // On timeout the step is set back to unlock and the unlock pointer is shown again;
            // otherwise the immediate-open pointer follows.
            if (passTime > time)
            {
                TutorialInfoMgr.SetTutorialCrateStep(TutorialCrateStep.unlock);
                CrateVs_To_Unlock();
            }
            else
            {
                Unlock_To_ImmOpen();
            }
        }

        /// <summary>
        /// Same polling pattern as To_Unlock_Complete, with a 10-second limit and the first time
        /// box reaching state 0 as the exit.
        /// </summary>
        private IEnumerator To_Open_Complete()
        {
            ClosePoint();
            TutorialBlackMaskSc_SetMoveToArea(GetPositionOfTran(tPositionUnlock), Vector2.zero, 0.2f);
            UIMgr.Instance.UpdateUITutorial();

            float time = 10f;
            float passTime = 0f;
            while (passTime <= time)
            {
                passTime += Time.unscaledDeltaTime;
                var timeBoxItem = PanelBase.Game_PlayerAssetData.GetTimeBoxs(0);
                if (timeBoxItem.m_StateLoc == 0)//准备就绪
                {
                    break;
                }

                yield return new WaitForSeconds(0f);
            }

            // On timeout the crate step is reset to crateVs and the first step is shown again; on
            // success the step recorded by the clicked button is completed and the tutorial ends.
            if (passTime > time)
            {
                TutorialInfoMgr.SetTutorialCrateStep(TutorialCrateStep.crateVs);
                Init_To_CrateVs();
            }
            else
            {
                TutorialInfoMgr.CompleteTutorialCrateStep(tutorialCrateStep);
                Open_To_None();
            }
        }
    }
}
