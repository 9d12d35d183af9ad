/*
 * Spawns effect number id by cloning the cached "effect"+id prefab under a parent, places it at a
 * world position with zero rotation, and destroys the clone four seconds later.
 */
using UnityEngine;

namespace WuKongWithSeaEx
{
    public class Effect : MonoBehaviour {

        public  static Effect GetInstance(int id,Transform parent,Vector3 pos)
        {
            GameObject effectGo = ResourcesLoader.instance.Load("effect" + id,parent,true);
            effectGo.SetActive(true);
            effectGo.name = "effect" + id;
            effectGo.transform.position = pos;
            effectGo.transform.localEulerAngles = new Vector3(0f,0f,0f);
            Effect e = effectGo.GetComponent<Effect>();
            e.SetDestory();
            return e;
        }

        void SetDestory()
        {
            // Invoke finds DestoryEffect by its name, so renaming that method silently stops the
            // cleanup.
            Invoke("DestoryEffect", 4f);
        }

        void DestoryEffect()
        {
            Destroy(gameObject);
        }
    }
}
