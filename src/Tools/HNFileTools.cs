/*
 * Wraps System.IO file access so that a missing file reads as null, a write creates its folder
 * first, and deleting an absent file does nothing.
 */
using System.IO;

namespace Tools
{
    public class HNFileTools
    {
        /// <summary>
        /// null when the file does not exist
        /// </summary>
        public static byte[] ReadFile(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            return File.ReadAllBytes(path);
        }

        public static void WriteFile(string path, byte[] data)
        {
            string folder = Path.GetDirectoryName(path);
            // A bare file name has an empty folder part, so no folder is created and the file goes
            // to the working directory.
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            // A null array writes an empty file.
            File.WriteAllBytes(path, data ?? new byte[0]);
        }

        public static void DelFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
    }
}
