// Stand-in for the Unity engine: LayerMask, with Unity's built-in layer names.
namespace UnityEngine
{
    public struct LayerMask
    {
        /// <summary>
        /// Only Unity's built-in names exist here. Unity also resolves the project's own layer
        /// names, up to layer 31.
        /// </summary>
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        int mask;

        public int value { get { return mask; } set { mask = value; } }

        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { mask = intVal }; }

        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < names.Length; i++)
                if (names[i].Length > 0 && names[i] == layerName) return i;
            return -1;
        }

        public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] : ""; }
    }
}
