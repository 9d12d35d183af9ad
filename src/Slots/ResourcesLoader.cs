/*
 * Lazy singleton over ResourceCacheManager: Load fetches a cached object by path and, unless clone
 * is false, instantiates it under the given parent with a reset local transform; LoadAudioClip
 * passes the name straight to the cache.
 */
using UnityEngine;

namespace Slots
{
    /// <summary>
    /// Loads this game's prefabs and sounds from the resource cache.
    /// </summary>
    public class ResourcesLoader
    {
        private static ResourcesLoader _instance;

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

        public GameObject Load(string path, Transform parent, bool clone = true)
        {
            Object obj = Tools.HNSingleton<ResourceCacheManager>.Instance.GetGameObject(path);
            if (obj == null)
            {
                Debug.LogError("不存在的资源:" + path);
                // A missing path gives null, which callers must check.
                return null;
            }
            // With clone false the cached object is returned without instantiating, and parent is
            // ignored.
            if (!clone)
            {
                return obj as GameObject;
            }
            GameObject go = GameObject.Instantiate(obj) as GameObject;
            // The clone is named by its path, replacing the default (Clone) suffix.
            go.name = path;
            // Assigning parent keeps the world transform, so local position, scale and rotation
            // are reset right after it.
            go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            return go;
        }

        public AudioClip LoadAudioClip(string name)
        {
            return Tools.HNSingleton<ResourceCacheManager>.Instance.GetAudio(name);
        }
    }
}
