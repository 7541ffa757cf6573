// Stand-in only (no Unity counterpart): drives the engine stand-in in place of the device and the Unity player.
using System;
using System.IO;

namespace UnityEngine
{
    /// What the host or a test uses to play Unity's part: frames, touches, keys and platform settings.
    public static class Player
    {
        static string _persistentDataPath;

        public static bool InternetReachable { get; set; }

        public static int ScreenWidth { get; set; } = 1920;

        public static int ScreenHeight { get; set; } = 1080;

        public static bool QuitRequested { get; internal set; }

        public static string LastOpenedUrl { get; internal set; }

        public static string PersistentDataPath
        {
            get
            {
                // The folder is created on first read as a new randomly named folder under the
                // system temp path, and Reset clears it, unlike Unity's persistentDataPath, which
                // stays fixed for the app.
                if (_persistentDataPath == null)
                {
                    _persistentDataPath = Path.Combine(Path.GetTempPath(), "player-data-" + Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(_persistentDataPath);
                }
                return _persistentDataPath;
            }
            set { _persistentDataPath = value; }
        }

        public static void Reset()
        {
            Runtime.Reset();
            Time.Reset();
            Input.Reset();
            RemoteSettings._values.Clear();
            QualitySettings._level = QualitySettings.DefaultLevel;
            Random.InitState(0);
            Debug.unityLogger.logEnabled = true;
            InternetReachable = false;
            ScreenWidth = 1920;
            ScreenHeight = 1080;
            QuitRequested = false;
            LastOpenedUrl = null;
            _persistentDataPath = null;
        }

        public static void Frame(int n = 1)
        {
            for (int i = 0; i < n; i++) Runtime.Step();
        }

        public static void Run(float seconds)
        {
            Frame((int)Math.Ceiling(seconds * 60.0 - 1e-4));
        }

        public static void Touch(int finger, float x, float y, TouchPhase phase)
        {
            Input.QueueTouch(finger, new Vector2(x, y), phase);
        }

        public static void PressKey(KeyCode key)
        {
            Input.QueueKey(key);
        }

        public static void Pause(bool paused)
        {
            Runtime.SendAll("OnApplicationPause", paused);
        }

        public static void Quit()
        {
            Runtime.SendAll("OnApplicationQuit");
            QuitRequested = true;
        }

        public static void RemoteSetting(string key, object value)
        {
            RemoteSettings._values[key] = value;
        }
    }
}
