// Stand-in for Unity's UnityEngine.Input, Touch, TouchPhase and KeyCode (engine runtime replacement, fed by Player).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }

    /// Touches and keys as queued by Player.Touch / Player.PressKey, applied at the start of the next frame.
    public static class Input
    {
        static readonly List<Touch> _touches = new List<Touch>();
        static readonly List<Touch> _queue = new List<Touch>();
        static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> _keysQueued = new HashSet<KeyCode>();
        static Vector3 _mousePosition;

        public static int touchCount { get { return _touches.Count; } }

        public static Touch[] touches { get { return _touches.ToArray(); } }

        public static Touch GetTouch(int index) { return _touches[index]; }

        public static bool touchSupported { get { return true; } }

        public static bool multiTouchEnabled { get; set; } = true;

        public static Vector3 mousePosition { get { return _mousePosition; } }

        public static bool GetKeyDown(KeyCode key) { return _keysDown.Contains(key); }

        public static bool GetKey(KeyCode key) { return _keysDown.Contains(key); }

        public static bool GetMouseButton(int button) { return button == 0 && _touches.Count > 0; }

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
                    t.deltaPosition = e.position - t.position;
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
                t.deltaPosition = Vector2.zero;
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
            multiTouchEnabled = true;
        }
    }
}
