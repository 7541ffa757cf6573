// Stand-in for Unity's UnityEngine.RemoteSettings (values set by Player.RemoteSetting, else the default).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class RemoteSettings
    {
        internal static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            if (key == null || !_values.TryGetValue(key, out v) || v == null) return defaultValue;
            try { return (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture); }
            catch (Exception) { return defaultValue; }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }

        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }

        public static bool GetBool(string key, bool defaultValue = false) { return Get(key, defaultValue); }
    }
}
