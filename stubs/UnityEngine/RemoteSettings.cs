// Stand-in for Unity's UnityEngine.RemoteSettings (values set by Player.RemoteSetting, else those of the remote config server's file <persistentDataPath>/remote_settings.txt, one key=value a line, else the default).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's RemoteSettings, there is no Updated event, HasKey or ForceUpdate here.
    /// </summary>
    public static class RemoteSettings
    {
        internal static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            object v = null;
            if (key != null && !_values.TryGetValue(key, out v)) v = FromFile(key);
            if (v == null) return defaultValue;
            try { return (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture); }
            catch (Exception) { return defaultValue; }
        }

        static string FromFile(string key)
        {
            string path = Path.Combine(Application.persistentDataPath, "remote_settings.txt");
            if (!File.Exists(path)) return null;
            foreach (string line in File.ReadAllLines(path))
                if (line.StartsWith(key + "=")) return line.Substring(key.Length + 1);
            return null;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }

        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }

        public static bool GetBool(string key, bool defaultValue = false) { return Get(key, defaultValue); }

        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
    }
}
