/*
 * A slider whose displayed value glides toward a target. Setting dynamicValue starts a coroutine
 * that moves value toward it each frame; while the object is inactive, the value is set at once
 * because coroutines cannot run. SetValue sets both the shown and the target value with no
 * animation.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISliderDynamic : UISlider
{
    private float _dynamicValue = 0f;
    public float speedDynamic = 8f;
    private bool isRuning = false;

    public float dynamicValue
    {
        get
        {
            return _dynamicValue ;
        }
        set
        {
            _dynamicValue = value;
            // isRuning keeps a second coroutine from starting, and the one already running reads
            // the new target.
            if (NGUITools.GetActive(gameObject))
            {
                if (!isRuning)
                {
                    StartCoroutine(DynamicValue());
                }
            }
            else
            {
                base.value = _dynamicValue;
            }
        }
    }

    void OnDisable()
    {
        // Disabling stops coroutines, so the flag is cleared to let the next assignment start a
        // new one.
        isRuning = false;
    }

    public void SetValue(float _value)
    {
        value = _dynamicValue = _value;
    }

    System.Collections.IEnumerator DynamicValue()
    {
        isRuning = true;

        while (true)
        {
            float differenceValue = dynamicValue - value;
			if (Mathf.Abs (differenceValue) < 0.01f) {
				value = mValue;
				break;
			} 
            // The step is clamped to ±0.1 of the difference: with a gap of 0.5 and speed 8, value
            // moves 0.8 per second; within 0.1 it slows in proportion and stops once under 0.01.
            value += Time.deltaTime * speedDynamic * (differenceValue > 0.1 ? 0.1f : (differenceValue < -0.1f ? -0.1f : differenceValue));
			
			yield return new WaitForSeconds (0f);
        }

        isRuning = false;
    }
}
