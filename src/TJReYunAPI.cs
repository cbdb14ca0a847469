/*
 * Install and event reports to the ReYun tracker: Java on Android, a log line elsewhere.
 */
using UnityEngine;

/// <summary>
/// Each method passes its arguments, in the order given, to the Java class's static method of the
/// same name. Off Android, the editor included, nothing is sent and the values only reach the
/// console.
/// </summary>
public static class TJReYunAPI
{
    public static void Install(string appId, string deviceId, string channel)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                // The using block disposes the class handle after its single call, so every report
                // looks the Java class up again.
                using (var cls = new AndroidJavaClass("tj.sdk.reyun.Api"))
                    cls.CallStatic("Install", appId, deviceId, channel);
                break;
            default:
                Debug.Log("ReYun.Install " + appId + " " + deviceId + " " + channel);
                break;
        }
    }

    public static void Event(string appId, string deviceId, string channel, string who, string what)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                using (var cls = new AndroidJavaClass("tj.sdk.reyun.Api"))
                    cls.CallStatic("Event", appId, deviceId, channel, who, what);
                break;
            default:
                Debug.Log("ReYun.Event " + appId + " " + deviceId + " " + channel + " " + who + " " + what);
                break;
        }
    }
}
