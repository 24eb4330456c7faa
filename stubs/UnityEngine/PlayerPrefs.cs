// Stand-in for the Unity engine's PlayerPrefs: the values are saved to a JSON file whose path is a setting.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// Each Set rewrites the whole JSON file at once, where Unity writes on Save or quit; reloaded
    /// numbers come back as long or double, which Convert narrows.
    /// </summary>
    public static class PlayerPrefs
    {
        static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.Combine(AppContext.BaseDirectory, "playerprefs.json");
        static Dictionary<string, object> values;

        public static string FilePath
        {
            get { return path; }
            set { path = value; values = null; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path)) : new Dictionary<string, object>();
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            File.WriteAllText(path, JsonConvert.SerializeObject(values));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? Convert.ToInt32(values[key]) : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return HasKey(key) ? Convert.ToSingle(values[key]) : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return HasKey(key) ? values[key].ToString() : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
    }
}
