/*
 * Lazily created singleton that turns cached resources from ResourceCacheManager into scene
 * objects. Load clones a cached prefab under a parent with its local transform reset; LoadFish
 * first reuses a pooled fish from FishFactory and only falls back to cloning the cached prefab;
 * LoadAudioClip passes through to the audio cache. Missing resources log an error and yield null.
 */
using System;
using Tools;
using UnityEngine;
using Object = UnityEngine.Object;

namespace WuKongWithSeaEx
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
                {
                    _instance = new ResourcesLoader();
                }
                return _instance;
            }
        }

        public GameObject Load(string path, Transform parent, bool clone=true)
        {
            var go = HNSingleton<ResourceCacheManager>.Instance.GetGameObject(path,0);
            if (go == null)
            {
                Debug.LogError("不存在的资源:" + path);
                return null;
            }
            // With clone false the caller gets what the cache returned, with no instantiate,
            // rename, reparent or transform reset.
            if (!clone)
            {
                return go as GameObject;
            }
            GameObject result = Object.Instantiate(go) as GameObject;
            result.name =  path;
            // Assigning parent keeps the world pose, so local position, scale and rotation are
            // reset right after to sit at the parent's origin.
            result.transform.parent = parent;
            result.transform.localPosition = Vector3.zero;
            result.transform.localScale = Vector3.one;
            result.transform.localEulerAngles =Vector3.zero;
            return result;
        }


        public GameObject LoadFish(int fishId, Transform parent,bool clone=true)
        {
            string fishPath = "fish_" + fishId;
            // A pooled fish is reused first; the cache lookup and the clone flag only matter when
            // the pool yields nothing.
            GameObject fish = HNSingleton<FishFactory>.Instance.PopFish(fishId);
            if (fish == null)
            {
                var go = HNSingleton<ResourceCacheManager>.Instance.GetGameObject(fishPath, 0);
                if (go == null)
                {
                    Debug.LogError("不存在的资源:" + fishPath);
                    return null;
                }
                if (!clone)
                {
                    return go as GameObject;
                }
                fish = Object.Instantiate(go) as GameObject;
            }
            // Pooled and new fish alike are renamed, activated and reset; SetParent with false
            // keeps local values, which are then zeroed.
            fish.name = fishPath;
            fish.gameObject.SetActive(true);
            fish.transform.SetParent(parent, false);
            fish.transform.localPosition = Vector3.zero;
            fish.transform.localScale = Vector3.one;
            fish.transform.localEulerAngles = Vector3.zero;
            return fish;
        }

        #region 音频

        public AudioClip LoadAudioClip(string name)
        {
            return HNSingleton<ResourceCacheManager>.Instance.GetAudio(name, 0);
        }

        #endregion

    }
}
