/*
 * Loads the particle prefab named effect plus the id under a given parent, places it at a local
 * position, and destroys it 2.5 seconds later.
 */
using UnityEngine;

namespace Slots
{
    public class Effect : MonoBehaviour
    {
        /// <summary>
        /// 获取粒子特效
        /// </summary>
        public static Effect GetInstance(int id, Transform parent, Vector3 pos)
        {
            GameObject obj = ResourcesLoader.instance.Load("effect"+id, parent, true);
            obj.SetActive(true);
            obj.name = "effect" + id;
            obj.transform.localPosition = pos;
            // The Y scale is set to 0.01, so the effect starts flattened vertically.
            obj.transform.localScale = new Vector3(1, 0.01f, 1);
            // The loaded prefab must carry an Effect component, or the SetDestory call throws.
            Effect temp = obj.GetComponent<Effect>();
            temp.SetDestory();
            return temp;
        }
        /// <summary>
        /// 延时销毁
        /// </summary>
        void SetDestory()
        {
            // DestoryEffect is invoked by its string name, so renaming it leaves the effect alive.
            this.Invoke("DestoryEffect", 2.5f);
        }
        /// <summary>
        /// 销毁
        /// </summary>
        void DestoryEffect()
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
