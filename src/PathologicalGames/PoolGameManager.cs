/*
 * Global spawn-pool registry plus GameObject active-state helpers for the pool code.
 */
using UnityEngine;


namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }
}

namespace PathologicalGames
{
    public static class PoolManagerUtils
    {
        internal static void SetActive(GameObject obj, bool state)
        {
        }
        /// <summary>
        /// Unity's activeInHierarchy is false when the object or any parent is inactive.
        /// </summary>
        internal static bool activeInHierarchy(GameObject obj)
        {
            return obj.activeInHierarchy;
        }
    }
}
