/*
 * Static helpers around the TJAds SDK for banners, interstitials and rewarded videos. The rewarded
 * variants register callbacks for the reward, no-ad and close events and turn them into a single
 * bool for the caller. On the vivo channel they freeze Time.timeScale while the ad is up and
 * restore it from whichever callback fires.
 */
using System;
using VELMENEX.DevKit;
using UnityEngine;
using UnityEngine.UI;

public class TJADHelp : MonoBehaviour
{
	public static void ShowUpBanner()
	{
		// On the oppo channel both showing the bottom banner and removing it are skipped.
		if (TJApp.channel == "oppo")
		{
			return;
		}
		
		TJAds.Param param = new TJAds.Param();
		//banner居中
		param.place = TJAds.Place.bottom;
        TJAds.ShowBanner(param);
	}
	
	public static void RemoveBanner()
	{
		if (TJApp.channel == "oppo")
		{
			return;
		}
		
		TJAds.RemoveBanner();
	}
	
	//插屏
	public static void ShowDownBanner()
	{
		TJAds.Param param = new TJAds.Param();
		param.place = TJAds.Place.bt_ey;
        TJAds.ShowBanner(param);
	}
	public static void ShowNormal()
	{
		TJAds.Param param = new TJAds.Param();
        TJAds.ShowNormal(param);
	}
	public static void ShowIncentWithoutShowNormal(Action<bool> act = null) 
	{
		//如果为vivo渠道则游戏暂停
		if (TJApp.channel.Equals("vivo"))
		{
			//游戏暂停
			Time.timeScale = 0;
		}

		TJAds.Param param = new TJAds.Param();

		// Unlike ShowIncent, this version asks the SDK not to add an extra ad and does not request
		// an interstitial afterwards.
		param.extraAd = false;//不播放额外广告
		
		param.cbi.Add(VELMENEX.DevKit.EventType.发放奖励,()=> 
		{
			//如果为vivo渠道则游戏恢复暂停
			if (TJApp.channel.Equals("vivo"))
			{
				//游戏恢复
				Time.timeScale = 1;
			}
			
			if(act != null)
			{
				act(true);
			}
		});
		param.cbi.Add(VELMENEX.DevKit.EventType.没有广告,()=> 
		{
			//如果为vivo渠道则游戏恢复暂停
			if (TJApp.channel.Equals("vivo"))
			{
				//游戏恢复
				Time.timeScale = 1;
			}
			
			if(act != null)
			{
				act(false);
			}
		});
		// The close event only restores the time scale, so act is called only for a reward (true)
		// or no ad (false).
		param.cbi.Add(VELMENEX.DevKit.EventType.关闭,()=> 
		{
			//如果为vivo渠道则游戏恢复暂停
			if (TJApp.channel.Equals("vivo"))
			{
				//游戏恢复
				Time.timeScale = 1;
			}
		});
		TJAds.ShowReward(param);
	}
	//激励
	public static void ShowIncent(Action<bool> act = null) 
	{
		//如果为vivo渠道则游戏暂停
		if (TJApp.channel.Equals("vivo"))
		{
			//游戏暂停
			Time.timeScale = 0;
		}
		
		TJAds.Param param = new TJAds.Param();
		param.cbi.Add(VELMENEX.DevKit.EventType.发放奖励,()=> 
		{
			//如果为vivo渠道则游戏恢复暂停
			if (TJApp.channel.Equals("vivo"))
			{
				//游戏恢复
				Time.timeScale = 1;
			}
			
			if(act != null)
			{
				act(true);
			}
		});
		param.cbi.Add(VELMENEX.DevKit.EventType.没有广告,()=> 
		{
			//如果为vivo渠道则游戏恢复暂停
			if (TJApp.channel.Equals("vivo"))
			{
				//游戏恢复
				Time.timeScale = 1;
			}
			
			if(act != null)
			{
				act(false);
			}
		});
		param.cbi.Add(VELMENEX.DevKit.EventType.关闭,()=> 
		{
			//如果为vivo渠道则游戏恢复暂停
			if (TJApp.channel.Equals("vivo"))
			{
				//游戏恢复
				Time.timeScale = 1;
			}
		});
		TJAds.ShowReward(param);

		// An interstitial request is issued immediately after the rewarded one on every call.
		ShowNormal();
	}
}
