/*
 * Sends a GET and hands the finished request to the action; a failed request is logged instead.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

public static class UnityWebRequestHelper
{
    public static void Get(string url, Action<UnityWebRequest> action)
    {
        var req = UnityWebRequest.Get(url);
        req.SendWebRequest().completed += op =>
        {
            if (req.result == UnityWebRequest.Result.Success)
            {
                if (action != null) action(req);
            }
            else
            {
                Debug.LogError(url + ": " + req.error);
            }
        };
    }
}
