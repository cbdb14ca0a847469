/*
 * Runs a timed wait with a repeating callback. Tilihuifu starts the Continue coroutine, which
 * yields a ten-second CustomWait that logs once a second and then logs again when the wait ends.
 * Instance finds the component in the scene on first use and caches it.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
public class TimeContinue : MonoBehaviour
{

    private static TimeContinue _instance;
    public static TimeContinue Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<TimeContinue>();
            }
            return _instance;
        }
    } 
    
    public void Tilihuifu()
    {
        // Started by name, so StopCoroutine("Continue") can stop it.
        StartCoroutine("Continue");
    }

    private IEnumerator Continue()
    {
        yield return new TimeContinue.CustomWait(10f, 1f, () =>
        {
            Debug.Log("每过一秒调用一次" + Time.time);
        });
        Debug.Log("十秒结束");
    }
    public class CustomWait : CustomYieldInstruction
    {
        private UnityAction m_IntervalCallback;
        private float m_StartTime;
        private float m_LastTime;
        private float m_Interval;
        private float m_Time;
        public CustomWait(float time, float interval, UnityAction callback)
        {
            m_StartTime = Time.time;
            m_LastTime = Time.time;
            m_Interval = interval;
            m_Time = time;
            m_IntervalCallback = callback;
 
        }
        /// <summary>
        /// Unity polls this every frame, and the wait ends once more than m_Time has passed since
        /// construction. The callback runs when at least m_Interval has passed since its last run,
        /// and m_LastTime takes that frame's time, so a late frame pushes later calls back. With 10
        /// and 1 it fires about ten times.
        /// </summary>
        public override bool keepWaiting
        {
            get
            {
                if (Time.time - m_StartTime > m_Time)
                {
                    return false;
                }
                if (Time.time - m_LastTime >= m_Interval)
                {
                    m_LastTime = Time.time;
                    m_IntervalCallback.Invoke();
                }
                return true;
            }
        }
    }
}
