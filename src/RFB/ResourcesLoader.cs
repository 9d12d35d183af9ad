/*
 * Loads cached prefabs and audio clips by bare asset name through a lazily created shared
 * instance. Any directory prefix in the path is dropped before the cache lookup.
 */
using Tools;
using UnityEngine;

namespace RFB
{
    public class ResourcesLoader
    {
        private static ResourcesLoader _instance;
        public ResourcesLoader()
        {
        }

        public static ResourcesLoader instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ResourcesLoader();
                return _instance;
            }
        }

        public GameObject Load(string path, Transform parent = null)
        {
            // Keeps the text after the last slash. For example, "UI/NewGameUI" becomes
            // "NewGameUI", and a path with no slash stays whole because the index becomes 0.
            int index = path.LastIndexOf("/");
            index++;
            if (index <= path.Length)
            {
                path = path.Substring(index, path.Length - index);
            }
            var assetobj = HNSingleton<ResourceCacheManager>.Instance.GetGameObject(path);
            if (assetobj == null)
            {
                // A missing asset is logged and null is returned, so callers must check the
                // result.
                Debug.LogError("不存在的资源:" + path);
                return null;
            }
            // The clone is named after the stripped name and parented, and its local position and
            // scale are reset under the given parent.
            var asset = Object.Instantiate(assetobj) as GameObject;
            asset.name = path;
            asset.transform.parent = parent;
            asset.transform.localPosition = Vector3.zero;
            asset.transform.localScale = Vector3.one;
            return asset;
        }

        public AudioClip LoadAudio(string name)
        {
            int index = name.LastIndexOf("/");
            index++;
            if (index <= name.Length)
            {
                name = name.Substring(index, name.Length - index);
            }
            var asset = HNSingleton<ResourceCacheManager>.Instance.GetAudio(name);
            return asset;
        }
    }
}
