/*
 * Named repeating timers on unscaled time. A hidden runner object (made on demand, kept across
 * scenes) ticks them every frame; when the runner is destroyed, all timers go with it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TimerManager
{
    class Timer
    {
        public float interval;
        public float next;
        public Action<object[]> callback;
    }

    class Runner : MonoBehaviour
    {
        void Update()
        {
            Tick();
        }

        void OnDestroy()
        {
            if (runner == this)
            {
                timers.Clear();
                runner = null;
            }
        }
    }

    static Dictionary<string, Timer> timers = new Dictionary<string, Timer>();
    static Runner runner;

    /// <summary>
    /// Calls callback every seconds of unscaled time until Destroy(name); a name added again is replaced.
    /// </summary>
    public static void AddTimerRepeat(string name, float seconds, Action<object[]> callback)
    {
        if (runner == null)
        {
            GameObject go = new GameObject("[TimerManager]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<Runner>();
        }
        Timer timer = new Timer();
        timer.interval = seconds;
        timer.next = Time.unscaledTime + seconds;
        timer.callback = callback;
        timers[name] = timer;
    }

    public static void Destroy(string name)
    {
        timers.Remove(name);
    }

    public static bool IsHaveTimer(string name)
    {
        return timers.ContainsKey(name);
    }

    static void Tick()
    {
        float now = Time.unscaledTime;
        // A copy: callbacks may add or destroy timers.
        foreach (var pair in new List<KeyValuePair<string, Timer>>(timers))
        {
            Timer timer;
            // Skip a timer that an earlier callback destroyed or replaced.
            if (!timers.TryGetValue(pair.Key, out timer) || timer != pair.Value || now < timer.next)
            {
                continue;
            }
            timer.next += timer.interval;
            if (timer.next <= now)
            {
                timer.next = now + timer.interval;
            }
            if (timer.callback != null)
            {
                timer.callback(new object[0]);
            }
        }
    }
}
