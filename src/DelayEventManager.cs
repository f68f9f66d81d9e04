/*
 * Runs callbacks after a delay: DelayEventManager keeps a list of pending DelayEvent objects and,
 * on each Update call, advances every one and removes those that have fired. DelayEvent objects
 * come from one ObjectPool held by the lazily created static instance, and fired or discarded
 * events are handed back to that pool. The pool's factory uses the private constructor, which
 * builds no pool of its own, so only the static instance owns one.
 */
using System.Collections.Generic;
using UnityEngine;
using Sniper.Pool;

public class DelayEventManager
{
    private List<DelayEvent> delayEvents;

    public DelayEventManager()
    {
        delayEvents = new List<DelayEvent>();
    }

    /// <summary>
    /// Returns every pending event to the shared pool without running its callback, then empties
    /// the list.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < delayEvents.Count; i++)
        {
            DelayEvent.Instance().pools.Free(delayEvents[i]);
        }
        delayEvents.Clear();
    }

    public void Update()
    {
        int iCnt = delayEvents.Count;
        if (iCnt > 0)
        {
            Debug.LogWarning("DelayEvent count: " + iCnt);
        }
        if (iCnt == 0)
        {
            return;
        }
        // The bound is re-read on each pass, so an event added by a callback during this loop is
        // also advanced in the same call.
        for (int i = 0; i < delayEvents.Count; i++)
        {
            var delayEvent = delayEvents[i];
            if (delayEvent.Update())
            {
                delayEvents.Remove(delayEvent);
                // Stepping the index back keeps the element that slid into the removed slot from
                // being skipped.
                i--;
                DelayEvent.Instance().pools.Free(delayEvent);
            }
        }
    }

    public void AddDelayEvent(DelayEvent delayEvent)
    {
        delayEvents.Add(delayEvent);
    }

    public void AddDelayEvent(DelayEvent.Delegate_DelayHandle callback, float delayTime)
    {
        var delayEvent = DelayEvent.Instance().pools.Obtain();
        delayEvent.delayTime = delayTime;
        delayEvent.OnDelay = callback;
        delayEvents.Add(delayEvent);
    }
}

public class DelayEvent : IPoolable
{
    private static DelayEvent g_Instance;
    public ObjectPool<DelayEvent> pools;

    public delegate void Delegate_DelayHandle();
    public Delegate_DelayHandle OnDelay;

    private float time;
    public float delayTime;
    public bool ignoreTimeScale = true;

    public DelayEvent()
    {
        InitPools();
    }

    private DelayEvent(float delayTime)
    {
        this.delayTime = delayTime;
    }

    public static DelayEvent Instance()
    {
        if (g_Instance == null)
        {
            g_Instance = new DelayEvent();
        }
        return g_Instance;
    }

    public void InitPools()
    {
        pools = new ObjectPool<DelayEvent>(10, 5);
        pools.NewObject = NewDelayEvent;
        pools.Init();
    }

    private DelayEvent NewDelayEvent()
    {
        return new DelayEvent(0);
    }

    /// <summary>
    /// The elapsed check comes before time is advanced, so a delay of zero fires on the first call;
    /// a delay of 0.5 with 0.2-second frames accumulates 0.2, 0.4 and 0.6 and fires on the fourth
    /// call. Returning true tells the manager to drop and free the event.
    /// </summary>
    public bool Update()
    {
        float t = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (time >= delayTime)
        {
            if(OnDelay != null)
            {
                OnDelay();
            }
            return true;
        }
        time += t;
        return false;
    }

    public void IDestory()
    {
    }

    /// <summary>
    /// Puts the timer back to zero and restores unscaled time as the default before the object is
    /// reused.
    /// </summary>
    public void IReset()
    {
        this.time = 0;
        this.delayTime = 0;
        this.ignoreTimeScale = true;
    }
}
