/*
 * Keeps a config sync flag and a shield flag, and queues actions until sync. Both flags are read
 * from Java on Android and from static fields elsewhere. On Android, WaitSync hands the action to
 * Java as a Complete callback. Elsewhere, _WaitSync queues it and drains the whole queue whenever
 * it is called while _synced is true.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;
using Newtonsoft.Json;

namespace VELMENEX.CFG
{
  public class Api
  {
    #region synced
    static List<Action> waitList = new List<Action>();

    /// <summary>
    /// Passing null adds nothing but still drains the queue, which is how waiting actions run after
    /// _synced turns true; the synced setter below does not drain it. An exception in one action is
    /// logged and the rest still run.
    /// </summary>
    public static void _WaitSync(Action action)
    {
      if (action != null) waitList.Add(action);
      if (_synced)
      {
        foreach (var action1 in waitList)
        {
          try
          {
            action1();
          }
          catch (Exception e)
          {
            Debug.LogException(e);
          }
        }
        waitList.Clear();
      }
    }

    class Args
    {
      public string cbi;
      public Args() { }
    }

    public static void WaitSync(Action action)
    {
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          CallbackInfo cbi = new CallbackInfo();
          cbi.Set(EventType.Complete, action);

          var api = new AndroidJavaClass("tj.CFG.ExApi");
          Args args = new Args();
          args.cbi = CallbackManager.Set(cbi);
          api.CallStatic("WaitSync", JsonUtility.ToJson(args));
          break;
        default:
          _WaitSync(action);
          break;
      }
    }
    #endregion

    public static bool _synced = true;

    public static bool synced
    {
      get
      {
        switch (Application.platform)
        {
          case RuntimePlatform.Android:
            var api = new AndroidJavaClass("tj.CFG.Api");
            return api.GetStatic<bool>("synced");
          default:
            return _synced;
        }
      }
      // On Android the getter reads the Java-side field, so the value written here is returned
      // only on other platforms.
      set
      {
        _synced = value;
      }
    }

    public static bool _shield = true;

    public static bool shield
    {
      get
      {
        switch (Application.platform)
        {
          case RuntimePlatform.Android:
            var api = new AndroidJavaClass("tj.CFG.Api");
            return api.GetStatic<bool>("shield");
          default:
            return _shield;
        }
      }
      set
      {
        _shield = value;
      }
    }
  }
}
