// Stand-in for the PathologicalGames PoolManager plugin: a pool of reused instances, one
// PrefabPool a prefab. Spawn hands out a put-back instance or a new one, under the given parent or
// else under the pool's object; Despawn puts it back under the pool's object. Showing and hiding
// go through the project's PoolManagerUtils. Ending the pool ends all its instances.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        readonly List<PrefabPool> prefabPools = new List<PrefabPool>();

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName))
            {
                poolName = gameObject.name;
            }
            PoolManager.Pools[poolName] = this;
        }

        void OnDestroy()
        {
            SpawnPool registered;
            if (PoolManager.Pools.TryGetValue(poolName, out registered) && ReferenceEquals(registered, this))
            {
                PoolManager.Pools.Remove(poolName);
            }
            foreach (PrefabPool pool in prefabPools)
            {
                pool.SelfDestruct();
            }
            prefabPools.Clear();
        }

        public Transform Spawn(Transform prefab)
        {
            return Spawn(prefab, prefab.position, prefab.rotation, null);
        }

        public Transform Spawn(Transform prefab, Transform parent)
        {
            return Spawn(prefab, prefab.position, prefab.rotation, parent);
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
        {
            PrefabPool pool = GetPrefabPool(prefab);
            if (pool == null)
            {
                pool = new PrefabPool(prefab);
                prefabPools.Add(pool);
            }
            Transform inst = pool.SpawnInstance(pos, rot);
            inst.SetParent(parent != null ? parent : transform, false);
            PoolManagerUtils.SetActive(inst.gameObject, true);
            return inst;
        }

        /// <summary>
        /// Unlike PoolManager, which also despawns a spawned particle system once its particles
        /// have died, this stub only spawns it, so it stays until Despawn is called.
        /// </summary>
        public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot, Transform parent)
        {
            return Spawn(prefab.transform, pos, rot, parent).GetComponent<ParticleSystem>();
        }

        public void Despawn(Transform instance)
        {
            foreach (PrefabPool pool in prefabPools)
            {
                if (pool.DespawnInstance(instance))
                {
                    instance.SetParent(transform, false);
                    PoolManagerUtils.SetActive(instance.gameObject, false);
                    return;
                }
            }
            Debug.LogError(string.Format("SpawnPool {0}: {1} has not been spawned by this pool.", poolName, instance.name));
        }

        public PrefabPool GetPrefabPool(GameObject prefab)
        {
            return GetPrefabPool(prefab.transform);
        }

        public PrefabPool GetPrefabPool(Transform prefab)
        {
            foreach (PrefabPool pool in prefabPools)
            {
                if (pool.prefab == prefab)
                {
                    return pool;
                }
            }
            return null;
        }
    }
}
