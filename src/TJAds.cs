#if UNITY_ANDROID || UNITY_IOS
#elif UNITY_EDITOR || UNITY_STANDALONE_WIN
#else //兼容其他可能的平台
#warning NonSupport
#endif

using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public static class TJAds
{
	public enum Place
	{
		LEFT = 3,
		RIGHT = 5,
		CENTER = 17,
		TOP = 48,
		BOTTOM = 80,
		bottom = 81,//BOTTOM|1: centred bottom banner
		bt_ey = 84,//lower banner
	}
	
	public class Param : VELMENEX.ADS.Param
	{
		new public CallbackInfo cbi
		{
			get
			{
				if (!(base.cbi is CallbackInfo))
				{
					base.cbi = new CallbackInfo();
				}
				return base.cbi as CallbackInfo;
			}
		}
		
		new public Place place { set { base.place = (VELMENEX.ADS.Place)value; } }
	}
	
	public static void ShowBanner()
	{
		ShowBanner(new Param{place = Place.bottom});
	}
	
	public static void ShowBanner(Param param)
	{
		Debug.LogWarning("TJAds.ShowBanner");
		VELMENEX.ADS.Api.ShowBanner(param);
	}
	
	public static void RemoveBanner()
	{
		RemoveBanner(new Param());
	}
	
	public static void RemoveBanner(Param param)
	{
		Debug.LogWarning("TJAds.RemoveBanner");
		VELMENEX.ADS.Api.RemoveBanner(param);
	}

	public static bool NormalReady()
	{
		return NormalReady(new Param());
	}
	
	public static bool NormalReady(Param param)
	{
		return VELMENEX.ADS.Api.NormalReady(param);
	}

	public static void ShowNormal()
	{
		ShowNormal(new Param());
	}
	
	public static void ShowNormal(Param param)
	{
		Debug.LogWarning("TJAds.ShowNormal");
		VELMENEX.ADS.Api.ShowNormal(param);
	}

	public static bool RewardReady()
	{
		return RewardReady(new Param());
	}
	
	public static bool RewardReady(Param param)
	{
		return VELMENEX.ADS.Api.RewardReady(param);
	}

	public static void ShowReward()
	{
		ShowReward(new Param());
	}
	
	public static void ShowReward(Param param)
	{
		Debug.LogWarning("TJAds.ShowReward");
		VELMENEX.ADS.Api.ShowReward(param);
	}
	
	public enum Tag
	{
		none,
		channel,
		gdt,
		ttad,
	}
	
	public static List<Tag> tags
	{
		get
		{
			if(Application.platform == RuntimePlatform.Android)
			{
				var cls = new AndroidJavaClass("tj.ADS.ExApi");
				var json = cls.CallStatic<string>("ADTags");
				Debug.Log("ADTags = " + json);
				return JsonConvert.DeserializeObject<List<Tag>>(json);
			}
			else return new List<Tag>();
		}
	}
	
	public static bool freeAd
	{
		set { PlayerPrefs.SetString("TJAds.freeAd", value.ToString()); }
		get { return bool.Parse(PlayerPrefs.GetString("TJAds.freeAd", bool.TrueString)); }
	}
}
