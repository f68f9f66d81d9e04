/*
 * Base for tutorial panels that drive a screen mask with an uncovered area and place a pointer
 * with a text hint on a target. Subclasses call InitBlackMaskScInfo first. They then move the mask
 * through the two wrapper methods, which scale by AdapteScreen.AdapteSelfRate, and request
 * pointers through Do_SetPoint, which delays the display with a coroutine. Each pointer template
 * is cloned on first use, and later requests reuse that clone under a new parent. The time field
 * also serves as a flag: -1 means no delay is running.
 */
using UnityEngine;
using System.Collections;

namespace Sniper.Tutorial
{
    public class UITutorial_BlackMaskSc : PanelBase
    {
        public enum PointMode
        {
            Point_Down = 0, Point_Up
        };

        protected TutorialBlackMaskSc tutorialBlackMaskSc;

        protected GameObject gTutorialPointDown;
        protected GameObject gTutorialPointUp;

        private Transform m_TParent;
        private string m_StrInfo;
        private bool m_IsPreClose;
        private PointMode m_PointMode;

        private GameObject run_gTutorialPointDown;
        private GameObject run_gTutorialPointUp;

        private float delayTime;

        /// <summary>
        /// Two keys from (0,0) to (1,1), with tangent -2 at the end key. SetPoint assigns this
        /// curve to the pointer clone's UITweener.
        /// </summary>
        [HideInInspector]
        public AnimationCurve animCurve = new AnimationCurve(new Keyframe[2] { new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, -2f, -2f) });

        /// <summary>
        /// Hint texts up to 16 * 1.5 = 24 characters are centered and sized freely. Longer texts
        /// are left-aligned at width 240 (Max_Wrap_Length) and grow in height.
        /// </summary>
        private int Max_Wrap_Num = 16;
        private int Max_Wrap_Length = 240;

        /// <summary>
        /// -1 while no IE_SetPoint wait is running. Otherwise it holds the seconds elapsed in the
        /// current wait.
        /// </summary>
        float time = -1f;

        protected void InitBlackMaskScInfo()
        {
            Transform tResidentAnchorCenter = transform.Find("Adapte_S/Anchor_Center");
            gTutorialPointDown = tResidentAnchorCenter.Find("TutorialPointDown").gameObject;
            gTutorialPointUp = tResidentAnchorCenter.Find("TutorialPointUp").gameObject;

            Transform tAdapteF = transform.Find("Adapte_F");
            tutorialBlackMaskSc = tAdapteF.Find("TutorialBlackMaskSc").GetComponent<TutorialBlackMaskSc>();
        }

        protected void TutorialBlackMaskSc_SetFixedArea(Vector2 position, Vector3 extent)
        {
            // Position and extent are both scaled, so layout-unit values match the mask's scale.
            // With a rate of 2, an extent of (192, 72) becomes (384, 144). Vector2 extents passed
            // in arrive with z = 0.
            tutorialBlackMaskSc.SetFixedArea(position * AdapteScreen.AdapteSelfRate, extent * AdapteScreen.AdapteSelfRate);
        }

        protected void TutorialBlackMaskSc_SetMoveToArea(Vector2 position, Vector3 extent, float time)
        {
            tutorialBlackMaskSc.SetMoveToArea(position * AdapteScreen.AdapteSelfRate, extent * AdapteScreen.AdapteSelfRate, time);
        }

        /// <summary>
        /// Approximates a layout position from two levels of local offsets instead of world space.
        /// x also adds localPosition.x times the grandparent's x-scale minus its y-scale, and that
        /// term is 0 under uniform scale. Example: local x 50, parent x 100 and grandparent scale
        /// (1.2, 1.0) give 50 + 100 + 50 * 0.2 = 160. A non-null input needs a parent and a
        /// grandparent.
        /// </summary>
        protected Vector2 GetPositionOfTran(Transform tPosition)
        {
            if (null == tPosition)
                return Vector2.zero;

            Vector2 vResult = new Vector2(tPosition.localPosition.x + tPosition.parent.localPosition.x + tPosition.localPosition.x * (tPosition.parent.parent.localScale.x - tPosition.parent.parent.localScale.y),
                                          tPosition.localPosition.y + tPosition.parent.localPosition.y);

            return vResult;
        }

