/*
 * Tutorial version of the play HUD that overrides UIPlay callbacks to run two shooting stages,
 * shoot and then wind, whose current step lives in TutorialInfoMgr. InitPlayInfo finds the widgets
 * and subscribes to the hide events of the round score and retry popups. OnShootScore shows the
 * ring score and locks the camera. When that popup hides, OnHideUpScore unlocks the camera and
 * either advances, offers a retry or loads the next wind shot. In the wind stage, ring numbers add
 * up in totalScore over at most two shots against TutorialVar.m_Golden, and OnHideUpRetry resets
 * the counters. Cancel button visibility follows the aim, shot and cancel callbacks.
 */
using UnityEngine;

namespace Sniper.Tutorial
{
    public class UITutorial_Play : UIPlay
    {
        /// <summary>
        /// Selects which top hint label is shown; None hides all four.
        /// </summary>
        public enum TopInfoStatus
        {
            None,
            LearnHowToShoot,
            Release,
            MoveToAim,
            HitTheTargetTwice
        }

        private UILabel labLearnHowToShoot;
        private UILabel labRelease;
        private UILabel labMoveToAim;
        private UILabel labHitTheTargetTwice;
        private Transform tTopInfo;

        private ShootPressHold shootPressHold;

        private ShootComplete shootComplete;

        private ShootRetry shootRetry;

        private RoundScore roundScore;

        private WindState windState;

        private ScoreSlider scoreSlider;

        private BulletShootSign bulletShootSign;

        private GameObject gScoreFloor;

        private GameObject gCtrlFunctionCancel;

        /// <summary>
        /// Last status applied, so SetTopInfo can skip repeats.
        /// </summary>
        private TopInfoStatus currentTopInfoStatus = TopInfoStatus.None;

        /// <summary>
        /// Number of scored wind-stage shots since the last reset; plus one, it is also the wind
        /// data index passed to the scene manager.
        /// </summary>
        private int buttetShootSignTimes;

        /// <summary>
        /// Sum of ring numbers in the wind stage, compared against TutorialVar.m_Golden.
        /// </summary>
        private int totalScore;

        protected override void Init()
        {
            if (isInit) return;
            isInit = true;

            InitPlayInfo();
        }
        public override float FadeIn()
        {
            return 0f;
        }

        public override float FadeOut(bool dontDestroy = false)
        {
            // Returns a zero duration and, unlike the other tutorial panels, does not destroy
            // itself.
            return 0f;
        }
        protected override void UpdateAfterStart()
        {
            // The flag is set to true first so that SetActiveCtrlCancel(false) passes its equality
            // check and actually hides the cancel button.
            m_IsActiveCtrlCancel = true;
            SetActiveCtrlCancel(false);

            Init_To_Shoot();
        }
        public override void OnStartAimShoot()
        {
            // The press-and-hold hint is hidden only in the shoot step; the cancel button shows
            // while aiming in every step.
            base.OnStartAimShoot();
            if (TutorialInfoMgr.GetTutorialShootStep() == TutorialShootStep.shoot)
            {
                shootPressHold.HidePressHold();
            }

            SetActiveCtrlCancel(true);
        }
        public override void OnShot()
        {
            base.OnShot();

            SetActiveCtrlCancel(false);
        }
        public override void OnCancelShoot()
        {
            // Only hides the cancel button; the base implementation is not called here.
            SetActiveCtrlCancel(false);
        }
        public override void OnShootScore(bool isMiss)//在射击后的到结果后
        {
            // The ring number is clamped at zero, so a negative value becomes 0, which
            // OnHideUpScore treats as no hit in the shoot step.
            int number = Mathf.Max(0, GameMgr.Instance.MainCamCtl.ringNumber);

            roundScore.SetInfo(number);
            roundScore.ShowRoundScore();

            SingleCamCtl tmps = GameMgr.Instance.MainCamCtl as SingleCamCtl;
            if (null != tmps)
            {
                // The camera stays locked until the score popup hides and OnHideUpScore clears the
                // flag.
                tmps.IsProhibitOperate = true;
            }
        }

        public override void SetWindState(float wind, Vector2 windDir, WindState.RefreshTweenMode refreshTweenMode = WindState.RefreshTweenMode.NormalRefresh)
        {
            // The wind widget is activated every time, because Init_To_Shoot hides it.
            NGUITools.SetActive(windState.gameObject, true);
            windState.SetWindState(wind, windDir, refreshTweenMode);
        }
        public override void UpdateAimTargetStatus(bool isAimTarget) //瞄准每次的目标转换状况
        {
            // Only the shoot step changes the hint: Release while on target, MoveToAim otherwise;
            // SetTopInfo makes repeated calls with the same value do nothing.
            switch (TutorialInfoMgr.GetTutorialShootStep())
            {
                case TutorialShootStep.shoot:
                    if (isAimTarget)
                    {
                        SetTopInfo(TopInfoStatus.Release);
                    }
                    else
                    {
                        SetTopInfo(TopInfoStatus.MoveToAim);
                    }
                    break;
                case TutorialShootStep.wind:
                    break;
                case TutorialShootStep.complete:
                    break;
            }
        }

