/*
 * Tutorial panel that darkens the screen except for a fixed area around the leave button. When
 * UIMgr reports a click on "BtnLeave", it records the back-to-main-menu match step. Init runs
 * once, guarded by isInit. It finds the mask and leave transforms, then subscribes OnClickAll to
 * UIMgr's global click reports. UpdateAfterStart then cuts the mask area at the leave position,
 * once those transforms exist. FadeOut destroys the panel at once and reports no fade time.
 */
using UnityEngine;

namespace Sniper.Tutorial
{
    public class UITutorial_BackMainMenu : UITutorial_BlackMaskSc
    {
        /// <summary>
        /// Size of the uncovered area at the leave button, in layout units. The base class scales
        /// it by AdapteScreen.AdapteSelfRate, so a rate of 1.5 gives (360, 180).
        /// </summary>
        private static Vector2 mask_LeaveExtent = new Vector2(240f, 120f);

        private Transform tAnchorLeave;
        private Transform tPositionLeave;

        void OnDestory()
        {
            UIMgr.Instance.Do_OnAllClick(OnClickAll, false);
        }

        protected override void Init()
        {
            if (isInit)
                return;

            isInit = true;

            InitBlackMaskScInfo();
            InitBackMainMenuInfo();

            UIMgr.Instance.Do_OnAllClick(OnClickAll, true);
        }

        public override float FadeIn()
        {
            return 0f;
        }

        public override float FadeOut(bool dontDestroy = false)
        {
            Destroy(gameObject);

            return 0f;
        }

        protected override void UpdateAfterStart()
        {
            Init_To_Leave();
        }

        private void InitBackMainMenuInfo()
        {
            Transform tResidentAnchorBottom = transform.Find("Adapte_S/Anchor_Bottom");
            // tAnchorLeave is looked up but is not read anywhere in this class; only
            // tPositionLeave places the mask.
            tAnchorLeave = tResidentAnchorBottom.Find("AnchorLeave");
            tPositionLeave = tResidentAnchorBottom.Find("PositionLeave");
        }

        public void OnClickAll(GameObject button)
        {
            if (button.name.Equals("BtnLeave"))
            {
                // The handler unsubscribes before recording the step, so later clicks on the same
                // button do not record it again.
                UIMgr.Instance.Do_OnAllClick(OnClickAll, false);

                TutorialInfoMgr.CompleteTutorialMatchStep(TutorialMatchStep.back_mainMenu);
            }
        }

        private void Init_To_Leave()
        {
            TutorialBlackMaskSc_SetFixedArea(GetPositionOfTran(tPositionLeave), mask_LeaveExtent);
        }
    }
}
