// Stand-in for Unity's Object.Instantiate: deep copy of a GameObject tree and its components' fields (internal).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// Copies values, arrays, lists and [Serializable] classes; references into the copied tree point to the copies.
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        internal static bool IsPlain(Type t)
        {
            return t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly
                && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t);
        }

        static bool Copied(Type t)
        {
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray || IsList(t) || IsPlain(t);
        }

        internal static Object Clone(Object original, Transform parent, bool setPose, Vector3 position, Quaternion rotation)
        {
            if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?._gameObject;
            if (src == null)
            {
                Object copy = original.ShallowCopy();
                copy._destroyed = false;
                copy._name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> pairs = new List<Component>();
            GameObject root = CopyTree(src, map, pairs);
            for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map);
            root._name = src._name + "(Clone)";
            Transform rt = root._transform;
            if (parent == null) parent = null; // a destroyed parent counts as none
            Runtime.SetInScene(root, parent == null || parent._gameObject._inScene);
            if (parent != null)
            {
                rt._parent = parent;
                parent._children.Add(rt);
            }
            else Runtime.Roots.Add(root);
            if (setPose)
            {
                rt.position = position;
                rt.rotation = rotation;
            }
            else if (parent == null)
            {
                rt.position = src._transform.position;
                rt.rotation = src._transform.rotation;
            }
            Runtime.Refresh(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<Component> pairs)
        {
            GameObject go = new GameObject(src._name, false);
            go._activeSelf = src._activeSelf;
            go.layer = src.layer;
            if (src._transform is RectTransform) go.ReplaceTransform(new RectTransform());
            go._transform.CopyFrom(src._transform);
            map[src] = go;
            map[src._transform] = go._transform;
            foreach (Component c in src._components)
            {
                if (c is Transform || c._destroyed) continue;
                Component d = (Component)Runtime.New(c.GetType());
                go.Attach(d);
                map[c] = d;
                pairs.Add(c);
                pairs.Add(d);
            }
            foreach (Transform child in src._transform._children)
            {
                GameObject cc = CopyTree(child._gameObject, map, pairs);
                cc._transform._parent = go._transform;
                go._transform._children.Add(cc._transform);
            }
            return go;
        }

        // Fields whose value is not something Unity would serialize keep the new component's own value.
        static void CopyFields(Component s, Component d, Dictionary<object, object> map)
        {
            if (s is Behaviour sb) ((Behaviour)d)._enabled = sb._enabled;
            if (s is MonoBehaviour sm) ((MonoBehaviour)d)._keepNull = sm._keepNull;
            for (Type t = s.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    object v = f.GetValue(s);
                    // Every instance field of a copyable type is copied here, including private
                    // ones without SerializeField; Unity's Instantiate carries over only
                    // serialized fields, so the other fields of a Unity clone keep their initial
                    // values.
                    if (v == null || Copied(v.GetType())) f.SetValue(d, Copy(v, map));
                }
            }
        }

        static object Copy(object v, Dictionary<object, object> map)
        {
            // A null field of a custom class, list or array stays null here, whereas for a
            // serialized field Unity's serializer gives the clone a new empty instance.
            if (v == null) return null;
            object done;
            Type t = v.GetType();
            // A struct that holds references (an LOD's renderers) gets its own copy of them.
            FieldInfo[] fields = t.IsValueType && !t.IsPrimitive ? t.GetFields(Fields) : null;
            if (fields != null && Array.Exists(fields, f => !f.FieldType.IsValueType))
            {
                object s = RuntimeHelpers.GetUninitializedObject(t);
                foreach (FieldInfo f in fields) f.SetValue(s, Copy(f.GetValue(v), map));
                return s;
            }
            if (v is Object || t.IsValueType || v is string) return map.TryGetValue(v, out done) ? done : v;
            // A plain object reached twice maps to one copy, so sharing survives the clone;
            // Unity's serializer, outside SerializeReference, gives each reference its own copy.
            if (map.TryGetValue(v, out done)) return done;
            if (v is Array a && a.Rank == 1)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = n;
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map), i);
                return n;
            }
            if (IsList(t))
            {
                IList l = (IList)Activator.CreateInstance(t);
                map[v] = l;
                foreach (object x in (IList)v) l.Add(Copy(x, map));
                return l;
            }
            if (v is Delegate del)
            {
                Delegate[] parts = del.GetInvocationList();
                for (int i = 0; i < parts.Length; i++)
                    if (parts[i].Target is Object o && map.TryGetValue(o, out done))
                        parts[i] = Delegate.CreateDelegate(t, done, parts[i].Method);
                return Delegate.Combine(parts);
            }
            if (!IsPlain(t)) return v;
            object p = RuntimeHelpers.GetUninitializedObject(t);
            map[v] = p;
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(Fields)) f.SetValue(p, Copy(f.GetValue(v), map));
            return p;
        }
    }
}
