/*
 * Keeps inactive fish GameObjects in a pool, one stack per fish kind. PushFish reads the kind from
 * the object's name, which has the form "fish_<kind>". It stores at most RecycleCount objects per
 * kind and destroys any beyond that. PopFish hands back the most recently pushed object of a kind,
 * or null when there is none.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Tools;

namespace WuKongWithSeaEx
{
    public class FishFactory : HNSingleton<FishFactory>
    {
        /// <summary>
        /// Maps a fish kind to a stack of inactive objects. Each stack holds at most RecycleCount
        /// objects.
        /// </summary>
        Dictionary<int, Stack<GameObject>> FishDic = new Dictionary<int, Stack<GameObject>>();

        int RecycleCount = 5;

        public bool PushFish(GameObject fish)
        {//回收对象
            int fishKind = -1;
            try
            {
                // For example, "fish_12" gives kind 12. A name with no part after '_', or a
                // non-numeric part, throws. The error is logged, the kind stays -1, and the object
                // is neither pooled nor destroyed.
                fishKind = int.Parse(fish.name.Split('_')[1]);//默认每一条鱼的名称是按照 “fish_XX"
            }
            catch (Exception)
            {

                Debug.LogError("获取鱼Id失败");
            }

            if (fishKind == -1)
            {
                return false;
            }

            if (FishDic.ContainsKey(fishKind))
            {
                if (FishDic[fishKind].Count >= RecycleCount)
                {
                    //超过回收鱼的最大个数，删除
                    GameObject.Destroy(fish);
                    return false;
                }
                else
                {
                    FishDic[fishKind].Push(fish);
                    return true;
                }
            }
            else
            {
                FishDic.Add(fishKind, new Stack<GameObject>());
                FishDic[fishKind].Push(fish);
                return true;
            }
        }

        public GameObject PopFish(int fishKind)
        {//从回收池中获取对象
            if (FishDic.ContainsKey(fishKind))
            {
                if (FishDic[fishKind].Count > 0)
                {
                    // Last in, first out: the object pushed most recently is reused first.
                    return FishDic[fishKind].Pop();
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        public void ClearFishs()
        {
            // Drops every pooled reference at once; the GameObjects themselves are not destroyed
            // here. A full garbage collection is then forced.
            FishDic.Clear();
            GC.Collect();
        }
    }
}
