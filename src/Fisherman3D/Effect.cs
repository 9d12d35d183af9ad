/*
 * Spawns a numbered effect prefab from Effect/Effect plus the id under the given parent, at the
 * given x and y on the shared bullet depth, and removes it four seconds later.
 */
using UnityEngine;
namespace Fisherman3D
{
    public class Effect : MonoBehaviour
    {
        /// <summary>
        /// 获取特效对象
        /// </summary>
        /// <param name="id">id号</param>
        /// <param name="parent">父级</param>
        /// <param name="pos">特效位置</param>
        /// <returns>Effect</returns>
        public static Effect GetInstance(int id, Transform parent, Vector3 pos)
        {
            GameObject o = ResourcesLoader.instance.Load("Effect/Effect"+id, parent);
            o.SetActive(true);
            o.name = "effect" + id;
            o.transform.position = new Vector3(pos.x,pos.y,Bullect.depth);
            // Id 5 ignores pos and is placed at world x and y zero.
            if (id == 5)
            {
                o.transform.position = new Vector3(0f, 0f, Bullect.depth);
            }
            Effect p = o.GetComponent<Effect>();
            p.SetDestory();
            return p;
        }

        /// <summary>
        /// 过场时间到，销毁特效
        /// </summary>
        private void SetDestory()
        {
            // The four-second delay is the same for every effect id.
            Invoke("DestoryEffect", 4f);
        }
        void DestoryEffect()
        {
            Destroy(gameObject);
        }
    }
}
