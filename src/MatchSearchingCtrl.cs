/*
 * Animates a vertical strip during matchmaking. A looping TweenPosition scrolls it until a match
 * arrives; then the tween stops and LateUpdate keeps moving the strip at falling speed. When the
 * strip nears the chosen cell, it snaps there and onCompleteSearching fires. Init must run first.
 */
using UnityEngine;
using System;

public class MatchSearchingCtrl : MonoBehaviour
{
    public int cellHeight = 100;
    public int maxIndex = 10;

    private UnityEngine.Transform m_Tran
    {
        get { return m_TweenPosition.transform; }
    }

    public TweenPosition m_TweenPosition;

    private float slowDownTime = 2;

    private float max_Sleep = 595;

    private bool isOnMatchSuccess = false;
    private bool isOnCompleteSearching = false;

    private float slowDownPassTime = 0;

    public int wanted_Index = 0;// 假定最后命中 Index

    private int INTERVAL_COUNT = 7;

    public Action onCompleteSearching;

    public void Init()
    {
        m_TweenPosition = gameObject.GetComponent<TweenPosition>();
    }

    public void OnMatchSuccess()
    {
        isOnMatchSuccess = true;
        isOnCompleteSearching = false;

        // Example with cellHeight 100 at y 305: (int)303 / 101 = 3. The target is (3 + 7) % 10 =
        // 0, and the start speed is 100 / 0.2 = 500 units per second.
        int now_index = (int)(m_Tran.localPosition.y - 2) / (cellHeight + 1);
        wanted_Index = (now_index + INTERVAL_COUNT) % maxIndex;

        m_TweenPosition.enabled = false;

        max_Sleep = cellHeight / 0.2f;
    }

    public void OnCompleteSearching()
    {
        isOnMatchSuccess = false;
        isOnCompleteSearching = true;

        TweenPosition.Begin(m_Tran.gameObject, 0.1f, new Vector3(0, wanted_Index * cellHeight, 0));

        if (onCompleteSearching != null)
        {
            onCompleteSearching();
        }
    }

    public bool CheckCompleteSearching()
    {
        if (Mathf.Abs(m_Tran.localPosition.y - wanted_Index * cellHeight) < 20)
        {
            return true;
        }

        return false;
    }

    void LateUpdate()
    {
        if (isOnMatchSuccess && (!isOnCompleteSearching))
        {
            // Past the tween's end point the strip jumps back to its start, so it keeps looping.
            if (m_Tran.localPosition.y > m_TweenPosition.to.y)
            {
                m_Tran.localPosition = m_TweenPosition.from;
            }

            // slowDownPassTime reaches 1 after slowDownTime seconds, and Lerp clamps there. Speed
            // falls to a fifth of max_Sleep and stays at that value.
            slowDownPassTime += Time.deltaTime * 1f / slowDownTime;
            m_Tran.localPosition += Vector3.up * Time.deltaTime
                        * Mathf.Lerp(max_Sleep, max_Sleep * 0.2f, slowDownPassTime);

            if (CheckCompleteSearching())
            {
                OnCompleteSearching();
            }
        }
    }
}
