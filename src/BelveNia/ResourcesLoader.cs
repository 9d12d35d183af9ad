/*
 * Loads prefabs, fish objects and audio clips from the shared ResourceCacheManager, and by default
 * returns placed copies. Load and LoadFish clone the cached object under a parent and reset its
 * local position, scale and rotation. LoadFish first tries an object from FishFactory. Passing
 * clone = false returns the cached object itself, unparented.
 */
using UnityEngine;

namespace BelveNia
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

        public GameObject Load(string path, Transform parent, bool clone = true)
        {
            // A missing cache entry logs and returns null, so callers must handle null.
            UnityEngine.Object go = Tools.HNSingleton<ResourceCacheManager>.Instance.GetGameObject(path, 0);
            if (go == null)
            {
                Debug.LogError("不存在的资源:" + path);
                return null;
            }
            if(!clone)
            {
                return go as GameObject;
            }

            // Instantiate adds a (Clone) suffix, so the name is reset to the path. Assigning
            // transform.parent keeps the world placement, which is why the local values are reset
            // afterwards.
            GameObject result = MonoBehaviour.Instantiate(go) as GameObject;
            result.name = path;
            result.transform.parent = parent;
            result.transform.localPosition = Vector3.zero;
            result.transform.localScale = Vector3.one;
            result.transform.localEulerAngles = Vector3.zero;

            return result;
        }

        public GameObject LoadFish(int fishId, Transform parent, bool clone = true)
        {
            // Fish are keyed as fish_ plus the ID, so 12 gives fish_12. A pooled fish from PopFish
            // bypasses the cache and the clone flag, and is reactivated and reset like a fresh
            // copy. SetParent with false keeps local rather than world values.
            string path = "fish_" + fishId;
            GameObject result = Tools.HNSingleton<FishFactory>.Instance.PopFish(fishId);
            if (result == null)
            {
                UnityEngine.Object go = Tools.HNSingleton<ResourceCacheManager>.Instance.GetGameObject(path, 0);
				if (go == null)
				{
					Debug.LogError ("不存在的资源:" + path);
					return null;
				}
				if(!clone)
				{
					return go as GameObject;
				}
              result = MonoBehaviour.Instantiate(go) as GameObject; 
            }
            result.name = path;

            result.gameObject.SetActive(true);
            result.transform.SetParent(parent, false);
            result.transform.localPosition = Vector3.zero;
            result.transform.localScale = Vector3.one;
            result.transform.localEulerAngles = Vector3.zero;

            return result;
        }

        public AudioClip LoadAudioClip(string name)
        {
            AudioClip clip = Tools.HNSingleton<ResourceCacheManager>.Instance.GetAudio(name, 0);
            return clip;
        }
    }
}
