// Stand-in for UnityEngine.Resources (headless engine stand-in): returns the assets that the start
// registers under a path (Engine.RegisterResource).
using System;
using System.Linq;
using UnityEngine.Headless;

namespace UnityEngine
{
    public static class Resources
    {
        static Object Match(Object asset, Type type)
        {
            if (type == null || type.IsInstanceOfType(asset)) return asset;
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            return Engine.s_Resources.Where(r => r.path == path).Select(r => Match(r.asset, type)).FirstOrDefault(o => o != null);
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path, Type type)
        {
            string folder = path.TrimEnd('/');
            return Engine.s_Resources
                .Where(r => folder.Length == 0 || r.path == folder || r.path.StartsWith(folder + "/"))
                .Select(r => Match(r.asset, type)).Where(o => o != null).ToArray();
        }

        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
    }
}
