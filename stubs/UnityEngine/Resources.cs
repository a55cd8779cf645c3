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
        public static Object[] LoadAll(string path, Type type)
        {
            string folder = path.TrimEnd('/');
            return Engine.s_Resources
                .Where(r => folder.Length == 0 || r.path == folder || r.path.StartsWith(folder + "/"))
                .Select(r => Match(r.asset, type)).Where(o => o != null).ToArray();
        }
    }
}
