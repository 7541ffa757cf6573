// Stand-in for Unity's UnityEngine.GameObject (engine runtime replacement, not the real engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// A node of the scene (or of a prefab asset) holding a Transform and components.
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal Transform _transform;
        internal bool _activeSelf = true;
        internal bool _inScene;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool inScene)
        {
            _name = name;
            _inScene = inScene;
            _transform = new Transform();
            Attach(_transform);
            if (inScene) Runtime.Roots.Add(this);
        }

        public Transform transform { get { return _transform; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any int is kept here; Unity accepts only 0 to 31 and logs an error for other values.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                // A destroyed object reports false here; Unity throws MissingReferenceException
                // instead.
                if (_destroyed || !_activeSelf) return false;
                Transform p = _transform._parent;
                return p == null ? _inScene : p._gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            // A destroyed object ignores SetActive here, whereas Unity throws
            // MissingReferenceException.
            if (_activeSelf == value || _destroyed) return;
            _activeSelf = value;
            if (_inScene) Runtime.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return null;
            if (componentType == typeof(RectTransform))
            {
                if (!(_transform is RectTransform)) ReplaceTransform(new RectTransform());
                return _transform;
            }
            Component c = (Component)Runtime.New(componentType);
            Attach(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && _inScene)
            {
                Runtime.Register(b);
                if (activeInHierarchy) Runtime.Wake(b);
            }
            return c;
        }

        internal void Attach(Component c)
        {
            c._gameObject = this;
            _components.Add(c);
        }

        internal void ReplaceTransform(Transform t)
        {
            Transform old = _transform;
            t._gameObject = this;
            t.CopyFrom(old);
            t._parent = old._parent;
            if (old._parent != null) old._parent._children[old._parent._children.IndexOf(old)] = t;
            t._children.AddRange(old._children);
            foreach (Transform c in t._children) c._parent = t;
            _components[_components.IndexOf(old)] = t;
            _transform = t;
            old._destroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
                if (c is T r) return r;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && _inScene && !activeInHierarchy) return default(T);
            List<T> l = new List<T>(1);
            Collect(l, includeInactive, true);
            return l.Count > 0 ? l[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> l = new List<T>();
            if (!includeInactive && _inScene && !activeInHierarchy) return l.ToArray();
            Collect(l, includeInactive, false);
            return l.ToArray();
        }

        internal void Collect<T>(List<T> into, bool includeInactive, bool firstOnly)
        {
            if (!includeInactive && !_activeSelf) return;
            foreach (Component c in _components)
            {
                if (c is T r)
                {
                    into.Add(r);
                    if (firstOnly) return;
                }
            }
            foreach (Transform t in _transform._children)
            {
                t._gameObject.Collect(into, includeInactive, firstOnly);
                if (firstOnly && into.Count > 0) return;
            }
        }
    }
}
