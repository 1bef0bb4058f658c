// Stand-in for Unity's PlayerPrefs: kept in <DataFolder>/playerprefs.json, written through on every change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string FilePath => Path.Combine(StandIn.Settings.Folder, "playerprefs.json");

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (KeyValuePair<string, JToken> p in JObject.Parse(File.ReadAllText(FilePath)))
                        prefs[p.Key] = p.Value.Type == JTokenType.Integer ? (object)(int)p.Value
                            : p.Value.Type == JTokenType.Float ? (object)(float)p.Value : (string)p.Value;
                return prefs;
            }
        }

        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void SetString(string key, string value) { Prefs[key] = value ?? ""; Save(); }
        public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Prefs[key] = value; Save(); }
        public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }

        public static void Save()
        {
            var o = new JObject();
            foreach (KeyValuePair<string, object> p in Prefs) o[p.Key] = new JValue(p.Value);
            Directory.CreateDirectory(StandIn.Settings.Folder);
            File.WriteAllText(FilePath, o.ToString(Formatting.Indented));
        }
    }
}
