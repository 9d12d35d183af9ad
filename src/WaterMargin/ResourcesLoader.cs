/*
 * A lazily created singleton that fetches prefabs and audio clips from the ResourceCacheManager
 * cache. Load returns the cached prefab itself when clone is false. Otherwise it returns a new
 * instance named after the path, parented to the given transform and reset to local zero position
 * and rotation with unit scale.
 */
using UnityEngine;
using System;

namespace WaterMargin
{
    /// <summary>
    ///     资源加载类，负责加载资源。
    /// </summary>
    public class ResourcesLoader
    {
        /// <summary>
        ///     存储单例
        /// </summary>
        private static ResourcesLoader _instance;

        /// <summary>
        ///     获取单例
        /// </summary>
        public static ResourcesLoader instance
        {
            get
            {
                // The instance is created on the first access and reused after that.
                if (_instance == null)
                {
                    _instance = new ResourcesLoader();
                }


                return _instance;
            }
        }

        /// <summary>
        ///     加载单个GameObject
        /// </summary>
        /// <returns> The load. </returns>
        /// <param name="path"> Path. </param>
        /// <param name="parent"> Parent. </param>
        public GameObject Load(string path, Transform parent, bool clone = true)
        {
            UnityEngine.Object prefab = Tools.HNSingleton<ResourceCacheManager>.Instance.GetGameObject(path);
            // A missing path logs an error and returns null whether or not clone is set.
            if (prefab == null)
            {
                Debug.LogError("不存在的资源:" + path);
                return null;
            }

            if (!clone)
            {
                return prefab as GameObject;
            }

            GameObject go = GameObject.Instantiate(prefab) as GameObject;
            go.name = path;
            // Assigning transform.parent keeps the world position, so the local values are reset
            // afterwards to place the copy at the parent's origin.
            go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;

            return go;
        }
        public AudioClip LoadAudioClip(string name)
        {
            // There is no null check here, so a clip the cache does not hold comes back as null.
            AudioClip aduio = Tools.HNSingleton<ResourceCacheManager>.Instance.GetAudio(name);
            return aduio;
        }
    }
}
