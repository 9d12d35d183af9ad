// Stand-in for the PathologicalGames PoolManager plugin: the instances of one prefab in a spawn
// pool, those in use (spawned) and those put back (despawned).
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class PrefabPool
    {
        public Transform prefab;
        public List<Transform> spawned = new List<Transform>();
        public List<Transform> despawned = new List<Transform>();
        int made;

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }

        /// <summary>
        /// A put-back instance if there is one, else a new one named after the prefab and
        /// numbered; it is counted as spawned.
        /// </summary>
        internal Transform SpawnInstance(Vector3 pos, Quaternion rot)
        {
            Transform inst;
            despawned.RemoveAll(t => t == null);
            if (despawned.Count > 0)
            {
                inst = despawned[0];
                despawned.RemoveAt(0);
                inst.position = pos;
                inst.rotation = rot;
            }
            else
            {
                inst = Object.Instantiate(prefab, pos, rot);
                made++;
                inst.name = prefab.name + made.ToString("#000");
            }
            spawned.Add(inst);
            return inst;
        }

        internal bool DespawnInstance(Transform inst)
        {
            if (!spawned.Remove(inst))
            {
                return false;
            }
            despawned.Add(inst);
            return true;
        }

        internal void SelfDestruct()
        {
            foreach (Transform inst in spawned)
            {
                if (inst != null)
                {
                    Object.Destroy(inst.gameObject);
                }
            }
            foreach (Transform inst in despawned)
            {
                if (inst != null)
                {
                    Object.Destroy(inst.gameObject);
                }
            }
            spawned.Clear();
            despawned.Clear();
        }
    }
}
