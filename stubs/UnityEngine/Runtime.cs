// Stand-in for Unity's player loop: scene roots, lifecycle messages, Invoke and the destroy queue (internal).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// The engine loop behind Player.Frame: wakes, enables, starts, updates and destroys behaviours.
    internal static class Runtime
    {
        sealed class Pending
        {
            public MonoBehaviour Owner;
            public string Method;
            public Object Target;
            public double At;
        }

        internal static readonly List<GameObject> Roots = new List<GameObject>();
        static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> _pendingStart = new List<MonoBehaviour>();
        static readonly List<Object> _destroyQueue = new List<Object>();
        static readonly List<Pending> _delayedDestroy = new List<Pending>();
        static readonly List<Pending> _invokes = new List<Pending>();
        static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static object New(Type type)
        {
            try { return Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(type); }
        }

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            MethodInfo mi;
            if (_methods.TryGetValue(key, out mi)) return mi;
            for (Type t = type; mi == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc)
                    {
                        mi = m;
                        break;
                    }
                }
            }
            _methods[key] = mi;
            return mi;
        }

        internal static object Call(object target, string name, params object[] args)
        {
            MethodInfo mi = FindMethod(target.GetType(), name, args.Length);
            if (mi == null) return null;
            try
            {
                return mi.Invoke(target, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e, target.GetType().Name + "." + name);
            }
            return null;
        }

        // Unity logs an exception thrown by a script and goes on; here it always goes to standard error.
        internal static void Report(Exception e, string where)
        {
            Console.Error.WriteLine("Exception in " + where + ": " + e);
        }

        internal static void Warn(string message)
        {
            Console.Error.WriteLine("[engine stand-in] " + message);
        }

        internal static void Register(MonoBehaviour b)
        {
            if (b._registered) return;
            b._registered = true;
            _behaviours.Add(b);
        }

        internal static void SetInScene(GameObject go, bool inScene)
        {
            go._inScene = inScene;
            if (inScene)
                foreach (Component c in go._components)
                    if (c is MonoBehaviour b) Register(b);
            foreach (Transform t in go._transform._children) SetInScene(t._gameObject, inScene);
        }

        internal static List<GameObject> Subtree(GameObject go, List<GameObject> into = null)
        {
            into = into ?? new List<GameObject>();
            into.Add(go);
            foreach (Transform t in go._transform._children) Subtree(t._gameObject, into);
            return into;
        }

        internal static List<Object> FindAll(Type type, bool includeInactive)
        {
            List<Object> found = new List<Object>();
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in Roots) Subtree(root, all);
            foreach (GameObject go in all)
            {
                if (go._destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go._components)
                    if (type.IsInstanceOfType(c) && !c._destroyed) found.Add(c);
            }
            return found;
        }

        // Brings every behaviour under go in line with whether its GameObject is active in the hierarchy.
        internal static void Refresh(GameObject go)
        {
            if (go._destroyed || !go._inScene) return;
            foreach (Component c in go._components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b._destroyed) continue;
                if (go.activeInHierarchy) Wake(b);
                else Sleep(b);
            }
            foreach (Transform t in go._transform._children.ToArray())
                if (ReferenceEquals(t._parent, go._transform)) Refresh(t._gameObject);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (b._destroyed) return;
            if (!b._awake)
            {
                b._awake = true;
                // Unity leaves unassigned serialized references null, but here each script's empty
                // fields are filled before its first Awake runs.
                SceneFill.Fill(b);
                Call(b, "Awake");
                if (b._destroyed || !b._gameObject.activeInHierarchy) return;
            }
            if (b._enabled && !b._onEnabled)
            {
                b._onEnabled = true;
                Call(b, "OnEnable");
                if (!b._started && !_pendingStart.Contains(b)) _pendingStart.Add(b);
            }
        }

        static void Sleep(MonoBehaviour b)
        {
            Disable(b);
            if (b._awake) Coroutine.StopAll(b);
        }

        static void Disable(MonoBehaviour b)
        {
            if (!b._onEnabled) return;
            b._onEnabled = false;
            Call(b, "OnDisable");
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (!b._awake || b._destroyed || b._gameObject == null) return;
            if (!b._enabled) Disable(b);
            else if (b._gameObject.activeInHierarchy) Wake(b);
        }

        static void RunStarts()
        {
            for (int round = 0; round < 100 && _pendingStart.Count > 0; round++)
            {
                MonoBehaviour[] batch = _pendingStart.ToArray();
                _pendingStart.Clear();
                bool any = false;
                foreach (MonoBehaviour b in batch)
                {
                    if (b._destroyed || b._started) continue;
                    if (!b._onEnabled)
                    {
                        _pendingStart.Add(b);
                        continue;
                    }
                    b._started = true;
                    any = true;
                    System.Collections.IEnumerator routine = Call(b, "Start") as System.Collections.IEnumerator;
                    if (routine != null) b.StartCoroutine(routine);
                }
                if (!any) break;
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in _behaviours.ToArray())
                if (b._started && b._onEnabled && !b._destroyed) Call(b, message);
        }

        internal static void SendAll(string message, params object[] args)
        {
            foreach (MonoBehaviour b in _behaviours.ToArray())
                if (b._awake && !b._destroyed && b._gameObject.activeInHierarchy) Call(b, message, args);
        }

        internal static void Step()
        {
            // Each frame advances a fixed 1/60 s scaled by timeScale, so deltaTime is always about
            // 0.0167 at timeScale 1, whereas Unity measures the real frame time.
            const double dt = 1.0 / 60.0;
            Time._frameCount++;
            Time._unscaledDelta = (float)dt;
            Time._delta = (float)(dt * Time.timeScale);
            Time._time += dt * Time.timeScale;
            Time._unscaledTime += dt;
            Input.BeginFrame();
            RunStarts();
            Time._inFixed = true;
            while (Time._fixedTime + Time.fixedDeltaTime <= Time._time + 1e-7)
            {
                Time._fixedTime += Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
            }
            Time._inFixed = false;
            RunStarts();
            Broadcast("Update");
            Coroutine.Tick();
            RunInvokes();
            Broadcast("LateUpdate");
            ProcessDestroys();
            Input.EndFrame();
        }

        internal static void AddInvoke(MonoBehaviour b, string method, float delay)
        {
            _invokes.Add(new Pending { Owner = b, Method = method, At = Time._time + delay });
        }

        internal static void CancelInvoke(MonoBehaviour b, string method)
        {
            _invokes.RemoveAll(p => ReferenceEquals(p.Owner, b) && (method == null || p.Method == method));
        }

        static void RunInvokes()
        {
            foreach (Pending p in _invokes.ToArray())
            {
                if (p.At > Time._time + 1e-6 || !_invokes.Remove(p) || p.Owner._destroyed) continue;
                if (FindMethod(p.Owner.GetType(), p.Method, 0) == null)
                    Debug.LogError("Trying to Invoke method: " + p.Owner.GetType().Name + "." + p.Method + " couldn't be called.");
                else
                    Call(p.Owner, p.Method);
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if ((object)obj == null || obj._destroyed) return;
            if (t > 0f) _delayedDestroy.Add(new Pending { Target = obj, At = Time._time + t });
            else if (!_destroyQueue.Contains(obj)) _destroyQueue.Add(obj);
        }

        static void ProcessDestroys()
        {
            foreach (Pending p in _delayedDestroy.ToArray())
            {
                if (p.At > Time._time + 1e-6) continue;
                _delayedDestroy.Remove(p);
                Destroy(p.Target, 0f);
            }
            while (_destroyQueue.Count > 0)
            {
                Object[] batch = _destroyQueue.ToArray();
                _destroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            _behaviours.RemoveAll(b => b._destroyed);
        }

        static void DestroyNow(Object o)
        {
            if (o._destroyed) return;
            GameObject go = o as GameObject;
            Component comp = o as Component;
            if ((go != null && !go._inScene) || (comp != null && comp._gameObject != null && !comp._gameObject._inScene))
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            if (go != null)
            {
                List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
                foreach (GameObject g in Subtree(go))
                    foreach (Component c in g._components)
                        if (c is MonoBehaviour b && !b._destroyed) behaviours.Add(b);
                foreach (MonoBehaviour b in behaviours) Disable(b);
                foreach (MonoBehaviour b in behaviours)
                    if (b._awake) Call(b, "OnDestroy");
                Transform p = go._transform._parent;
                if (p != null) p._children.Remove(go._transform);
                else Roots.Remove(go);
                go._transform._parent = null;
                MarkDestroyed(go);
            }
            else if (o is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (comp != null)
            {
                MonoBehaviour b = comp as MonoBehaviour;
                if (b != null)
                {
                    Disable(b);
                    if (b._awake) Call(b, "OnDestroy");
                    Forget(b);
                }
                if (comp._gameObject != null) comp._gameObject._components.Remove(comp);
                comp._destroyed = true;
            }
            else
            {
                o._destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (GameObject g in Subtree(go))
            {
                g._destroyed = true;
                foreach (Component c in g._components)
                {
                    c._destroyed = true;
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null) Forget(b);
                }
            }
        }

        static void Forget(MonoBehaviour b)
        {
            b._destroyed = true;
            _pendingStart.Remove(b);
            Coroutine.StopAll(b);
            CancelInvoke(b, null);
        }

        internal static void Reset()
        {
            foreach (GameObject go in Roots.ToArray()) MarkDestroyed(go);
            Roots.Clear();
            _behaviours.Clear();
            _pendingStart.Clear();
            _destroyQueue.Clear();
            _delayedDestroy.Clear();
            _invokes.Clear();
            Coroutine.Clear();
        }
    }
}
