// Stand-in for Unity's PlayerPrefs: ints and strings kept in a JSON file whose path the host sets
// (in memory when it sets none), written on every change of a value so that progress survives a restart.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store = new Store();
        static string path;

        /// <summary>Points the prefs at a file (null: memory only) and reads what it holds.</summary>
        public static void Use(string file)
        {
            path = file;
            store = file != null && File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue) { return store.Ints.TryGetValue(key, out int v) ? v : defaultValue; }

        public static void SetInt(string key, int value)
        {
            if (store.Ints.TryGetValue(key, out int old) && old == value) return;
            store.Ints[key] = value;
            Save();
        }

        public static string GetString(string key) { return store.Strings.TryGetValue(key, out string v) ? v : ""; }

        public static void SetString(string key, string value)
        {
            if (store.Strings.TryGetValue(key, out string old) && old == value) return;
            store.Strings[key] = value;
            Save();
        }

        public static void Save()
        {
            if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(store));
        }
    }
}
