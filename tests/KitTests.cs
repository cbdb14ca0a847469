// The kit's public calls and the helpers inside a launched game, and the rules they
// rest on: the ad callbacks' event mapping, online parameters, the ad gate and the file cache index.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Example;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;
using DevEvent = VELMENEX.DevKit.EventType;
using KitEvent = VELMENEX.EventType;
using Promo = VELMENEX.SDK.PromoAds.Manager;

namespace Tests
{
    /// <summary>
    /// Engine and kit state such as EngineHost.Log, Time.timeScale, Application.platform, the
    /// channel and the config flags is static and outlives a test. That is why several tests
    /// restore values in finally blocks, and why Launch turns off parallel test runs for the whole
    /// assembly.
    /// </summary>
    public class KitTests
    {
        // The log lines written while a runs.
        static string Logged(Action a)
        {
            List<string> lines = new List<string>();
            // The previous sink is saved and put back in finally, so an action that throws, or a
            // failed assertion inside it, can't leave later code logging into this list.
            Action<string> old = EngineHost.Log;
            EngineHost.Log = lines.Add;
            try
            {
                a();
            }
            finally
            {
                EngineHost.Log = old;
            }
            // Lines are joined with \n, so callers can assert on consecutive lines. For example,
            // "GSA.Event\n{\"id\":\"box\"" matches a tag line followed by the start of its JSON
            // line.
            return string.Join("\n", lines);
        }

        // Steps frames (with real time for the HTTP thread) until done, three seconds at most.
        static void WaitFor(Func<bool> done)
        {
            // 300 rounds of a 10 ms sleep give about three seconds of wall time, and each round
            // also steps one frame. With done always false, as in WaitFor(() => false), it simply
            // waits the full three seconds.
            for (int i = 0; i < 300 && !done(); i++)
            {
                Thread.Sleep(10);
                EngineHost.Step(1);
            }
        }

        // Plays a rewarded video from time scale 0.5: "grant, scale at the grant, scale after",
        // then whether an interstitial followed.
        static string Play(Action<Action<bool>> show)
        {
            // result stays "none" if show never calls its callback.
            string result = "none";
            // 0.5 works as a marker: a reported 1 means the grant path reset the time scale, and
            // 0.5 means it left the scale alone.
            Time.timeScale = 0.5f;
            // The callback records the grant flag and the scale at the moment of the grant, giving
            // for example "True 1".
            string log = Logged(() => show(ok => result = ok + " " + Time.timeScale));
            // On vivo, ShowIncent gives "True 1" at the grant, a scale of 1 afterwards and a
            // TJAds.ShowNormal log line, so the result reads "True 1 1 +normal".
            return result + " " + Time.timeScale + (log.Contains("TJAds.ShowNormal") ? " +normal" : "");
        }

        [Fact]
        public void RewardedVideoGrantsAndLiftsTheVivoPause()
        {
            Launch.Game(channel: "vivo");
            // vivo: the game runs again by the time the reward is handed over.
            Assert.Equal("True 1 1 +normal", Play(a => TJADHelp.ShowIncent(a)));
            // The WithoutShowNormal variant must give the same grant and scales, but no
            // interstitial log line and so no +normal suffix.
            Assert.Equal("True 1 1", Play(a => TJADHelp.ShowIncentWithoutShowNormal(a)));
            VELMENEX.APP.Api._channel = "editor";
            // With the channel field set straight to editor, the grant arrives with the 0.5 scale
            // untouched, so only vivo lifts the pause.
            Assert.Equal("True 0.5 0.5 +normal", Play(a => TJADHelp.ShowIncent(a)));
            // Time.timeScale is static, so normal speed is restored before the rest of the test.
            Time.timeScale = 1f;

            // An interstitial closes at once here; banners go to the kit, except on oppo.
            TJAds.Param p = new TJAds.Param();
            bool closed = false;
            p.cbi.Add(DevEvent.关闭, () => closed = true);
            TJAds.ShowNormal(p);
            Assert.True(closed);
            // The expected log is the remove call, then a warning from TJAds.ShowBanner, then the
            // kit's ADS.ShowBanner, on consecutive lines.
            Assert.Contains("ADS.RemoveBanner\nWarning: TJAds.ShowBanner\nADS.ShowBanner", Logged(() =>
            {
                TJADHelp.RemoveBanner();
                TJADHelp.ShowUpBanner();
            }));
            VELMENEX.APP.Api._channel = "oppo";
            // On oppo both helper calls log nothing at all.
            Assert.Equal("", Logged(() =>
            {
                TJADHelp.RemoveBanner();
                TJADHelp.ShowUpBanner();
            }));
        }

