/*
 * Briefly flashes a Retry child. ShowRetry shows it and schedules HideRetry after 1.2 s. HideRetry
 * hides it and, 0.2 s later, calls onHideUp if a callback is set.
 */
using UnityEngine;
using System;

namespace Sniper.Tutorial
{
    public class ShootRetry : MonoBehaviour
    {
        public GameObject tRetry;

        public Action onHideUp;

        public void Init()
        {
            tRetry = transform.Find("Retry").gameObject;

            BubbleTools.SetActive(tRetry, false);
        }

        public void ShowRetry()
        {
            BubbleTools.SetActive(tRetry, true, true);

            // Invoke looks the method up by name, so renaming HideRetry or HideUp stops these
            // timers without a compile error.
            Invoke("HideRetry", 1.2f);
        }

        public void HideRetry()
        {
            BubbleTools.SetActive(tRetry, false, true);

            Invoke("HideUp", 0.2f);
        }

        private void ShowUp()
        {

        }

        private void HideUp()
        {
            if (onHideUp != null)
                onHideUp();
        }
    }
}
