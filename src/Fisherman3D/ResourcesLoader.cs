/*
 * Loads cached assets by their bare name. Each method strips any folder prefix from the given path
 * before querying ResourceCacheManager. Load also instantiates the prefab and places it under a
 * parent with reset position and scale. A lazily created shared instance is exposed alongside the
 * public constructor.
 */
using UnityEngine;
using Tools;

namespace Fisherman3D
{
    public class ResourcesLoader
    {
        private static ResourcesLoader _instance;

        public ResourcesLoader()
        {
        }

        public static ResourcesLoader instance //单例
        {
            get
            {
                if (_instance == null)
                    _instance = new ResourcesLoader();
                return _instance;
            }
        }

        /// <summary>
        /// 从资源目录下加载一个资源
        /// </summary>
        /// <param name="path"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public GameObject Load(string path, Transform parent = null)
        {
            // Keeps only the text after the last '/': "Fish/Shark" gives index 5 and the name
            // "Shark". With no slash, LastIndexOf returns -1, index becomes 0 and the whole path
            // is kept; a trailing slash leaves an empty name.
            int index = path.LastIndexOf("/");
            index++;
            if (index <= path.Length)
            {
                path = path.Substring(index, path.Length - index);
            }
            // Lookups use only the bare name, so assets in different folders with the same name
            // resolve to the same cache entry.
            Object asset = ResourceCacheManager.Instance.GetGameObject(path, 0);

            // A missing asset is logged and null is returned, so callers must check the result
            // before using it.
            if (asset == null)
            {
                Debug.LogError("不存在的资源:" + path);
                return null;
            }
            GameObject go = Object.Instantiate(asset) as GameObject;
            // Naming the clone after the bare name replaces Unity's "(Clone)" suffix.
            go.name = path;
            // Setting parent keeps the world position, so local position and scale are reset right
            // after to put the object at the parent's origin at unit scale. A null parent leaves
            // it at the scene root.
            go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            return go;
        }

        public AudioClip LoadAudio(string name)
        {
            int index = name.LastIndexOf("/");
            index++;
            if (index <= name.Length)
            {
                name = name.Substring(index, name.Length - index);
            }
            // Uses the same name stripping as Load, but a missing clip comes back as null without
            // any log line.
            AudioClip asset = ResourceCacheManager.Instance.GetAudio(name, 0);
            return asset;
        }
    }
}
