// Stand-in for Unity's scene loading: fills the unassigned serialized references of a game script before its first Awake (internal).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// A Component/GameObject field gets the scene's object of a game type, else a new child named after the field;
    /// Sprite/Material/Texture/SpriteAtlas fields get a blank placeholder; null arrays and lists become empty.
    /// A field a prefab sets to null stays null.
    internal static class SceneFill
    {
        static readonly Dictionary<Type, List<FieldInfo>> _fields = new Dictionary<Type, List<FieldInfo>>();
        static readonly Type[] _placeholderTypes = { typeof(Sprite), typeof(Material), typeof(Texture), typeof(U2D.SpriteAtlas) };

        static bool IsEngine(Type t) { return t.Assembly == typeof(Object).Assembly; }

        // Serialized fields declared by the game's own classes (the engine's own components are left as they are).
        static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> list;
            if (_fields.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && !IsEngine(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsNotSerialized
                        && !f.IsDefined(typeof(HideInInspector), true))
                        list.Add(f);
                }
            }
            _fields[type] = list;
            return list;
        }

        static bool IsPlaceholder(Type t)
        {
            return Array.Exists(_placeholderTypes, p => p.IsAssignableFrom(t));
        }

        internal static void Fill(MonoBehaviour owner)
        {
            List<Object> created = new List<Object>();
            foreach (FieldInfo f in Fields(owner.GetType()))
            {
                if (f.GetValue(owner) != null || (owner._keepNull != null && owner._keepNull.Contains(f.Name))) continue;
                Type ft = f.FieldType;
                object value = null;
                if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
                else if (Cloner.IsList(ft)) value = Activator.CreateInstance(ft);
                else if (ft == typeof(GameObject)) value = Child(owner, f.Name, null, created);
                else if (typeof(Component).IsAssignableFrom(ft)) value = Existing(ft, created) ?? Child(owner, f.Name, ft, created);
                else if (IsPlaceholder(ft)) value = PrefabLoader.Placeholder(ft, f.Name);
                if (value != null) f.SetValue(owner, value);
            }
        }

        static Object Existing(Type type, List<Object> created)
        {
            if (IsEngine(type)) return null;
            foreach (Object o in Runtime.FindAll(type, true))
                if (!created.Contains(o)) return o;
            return null;
        }

        static Object Child(MonoBehaviour owner, string name, Type type, List<Object> created)
        {
            if (type != null && (type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)))
                return null;
            Transform t = owner.transform.Find(name);
            if (t == null)
            {
                GameObject go = new GameObject(name);
                go._transform.SetParent(owner.transform, false);
                t = go._transform;
            }
            created.Add(t._gameObject);
            if (type == null) return t._gameObject;
            Component comp = t._gameObject.GetComponent(type) ?? t._gameObject.AddComponent(type);
            created.Add(comp);
            return comp;
        }
    }
}
