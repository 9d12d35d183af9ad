/*
 * A lazily created singleton that reduces a resource path to its last segment and fetches that
 * name from the ResourceCacheManager cache. Load instantiates a cached prefab under an optional
 * parent. LoadAudio returns the cached clip directly.
 */
using UnityEngine;
using Content;
using Tools;

namespace Baccarat
{
    public class ResourcesLoader
    {
        private static ResourcesLoader _instance;

        public ResourcesLoader() { }

        public static ResourcesLoader instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ResourcesLoader();
                }
                return _instance;
            }
        }

        public GameObject Load(string path, Transform parent = null)
        {
            // LastIndexOf gives -1 when there is no slash, so iPos becomes 0 and the whole string
            // is kept. For "UI/Bet/Panel" it gives 6, iPos becomes 7, and the key is "Panel".
            int iPos = path.LastIndexOf("/");
            iPos++;
            if (iPos <= path.Length)
            {
                path = path.Substring(iPos, path.Length - iPos);
            }

            Object go = HNSingleton<ResourceCacheManager>.Instance.GetGameObject(path);
            if (go == null)
            {
                Debug.LogError("不存在的资源:" + path);
                return null;
            }
            // The clone is named with the short key, which replaces Unity's "(Clone)" suffix. A
            // null parent leaves it at the scene root, and local position and scale are reset
            // either way.
            GameObject clone = (Object.Instantiate(go) as GameObject);
            clone.name = path;
            clone.transform.parent = parent;
            clone.transform.localPosition = Vector3.zero;
            clone.transform.localScale = Vector3.one;
            return clone;
        }
        public AudioClip LoadAudio(string name)
        {
            int iPos = name.LastIndexOf("/");
            iPos++;
            if (iPos <= name.Length)
            {
                name = name.Substring(iPos, name.Length - iPos);
            }

            // Unlike Load, no error is logged here. Whatever the cache returns, including null,
            // goes straight to the caller.
            AudioClip audioClip = HNSingleton<ResourceCacheManager>.Instance.GetAudio(name);

            return audioClip;
        }

    }
}
