using UnityEngine;

namespace BelveNia
{
    public class Effect : MonoBehaviour
    {

        /// <summary>
        /// Effects always load with zero rotation and remove themselves four seconds later.
        /// </summary>
        public static Effect GetInstance(int id, Transform parent, Vector3 pos)
        {

            GameObject obj = ResourcesLoader.instance.Load("effect" + id, parent, true);
            obj.SetActive(true);
            obj.name = "effect" + id;
            obj.transform.position = pos;
            obj.transform.localEulerAngles = new Vector3(0, 0, 0);
            Effect effect = obj.GetComponent<Effect>();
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
