/*
 * Shows and hides a press-and-hold gesture hint. Init caches the gesture object, and ShowPressHold
 * uses it, so Init must run first. Each show restarts every tweener on that object from its
 * beginning.
 */
using UnityEngine;

namespace Sniper.Tutorial
{
    public class ShootPressHold : MonoBehaviour
    {
        private GameObject gGesture;

        public void Init()
        {
            Transform thisTransform = transform;

            gGesture = thisTransform.Find("Area/Gesture/Gesture").gameObject;
        }

        public void ShowPressHold()
        {
            if (!gameObject.activeSelf)
                NGUITools.SetActive(gameObject, true);

            var tweeners = gGesture.GetComponents<UITweener>();
            for (int i = 0, imax = tweeners.Length; i < imax; ++i)
            {
                // Resetting before PlayForward makes a tween that already finished, or is partway
                // through, replay from its start on every show.
                tweeners[i].ResetToBeginning();
                tweeners[i].PlayForward();
            }
        }

        public void HidePressHold()
        {
            if (gameObject.activeSelf)
                NGUITools.SetActive(gameObject, false);
        }
    }
}
