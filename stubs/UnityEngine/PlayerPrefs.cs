// Stand-in for Unity's UnityEngine.PlayerPrefs (in memory; emptied by Player.Reset).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return _values.TryGetValue(key, out v) && v is T t ? t : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }

        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }

        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }

        public static void SetInt(string key, int value) { _values[key] = value; }

        public static void SetFloat(string key, float value) { _values[key] = value; }

        public static void SetString(string key, string value) { _values[key] = value; }

        public static bool HasKey(string key) { return _values.ContainsKey(key); }

        public static void DeleteKey(string key) { _values.Remove(key); }

        public static void DeleteAll() { _values.Clear(); }

        public static void Save() { }
    }
}
