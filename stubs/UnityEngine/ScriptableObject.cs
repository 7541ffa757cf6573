// Stand-in for Unity's UnityEngine.ScriptableObject (engine runtime replacement, not the real engine).
using System;

namespace UnityEngine
{
    /// A data asset outside the scene.
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Runtime.New(type);
            Runtime.Call(so, "Awake");
            Runtime.Call(so, "OnEnable");
            return so;
        }
    }
}