        private IEnumerator IE_SetPoint()
        {
            time = 0;
            // WaitForSeconds(0) resumes on the next frame, so this loop checks once per frame.
            // Because it re-reads time, Do_SetPoint can restart the wait by setting time back to
            // 0.
            while (time < delayTime)
            {
                time += Time.deltaTime;
                yield return new WaitForSeconds(0f);
            }

            time = -1f;

            // Reads the stored request when the wait ends, so only the latest Do_SetPoint target
            // and text are shown.
            SetPoint(m_TParent, m_StrInfo, m_PointMode);
        }

        /// <summary>
        /// Stores the request. If no wait is running, it starts one with this delay. If a wait is
        /// running, it only restarts that wait and keeps the earlier delay. Example: a call with
        /// delay 0.3, then another 0.1 s later with delay 0.5, shows the second target 0.3 s after
        /// the second call.
        /// </summary>
        protected void Do_SetPoint(float delay, Transform tParent, string strInfo, PointMode pointMode, bool isPreClose = true)
        {
            m_TParent = tParent;
            m_StrInfo = strInfo;
            m_IsPreClose = isPreClose;
            m_PointMode = pointMode;

            // Hides any visible pointer immediately, without a tween, while the new one waits.
            if (m_IsPreClose)
                ClosePoint(false);

            if (time < 0f)
            {
                time = 0f;
                delayTime = delay;

                StartCoroutine(IE_SetPoint());
            }
            else
            {
                time = 0f;
            }
        }

        /// <summary>
        /// Returns without effect if either template or the parent is missing. Otherwise it moves
        /// the clone for the chosen mode under the parent, at zero local offset and unit scale,
        /// then sets up its label.
        /// </summary>
        public void SetPoint(Transform tParent, string strInfo, PointMode pointMode)
        {
            if (null == gTutorialPointDown || null == gTutorialPointUp)
                return;

            if (null == tParent)
                return;

            GameObject gPoint = null;
            switch (pointMode)
            {
                case PointMode.Point_Up:
                    if (null == run_gTutorialPointUp)
                        run_gTutorialPointUp = Instantiate(gTutorialPointUp) as GameObject;
                    gPoint = run_gTutorialPointUp;
                    break;
                case PointMode.Point_Down:
                    if (null == run_gTutorialPointDown)
                        run_gTutorialPointDown = Instantiate(gTutorialPointDown) as GameObject;
                    gPoint = run_gTutorialPointDown;
                    break;
            }

            gPoint.transform.SetParent(tParent);
            gPoint.transform.localPosition = Vector3.zero;
            gPoint.transform.localScale = Vector3.one;

            UILabel lPointInfo = gPoint.transform.Find("Info").GetComponent<UILabel>();
            UITweener pointTween = gPoint.GetComponent<UITweener>();
            if (null != pointTween)
                pointTween.animationCurve = animCurve;

            // The pointer is activated before its label text and layout are set.
            BubbleTools.SetActive(gPoint, true, true);
            if (null != lPointInfo)
            {
                // Example: a 24-character hint stays centered and sized freely. A 25-character
                // hint switches to left alignment at width 240.
                if (strInfo.Length <= Max_Wrap_Num * 1.5f)
                {
                    lPointInfo.overflowMethod = UILabel.Overflow.ResizeFreely;
                    lPointInfo.alignment = NGUIText.Alignment.Center;
                }
                else
                {
                    lPointInfo.overflowMethod = UILabel.Overflow.ResizeHeight;
                    lPointInfo.alignment = NGUIText.Alignment.Left;

                    lPointInfo.width = Max_Wrap_Length;
                }
                lPointInfo.text = strInfo;
            }
        }

        /// <summary>
        /// Only clones that exist and are currently active are hidden. isTween is passed through to
        /// choose an animated or immediate hide.
        /// </summary>
        protected void ClosePoint(bool isTween = true)
        {
            if (null != run_gTutorialPointDown && NGUITools.GetActive(run_gTutorialPointDown))
                BubbleTools.SetActive(run_gTutorialPointDown, false, isTween);
            if (null != run_gTutorialPointUp && NGUITools.GetActive(run_gTutorialPointUp))
                BubbleTools.SetActive(run_gTutorialPointUp, false, isTween);
        }
    }
}
