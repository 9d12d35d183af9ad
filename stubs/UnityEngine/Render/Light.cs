// Stand-in for the Unity engine: Light, holding its settings (nothing is lit).
namespace UnityEngine
{
    public sealed class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float range { get; set; } = 10f;
    }
}
