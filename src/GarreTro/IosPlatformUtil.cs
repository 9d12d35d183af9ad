/*
 * Provides a singleton created on first access, kept on a persistent GameObject named
 * IosPlatformUtil. Its only other member is a public openPhotoDelegate that other code can assign.
 */
using UnityEngine;
using ClientPlat;
using Tools;

namespace GarreTro
{
    public class IosPlatformUtil : MonoBehaviour
    {
        static IosPlatformUtil _instance;
        public static IosPlatformUtil instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject go = new GameObject();
                    HNLogger.Log("产生一个iosSDK交互工具");
                    go.name = "IosPlatformUtil";
                    _instance = go.AddComponent<IosPlatformUtil>();
                    DontDestroyOnLoad(_instance.gameObject);
                }
                return _instance;
            }
        }


        public EVENT_ELEMENT openPhotoDelegate;
    }
}
