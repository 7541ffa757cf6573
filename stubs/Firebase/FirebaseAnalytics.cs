// Stand-in for Firebase.Analytics.FirebaseAnalytics: each event is one line "name param=value" in firebase/analytics.log.
using System.Globalization;
using System.IO;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Append(name);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Append(name + " " + parameterName + "=" + parameterValue);
        }

        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
            Append(name + " " + parameterName + "=" + parameterValue.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Firebase batches events and uploads them later; here each call writes to the file at
        /// once.
        /// </summary>
        private static void Append(string line)
        {
            string file = FirebaseFolder.PathOf("analytics.log");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.AppendAllText(file, line + "\n");
        }
    }
}
