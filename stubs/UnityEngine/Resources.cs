// Stand-in for Unity's UnityEngine.Resources (reads <output dir>/Resources: JSON prefabs, .asset JSON, text files).
namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) { return PrefabLoader.Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return PrefabLoader.Load(path, typeof(T)) as T; }

        public static ResourceRequest LoadAsync(string path) { return new ResourceRequest { _asset = Load(path) }; }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}
