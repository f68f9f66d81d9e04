using UnityEngine;

/// <summary>
/// 领取货币时飞向货币栏的金币(钻石)粒子
/// </summary>
public class GoldParticleSc : MonoBehaviour
{
    Transform m_tTarget;
    int m_iCount;
    float m_fFlyTime;
    float m_fDelay;
    float m_fAlphaTime;

    Vector3 m_vtFrom;
    float m_fElapsed;
    bool m_bPlaying;

    /// <summary> 粒子飞向的目标 </summary>
    public void SetTargetTransform(Transform tTarget)
    {
        m_tTarget = tTarget;
    }

    /// <summary>
    /// 设置粒子
    /// </summary>
    /// <param name="count">粒子个数</param>
    /// <param name="flyTime">飞行时间</param>
    /// <param name="delay">开始飞行前的停留时间</param>
    /// <param name="alphaTime">到达后淡出的时间</param>
    public void SetParticleInfo(int count, float flyTime, float delay, float alphaTime)
    {
        m_iCount = count;
        m_fFlyTime = flyTime;
        m_fDelay = delay;
        m_fAlphaTime = alphaTime;
    }

    public void Play()
    {
        m_vtFrom = transform.position;
        m_fElapsed = 0f;
        m_bPlaying = m_iCount > 0;
        ParticleSystem particle = GetComponent<ParticleSystem>();
        if (null != particle)
        {
            particle.Play();
        }
    }

    void Update()
    {
        if (!m_bPlaying)
        {
            return;
        }
        m_fElapsed += Time.unscaledDeltaTime;
        float flyDuration = Mathf.Max(0.01f, m_fFlyTime - m_fDelay);
        float t = Mathf.Clamp01((m_fElapsed - m_fDelay) / flyDuration);
        if (null != m_tTarget)
        {
            transform.position = Vector3.Lerp(m_vtFrom, m_tTarget.position, t);
        }
        if (m_fElapsed >= m_fFlyTime + m_fAlphaTime)
        {
            m_bPlaying = false;
        }
    }
}
