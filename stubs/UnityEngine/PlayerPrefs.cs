// Stand-in for Unity's UnityEngine.PlayerPrefs: kept in memory, saved to <Engine.DataPath>/prefs.json on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        static string FilePath => Path.Combine(Engine.DataPath, "prefs.json");

        internal static void Load()
        {
            prefs = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)))
                prefs[p.Key] = p.Value.ValueKind != JsonValueKind.Number ? p.Value.GetString()
                    : p.Value.TryGetInt32(out int i) ? (object)i : p.Value.GetSingle();
        }

        static void Save()
        {
            Directory.CreateDirectory(Engine.DataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        // A whole float reads back from the file as an int; GetFloat takes both.
        public static float GetFloat(string key, float defaultValue = 0) =>
            prefs.TryGetValue(key, out var v) && v is float f ? f : v is int i ? i : defaultValue;
        public static void SetFloat(string key, float value) { prefs[key] = value; Save(); }
        public static void SetInt(string key, int value) { prefs[key] = value; Save(); }
        public static void SetString(string key, string value) { prefs[key] = value; Save(); }
        public static void DeleteKey(string key) { prefs.Remove(key); Save(); }
        public static void DeleteAll() { prefs.Clear(); Save(); }
    }
}
