/*
 * Pools deactivated fish GameObjects in one stack per kind. The kind is parsed from names of the
 * form "fish_<kind>". PushFish keeps at most RecycleCount objects per kind and destroys any extra;
 * PopFish returns the most recently pushed object or null.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Tools;

namespace EastSeaCatching
{
    public class FishFactory : HNSingleton<FishFactory>
    {
        private Dictionary<int,Stack<GameObject>> FishDic = new Dictionary<int, Stack<GameObject>>();

        /// <summary>
        /// A sixth object returned for the same kind is destroyed instead of stored.
        /// </summary>
        private int RecycleCount = 5;

        public bool PushFish(GameObject fish)
        {
            int fishKind = -1;
            try
            {
                // "fish_12" gives 12. A name with no number after an underscore logs an error, and
                // the call returns false without destroying the object.
                fishKind = int.Parse(fish.name.Split('_')[1]);
            }
            catch (System.Exception)
            {
                Debug.LogError("获取鱼Id失败");
            }

            if (fishKind == -1)
                return false;
            if (FishDic.ContainsKey(fishKind))
            {
                if (FishDic[fishKind].Count >= RecycleCount)
                {
                    GameObject.Destroy(fish);
                    return false;
                }
                FishDic[fishKind].Push(fish);
                return true;
            }
            FishDic.Add(fishKind, new Stack<GameObject>());
            FishDic[fishKind].Push(fish);
            return true;
        }

        public GameObject PopFish(int fishKind)
        {
            if (FishDic.ContainsKey(fishKind))
            {
                if (FishDic[fishKind].Count > 0)
                {
                    return FishDic[fishKind].Pop();
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Drops the pool's references without destroying the pooled GameObjects, then forces a
        /// garbage collection.
        /// </summary>
        public void ClearFishs()
        {
            FishDic.Clear();
            System.GC.Collect();
        }
    }
}
