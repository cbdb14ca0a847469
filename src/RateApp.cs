/*
 * Opens the store's rating page: Java on Android, a log line elsewhere.
 */
using UnityEngine;

public static class RateApp
{
    public static void RateGame()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                using (var cls = new AndroidJavaClass("tj.tools.unity.AppHelper"))
                    cls.CallStatic("RateGame");
                break;
            default:
                Debug.Log("RateApp.RateGame");
                break;
        }
    }
}
