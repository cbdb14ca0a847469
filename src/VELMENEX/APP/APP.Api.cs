/*
 * The app's channel and quit. On Android both go to Java; elsewhere the channel is the settable
 * _channel and Quit asks Unity to quit.
 */
using UnityEngine;

namespace VELMENEX.APP
{
    public class Api
    {
        public static string _channel = "editor";

        public static string channel
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        var api = new AndroidJavaClass("tj.APP.Api");
                        return api.GetStatic<string>("channel");
                    default:
                        return _channel;
                }
            }
        }

        public static void Quit()
        {
            Debug.Log("APP.Quit");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    var api = new AndroidJavaClass("tj.APP.Api");
                    api.CallStatic("Quit");
                    break;
                default:
                    Application.Quit();
                    break;
            }
        }
    }
}
