/*
 * Holds the client's build constants and connection settings on one singleton object: version
 * identifiers, the center server address and port, the HTTP address of the server config file, a
 * ServerConfig instance and signing values. DestroySelf releases nothing, so the values stay as
 * set until they are changed.
 */
using UnityEngine;
using Common;

namespace ClientPlat
{
    public class PlatFormConfig : Tools.HNSingleton<PlatFormConfig>, IDestroy
    {
        /// <summary>
        /// Const members are read through the type name, not through an instance, and their values
        /// are copied into the code that uses them.
        /// </summary>
        public const string VersionText = "V1.72R20161010";
        public const double AppVersion = 2.81;
        public const int HallPack = 1;
        public int ServerStatus;
        public bool PrintLog = true;
        public int CenterServerPort = 13025;
        public bool IsUserServerUpdateAddress = true;
        public string HttpServerAddress = "http://game-host.example/game/v2.81/config/SConfig.cfg";        
        /// <summary>
        /// Created together with the object, so it is non-null unless it is replaced.
        /// </summary>
        public ServerConfig PlatformServerConfig = new ServerConfig();
        public string CenterServerAddress = "192.168.0.51";
        public string BaseWebDownloadingURL = "http://game-host.example:88/U3D_WEB/";
        public uint SecretKey = 0u;
        public string DigitalSignature = "YOUR_DIGITAL_SIGNATURE";
        #region IDestroy implementation
        public PlatFormConfig()
        {

        }
        public void DestroySelf()
        {

        }
        #endregion
    }
}
