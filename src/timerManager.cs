/*
 * Holds the active timers in a list and advances them by Time.deltaTime in Update; addTimer
 * returns an ID from a counter starting at 1, which cancelTimer uses to drop that timer.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 计时器管理，跟着帧循环走。一次性的计时器到时调用一次，循环的每隔interval调用一次，直到cancelTimer。
/// </summary>
public class timerManager : MonoBehaviour
{
    private List<Timer> timers = new List<Timer>();
    private int lastID = 0;

    public static timerManager GetInstance()
    {
        return GetInstance<timerManager>.Instance();
    }

    public int addTimer(float delay, Timer.TimerCallback cb, object userData = null)
    {
        return add(delay, 0, cb, userData);
    }

    public int addTimer(float delay, float interval, Timer.TimerCallback cb)
    {
        return add(delay, interval, cb, null);
    }

    int add(float delay, float interval, Timer.TimerCallback cb, object userData)
    {
        Timer t = new Timer();
        t.id = ++lastID;
        t.time = delay;
        t.interval = interval;
        t.cb = cb;
        t.userData = userData;
        timers.Add(t);
        return t.id;
    }

    public void cancelTimer(int id)
    {
        timers.RemoveAll(t => t.id == id);
    }

    void Update()
    {
        // 回调里可能加新的或取消计时器，所以遍历一份拷贝
        foreach (Timer t in timers.ToArray())
        {
            // Skips timers that an earlier callback in this same pass cancelled.
            if (!timers.Contains(t))
            {
                continue;
            }
            t.time -= Time.deltaTime;
            if (t.time > 0)
            {
                continue;
            }
            // Repeating timers keep their leftover time: with interval 1 and 0.3 s frames, time
            // goes 1, 0.7, 0.4, 0.1, -0.2, fires, then becomes 0.8.
            if (t.interval > 0)
            {
                t.time += t.interval;
            }
            else
            {
                // One-shot timers leave the list before their callback, so cancelling their own ID
                // inside it has no effect.
                timers.Remove(t);
            }
            t.cb(t.id, t.userData);
        }
    }
}
