// Stand-in for Unity's asset loading: builds prefab GameObjects and assets from the JSON files under Resources (internal).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// Reads Resources/<path>.prefab|.asset|.json and sets fields from JSON values.
    internal static class PrefabLoader
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

        static string FilePath(string path, string ext)
        {
            // Assets are read as JSON text files from a Resources folder beside the running
            // program, not from Unity's built asset data.
            return Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
        }

        internal static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            path = path.Replace('\\', '/').Trim('/');
            bool any = type == typeof(Object);
            if (any || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = LoadPrefab(path);
                if (go != null) return any || type == typeof(GameObject) ? go : (Object)go.GetComponent(type);
                if (!any) return null;
            }
            if (any || typeof(ScriptableObject).IsAssignableFrom(type))
            {
                Object asset = LoadAsset(path);
                if (asset != null || !any) return asset != null && type.IsInstanceOfType(asset) ? asset : null;
            }
            // Only .json files become TextAssets here, whereas Unity also loads .txt, .bytes, .xml
            // and other text files as TextAssets.
            return any || type == typeof(TextAsset) ? LoadText(path) : null;
        }

        internal static Object Placeholder(Type type, string name)
        {
            if (type.IsAbstract) return null;
            Object o = (Object)Runtime.New(type);
            o.name = name;
            return o;
        }

        static GameObject LoadPrefab(string path)
        {
            Object cached;
            if (_cache.TryGetValue("prefab:" + path, out cached)) return (GameObject)cached;
            string file = FilePath(path, ".prefab");
            if (!File.Exists(file)) return null;
            List<KeyValuePair<object, JObject>> fields = new List<KeyValuePair<object, JObject>>();
            GameObject root = Build(JObject.Parse(File.ReadAllText(file)), null, fields);
            _cache["prefab:" + path] = root;
            foreach (KeyValuePair<object, JObject> f in fields) SetMembers(f.Key, f.Value, root);
            return root;
        }

        /// <summary>
        /// A prefab is rebuilt from a JSON tree of name, active flag, typed components with field
        /// values, and children, not from Unity's YAML prefab format.
        /// </summary>
        static GameObject Build(JObject j, Transform parent, List<KeyValuePair<object, JObject>> fields)
        {
            GameObject go = new GameObject((string)j["name"] ?? "GameObject", false);
            go._activeSelf = (bool?)j["active"] ?? true;
            if (parent != null)
            {
                go._transform._parent = parent;
                parent._children.Add(go._transform);
            }
            foreach (JObject cj in (j["components"] as JArray ?? new JArray()).OfType<JObject>())
            {
                Type type = FindType((string)cj["type"]);
                if (type == null || !typeof(Component).IsAssignableFrom(type))
                {
                    Runtime.Warn("prefab component type not found: " + cj["type"]);
                    continue;
                }
                Component comp;
                if (type == typeof(RectTransform)) comp = go.AddComponent(type);
                else if (type == typeof(Transform)) comp = go._transform;
                else
                {
                    comp = (Component)Runtime.New(type);
                    go.Attach(comp);
                }
                if (cj["fields"] is JObject f) fields.Add(new KeyValuePair<object, JObject>(comp, f));
            }
            foreach (JObject child in (j["children"] as JArray ?? new JArray()).OfType<JObject>()) Build(child, go._transform, fields);
            return go;
        }

        static Object LoadAsset(string path)
        {
            Object cached;
            if (_cache.TryGetValue("asset:" + path, out cached)) return cached;
            string file = FilePath(path, ".asset");
            if (!File.Exists(file)) return null;
            JObject j = JObject.Parse(File.ReadAllText(file));
            Type type = FindType((string)j["type"]);
            if (type == null || !typeof(Object).IsAssignableFrom(type))
            {
                Runtime.Warn("asset type not found: " + j["type"] + " in " + file);
                return null;
            }
            Object asset = (Object)Runtime.New(type);
            asset.name = Path.GetFileName(path);
            _cache["asset:" + path] = asset;
            if (j["fields"] is JObject f) SetMembers(asset, f, null);
            Runtime.Call(asset, "Awake");
            Runtime.Call(asset, "OnEnable");
            return asset;
        }

        static Object LoadText(string path)
        {
            Object cached;
            if (_cache.TryGetValue("text:" + path, out cached)) return cached;
            string file = FilePath(path, ".json");
            if (!File.Exists(file)) return null;
            TextAsset t = new TextAsset(File.ReadAllText(file));
            t.name = Path.GetFileName(path);
            _cache["text:" + path] = t;
            return t;
        }

        internal static Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Type found;
            if (_types.TryGetValue(name, out found)) return found;
            try { Assembly.Load("Assembly-CSharp"); } catch (Exception) { }
            IEnumerable<Assembly> assemblies = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic && !a.GetName().Name.StartsWith("System") && !a.GetName().Name.StartsWith("Microsoft"))
                .OrderBy(a => a.GetName().Name == "Assembly-CSharp" ? 0 : a == typeof(Object).Assembly ? 1 : 2);
            foreach (Assembly a in assemblies)
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                found = types.FirstOrDefault(t => t.FullName == name || t.FullName.Replace('+', '.') == name)
                    ?? types.FirstOrDefault(t => t.Name == name);
                if (found != null) break;
            }
            if (found != null) _types[name] = found;
            return found;
        }

        internal static void SetMembers(object target, JObject values, GameObject root)
        {
            Type type = target.GetType();
            foreach (JProperty p in values.Properties())
            {
                try
                {
                    FieldInfo field = null;
                    PropertyInfo prop = null;
                    for (Type t = type; t != null && field == null && prop == null; t = t.BaseType)
                    {
                        field = t.GetField(p.Name, Members);
                        prop = field == null ? t.GetProperty(p.Name, Members) : null;
                    }
                    if (p.Value.Type == JTokenType.Null && target is MonoBehaviour mb) (mb._keepNull ?? (mb._keepNull = new HashSet<string>())).Add(p.Name);
                    if (field != null) field.SetValue(target, Convert(p.Value, field.FieldType, root));
                    else if (prop != null && prop.CanWrite) prop.SetValue(target, Convert(p.Value, prop.PropertyType, root));
                    else Runtime.Warn(type.Name + " has no field " + p.Name);
                }
                catch (Exception e)
                {
                    Runtime.Warn("cannot set " + type.Name + "." + p.Name + ": " + e.Message);
                }
            }
        }

        internal static object Convert(JToken tok, Type type, GameObject root)
        {
            if (tok == null || tok.Type == JTokenType.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return tok.Type == JTokenType.String ? (string)tok : tok.ToString(Formatting.None);
            if (typeof(Object).IsAssignableFrom(type)) return Reference((string)tok, type, root);
            if (type.IsEnum) return tok.Type == JTokenType.String ? Enum.Parse(type, (string)tok, true) : Enum.ToObject(type, (long)tok);
            JArray a = tok as JArray;
            if (a != null)
            {
                Func<int, float> n = i => i < a.Count ? (float)a[i] : 0f;
                if (type == typeof(Vector3)) return new Vector3(n(0), n(1), n(2));
                if (type.IsArray)
                {
                    Type et = type.GetElementType();
                    Array arr = Array.CreateInstance(et, a.Count);
                    for (int i = 0; i < a.Count; i++) arr.SetValue(Convert(a[i], et, root), i);
                    return arr;
                }
                if (Cloner.IsList(type))
                {
                    IList list = (IList)Activator.CreateInstance(type);
                    foreach (JToken x in a) list.Add(Convert(x, type.GetGenericArguments()[0], root));
                    return list;
                }
            }
            if (tok is JObject o && (Cloner.IsPlain(type) || type.IsValueType))
            {
                object inst = Runtime.New(type);
                SetMembers(inst, o, root);
                return inst;
            }
            return tok.ToObject(type);
        }

        static Object Reference(string s, Type type, GameObject root)
        {
            bool inScene = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (s.StartsWith("res:"))
            {
                Object o = Load(s.Substring(4), type);
                if (o == null) Runtime.Warn("resource not found: " + s);
                return o;
            }
            // A reference to a non-scene object without the res: prefix gets a new placeholder
            // instance named by the string, or null for an abstract type, instead of the shared
            // asset Unity would reference.
            if (!inScene) return Placeholder(type, s);
            Transform t = root == null ? null : root._transform.Find(s);
            if (t == null)
            {
                Runtime.Warn("prefab path not found: '" + s + "' in " + (root != null ? root._name : "an asset"));
                return null;
            }
            return type == typeof(GameObject) ? t._gameObject : (Object)t._gameObject.GetComponent(type);
        }
    }
}
