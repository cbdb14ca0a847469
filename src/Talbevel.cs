/*
 * Runs an action once after a delay, on a MonoBehaviour's coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

public static class Talbevel
{
    public static void DelayToDo(MonoBehaviour mono, float seconds, Action action)
    {
        mono.StartCoroutine(Delay(seconds, action));
    }

    static IEnumerator Delay(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        if (action != null)
        {
            action();
        }
    }
}