        [Fact]
        public void EachDevKitCallbackRunsForItsKitEvent()
        {
            // The two arrays are parallel: dev[i] is the DevKit event expected to fire for kit[i],
            // and the loop below relies on that pairing.
            DevEvent[] dev = { DevEvent.点击, DevEvent.关闭, DevEvent.曝光, DevEvent.没有广告, DevEvent.发放奖励, DevEvent.不发奖励,
                DevEvent.成功, DevEvent.失败, DevEvent.错误, DevEvent.取消, DevEvent.结束, DevEvent.统计 };
            KitEvent[] kit = { KitEvent.Click, KitEvent.Close, KitEvent.Expose, KitEvent.NoAds, KitEvent.Reward, KitEvent.NoReward,
                KitEvent.Success, KitEvent.Failure, KitEvent.Error, KitEvent.Cancel, KitEvent.Complete, KitEvent.Statistic };
            CallbackInfo cbi = new CallbackInfo();
            List<DevEvent> ran = new List<DevEvent>();
            List<string> args = new List<string>();
            foreach (DevEvent e in dev)
            {
                // Since C# 5, foreach captures a fresh e on each pass, so each lambda records its
                // own event.
                cbi.Add(e, () => ran.Add(e));
                // A second handler on the same event takes a string and records the event name
                // plus the argument, to check that Run with an argument reaches the typed handler.
                cbi.Add<string>(e, s => args.Add(e + s));
            }
            // The kit holds it as its own type and runs its own events.
            VELMENEX.CallbackInfo held = cbi;
            for (int i = 0; i < kit.Length; i++)
            {
                held.Run(kit[i]);
                held.Run(kit[i], "!");
                // One parameterless handler per event, run in array order, means ran[i] must be
                // dev[i]. A kit event reaching the wrong DevKit handler would break this.
                Assert.Equal(dev[i], ran[i]);
                Assert.Equal(dev[i] + "!", args[i]);
            }
            // Exactly twelve entries also shows that Run with a string argument never fires the
            // parameterless handler as well; otherwise there would be 24 entries.
            Assert.Equal(12, ran.Count);
        }

        [Fact]
        public void AnalyticsEventsAndLevelEventsReachTheKit()
        {
            Launch.Game();
            string log = Logged(() =>
            {
                TGAnalyzeEventHelp.AnalyzeEvent("box", new Dictionary<string, string> { { "kind", "gold" } });
                TGAnalyzeEventHelp.AnalyzeEventBegin("stage");
                TGAnalyzeEventHelp.AnalyzeEventEnd("stage");
                TGAnalyzeEventHelp.AnalyzeLevelStart("level3");
                TGAnalyzeEventHelp.AnalyzeLevelFinish("level3");
                TGAnalyzeEventHelp.AnalyzeLevelFail("level4");
                // Clicking the skill button inside the same Logged block lets the test see the
                // panel's own analytics event.
                Launch.Do("click Canvas/StartView(Clone)/SkillBtn");
            });
            // Each kit call logs its tag on one line and its JSON on the next. Only the start of
            // the JSON is matched, so fields after id don't affect the test.
            Assert.Contains("GSA.Event\n{\"id\":\"box\"", log);
            Assert.Contains("\"dic\":{\"kind\":\"gold\"}", log);
            Assert.Contains("GSA.EventBegin\n{\"id\":\"stage\"", log);
            Assert.Contains("GSA.EventEnd\n{\"id\":\"stage\"", log);
            Assert.Contains("GSA.LevelStart\n{\"id\":\"level3\"", log);
            Assert.Contains("GSA.LevelFinish\n{\"id\":\"level3\"", log);
            Assert.Contains("GSA.LevelFail\n{\"id\":\"level4\"", log);
            // The skill panel reports itself.
            Assert.Contains("GSA.Event\n{\"id\":\"skill\"", log);
        }

