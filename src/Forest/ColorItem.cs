/*
 * A colour slot on the ring that stores its colour byte and swaps its renderer's material between
 * a highlighted material named after the colour and a shared faded one. initOther, run from
 * Item.init, must come first because it caches the renderer.
 */
using UnityEngine;
using Tools;

namespace Forest
{
    public class ColorItem : Item
    {
		public byte colortype;
        private MeshRenderer renderer;
        private Material mat;

        public override void initOther()
        {
            renderer = GetComponentInChildren<MeshRenderer>();
            mat = renderer.sharedMaterial;
        }

        public override bool IsRightType(byte stype)
        {
            bool result = colortype == stype;
            return result;
        }

        public ColorType GetColorType() {
            ColorType result = (ColorType)colortype;
            return result;
        }

        /// <summary>
        /// Stores the type first so that SetHight builds the material name from the new colour.
        /// </summary>
        public void SetColor(byte colorType,bool isHight) {
            this.colortype = colorType;
            if (isHight)
            {
                SetHight();
            }
            else {
                SetFaint();
            }
        }

        public void SetHight() {
            string colorname = "gem_" + GetColorName();
            Material loadmat= GameResource.Instance.GetMaterial(colorname);
            // Each call assigns a fresh instance of the loaded material to this renderer.
            renderer.material = GameObject.Instantiate(loadmat) as Material;
        }

        public void SetFaint() {
            string colorname = "back_default";
            Material loadmat = GameResource.Instance.GetMaterial(colorname);
            renderer.material = GameObject.Instantiate(loadmat) as Material;
        }

        public string GetColorName() {
            ColorType ct = GetColorType();
            // For a byte with no named ColorType member, the name is the number itself.
            string s = ct.ToString();
            return s;
        }
        
    }
}
