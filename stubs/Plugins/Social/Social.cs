// Stand-in for the social sign-in/share SDK (referenced as GarreTro.Social). Authorize signs in
// at once an identity made from the device id and the platform, and answers status 200 with the
// fields the project reads (openid, screen_name, gender, profile_image_url). DeleteAuthorization
// answers 200. A share reports done (200) for the first platform offered.
using System.Collections.Generic;
using UnityEngine;

namespace GarreTro
{
    public class Social
    {
        public delegate void AuthDelegate(Platform platform, int stCode, Dictionary<string, string> message);

        public delegate void ShareDelegate(Platform platform, int stCode, string errorMsg);

        public static void Authorize(Platform platform, AuthDelegate callback)
        {
            string device = SystemInfo.deviceUniqueIdentifier;
            string prefix = platform.ToString().ToLowerInvariant() + "_";
            Dictionary<string, string> message = new Dictionary<string, string>();
            message["openid"] = prefix + device;
            message["screen_name"] = prefix + device.Substring(0, System.Math.Min(8, device.Length));
            message["gender"] = "1";
            message["profile_image_url"] = "";
            callback(platform, 200, message);
        }

        public static void DeleteAuthorization(Platform platform, AuthDelegate callback)
        {
            callback(platform, 200, new Dictionary<string, string>());
        }

        public static void OpenShareWithImagePath(Platform[] platforms, string text, string imagePath, string title, string targeturl, ShareDelegate callback)
        {
            if (callback != null)
            {
                callback(platforms.Length > 0 ? platforms[0] : Platform.WEIXIN, 200, "");
            }
        }
    }
}
