// Stand-in for Unity's coroutine types: Coroutine, YieldInstruction, the Wait* instructions, AsyncOperation, ResourceRequest.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// A running coroutine; also the scheduler that resumes coroutines from the engine loop.
    public sealed class Coroutine : YieldInstruction
    {
        enum Wait { Frame, Seconds, Routine, Async }

        static readonly List<Coroutine> _running = new List<Coroutine>();

        readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        MonoBehaviour _owner;
        internal bool _done;
        Wait _wait;
        object _target;
        int _frame;
        double _until;

        Coroutine() { }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { _owner = owner, _done = true };
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner._destroyed || owner._gameObject == null || !owner._gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return c;
            }
            c._done = false;
            c._stack.Push(routine);
            _running.Add(c);
            c.Step();
            return c;
        }

        internal static void Stop(Coroutine c)
        {
            if (c != null) c._done = true;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in _running)
                if (ReferenceEquals(c._owner, owner)) c._done = true;
        }

        internal static void Clear()
        {
            _running.Clear();
        }

        internal static void Tick()
        {
            foreach (Coroutine c in _running.ToArray())
            {
                if (c._done) continue;
                if (c._owner._destroyed || !c._owner._gameObject.activeInHierarchy) c._done = true;
                else if (c.Ready()) c.Step();
            }
            _running.RemoveAll(c => c._done);
        }

        bool Ready()
        {
            if (Time.frameCount <= _frame) return false;
            switch (_wait)
            {
                case Wait.Seconds: return Time._time + 1e-6 >= _until;
                case Wait.Routine: return ((Coroutine)_target)._done;
                case Wait.Async: return ((AsyncOperation)_target).isDone;
                default: return true;
            }
        }

        void Step()
        {
            while (_stack.Count > 0 && !_done)
            {
                IEnumerator e = _stack.Peek();
                bool more;
                try
                {
                    more = e.MoveNext();
                }
                catch (Exception ex)
                {
                    Runtime.Report(ex, _owner.GetType().Name + " coroutine");
                    _done = true;
                    return;
                }
                if (!more)
                {
                    _stack.Pop();
                    continue;
                }
                object y = e.Current;
                if (y is IEnumerator inner)
                {
                    _stack.Push(inner);
                    continue;
                }
                _target = y;
                _frame = Time.frameCount;
                _wait = Wait.Frame;
                if (y is WaitForSeconds w)
                {
                    _wait = Wait.Seconds;
                    _until = Time._time + w._seconds;
                }
                else if (y is Coroutine) _wait = Wait.Routine;
                else if (y is AsyncOperation) _wait = Wait.Async;
                return;
            }
            _done = true;
            foreach (Coroutine c in _running.ToArray())
                if (!c._done && c._wait == Wait.Routine && ReferenceEquals(c._target, this) && c._frame < Time.frameCount) c.Step();
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float _seconds;

        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    /// A yield that waits while keepWaiting is true (checked once a frame).
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double _until = -1;

        public WaitForSecondsRealtime(float time) { waitTime = time; }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (_until < 0) _until = Time._unscaledTime + waitTime;
                if (Time._unscaledTime + 1e-6 < _until) return true;
                _until = -1;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> _predicate;

        public WaitUntil(Func<bool> predicate) { _predicate = predicate; }

        public override bool keepWaiting { get { return !_predicate(); } }
    }

    /// An operation that completes on the next frame.
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Always done one frame after creation; Unity's finishes when the real work ends and also
        /// offers progress and the completed event.
        /// </summary>
        readonly int _doneFrame = Time.frameCount + 1;

        public bool isDone { get { return Time.frameCount >= _doneFrame; } }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object _asset;

        public Object asset { get { return _asset; } }
    }
}
