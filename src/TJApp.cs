#if UNITY_ANDROID
#elif UNITY_IOS
#elif UNITY_XBOX360
#elif UNITY_XBOXONE
#elif UNITY_PS3
#elif UNITY_PS4
#elif UNITY_WII
#elif UNITY_WIIU
#elif UNITY_SWITCH
#elif UNITY_GAMECORE
#elif UNITY_WSA
#elif UNITY_WINRT
#elif UNITY_STANDALONE
#elif UNITY_EDITOR
#else
#warning TJApp
#endif


using UnityEngine;

public static class TJApp
{
	public static string channel => VELMENEX.APP.Api.channel;

	public static void Quit()
	{
		VELMENEX.APP.Api.Quit();
	}
	
	public static void ShowToast(string msg)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (var cls = new AndroidJavaClass("tj.tools.unity.AppHelper")) 
				cls.CallStatic("ShowToast", msg);
		}
		else Debug.Log("ShowToast = " + msg);
	}
}