        [Fact]
        public void PurchaseRunsRewardAndQueryAndConsumeDoNothingOffAndroid()
        {
            Launch.Game();
            TJIap.Param p = new TJIap.Param();
            p.product.id = "coins500";
            p.product.price = 6f;
            int rewards = 0, completes = 0;
            p.cbi.Add(DevEvent.发放奖励, () => rewards++);
            p.cbi.Add<List<VELMENEX.IAP.Param>>(DevEvent.结束, l => completes++);
            // Off device, a purchase hands out its reward at once, as the count of 1 shows. With
            // testPrice at 0, the product keeps its own price of 6.
            TJIap.Purchase(p);
            Assert.Equal(1, rewards);
            Assert.Equal(6f, p.product.price);
            // A nonzero testPrice replaces the price and is written back into p.product.price, as
            // the 0.01 check shows. It is reset in finally because the field is static.
            TJCfg.testPrice = 0.01f;
            try
            {
                TJIap.Purchase(p);
            }
            finally
            {
                TJCfg.testPrice = 0f;
            }
            Assert.Equal(2, rewards);
            Assert.Equal(0.01f, p.product.price);
            TJIap.QueryAll(p);
            TJIap.Consume(p);
            // QueryAll and Consume leave both the reward counter and the completion counter
            // unchanged.
            Assert.Equal(2, rewards);
            Assert.Equal(0, completes);
        }

        [Fact]
        public void ConfigWaitsForSyncAndGatesAdsAndPay()
        {
            // Channel huawei with the shield off is expected to open ads and allow payment.
            Launch.Game(channel: "huawei", shield: false);
            Assert.True(TJCfg.adOpen);
            Assert.True(TJCfgHelp.TJCfgCanShowPay());
            int ran = 0;
            // With the config already synced, WaitForData runs its callback immediately, so ran
            // becomes 1.
            TJCfg.WaitForData(() => ran++);
            Assert.Equal(1, ran);
            // Forcing synced off stands for a config that has not arrived yet, so the next
            // callback must wait rather than run.
            VELMENEX.CFG.Api.synced = false;
            try
            {
                Assert.False(TJCfg.config);
                TJCfg.WaitForData(() => ran++);
                Assert.Equal(1, ran);
                VELMENEX.CFG.Api.synced = true;
                // Calling _WaitSync(null) after setting synced runs the waiting callback, so ran
                // goes from 1 to 2.
                VELMENEX.CFG.Api._WaitSync(null);
                Assert.Equal(2, ran);
            }
            finally
            {
                VELMENEX.CFG.Api.synced = true;
            }
            // Turning the shield on after launch closes the ad gate at once.
            VELMENEX.CFG.Api._shield = true;
            Assert.False(TJCfg.adOpen);
            // With the channel set to "Huawei" and the shield now on, payment is refused.
            VELMENEX.APP.Api._channel = "Huawei";
            Assert.False(TJCfgHelp.TJCfgCanShowPay());
        }

        /// <summary>
        /// Target type for GetOnlineParam. Its defaults, 0 and "none", are what remains when
        /// parsing fails.
        /// </summary>
        class Tuning
        {
            public int level;
            public string name = "none";
        }

        [Fact]
        public void OnlineParamsAndModuleStates()
        {
            try
            {
                // Online params are a JSON array of key/value pairs, and each key is mapped onto
                // the field of the same name, so level gets 7 and name gets "fish".
                TJCfg.onlineParam = "[{\"key\":\"level\",\"value\":7},{\"key\":\"name\",\"value\":\"fish\"}]";
                Tuning t = TJCfg.GetOnlineParam<Tuning>();
                Assert.Equal(7, t.level);
                Assert.Equal("fish", t.name);
                // Truncated JSON gives a fresh default Tuning, with level 0 and name "none",
                // rather than an exception.
                TJCfg.onlineParam = "{\"level\":7";
                t = TJCfg.GetOnlineParam<Tuning>();
                Assert.Equal(0, t.level);
                Assert.Equal("none", t.name);

                // Modules start as on. SetModuleState takes the module name and "on" or "off", and
                // GetModuleState accepts either the enum or the name.
                Assert.True(TJCfg.GetModuleState(TJCfg.ModuleType.hutui));
                TJCfg.SetModuleState("hutui", "off");
                Assert.False(TJCfg.GetModuleState(TJCfg.ModuleType.hutui));
                TJCfg.SetModuleState("hutui", "on");
                Assert.True(TJCfg.GetModuleState("hutui"));
            }
            finally
            {
                // Both the param string and the module state are static, so they are reset for
                // later tests.
                TJCfg.onlineParam = null;
                TJCfg.SetModuleState("hutui", "on");
            }
        }

