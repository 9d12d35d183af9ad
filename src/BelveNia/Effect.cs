/*
 * Spawns a numbered effect prefab at a world position with zero local rotation. Four seconds later
 * it destroys itself through Invoke, so callers need no cleanup.
 */
using UnityEngine;

namespace BelveNia
{
    public class Effect : MonoBehaviour
    {

        public static Effect GetInstance(int id, Transform parent, Vector3 pos)
        {

            GameObject effectGo = ResourcesLoader.instance.Load("effect" + id, parent, true);
            effectGo.SetActive(true);
            effectGo.name = "effect" + id;
            effectGo.transform.position = pos;
            effectGo.transform.localEulerAngles = new Vector3(0, 0, 0);
            Effect effect = effectGo.GetComponent<Effect>();
            effect.SetDestory();
            return effect;
        }
        private void SetDestory() {
            Invoke("DestoryEffect", 4);
        }
        private void DestoryEffect() {
            Destroy(gameObject);

        }
    }
}
