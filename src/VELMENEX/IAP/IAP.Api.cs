/*
 * Bridges purchases to a Java class on Android. Param2Json registers the callbacks with
 * CallbackManager and sends three things: the key, the product as is, and the order date as its
 * tick count in text. QueryAll reverses that conversion for results coming back. Off Android only
 * Purchase reacts, by running the Reward callback, while QueryAll and Consume do nothing and
 * invoke no callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Net.Http;
using Newtonsoft.Json;

namespace VELMENEX.IAP
{
  public class Param
  {
    public CallbackInfo cbi = new CallbackInfo();
    public Product product = new Product();
    public Order order = new Order();
  }
  public class Product
  {
    public string id;
    public string name;
    public string description;
    public float price;
    public bool restore;
    public bool subs;
  }
  public class Order
  {
    public string id;
    public DateTime date;
  }
  public class Api
  {
    class Args_Order
    {
      public string id;
      public string date;
    }

    class Args
    {
      public string cbi;
      public Product product;
      public Args_Order order = new Args_Order();
    }

    static string Param2Json(Param param)
    {
      Args args = new Args();
      args.cbi = CallbackManager.Set(param.cbi);
      args.product = param.product;
      args.order.id = param.order.id;
      // DateTime ticks as a decimal string; for example, one day after DateTime.MinValue gives
      // "864000000000". The kind of the date is not kept.
      args.order.date = param.order.date.Ticks + "";
      string json = JsonConvert.SerializeObject(args);
      return json;
    }

    public static void Purchase(Param param)
    {
      Debug.Log("IAP.Purchase");
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          var api = new AndroidJavaClass("tj.IAP.ExApi");
          api.CallStatic("Purchase", Param2Json(param));
          break;
        default:
          param.cbi.Run(EventType.Reward);
          break;
      }
    }

    public static void QueryAll(Param param)
    {
      Debug.Log("IAP.QueryAll");
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          var api = new AndroidJavaClass("tj.IAP.ExApi");
          // The caller's callbacks are copied first so its Complete handler survives. The original
          // set's Complete is then replaced with a converter before the call is made, and the
          // converted list is passed to the copy.
          var cbi = param.cbi.Clone();
          param.cbi.Set(EventType.Complete, (Action<string>)(json =>
          {
            List<Param> list = new List<Param>();
            var args = JsonConvert.DeserializeObject<List<Args>>(json);
            foreach (var arg in args)
            {
              Param p = new Param();
              p.product = arg.product;
              p.order.id = arg.order.id;
              // Rebuilds the date from the tick string; a missing or non-numeric date makes
              // long.Parse throw inside the callback.
              p.order.date = new DateTime(long.Parse(arg.order.date));
              list.Add(p);
            }
            cbi.Run(EventType.Complete, list);
          }));
          api.CallStatic("QueryAll", Param2Json(param));
          break;
      }
    }

    public static void Consume(Param param)
    {
      Debug.Log("IAP.Consume");
      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          var api = new AndroidJavaClass("tj.IAP.ExApi");
          api.CallStatic("Consume", Param2Json(param));
          break;
      }
    }

    public static bool exist
    {
      get
      {
        switch (Application.platform)
        {
          case RuntimePlatform.Android:
            var api = new AndroidJavaClass("tj.IAP.ExApi");
            return api.CallStatic<bool>("Exist");
          default:
            return UnityEngine.Random.Range(0, 2) > 0;
        }
      }
    }
  }
}
