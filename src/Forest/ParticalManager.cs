/*
 * Collects the ParticalItems under this object, stacks them vertically and recolours them
 * together. ReSetPosition spaces them evenly along local y and sizes each light to match the
 * spacing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Forest
{
    public class ParticalManager : MonoBehaviour
    {
        public List<ParticalItem> particals;

        private void Awake()
        {
            ParticalItem[] pli = GetComponentsInChildren<ParticalItem>();
            particals.AddRange(pli);
        }
        /// <summary>
        /// 开始爆炸时修改一些参数
        /// </summary>
        public void ReSetPosition(float space)
        {
            float pos = 0;
            for (int i = 0; i < particals.Count; i++)
            {
                ParticalItem pta = particals[i];
                pta.ChangeLight(space);
                pta.gameObject.transform.localPosition = new Vector3(0,pos,0);
                pos += space;
            }
        }

        public void ChangeColor(ColorType ct)
        {
            for (int i = 0; i < particals.Count; i++)
            {
                ParticalItem pta = particals[i];
                pta.ChangeColor(ct);
            }
        }

    }
}
