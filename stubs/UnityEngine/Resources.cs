// Stand-in for the Unity engine: Resources. Answers blank placeholders (Engine.MakeAsset), the same
// object for the same path and type until unloaded.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            Object asset;
            if (loaded.TryGetValue(key, out asset) && asset != null) return asset;
            // A blank placeholder for any path in this stub; Unity gives null where no asset
            // exists.
            asset = Engine.MakeAsset(path, systemTypeInstance);
            if (asset != null) loaded[key] = asset;
            return asset;
        }

        internal static void Reset() { loaded.Clear(); }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true, progressValue = 1f }; }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> pair in new List<KeyValuePair<string, Object>>(loaded))
                if (pair.Value == assetToUnload) loaded.Remove(pair.Key);
        }
    }
}
