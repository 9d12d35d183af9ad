// Stand-in for the Unity engine: SystemInfo. The device id is stable per data folder.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public sealed class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                // Hashes only the data folder's full path, unlike Unity's per-device identifier.
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(System.IO.Path.GetFullPath(Engine.DataFolder)));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }

        public static string deviceModel { get { return "Stand-in"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }
}
