// Part of a plain stand-in for the Unity engine (assembly UnityEngine): PlayerPrefs kept in memory;
// Save writes them to the file the host set (JSON: key -> [type, value]).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string[]> prefs = new Dictionary<string, string[]>();
        static string file;

        internal static void Clear() { prefs.Clear(); file = null; }

        internal static void UseFile(string path)
        {
            file = path;
            prefs = File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path)) ?? new Dictionary<string, string[]>()
                : new Dictionary<string, string[]>();
        }

        static string Get(string key, string type)
        {
            string[] v;
            return prefs.TryGetValue(key, out v) && v[0] == type ? v[1] : null;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, "string") ?? defaultValue; }

        public static void SetString(string key, string value) { prefs[key] = new[] { "string", value ?? "" }; }

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteAll() { prefs.Clear(); }

        /// <summary>Writes the prefs file, if the host set one.</summary>
        public static void Save()
        {
            if (file == null) return;
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            Directory.CreateDirectory(dir);
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }
    }
}
