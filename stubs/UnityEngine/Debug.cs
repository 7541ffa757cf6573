// Stand-in for Unity's UnityEngine.Debug and ILogger (engine runtime replacement: writes to standard output).
using System;

namespace UnityEngine
{
    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    /// Log lines go to Console.Out while unityLogger.logEnabled.
    public static class Debug
    {
        sealed class Logger : ILogger
        {
            public bool logEnabled { get; set; } = true;
        }

        public static ILogger unityLogger { get; } = new Logger();

        static void Write(string prefix, object message)
        {
            if (unityLogger.logEnabled) Console.Out.WriteLine(prefix + (message ?? "Null"));
        }

        public static void Log(object message) { Write("", message); }

        public static void LogWarning(object message) { Write("Warning: ", message); }

        public static void LogError(object message) { Write("Error: ", message); }
    }
}
