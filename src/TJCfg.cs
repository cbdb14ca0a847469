#if UNITY_ANDROID || UNITY_IOS
#elif UNITY_EDITOR || UNITY_STANDALONE_WIN
#else //兼容其他可能的平台
#warning NonSupport
#endif

using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public static class TJCfg
{
	public enum ModuleType
	{
		hutui,
		wugan,
		lockscreen,
		gdt,
		yixin,
		taokouling,
	}
	
	private static Dictionary<string, string> moduleStates = new Dictionary<string, string>();
	
	public static bool GetModuleState(ModuleType type)
	{
		return GetModuleState(type.ToString());
	}
   
	public static bool GetModuleState(string type)
	{
		return moduleStates.ContainsKey(type) ? moduleStates[type] != "off" : true;
	}
   
	public static void SetModuleState(string type, string state)
	{
		moduleStates[type] = state;
	}
   
	public static bool config => VELMENEX.CFG.Api.synced;
   
	public static bool adOpen => !VELMENEX.CFG.Api.shield;
   
	public static string onlineParam;
	public static float testPrice = 0f;//for test;
   
	public static T GetOnlineParam<T>() where T: new()
	{
		if(!string.IsNullOrEmpty(onlineParam))
		{
			try
			{
				var dic = new System.Collections.Generic.Dictionary<object, object>();
				foreach(System.Collections.IDictionary subdic in JsonConvert.DeserializeObject<IList<System.Collections.IDictionary>>(onlineParam))
				{
					dic[subdic["key"]] = subdic["value"];
				}
				return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(dic));
			}
			catch(Exception e)
			{
				Debug.LogException(e);
			}
		}
		return new T();
	}
   
	public static void WaitForData(Action action)
	{
		VELMENEX.CFG.Api.WaitSync(action);
	}
}
