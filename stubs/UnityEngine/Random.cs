// Stand-in for the Unity engine: Random, seeded (0 at start, InitState to change) so a run repeats.
namespace UnityEngine
{
    public sealed class Random
    {
        static System.Random random = new System.Random(0);

        public static void InitState(int seed) { random = new System.Random(seed); }

        public static float value { get { return (float)random.NextDouble(); } }

        // min inclusive, max exclusive (as Unity); min when max <= min.
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

        // Both ends inclusive.
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = Range(0f, Mathf.PI * 2f);
                float r = Mathf.Sqrt(value);
                return new Vector2(Mathf.Cos(angle) * r, Mathf.Sin(angle) * r);
            }
        }
    }
}
