// Stand-in for Unity's UnityEngine.Component and UnityEngine.Behaviour (engine runtime replacement, not the real engine).
namespace UnityEngine
{
    /// Anything attached to a GameObject.
    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }

        public Transform transform { get { return _gameObject != null ? _gameObject._transform : null; } }

        internal override string GetName() { return _gameObject != null ? _gameObject._name : _name; }

        internal override void SetName(string value)
        {
            if (_gameObject != null) _gameObject._name = value;
            else _name = value;
        }

        public T GetComponent<T>() { return _gameObject != null ? _gameObject.GetComponent<T>() : default(T); }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return _gameObject != null ? _gameObject.GetComponentInChildren<T>(includeInactive) : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return _gameObject != null ? _gameObject.GetComponentsInChildren<T>(includeInactive) : new T[0];
        }
    }

    /// A component that can be switched on and off.
    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b != null) Runtime.EnabledChanged(b);
            }
        }
    }
}
