/*
 * GetPath returns an empty string for every page type T.
 */
namespace CellInteraction
{
    /// <summary>
    /// 界面路径
    /// </summary>
    public class UIPagePath
    {
        public static string GetPath<T>() where T : UIPageBase
        {
            string path = string.Empty;
            return path;
        }
    }
}
