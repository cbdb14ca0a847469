// Registers the game's scenes and prefabs with the engine stand-in and starts it, as a player build
// would; the program and the tests start the game through here.
using System;
using System.Globalization;
using UnityEngine;

namespace Example
{
    // The command-line settings.
    public class GameOptions
    {
        public string Channel;      // VELMENEX.APP.Api._channel
        public bool? Shield;        // VELMENEX.CFG.Api._shield (false: ads on)
        public string Prefs;        // Application.persistentDataPath (PlayerPrefs live there)
        public int? Seed;           // UnityEngine.Random.InitState
        public bool Pace = true;    // frames follow the wall clock

        public const string Usage = "usage: Example [--channel NAME] [--shield true|false] [--prefs DIR] [--seed N] [--no-pace]";

        public static GameOptions Parse(string[] args)
        {
            GameOptions o = new GameOptions();
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                if (a == "--no-pace")
                {
                    o.Pace = false;
                    continue;
                }
                if (i + 1 >= args.Length)
                {
                    throw new ArgumentException("missing value after " + a);
                }
                string v = args[++i];
                switch (a)
                {
                    case "--channel":
                        o.Channel = v;
                        break;
                    case "--shield":
                        o.Shield = bool.Parse(v);
                        break;
                    case "--prefs":
                        o.Prefs = v;
                        break;
                    case "--seed":
                        o.Seed = int.Parse(v, CultureInfo.InvariantCulture);
                        break;
                    default:
                        throw new ArgumentException("unknown option " + a);
                }
            }
            return o;
        }
    }

    public static class GameSetup
    {
        public const string LoadingScene = "Loading";
        public const string MainScene = "Main";

        static bool registered;

        // Builds the prefabs and registers them and the scenes, once.
        public static void Register()
        {
            if (registered)
            {
                return;
            }
            registered = true;
            Prefabs.Register();
            EngineHost.RegisterScene(LoadingScene, Scenes.Loading);
            EngineHost.RegisterScene(MainScene, Scenes.MainScene);
        }

        // Applies the settings, starts the promo server stand-in and loads the loading scene.
        public static void Start(GameOptions o)
        {
            if (o.Channel != null)
            {
                VELMENEX.APP.Api._channel = o.Channel;
            }
            if (o.Shield.HasValue)
            {
                VELMENEX.CFG.Api._shield = o.Shield.Value;
            }
            if (o.Prefs != null)
            {
                Application.persistentDataPath = o.Prefs;
            }
            if (o.Seed.HasValue)
            {
                UnityEngine.Random.InitState(o.Seed.Value);
            }
            EngineHost.Pace = o.Pace;
            Register();
            try
            {
                StandIns.PromoAdsServer.Start();
            }
            catch (Exception e)
            {
                // Another program serves the port already (its lists are the same file).
                Debug.LogWarning("promo server not started: " + e.Message);
            }
            EngineHost.Start(LoadingScene);
        }
    }
}
