/*
 * Runs a single persistent component that serves cross-promotion entries fetched over HTTP and
 * reports events through an external analytics call. Icon and interstitial entries sit in two
 * static lists; GetIcon and GetInters hand out the front entry and remove it, fetching a new batch
 * when the list is empty. Init creates the component before the first scene, and Start triggers
 * OnInit once, which registers the install and preloads icons. OpenUrl records the current time in
 * PlayerPrefs, and adReady reads it back so promos stay off for the rest of that day.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using VELMENEX.DevKit;
using VELMENEX.SDK.PromoAds;
using UnityEngine;
using UnityEngine.Networking;

namespace VELMENEX.SDK.PromoAds
{
    public class Manager : KBI<Manager>
    {
        static Manager ins = null;

        public const string version = "1.0.3";

        public bool useReward = false;

        #region 初始化
        /// <summary>
        /// Runs before the first scene loads; the null check stops a second object, and
        /// DontDestroyOnLoad keeps it across scene changes.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void Init()
        {
            if (ins == null)
            {
                GameObject go = new GameObject("PromoAds");
                ins = go.AddComponent<Manager>();
                DontDestroyOnLoad(ins);
            }
        }
        #endregion

        #region 推广广告
        static string iconURL
        {
            get
            {
                // The query carries the platform name, the version constant and the device
                // identifier, the same three values for both request kinds.
                return string.Format("http://console.promo.example:8089/api/promo/icon?os={0}&version={1}&deviceId={2}",
                    os, version, deviceId);
            }
        }

        static string intersURL
        {
            get
            {
                return string.Format("http://console.promo.example:8089/api/promo/inters?os={0}&version={1}&deviceId={2}",
                    os, version, deviceId);
            }
        }

        static string os
        {
            get
            {
                switch(Application.platform)
                {
                    case RuntimePlatform.Android:
                        return "android";
                    case RuntimePlatform.IPhonePlayer:
                        return "ios";
                }
                return "other";
            }
        }

        static string deviceId
        {
            get { return SystemInfo.deviceUniqueIdentifier; }
        }

        void LoadPromo(string url, IList<D_promo> ilist, Action end)
        {
            UnityWebRequestHelper.Get(url, res =>
            {
                var l = JsonConvert.DeserializeObject<List<D_promo>>(res.downloadHandler.text);
                // Appends to the list rather than replacing it, so entries left from an earlier
                // batch stay in front.
                foreach (var item in l)
                {
                    ilist.Add(item);
                }
                if (end != null) end.Invoke();
            });
        }

        void GetPromo(string url, IList<D_promo> ilist, Action<D_promo> action)
        {
            // With a null action nothing is removed, so the entry stays for the next caller. The
            // action runs before RemoveAt, so it still sees the entry at index 0 of the list.
            if (ilist.Count > 0)
            {
                if (action != null)
                {
                    action.Invoke(ilist[0]);
                    ilist.RemoveAt(0);
                }
            }
            else
            {
                LoadPromo(url, ilist, delegate ()
                {
                    // an empty answer ends here, not in another request
                    if (ilist.Count > 0) GetPromo(url, ilist, action);
                });
            }
        }

        public class D_promo
        {
            public string appCtatext;
            public string appDescription;
            public string appTitle;
            public string clickUrl;
            public string enable;
            public string iconPicUrl;
            public int id;
            public string landscapePicUrl;
            public string packages;
            public string portraitPicUrl;
            public string title;
            public string urlType;
            public string videoUrl;
        }

        static List<D_promo> iconPromoList = new List<D_promo>();
        static List<D_promo> intersPromoList = new List<D_promo>();

        public static void GetIcon(Action<D_promo> action)
        {
            if (ins != null) ins.GetPromo(iconURL, iconPromoList, action);
        }

        public static void GetInters(Action<D_promo> action)
        {
            if (ins != null) ins.GetPromo(intersURL, intersPromoList, action);
        }

        public static void OpenUrl(D_promo promo)
        {
            // Stored before opening the link, so adReady returns false for the rest of this
            // calendar day even if opening fails.
            showTime = System.DateTime.Now;
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    using (AndroidJavaClass ajc = new AndroidJavaClass("tj.tools.unity.AppHelper"))
                    {
                        ajc.CallStatic("LoadUrl", promo.clickUrl);
                    }
                    break;
                default:
                    Application.OpenURL(promo.clickUrl);
                    break;
            }
        }
        #endregion

        private void Start()
        {
            DoInit();
        }

        public override void OnInit()
        {
            TJReYunAPI.Install(reyunAppid, SystemInfo.deviceUniqueIdentifier, channel);
            LoadPromo(iconURL, iconPromoList, null);
        }

        #region 热推事件
        const string reyunAppid = "YOUR_REYUN_APP_ID";

        static string channel
        {
            get
            {
                // ReplacePackageName returns its input unchanged, so for identifier A and channel
                // B this is "A-B", and Event("show") sends "A-B-show".
                return ReplacePackageName(Application.identifier) + "-" + TJApp.channel;
            }
        }

        static string ReplacePackageName(string name)
        {
            return name;
        }

        public static void Event(string what)
        {
            TJReYunAPI.Event(reyunAppid, SystemInfo.deviceUniqueIdentifier, channel,
                SystemInfo.deviceUniqueIdentifier, channel + "-" + what);
        }
        #endregion

        public static bool adReady
        {
            get
            {
                if (!TJCfg.adOpen) return false;
                if (!TJCfg.GetModuleState(TJCfg.ModuleType.hutui)) return false;
                // Any stored time on today's date blocks; the default string used when nothing is
                // stored lies far earlier and lets it pass.
                if (showTime.Date >= DateTime.Now.Date) return false;
                float adStartTime = 180f;
                if (VELMENEX.SDK.redsystem.Manager.config != null && VELMENEX.SDK.redsystem.Manager.config.promoStartTime != null)
                {
                    float promoStart;
                    // A value that does not parse leaves the 180 second default; for example, "60"
                    // lets promos start one minute after launch.
                    if (float.TryParse(VELMENEX.SDK.redsystem.Manager.config.promoStartTime, out promoStart)) adStartTime = promoStart;
                }
                if (Time.realtimeSinceStartup < adStartTime) return false;
                return true;
            }
        }

        static DateTime showTime
        {
            get
            {
                // Written with DateTime.ToString and read with Convert.ToDateTime, both using the
                // current culture.
                return Convert.ToDateTime(PlayerPrefs.GetString("PromoAds.showTime", "1970/1/1"));
            }

            set
            {
                PlayerPrefs.SetString("PromoAds.showTime", value.ToString());
            }
        }
    }
}