        [Fact]
        public void AdGateIsOpenOffMobileAndClosedOnIPhoneWithoutTags()
        {
            try
            {
                // The action runs in Launch.Game's prefs hook before startup, so the game starts
                // already on iPhone.
                Launch.Game(() => Application.platform = RuntimePlatform.IPhonePlayer);
                Assert.False(TJCfgHelp.TJCfgCanShowAD());
                // With the gate closed at startup, the energy-add and coin-add buttons stay
                // hidden.
                Assert.False(Launch.Shown("Canvas/StartView(Clone)/EnergyAddBtn"));
                Assert.False(Launch.Shown("Canvas/CoinShow/Add"));
                // Switching to a desktop platform reopens the gate without a relaunch, so the gate
                // reads the platform on each call.
                Application.platform = RuntimePlatform.LinuxPlayer;
                Assert.True(TJCfgHelp.TJCfgCanShowAD());
            }
            finally
            {
                Application.platform = RuntimePlatform.LinuxPlayer;
            }
        }

        [Fact]
        public void AppChannelToastAndEscapeQuits()
        {
            Launch.Game(channel: "vivo");
            Assert.Equal("vivo", TJApp.channel);
            Assert.Contains("ShowToast = hello", Logged(() => TJApp.ShowToast("hello")));
            Assert.False(EngineHost.QuitRequested);
            // Escape only records a quit request with EngineHost; the test process keeps running
            // and can check the flag.
            Assert.Contains("the app quit", Launch.Do("key Escape"));
            Assert.True(EngineHost.QuitRequested);
        }

        [Fact]
        public void PromoAdsLoadIconsAtStartHandOutOpenAndReport()
        {
            // The manager's config is static, so it is set before launch and cleared in finally.
            VELMENEX.SDK.redsystem.Manager.config = new VELMENEX.SDK.redsystem.Config { promoStartTime = "5" };
            try
            {
                Assert.Contains("ReYun.Install", Logged(() => Launch.Game(shield: false)));
                // Give the start's request time to come back, then serve icons without the server.
                WaitFor(() => false);
                StandIns.PromoAdsServer.Stop();
                Promo.D_promo icon = null;
                try
                {
                    Promo.GetIcon(p => icon = p);
                }
                finally
                {
                    StandIns.PromoAdsServer.Start();
                }
                Assert.Equal(101, icon.id);
                Assert.Equal("Tide Towers", icon.title);

                // Interstitials load on demand, then come one by one.
                List<int> inters = new List<int>();
                // The first GetInters has nothing loaded yet, so its callback comes on a later
                // frame. The second is answered at once from that load, because it is asserted
                // without waiting.
                Promo.GetInters(p => inters.Add(p.id));
                WaitFor(() => inters.Count > 0);
                Promo.GetInters(p => inters.Add(p.id));
                Assert.Equal(new[] { 201, 202 }, inters);
                // An empty list from the server ends in one request, not in one after another.
                string file = Path.Combine(AppContext.BaseDirectory, "PromoServer", "promos.json");
                string data = File.ReadAllText(file);
                TextWriter err = Console.Error;
                StringWriter requests = new StringWriter();
                try
                {
                    File.WriteAllText(file, "{\"inters\": []}");
                    Console.SetError(TextWriter.Synchronized(requests));
                    Promo.GetInters(p => inters.Add(p.id));
                    WaitFor(() => false);
                }
                finally
                {
                    Console.SetError(err);
                    // The served file is restored in finally so later tests get the original
                    // promos.
                    File.WriteAllText(file, data);
                }
                // A single interstitial GET within three seconds shows that an empty answer is not
                // requested again and again. The count of 2 shows that no id was handed out.
                Assert.Single(requests.ToString().Split('\n'), l => l.Contains("GET /api/promo/inters"));
                Assert.Equal(2, inters.Count);

                Assert.True(Promo.adReady);
                // Opening a promo records its URL with EngineHost and clears adReady.
                Promo.OpenUrl(icon);
                Assert.Contains("http://console.promo.example:8089/go/101", EngineHost.OpenedUrls);
                Assert.False(Promo.adReady);
                // The reported line ends in a hyphen-joined string that closes with the channel
                // ("editor") and the event name.
                Assert.EndsWith("com.example.game-editor-click", Logged(() => Promo.Event("click")));
            }
            finally
            {
                VELMENEX.SDK.redsystem.Manager.config = null;
            }
        }