        private void InitPlayInfo()
        {
            Transform trans = null;
            // Each block finds one screen anchor and then its children; a missing child makes the
            // chained Find or GetComponent call throw.
            trans = transform.Find("Adapte_H/Anchor_Top");
            tTopInfo = trans.Find("Top");
            labLearnHowToShoot = tTopInfo.Find("Lab_LearnHowToShoot").GetComponent<UILabel>();
            labRelease = tTopInfo.Find("Lab_Release").GetComponent<UILabel>();
            labMoveToAim = tTopInfo.Find("Lab_MoveToAim").GetComponent<UILabel>();
            labHitTheTargetTwice = tTopInfo.Find("Lab_HitTheTargetTime").GetComponent<UILabel>();
            gScoreFloor = trans.Find("ScoreTop").gameObject;

            trans = transform.Find("Adapte_S/Anchor_Center");
            shootRetry = trans.Find("ShootRetry").GetComponent<ShootRetry>();
            shootRetry.Init();
            shootRetry.onHideUp += OnHideUpRetry;
            shootComplete = trans.Find("ShootComplete").GetComponent<ShootComplete>();
            shootComplete.Init();

            trans = transform.Find("Adapte_S/Anchor_Top");
            roundScore = trans.Find("RoundScore").GetComponent<RoundScore>();
            roundScore.Init();
            roundScore.OnHideUp += OnHideUpScore;
            // ScoreSlider is added as a new component rather than fetched, which the isInit guard
            // keeps to once per instance.
            scoreSlider = trans.Find("ScoreSlider").gameObject.AddComponent<ScoreSlider>();
            if (null != scoreSlider)
            {
                // The slider is given the gold, silver and bronze thresholds and a starting score
                // of 0.
                scoreSlider.Init(TutorialVar.m_Golden, TutorialVar.m_Silver, TutorialVar.m_Bronze, 0);
            }

            trans = transform.Find("Adapte_S/Anchor_TopL");
            windState = trans.Find("WindState").GetComponent<WindState>();
            windState.Init();
            bulletShootSign = trans.Find("BulletShootSign").GetComponent<BulletShootSign>();
            if (null != bulletShootSign)
            {
                bulletShootSign.Init();
            }

            trans = transform.Find("Adapte_S/Anchor_TopR");
            gCtrlFunctionCancel = trans.Find("CtrlFunctionCancel").gameObject;

            trans = transform.Find("Adapte_S/Anchor_Bottom");
            shootPressHold = trans.Find("ShootPressHold").GetComponent<ShootPressHold>();
            shootPressHold.Init();

            ButtonBase.SetClickEvent(gCtrlFunctionCancel.transform.Find("BtnCancel"), OnClickCancel, ButtonBase.TweenType.TweenScale);
        }

        private void OnHideUpScore()
        {
            // Recomputes the same clamped ring number that OnShootScore showed, and unlocks the
            // camera before choosing what comes next.
            int number = Mathf.Max(0, GameMgr.Instance.MainCamCtl.ringNumber);

            SingleCamCtl tmps = GameMgr.Instance.MainCamCtl as SingleCamCtl;
            if (null != tmps)
            {
                tmps.IsProhibitOperate = false;
            }

            switch (TutorialInfoMgr.GetTutorialShootStep())
            {
                case TutorialShootStep.shoot:
                    // Any positive ring ends the shoot step: the wind tutorial panel opens as a
                    // cached sub panel and the HUD switches to the score widgets; 0 shows the
                    // retry popup.
                    if (number > 0)
                    {
                        UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UITutorial_Wind, UIMgr.UIPanelMode.SubPanel_Cache);

                        TutorialInfoMgr.CompleteTutorialShootStep(TutorialShootStep.shoot);
                        Shoot_To_Wind();
                    }
                    else
                    {
                        shootRetry.ShowRetry();
                    }
                    break;
                case TutorialShootStep.wind:
                    // Example with m_Golden at 15: shots of 7 then 9 give 16 and finish the
                    // tutorial, 7 then 5 give 12 and show retry, and a single shot of 15 finishes
                    // after one shot; after one low shot, wind data for shot 2 loads.
                    bulletShootSign.SetShootSign();

                    scoreSlider.AddScore(number);
                    totalScore += number;

                    buttetShootSignTimes++;
                    if (buttetShootSignTimes >= 2 || totalScore >= TutorialVar.m_Golden)
                    {
                        if (totalScore >= TutorialVar.m_Golden)
                        {
                            TutorialInfoMgr.CompleteTutorialShootStep(TutorialShootStep.wind);
                            // Wind_To_Complete runs one second later through Invoke, and the
                            // camera is locked again so no shot can be taken meanwhile.
                            Invoke("Wind_To_Complete", 1f);

                            if (null != tmps)
                            {
                                tmps.IsProhibitOperate = true;
                            }
                        }
                        else
                        {
                            shootRetry.ShowRetry();
                        }
                    }
                    else
                    {
                        SetWindDataTutorial();
                    }
                    break;
                case TutorialShootStep.complete:
                    break;
            }
        }

