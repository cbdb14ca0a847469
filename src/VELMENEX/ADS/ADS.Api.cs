/*
 * Bridges ad requests from Unity to a Java class on Android and simulates them on other platforms.
 * Callers fill a Param, and each entry point turns it into JSON through Param2Json. Param2Json
 * also registers the callback set with CallbackManager and sends only the key it returns, so
 * native code later reports events by that key. Off Android, banner calls do nothing, readiness
 * checks return a random result and show calls fire the callbacks at once, which lets game flow be
 * tested in the editor.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

namespace VELMENEX.ADS
{
  public class Param
  {
    public string id;
    public Place place;
    public CallbackInfo cbi = new CallbackInfo();

    public bool extraAd = true;
    public bool template = true;
    public bool video = true;
  }

  public class Api
  {
    /// <summary>
    /// Wire shape of Param: the callback set is replaced by its string key and the place enum by
    /// its integer value, so the JSON holds only plain fields.
    /// </summary>
    class Args
    {
      public string cbi;
      public string id;
      public int place;

      public bool extraAd = true;
      public bool template = true;
      public bool video = true;
    }

    static string Param2Json(Param param)
    {
      Args args = new Args();
      // Only the key crosses to Java, not the callbacks; the native side must send it back for any
      // event to reach param.cbi.
      args.cbi = CallbackManager.Set(param.cbi);
      args.id = param.id;
      args.place = (int)param.place;
      args.extraAd = param.extraAd;
      args.template = param.template;
      args.video = param.video;
      string json = JsonConvert.SerializeObject(args);
      return json;
    }
    #region banner
    public static void ShowBanner(Param param)
    {
      Debug.Log("ADS.ShowBanner");
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          var api = new AndroidJavaClass("tj.ADS.ExApi");
          api.CallStatic("ShowBanner", Param2Json(param));
          break;
      }
    }

    public static void RemoveBanner(Param param)
    {
      Debug.Log("ADS.RemoveBanner");
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          var api = new AndroidJavaClass("tj.ADS.ExApi");
          api.CallStatic("RemoveBanner", Param2Json(param));
          break;
      }
    }
    #endregion
    #region normal
    public static bool NormalReady(Param param)
    {
      Debug.Log("ADS.NormalReady");
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          var api = new AndroidJavaClass("tj.ADS.ExApi");
          return api.CallStatic<bool>("NormalReady", Param2Json(param));
        default:
          // Random.Range with int bounds excludes the upper one, so this yields 0 or 1 and reports
          // ready about half the time; it is qualified because System.Random is also in scope.
          return UnityEngine.Random.Range(0, 2) > 0;
      }
    }

    public static void ShowNormal(Param param)
    {
      Debug.Log("ADS.ShowNormal");
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          var api = new AndroidJavaClass("tj.ADS.ExApi");
          api.CallStatic("ShowNormal", Param2Json(param));
          break;
        default:
          param.cbi.Run(EventType.Close);
          break;
      }
    }
    #endregion
    #region reward
    public static bool RewardReady(Param param)
    {
      Debug.Log("ADS.RewardReady");
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          var api = new AndroidJavaClass("tj.ADS.ExApi");
          return api.CallStatic<bool>("RewardReady", Param2Json(param));
        default:
          return UnityEngine.Random.Range(0, 2) > 0;
      }
    }

    public static void ShowReward(Param param)
    {
      Debug.Log("ADS.ShowReward");
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          var api = new AndroidJavaClass("tj.ADS.ExApi");
          api.CallStatic("ShowReward", Param2Json(param));
          break;
        default:
          // Reward runs before Close, so a handler reacting to the close already sees the grant.
          param.cbi.Run(EventType.Reward);
          param.cbi.Run(EventType.Close);
          break;
      }
    }
    #endregion

    public static bool exist
    {
      get
      {
        switch (Application.platform)
        {
          case RuntimePlatform.Android:
            var api = new AndroidJavaClass("tj.ADS.ExApi");
            return api.CallStatic<bool>("Exist");
          default:
            return UnityEngine.Random.Range(0, 2) > 0;
        }
      }
    }
  }
}
