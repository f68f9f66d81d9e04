/*
 * Numeric bucket that tests whether a value falls inside it and prints its range as text.
 */
using UnityEngine;

namespace Sniper.Flurry
{
    /// <summary>
    /// 数值范围
    /// </summary>
    public class RangeItem
    {
        public float m_MinValue;
        public float m_MaxValue;

        public RangeItem(float minValue, float maxValue)
        {
            m_MinValue = minValue;
            m_MaxValue = maxValue;
        }

        public string strRange
        {
            get
            {
                // float.MaxValue marks an open upper end. Bounds are truncated to ints, so 10.7 to
                // 20 prints "10--20" and 50 to MaxValue prints "50+".
                if (m_MaxValue != float.MaxValue)
                {
                    return string.Format("{0:0}--{1:0}", (int)m_MinValue, (int)m_MaxValue);
                }
                else
                {
                    return string.Format("{0:0}+", (int)m_MinValue);
                }
            }
        }

        public bool IsContain(float value)
        {
            // Equal bounds mean everything up to the bound, so (0, 0) contains -5. Otherwise the
            // range is half-open, so (10, 20) holds 10 but not 20.
            if (m_MinValue == m_MaxValue)
            {
                if(value <= m_MaxValue)
                {
                    return true;
                }
            }
            else
            {
                if (value >= m_MinValue && value < m_MaxValue)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
