/*
 * Spawns a numbered effect prefab under a parent at a local position, squashed to one hundredth
 * height, and destroys it 2.5 seconds later. GetInstance loads and places the object, then
 * schedules removal through Invoke by method name.
 */
using UnityEngine;

namespace WaterMargin
{
    public class Effect : MonoBehaviour
    {

        public static Effect GetInstance(int id, Transform parent, Vector3 pos)
        {
            GameObject effectObject = ResourcesLoader.instance.Load("effect" + id, parent, true);
            effectObject.SetActive(true);
            effectObject.name = "effect" + id;
            effectObject.transform.localPosition = pos;
            effectObject.transform.localScale = new Vector3(1, 0.01f, 1);
            Effect effect = effectObject.GetComponent<Effect>();
            effect.SetDestory();
            return effect;
        }
        private void SetDestory()
        {
            Invoke("DestoryEffect", 2.5f);
        }
        private void DestoryEffect()
        {
            Destroy(gameObject);
        }
    }
}
