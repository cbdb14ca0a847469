// Test helpers: a fresh start of the example's game in this process, frames stepped without
// pacing, PlayerPrefs in a new temporary folder each time.
using System;
using System.IO;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public static class Launch
    {
        public static CommandInterpreter Cmd;

        // Starts the game as a new install would: prefs (a new folder, filled by `prefs` first),
        // the loading scene, then about six seconds of frames into the main scene.
        public static void Game(Action prefs = null, string channel = "editor", bool shield = true, int seed = 1)
        {
            EngineHost.Reset();
            foreach (Type t in new[] { typeof(DataMgr), typeof(TaskManager), typeof(gamedata), typeof(UIManager) })
            {
                t.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
            EndView.dailyIn = 1;
            EndView.DailLy = 0;
            SkinView.dailyIn = 1;
            GameManager.DailyFuhuo = 0;
            GameManager.GiftViewIsOn = false;
            // The kit's queues are static too: start them empty, as a new process would.
            ClearStatic(typeof(VELMENEX.SDK.oppo.mobad.Manager), "natives");
            ClearStatic(typeof(VELMENEX.SDK.PromoAds.Manager), "iconPromoList");
            ClearStatic(typeof(VELMENEX.SDK.PromoAds.Manager), "intersPromoList");
            string dir = Path.Combine(Path.GetTempPath(), "fishgame-" + Guid.NewGuid().ToString("N"));
            Application.persistentDataPath = dir;
            if (prefs != null)
            {
                prefs();
            }
            GameSetup.Start(new GameOptions { Channel = channel, Shield = shield, Prefs = dir, Seed = seed, Pace = false });
            EngineHost.Run(6f);
            Cmd = new CommandInterpreter();
        }

        static void ClearStatic(Type type, string field)
        {
            object value = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            value.GetType().GetMethod("Clear").Invoke(value, null);
        }

        // Runs a typed command and returns its report.
        public static string Do(string line)
        {
            return Cmd.Execute(line);
        }

        // Whether the object at that path is on screen.
        public static bool Shown(string path)
        {
            GameObject go = CommandInterpreter.Find(path);
            return go != null && go.activeInHierarchy;
        }

        // The screen as `show` prints it.
        public static string Screen()
        {
            return Cmd.Execute("show");
        }
    }
}
