/*
 * Keeps a small queue of native ad entries, filled from a Java class on Android or from random
 * sample data on other platforms. UI code takes entries from it and reports shows and clicks. The
 * component is created before the first scene, except on Android when the app channel differs from
 * the one checked. Update adds at most one entry per second while the queue holds fewer than
 * three. GetNative removes entries, and NativeData.OnShow and OnClick pass an entry's guid back
 * through ShowNative and ClickNative.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Newtonsoft.Json;
using VELMENEX.SDK.oppo.mobad;
using VELMENEX.DevKit;
using System.Runtime.InteropServices;

namespace VELMENEX.SDK.oppo.mobad
{

    public class Manager : KBI<Manager>
    {

        static Manager ins = null;

        #region 初始化
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void Init()
        {
            // Only the Android check can skip creation, so in the editor the component always
            // exists and produces sample entries.
            if (Application.platform == RuntimePlatform.Android &&
                VELMENEX.APP.Api.channel != "oppo")
            {
                return;
            }
            if (ins == null)
            {
                GameObject go = new GameObject("oppo.mobad");
                ins = go.AddComponent<Manager>();
                DontDestroyOnLoad(ins);
            }
        }
        #endregion
        /// <summary>
        /// Static and shared: Update is its only producer here and GetNative its only consumer.
        /// </summary>
        static Queue<NativeData> natives = new Queue<NativeData>();
        float time = 0f;
        void Update()
        {
            time += Time.deltaTime;
            if (time > 1f)
            {
                // Keeps the remainder so ticks stay near one second apart; for example, 1.03
                // becomes 0.03. A long frame such as 2.5 becomes 0.5 and still yields only one
                // fetch.
                time = time % 1f;
                // Checked before adding a single entry, so the queue never exceeds three.
                if (natives.Count < 3)
                {
                    NativeData nele = null;
                    switch (Application.platform)
                    {
                        case RuntimePlatform.Android:
                            using (AndroidJavaClass ajc = new AndroidJavaClass("tj.sdk.oppo.mobad.Act"))
                            {
                                var ns = ajc.CallStatic<string>("GetNativeCustom");
                                // Qualified because System.Diagnostics, also imported, has its own
                                // Debug type.
                                UnityEngine.Debug.Log("native json = " + ns);
                                // A null or empty string means no entry is ready; nele stays null
                                // and the miss is logged below.
                                if (!string.IsNullOrEmpty(ns))
                                {
                                    nele = JsonConvert.DeserializeObject<NativeData>(ns);
                                }
                            }
                            break;
                        default:
                            UnityEngine.Debug.Log("编辑器模式...");
                            nele = new NativeData();
                            nele.guid = Guid.New();
                            nele.logoUrl = "http://console.promo.example:8089/img/logo.png";
                            // Integer Range excludes its upper bound, giving 0 to 4, so one of the
                            // five cases always sets the text and images.
                            switch (Random.Range(0, 5))
                            {
                                case 0:
                                    nele.title = "抖音短视频";
                                    nele.desc = "牙膏皮不要扔，这样做秒变神器";
                                    nele.iconUrl = "http://console.promo.example:8089/img/icon0.png";
                                    nele.imgUrl = "http://console.promo.example:8089/img/img0.png";
                                    break;
                                case 1:
                                    nele.title = "快手短视频";
                                    nele.desc = "菜农实拍，你吃过这种菜吗？";
                                    nele.iconUrl = "http://console.promo.example:8089/img/icon1.png";
                                    nele.imgUrl = "http://console.promo.example:8089/img/img1.png";
                                    break;
                                case 2:
                                    nele.title = "西瓜视频";
                                    nele.desc = "现在农村6大怪，几乎村村都有";
                                    nele.iconUrl = "http://console.promo.example:8089/img/icon2.png";
                                    nele.imgUrl = "http://console.promo.example:8089/img/img2.png";
                                    break;
                                case 3:
                                    nele.title = "火山小视频";
                                    nele.desc = "苍蝇最怕啥？农村奶奶教你一招";
                                    nele.iconUrl = "http://console.promo.example:8089/img/icon3.png";
                                    nele.imgUrl = "http://console.promo.example:8089/img/img3.png";
                                    break;
                                case 4:
                                    nele.title = "今日头条";
                                    nele.desc = "戴上草帽割麦子，美滋滋";
                                    nele.iconUrl = "http://console.promo.example:8089/img/icon4.png";
                                    nele.imgUrl = "http://console.promo.example:8089/img/img4.png";
                                    break;
                            }
                            break;
                    }
                    if (nele != null)
                    {
                        // NativeData does not override ToString, so this logs the type name, not
                        // the field values.
                        UnityEngine.Debug.Log("data:" + nele);
                        natives.Enqueue(nele);
                    }
                    else
                    {
                        UnityEngine.Debug.Log("没有获取到数据");
                    }
                }
            }
        }

        public static NativeData GetNative()
        {
            if (natives.Count > 0)
            {
                UnityEngine.Debug.Log("natives.Count:" + natives.Count);
                // Each entry is handed out once. Returns null when the queue is empty, so callers
                // must check.
                return natives.Dequeue();
            }
            return null;
        }

        public static void ShowNative(NativeData data)
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    using (AndroidJavaClass ajc = new AndroidJavaClass("tj.sdk.oppo.mobad.Act"))
                    {
                        // Sends only the guid received with the entry; the other fields stay on
                        // the Unity side.
                        ajc.CallStatic("ShowNativeCustom", data.guid);
                    }
                    break;
                default:
                    UnityEngine.Debug.Log("ShowNativeCustom = " + data.guid);
                    break;
            }
        }

        public static void ClickNative(NativeData data)
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    using (AndroidJavaClass ajc = new AndroidJavaClass("tj.sdk.oppo.mobad.Act"))
                    {
                        ajc.CallStatic("ClickNativeCustom", data.guid);
                    }
                    break;
                default:
                    UnityEngine.Debug.Log("ClickNativeCustom = " + data.guid);
                    break;
            }
        }
    }

    public class NativeData
    {
        public string guid;
        public string iconUrl;
        public string logoUrl;
        public string imgUrl;
        public string title;
        public string desc;

        /// <summary>
        /// Forwards to the Manager method, which reads only guid.
        /// </summary>
        public void OnShow()
        {
            Manager.ShowNative(this);
        }

        public void OnClick()
        {
            Manager.ClickNative(this);
        }
    }
}
