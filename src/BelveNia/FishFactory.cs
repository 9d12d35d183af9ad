/*
 * Pools inactive fish objects in a stack per kind. Fish.DestroySelf pushes them, PopFish hands
 * them out again, and ClearFishs empties every stack. Each kind keeps at most RecycleCount idle
 * objects, and further ones are destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using Tools;
using System;

namespace BelveNia
{
    /// <summary>
    /// 鱼的工厂 重用
    /// </summary>
    public class FishFactory : HNSingleton<FishFactory>
    {
        /// <summary>
        /// Maps a fish kind, parsed from the object name, to its idle objects; the last one pushed
        /// comes out first.
        /// </summary>
        private Dictionary<int, Stack<GameObject>> FishDic = new Dictionary<int, Stack<GameObject>>();

        //鱼的回收数量
        private int RecycleCount = 5;

        /// <summary>
        /// 鱼死亡以后回收重用
        /// </summary>
        /// <param name="fish"></param>
        public bool PushFish(GameObject fish)
        {
            // Names are expected as "fish_<kind>", so "fish_12" gives 12. If there is no '_' or no
            // number after it, the error is logged and the object is neither pooled nor destroyed.
            int fishKind = -1;
            try {
               fishKind = int.Parse(fish.name.Split('_')[1]);
            }catch(Exception)
            {
                Debug.LogError("获取鱼Id失败");
            }
            if(fishKind == -1) return false;
            if (FishDic.ContainsKey(fishKind))
            {
                // With RecycleCount 5, a sixth idle fish of one kind is destroyed and false is
                // returned.
                if(FishDic[fishKind].Count >= RecycleCount)
                {
                    GameObject.Destroy(fish);
                    return false;
                }
                FishDic[fishKind].Push(fish);
                return true;
            }
            else
            {
                FishDic.Add(fishKind, new Stack<GameObject>());
                FishDic[fishKind].Push(fish);
                return true;
            }
        }


        /// <summary>
        /// 取出鱼
        /// </summary>
        /// <param name="fishKind"></param>
        /// <returns></returns>
        public GameObject PopFish(int fishKind)
        {
            // Returns null when the kind has no stack yet or its stack is empty.
            if (FishDic.ContainsKey(fishKind))
            {
                if (FishDic[fishKind].Count > 0)
                {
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

        /// <summary>
        /// 清空所有鱼类
        /// </summary>
        public void ClearFishs()
        {
            // Drops the references without destroying the pooled objects, then forces a garbage
            // collection.
            FishDic.Clear();
            GC.Collect();
        }

    }
}
