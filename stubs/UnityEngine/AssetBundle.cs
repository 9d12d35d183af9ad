// Stand-in for the Unity engine: AssetBundle. A bundle made from any bytes answers each asset it is
// asked for with a blank placeholder (Engine.MakeAsset), the same object for the same name and type.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        internal AssetBundle() { }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            return binary == null ? null : new AssetBundle();
        }

        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
        {
            AssetBundleCreateRequest request = new AssetBundleCreateRequest(binary == null ? null : new AssetBundle());
            request.Begin();
            return request;
        }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }

        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }

        public Object LoadAsset(string name, Type type)
        {
            string key = type.FullName + ":" + name;
            Object asset;
            if (assets.TryGetValue(key, out asset) && asset != null) return asset;
            asset = Engine.MakeAsset(name, type);
            if (asset != null) assets[key] = asset;
            return asset;
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            AssetBundleRequest request = new AssetBundleRequest(LoadAsset(name, type));
            request.Begin();
            return request;
        }

        // The blank bundle lists no assets of its own.
        public T[] LoadAllAssets<T>() where T : Object { return new T[0]; }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (Object asset in assets.Values) Engine.DestroyNow(asset);
            assets.Clear();
            destroyed = true;
        }
    }
}
