/*
 * Sends analytics events to a Java class on Android and logs them on other platforms. Every entry
 * point serializes the whole Param with Newtonsoft and passes the string to the Java static method
 * of the same name. Off Android, the same JSON is written to the log, where payloads can be
 * checked in the editor. No value is returned and no callback exists, so these calls give no
 * result back.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Net.Http;
using Newtonsoft.Json;

namespace VELMENEX.GSA
{
  /// <summary>
  /// Every field is sent on every call, so fields left unset still appear in the payload: numbers
  /// as zero and id as null.
  /// </summary>
  public class Param
  {
    public string id = null;
    public float cash = 0;
    public float coin = 0;
    public int amount = 0;
    public float price = 0;
    public int source = 0;
    /// <summary>
    /// Serialized as a JSON object of string pairs; an empty dictionary becomes {} rather than
    /// being left out.
    /// </summary>
    public Dictionary<string, string> dic = new Dictionary<string, string>();
  }
  public class Api
  {
    static string Param2Json(Param param)
    {
      // Field order in the output follows declaration order; for example, a fresh Param gives
      // {"id":null,"cash":0.0,"coin":0.0,"amount":0,"price":0.0,"source":0,"dic":{}}.
      return JsonConvert.SerializeObject(param);
    }

    public static void Event(Param param)
    {
      Debug.Log("GSA.Event");
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          // The string passed to CallStatic must match a static method on the Java class; a
          // mismatch surfaces only at runtime on a device.
          var api = new AndroidJavaClass("tj.GSA.ExApi");
          api.CallStatic("Event", Param2Json(param));
          break;
        default:
          // Serializes a second time only for the log; the Android branch sends the same string.
          Debug.Log(Param2Json(param));
          break;
      }
    }

    /// <summary>
    /// Same route as Event. Begin and End are separate sends, and nothing here pairs them or checks
    /// their order.
    /// </summary>
    public static void EventBegin(Param param)
    {
      Debug.Log("GSA.EventBegin");
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          var api = new AndroidJavaClass("tj.GSA.ExApi");
          api.CallStatic("EventBegin", Param2Json(param));
          break;
        default:
          Debug.Log(Param2Json(param));
          break;
      }
    }

    public static void EventEnd(Param param)
    {
      Debug.Log("GSA.EventEnd");
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          var api = new AndroidJavaClass("tj.GSA.ExApi");
          api.CallStatic("EventEnd", Param2Json(param));
          break;
        default:
          Debug.Log(Param2Json(param));
          break;
      }
    }

    /// <summary>
    /// Like the event pair, page begin and end are independent sends, with no local tracking of
    /// which page is open.
    /// </summary>
    public static void PageBegin(Param param)
    {
      Debug.Log("GSA.PageBegin");
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          var api = new AndroidJavaClass("tj.GSA.ExApi");
          api.CallStatic("PageBegin", Param2Json(param));
          break;
        default:
          Debug.Log(Param2Json(param));
          break;
      }
    }

    public static void PageEnd(Param param)
    {
      Debug.Log("GSA.PageEnd");
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          var api = new AndroidJavaClass("tj.GSA.ExApi");
          api.CallStatic("PageEnd", Param2Json(param));
          break;
        default:
          Debug.Log(Param2Json(param));
          break;
      }
    }

    /// <summary>
    /// LevelStart, LevelFinish and LevelFail are independent sends; this class keeps no state about
    /// whether a level is in progress.
    /// </summary>
    public static void LevelStart(Param param)
    {
      Debug.Log("GSA.LevelStart");
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          var api = new AndroidJavaClass("tj.GSA.ExApi");
          api.CallStatic("LevelStart", Param2Json(param));
          break;
        default:
          Debug.Log(Param2Json(param));
          break;
      }
    }

    public static void LevelFinish(Param param)
    {
      Debug.Log("GSA.LevelFinish");
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          var api = new AndroidJavaClass("tj.GSA.ExApi");
          api.CallStatic("LevelFinish", Param2Json(param));
          break;
        default:
          Debug.Log(Param2Json(param));
          break;
      }
    }

    public static void LevelFail(Param param)
    {
      Debug.Log("GSA.LevelFail");
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          var api = new AndroidJavaClass("tj.GSA.ExApi");
          api.CallStatic("LevelFail", Param2Json(param));
          break;
        default:
          Debug.Log(Param2Json(param));
          break;
      }
    }

    /// <summary>
    /// Pay, Buy, Use and Bonus share the single Param shape, so the numeric fields go out as the
    /// caller set them, with no checks on sign or range.
    /// </summary>
    public static void Pay(Param param)
    {
      Debug.Log("GSA.Pay");
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          var api = new AndroidJavaClass("tj.GSA.ExApi");
          api.CallStatic("Pay", Param2Json(param));
          break;
        default:
          Debug.Log(Param2Json(param));
          break;
      }
    }

    public static void Buy(Param param)
    {
      Debug.Log("GSA.Buy");
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          var api = new AndroidJavaClass("tj.GSA.ExApi");
          api.CallStatic("Buy", Param2Json(param));
          break;
        default:
          Debug.Log(Param2Json(param));
          break;
      }
    }

    public static void Use(Param param)
    {
      Debug.Log("GSA.Use");
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          var api = new AndroidJavaClass("tj.GSA.ExApi");
          api.CallStatic("Use", Param2Json(param));
          break;
        default:
          Debug.Log(Param2Json(param));
          break;
      }
    }

    public static void Bonus(Param param)
    {
      Debug.Log("GSA.Bonus");
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          var api = new AndroidJavaClass("tj.GSA.ExApi");
          api.CallStatic("Bonus", Param2Json(param));
          break;
        default:
          Debug.Log(Param2Json(param));
          break;
      }
    }
  }
}
