// Stand-in for Unity's UnityEngine.Input, Touch, TouchPhase and KeyCode (engine runtime replacement, fed by Player).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// Only Escape is defined here, while Unity's KeyCode has many more keys; Escape has the value
    /// 27 in both.
    /// </summary>
    public enum KeyCode
    {
        Escape = 27
    }

    /// Touches and keys as queued by Player.Touch / Player.PressKey, applied at the start of the next frame.
    public static class Input
    {
        static readonly List<Touch> _touches = new List<Touch>();
        static readonly List<Touch> _queue = new List<Touch>();
        static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> _keysQueued = new HashSet<KeyCode>();
        static Vector3 _mousePosition;

        public static Touch[] touches { get { return _touches.ToArray(); } }

        public static Touch GetTouch(int index) { return _touches[index]; }

        /// <summary>
        /// This is always true here, unlike Unity, where the value depends on the device.
        /// </summary>
        public static bool touchSupported { get { return true; } }

        public static Vector3 mousePosition { get { return _mousePosition; } }

        public static bool GetKeyDown(KeyCode key) { return _keysDown.Contains(key); }

        internal static void QueueTouch(int finger, Vector2 position, TouchPhase phase)
        {
            _queue.Add(new Touch { fingerId = finger, position = position, phase = phase });
        }

        internal static void QueueKey(KeyCode key) { _keysQueued.Add(key); }

        // One queued event per finger per frame, so Began then Ended are seen on two frames.
        internal static void BeginFrame()
        {
            _keysDown.UnionWith(_keysQueued);
            _keysQueued.Clear();
            HashSet<int> seen = new HashSet<int>();
            for (int i = 0; i < _queue.Count; i++)
            {
                Touch e = _queue[i];
                if (!seen.Add(e.fingerId)) continue;
                _queue.RemoveAt(i--);
                int idx = _touches.FindIndex(t => t.fingerId == e.fingerId);
                if (e.phase == TouchPhase.Began)
                {
                    if (idx >= 0) _touches.RemoveAt(idx);
                    _touches.Add(e);
                }
                else if (idx >= 0)
                {
                    Touch t = _touches[idx];
                    t.position = e.position;
                    t.phase = e.phase;
                    _touches[idx] = t;
                }
                else continue;
                _mousePosition = e.position;
            }
        }

        internal static void EndFrame()
        {
            _keysDown.Clear();
            _touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < _touches.Count; i++)
            {
                Touch t = _touches[i];
                t.phase = TouchPhase.Stationary;
                _touches[i] = t;
            }
        }

        internal static void Reset()
        {
            _touches.Clear();
            _queue.Clear();
            _keysDown.Clear();
            _keysQueued.Clear();
            _mousePosition = Vector3.zero;
        }
    }
}