        [Fact]
        public void OppoNativeAdsShowInTheGiftScreenAndClickThrough()
        {
            Launch.Game(() => PlayerPrefs.SetInt("HasGuide", 5), channel: "oppo");
            const string native = "Canvas/GiftView/Native/";
            Launch.Do("wait 3");
            Launch.Do("click Canvas/StartView(Clone)/StartBtn");
            Launch.Do("click Canvas/LevelView(Clone)/BoxOpenBtn");
            // Closing the native card on the first gift screen hides the whole Native node.
            Launch.Do("click " + native + "CloseBtn");
            Assert.False(Launch.Shown(native));
            // Shown again: the card takes a native from the queue.
            Launch.Do("click Canvas/GiftView/BackBtn");
            Launch.Do("click Canvas/LevelView(Clone)/BoxOpenBtn");
            // Stepping 0.2 s inside Logged captures the native show call made when the reopened
            // card fills.
            string log = Logged(() => Launch.Do("wait 0.2"));
            Assert.True(Launch.Shown(native + "NativeNode"));
            Assert.False(Launch.Shown(native + "Default"));
            string title = CommandInterpreter.Find(native + "NativeNode/Title").GetComponent<UnityEngine.UI.Text>().text;
            Assert.Contains(title, new[] { "抖音短视频", "快手短视频", "西瓜视频", "火山小视频", "今日头条" });
            Assert.NotEqual("", CommandInterpreter.Find(native + "NativeNode/Desc").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Contains("ShowNativeCustom = ", log);
            // Its three pictures load from the promo server stand-in into the file cache.
            string index = Path.Combine(Application.persistentDataPath, "FileCache", "fileDir");
            // The index file maps each URL to a cached file name. The wait ends once it holds all
            // three pictures, or after three seconds.
            WaitFor(() => File.Exists(index) && JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(index)).Count == 3);
            foreach (string picture in new[] { "Icon", "Image", "Logo" })
            {
                // A sprite still named Blank would mean that picture never loaded.
                Assert.NotEqual("Blank", CommandInterpreter.Find(native + "NativeNode/" + picture).GetComponent<UnityEngine.UI.Image>().sprite.name);
            }
            Assert.Contains("ClickNativeCustom = ", Logged(() => Launch.Do("click " + native + "NativeNode")));
        }

        [Fact]
        public void FileCacheDownloadsOnceThenServesFromDisk()
        {
            Launch.Game();
            string url = "http://console.promo.example:8089/img/logo.png";
            string first = null;
            // The (string path) lambda picks the overload that yields the cached file's path. The
            // Sprite overload below yields an image built from the same file.
            FileCache.Get(url, (string path) => first = path);
            WaitFor(() => first != null);
            Assert.True(File.Exists(first));
            string index = Path.Combine(Application.persistentDataPath, "FileCache", "fileDir");
            Dictionary<string, string> map = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(index));
            // The index stores only the file name for the URL, not the full path.
            Assert.Equal(Path.GetFileName(first), map[url]);

            // With the server stopped, both calls must be answered from disk. They must also
            // answer synchronously, since the results are asserted without waiting.
            StandIns.PromoAdsServer.Stop();
            try
            {
                string second = null;
                Sprite sprite = null;
                FileCache.Get(url, (string path) => second = path);
                FileCache.Get(url, (Sprite s) => sprite = s);
                Assert.Equal(first, second);
                // The sprite comes from the cached file, and its image is 4 pixels wide.
                Assert.Equal(4f, sprite.rect.width);
            }
            finally
            {
                StandIns.PromoAdsServer.Start();
            }
        }

