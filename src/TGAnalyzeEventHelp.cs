/*
 * Static wrappers that build a TJGsa.Param with the given id, and optionally a string dictionary,
 * then pass it to the matching TJGsa analytics call. There are calls for plain, begin and end
 * events and for level start, finish and fail. Callers supply only the event name, and the level
 * calls never carry extra fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TGAnalyzeEventHelp : MonoBehaviour
{
	//事件
	public static void AnalyzeEvent(string name, Dictionary<string, string> dict = null)
	{
		TJGsa.Param param = new TJGsa.Param();
		param.id = name;
		// A null dictionary leaves param.dic as Param created it.
		if(dict != null)
		{
			param.dic = dict;
		}
		TJGsa.Event(param);
	}
	//事件开始
	public static void AnalyzeEventBegin(string name, Dictionary<string, string> dict = null)
	{
		TJGsa.Param param = new TJGsa.Param();
		param.id = name;
		if (dict != null)
		{
			param.dic = dict;
		}
		TJGsa.EventBegin(param);
	}
	//事件结束
	public static void AnalyzeEventEnd(string name, Dictionary<string, string> dict = null)
	{
		TJGsa.Param param = new TJGsa.Param();
		param.id = name;
		if (dict != null)
		{
			param.dic = dict;
		}
		TJGsa.EventEnd(param);
	}
	
	//关卡开始统计
	public static void AnalyzeLevelStart(string name)
	{
	   TJGsa.Param param = new TJGsa.Param();
	   param.id = name;
	   TJGsa.LevelStart(param);
	}
	//关卡完成统计
	public static void AnalyzeLevelFinish(string name)
	{
	  TJGsa.Param param = new TJGsa.Param();
	  param.id = name;
	  TJGsa.LevelFinish(param);
	}
	//关卡失败统计
	public static void AnalyzeLevelFail(string name)
	{
	  TJGsa.Param param = new TJGsa.Param();
	  param.id = name;
	  TJGsa.LevelFail(param);
	}
}
