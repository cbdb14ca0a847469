// Stand-in for Unity's PlayerPrefs (this project's engine stand-in; see README): kept in
// Application.persistentDataPath/PlayerPrefs.json, loaded lazily, written on every change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // The file: {"ints": {...}, "floats": {...}, "strings": {...}}.
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static readonly object gate = new object();
        static Store store;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Store Data
        {
            get
            {
                if (store == null)
                {
                    store = (File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : null) ?? new Store();
                }
                return store;
            }
        }

        // Host only: drops the in-memory copy; the next read loads the file again.
        public static void Reload()
        {
            lock (gate)
            {
                store = null;
            }
        }

        static T Get<T>(Dictionary<string, T> from, string key, T defaultValue)
        {
            lock (gate)
            {
                return from.TryGetValue(key, out T v) ? v : defaultValue;
            }
        }

        // A key holds one value of one type.
        static void Set<T>(Dictionary<string, T> into, string key, T value)
        {
            lock (gate)
            {
                Remove(key);
                into[key] = value;
                // Writes the whole file on every set, unlike Unity, which keeps changes in memory
                // until Save is called or the application quits.
                Save();
            }
        }

        static bool Remove(string key) => Data.ints.Remove(key) | Data.floats.Remove(key) | Data.strings.Remove(key);

        public static int GetInt(string key, int defaultValue = 0) => Get(Data.ints, key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(Data.floats, key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(Data.strings, key, defaultValue);
        public static void SetInt(string key, int value) => Set(Data.ints, key, value);
        public static void SetFloat(string key, float value) => Set(Data.floats, key, value);
        public static void SetString(string key, string value) => Set(Data.strings, key, value ?? "");

        public static void DeleteAll()
        {
            lock (gate)
            {
                store = new Store();
                Save();
            }
        }

        public static void Save()
        {
            lock (gate)
            {
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented));
            }
        }
    }
}