        [Fact]
        public void SlowDeviceGetsALowerResolutionAfterFiveSeconds()
        {
            try
            {
                // At 0.1 s per frame (10 fps) the screen drops to 540x960, at 0.05 s (20 fps) to
                // 756x1344, and at 60 fps it stays 1080 wide. That is half and 0.7 of 1080x1920.
                EngineHost.FrameTime = 0.1f;
                Launch.Game();
                // Twelve seconds of frames comfortably pass the five-second point the resolution
                // check waits for.
                Launch.Do("wait 12");
                Assert.Equal(540, Screen.width);
                Assert.Equal(960, Screen.height);
                EngineHost.FrameTime = 0.05f;
                Launch.Game();
                Launch.Do("wait 12");
                Assert.Equal(756, Screen.width);
                Assert.Equal(1344, Screen.height);
                EngineHost.FrameTime = 1f / 60f;
                Launch.Game();
                Launch.Do("wait 12");
                Assert.Equal(1080, Screen.width);
            }
            finally
            {
                // The frame time is static in EngineHost, so 60 fps is restored even if an
                // assertion fails.
                EngineHost.FrameTime = 1f / 60f;
            }
        }

        [Fact]
        public void TimedWaitCallsEachSecondForTenSeconds()
        {
            Launch.Game();
            string log = Logged(() =>
            {
                // Starts the timer whose progress this test reads from two log markers, matched as
                // they stand.
                TimeContinue.Instance.Tilihuifu();
                Launch.Do("wait 9.9");
            });
            // Occurrences are counted by splitting: n markers give n+1 pieces.
            int calls = log.Split("每过一秒调用一次").Length - 1;
            // At 9.9 s the end marker must not have appeared yet, and 0.5 s more, 10.4 s in total,
            // must bring it.
            Assert.DoesNotContain("十秒结束", log);
            log = Logged(() => Launch.Do("wait 0.5"));
            Assert.Contains("十秒结束", log);
            // The per-second count over both windows may be 9 or 10, allowing one tick of slack
            // from frame timing.
            Assert.InRange(calls + log.Split("每过一秒调用一次").Length - 1, 9, 10);
        }

        [Fact]
        public void DebugKeysAddABoxChangeSkinAndWaterAndGrowTheFish()
        {
            Launch.Game(() =>
            {
                // Skin index 2 and unlocked skins 1 to 4 are stored before start. Key N then
                // changes the water texture from none to Water2.
                PlayerPrefs.SetInt("WaterviewSkinIndex", 2);
                for (int i = 1; i <= 4; i++)
                {
                    PlayerPrefs.SetInt("UnlockSkin_" + i, 1);
                }
            });
            Assert.Null(GameManager.Instance.Water2D.mainTexture);
            Launch.Do("key N");
            Assert.Equal("Water2", GameManager.Instance.Water2D.mainTexture.name);

            // M: a box in the first slot, and the skin offer picks again among the locked skins.
            Launch.Do("click Canvas/StartView(Clone)/StartBtn");
            Launch.Do("click Canvas/TaskView(Clone)/StartBtn");
            // The skin offer is taken from the level view and entered directly. With skins 1 to 4
            // unlocked, it offers Skin5.
            SkinChange offer = UIManager.Instance.GetPanel(PanelType.LevelView).GetComponent<LevelView>().skin;
            offer.PanelEnter();
            Assert.True(Launch.Shown("Canvas/LevelView(Clone)/SkinChange/Root/Skin5"));
            // Locking skin 4 and unlocking skin 5 before M means the new pick must show Skin4 and
            // hide Skin5.
            PlayerPrefs.SetInt("UnlockSkin_4", 0);
            PlayerPrefs.SetInt("UnlockSkin_5", 1);
            Launch.Do("key M");
            Assert.True(Launch.Shown("Canvas/LevelView(Clone)/SkinChange/Root/Skin4"));
            Assert.False(Launch.Shown("Canvas/LevelView(Clone)/SkinChange/Root/Skin5"));
            // M also puts a box in the first slot; HasBox values of 1 or 2 both pass.
            Assert.InRange(GiftManager._Instance.Boxs[0].HasBox(), 1, 2);

            float length = FishMoveController.Instance.Length;
            Launch.Do("key P");
            // P must lengthen the fish by at least 20 from the value read just before.
            Assert.True(FishMoveController.Instance.Length >= length + 20);
        }
    }
}
