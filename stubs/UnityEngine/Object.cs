// Stand-in for Unity's UnityEngine.Object (engine runtime replacement, not the real engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// Base of every engine object; a destroyed object compares equal to null.
    public class Object
    {
        internal string _name = "";
        internal bool _destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return _name; }

        internal virtual void SetName(string value) { _name = value; }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        static bool IsNull(Object o)
        {
            return (object)o == null || o._destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, null, true, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            Runtime.Destroy(obj, 0f);
        }

        /// <summary>
        /// The body is empty here, so the call does nothing, whereas Unity keeps the target alive
        /// across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            List<Object> all = Runtime.FindAll(type, false);
            return all.Count > 0 ? all[0] : null;
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }
    }
}
