// Stand-in for the Unity engine: QualitySettings, holding the chosen quality level and anti-aliasing.
namespace UnityEngine
{
    public sealed class QualitySettings
    {
        private static readonly string[] s_Names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        private static int s_Level = 3;

        public static string[] names { get { return (string[])s_Names.Clone(); } }
        public static int antiAliasing { get; set; }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            s_Level = Mathf.Clamp(index, 0, s_Names.Length - 1);
        }
    }
}
