// Stand-in for Unity's UnityEngine.Time (engine runtime replacement, not the real engine; never the wall clock).
namespace UnityEngine
{
    /// Frame time driven by Player.Frame: 1/60 s unscaled per frame, scaled by timeScale.
    public static class Time
    {
        internal static double _time, _unscaledTime, _fixedTime;
        internal static float _delta, _unscaledDelta;
        internal static int _frameCount;
        internal static bool _inFixed;
        static float _timeScale = 1f;

        public static float time { get { return (float)(_inFixed ? _fixedTime : _time); } }

        public static float unscaledTime { get { return (float)_unscaledTime; } }

        /// <summary>
        /// Unlike Unity, which reads the real clock, this returns the frame-driven unscaled time,
        /// so it advances only with frames.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)_unscaledTime; } }

        public static float deltaTime { get { return _inFixed ? fixedDeltaTime : _delta; } }

        public static float unscaledDeltaTime { get { return _unscaledDelta; } }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static int frameCount { get { return _frameCount; } }

        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = value < 0f ? 0f : value; }
        }

        internal static void Reset()
        {
            _time = _unscaledTime = _fixedTime = 0;
            _delta = _unscaledDelta = 0f;
            _frameCount = 0;
            _inFixed = false;
            _timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