        private void OnHideUpRetry()
        {
            // The shoot step simply restarts; in the wind step the counters, shot signs and slider
            // are cleared once two shots were used, so the reloaded wind data is for shot 1.
            switch (TutorialInfoMgr.GetTutorialShootStep())
            {
                case TutorialShootStep.shoot:
                    Init_To_Shoot();
                    break;
                case TutorialShootStep.wind:
                    if (buttetShootSignTimes >= 2)
                    {
                        totalScore = 0;
                        buttetShootSignTimes = 0;
                        bulletShootSign.ResetShootSign();

                        scoreSlider.ResetScore();
                    }

                    SetWindDataTutorial();
                    break;
                case TutorialShootStep.complete:
                    break;
            }
        }

        private void SetTopInfo(TopInfoStatus topInfoStatus, bool isForce = false)
        {
            // isForce re-applies the labels even when the status is unchanged.
            if (currentTopInfoStatus == topInfoStatus && !isForce)
            {
                return;
            }

            currentTopInfoStatus = topInfoStatus;
            labLearnHowToShoot.enabled = TopInfoStatus.LearnHowToShoot == currentTopInfoStatus ? true : false;
            labRelease.enabled = TopInfoStatus.Release == currentTopInfoStatus ? true : false;
            labMoveToAim.enabled = TopInfoStatus.MoveToAim == currentTopInfoStatus ? true : false;
            labHitTheTargetTwice.enabled = TopInfoStatus.HitTheTargetTwice == currentTopInfoStatus ? true : false;
        }

        private void Init_To_Shoot()
        {
            shootPressHold.ShowPressHold();

            NGUITools.SetActive(tTopInfo.gameObject, true);
            NGUITools.SetActive(windState.gameObject, false);
            NGUITools.SetActive(bulletShootSign.gameObject, false);
            NGUITools.SetActive(gScoreFloor.gameObject, false);
            NGUITools.SetActive(scoreSlider.gameObject, false);
            // Forced, so the LearnHowToShoot label is re-enabled on a restart even when that
            // status was already stored.
            SetTopInfo(TopInfoStatus.LearnHowToShoot, true);
        }

        private void Shoot_To_Wind()
        {
            NGUITools.SetActive(bulletShootSign.gameObject, true);
            NGUITools.SetActive(gScoreFloor.gameObject, true);
            NGUITools.SetActive(scoreSlider.gameObject, true);

            NGUITools.SetActive(tTopInfo.gameObject, false);
        }

        /// <summary>
        /// Called by name through Invoke, so renaming it breaks the call without a compile error.
        /// </summary>
        private void Wind_To_Complete()
        {
            NGUITools.SetActive(windState.gameObject, false);
            NGUITools.SetActive(bulletShootSign.gameObject, false);
            NGUITools.SetActive(tTopInfo.gameObject, false);
            NGUITools.SetActive(gScoreFloor.gameObject, false);
            NGUITools.SetActive(scoreSlider.gameObject, false);

            shootComplete.ShowComplete();
        }

        private void Complete_To_NoNe()
        {
        }

        private void SetWindDataTutorial()
        {
            // Passes the 1-based number of the next wind shot.
            GameMgr.Instance.m_PlaySceneMgr.SetWindDataTutorial(buttetShootSignTimes + 1);
        }

        private void SetActiveCtrlCancel(bool isActive)
        {
            // The cached flag avoids calling SetActive again with the same value.
            if (m_IsActiveCtrlCancel == isActive)
            {
                return;
            }

            m_IsActiveCtrlCancel = isActive;
            BubbleTools.SetActive(gCtrlFunctionCancel, m_IsActiveCtrlCancel);
        }

        /// <summary>
        /// Both public entry points invoke their targets by method name after the delay, so those
        /// names must stay unchanged.
        /// </summary>
        public void StartToSetWindDataTutorial(float dealy = 0.2f)
        {
            Invoke("SetWindDataTutorial", dealy);
        }

        public void StartToShoot(float dealy = 0.2f)
        {
            Invoke("Init_To_Shoot", dealy);
        }

        public override void UpdateLanguage()
        {
            // Refills the four hint labels from localization keys.
            labLearnHowToShoot.text = LanguageUtil.GetValue("Info_Tutorial_Learn_HowTo_Shoot");
            labRelease.text = LanguageUtil.GetValue("Info_Tutorial_Release");
            labMoveToAim.text = LanguageUtil.GetValue("Info_Tutorial_Move_To_Aim");
            labHitTheTargetTwice.text = LanguageUtil.GetValue("Info_Tutorial_Hit_The_Target_Twice");
        }
    }
}
