/*
 * Recolours the materials and light of one particle element. Awake appends the material of every
 * child MeshRenderer to mats and turns the light off by setting its range to 0. ChangeColor gives
 * each material a texture for the colour type from ChangeParticalColor's tables and tints the
 * light. ChangeLight sets the light range.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Forest
{
    public class ParticalItem : MonoBehaviour
    {
        public Light mylight;
        public List<Material> mats;
        public float lightRange;

        private void Awake()
        {
            foreach (var MR in GetComponentsInChildren<MeshRenderer>())
            {
                // Renderer.material returns the renderer's own material instance, so texture
                // changes here do not alter the shared asset.
                mats.Add(MR.material);
            }
            mylight.range = 0;
        }

        public void ChangeTexture(ColorType ct, int index)
        {
            // ColorType values start at 1 for these tables: value 1 reads index 0.
            int ctInt = (int) ct - 1;
            Material mat = mats[index];
            // Only the last material in the list takes the specal texture; all the others take the
            // normal one.
            if (index == mats.Count - 1)
            {
                mat.mainTexture = ChangeParticalColor.Instance.specal[ctInt];
            }
            else
            {
                mat.mainTexture = ChangeParticalColor.Instance.normal[ctInt];
            }
        }

        public void ChangeColor(ColorType ct)
        {
            for (int i = 0; i < mats.Count; i++)
            {
                ChangeTexture(ct, i);
            }
            Color color = Tools.HNSingleton<Toolkit>.Instance.TypeToColor(ct);
            mylight.color = color;
        }

        public void ChangeLight(float range)
        {
            // The range is double the argument; a spacing of 1.5 from ParticalManager gives 3.
            mylight.range = range*2;
        }
    }
}
