/*
 * Bridges the game to the Android activity by calling methods on UnityPlayer.currentActivity
 * through AndroidJavaClass. The singleton is created on first use, on a GameObject that persists
 * across scenes and has a fixed name. PayResult and OpenPhotoCallback each take one string, the
 * form in which replies arrive from the Java side. Pay records the order id. A Success reply in
 * PayResult schedules CheckReCharge five seconds later, and CheckReCharge raises a pay-complete
 * event carrying that id. OpenPhotoCallAndroid stores a callback before calling Java, so the later
 * reply can reach it.
 */
using UnityEngine;
using ClientPlat;
using Tools;

namespace GarreTro
{
    public class AndroidPlatformUtil : MonoBehaviour
    {
        static AndroidPlatformUtil _instance;
        /// <summary>
        /// Only the latest Pay call's order is kept, so a second Pay before a Success reply means
        /// the event reports the newer id.
        /// </summary>
        string currentOrderId = string.Empty;
        public static AndroidPlatformUtil instance
        {
            get
            {
                // Created on first access, and DontDestroyOnLoad keeps it alive across scene loads
                // so late replies still find it.
                if (_instance == null)
                {
                    GameObject go = new GameObject();
                    HNLogger.Log("产生一个AndroidPlatformUtil");
                    go.name = "AndroidPlatformUtil";
                    _instance = go.AddComponent<AndroidPlatformUtil>();
                    DontDestroyOnLoad(_instance.gameObject);
                }
                return _instance;
            }
        }
        EVENT_ELEMENT OpenPhotoDelegate;
        bool isInit;
        public void Init()
        {
        }

        /// <summary>
        /// payPlatform names the Java method that is called with four strings: the order id, the
        /// price, the callback URL and proCode. money uses default float-to-string conversion, for
        /// example 6 becomes "6".
        /// </summary>
        public void Pay(string payPlatform ,string orderId, float money, string productCode = "")
        {
            string payCallBackUrl = Tools.HNSingleton<ClientPlat.WebConfig>.Instance.GetPayCallBackUrl();
            string oId = orderId;
            string payPrice = money + "";
            string proCode = string.Empty;
            currentOrderId = orderId;
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call(payPlatform, new object[] { oId, payPrice, payCallBackUrl, proCode });
        }

        public void PayResult(string msg)
        {
            // Only these three replies are handled, and any other string is ignored.
            if (msg == "UnPay")
            {
                HNLogger.Log("未支付");
            }
            else if (msg == "Fail")
            {
                HNLogger.LogError("支付失败");
            }
            else if (msg == "Success")
            {
                HNLogger.LogError("支付成功,OrderId:" + currentOrderId);
                // The delay is called by method name, so renaming CheckReCharge would break this
                // Invoke.
                Invoke("CheckReCharge", 5);
            }
        }

        void CheckReCharge()
        {
            // The event is skipped if no order id was recorded, for example when Success arrives
            // before any Pay.
            if (!string.IsNullOrEmpty(currentOrderId))
            {
                var evt = new  HallInterface.NotifySdkPayComplateEvent();
                evt.OderId = currentOrderId;
                Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(evt);
            }
        }


        /// <summary>
        /// type and the three strings go to the activity's callUtil method in this order, and empty
        /// defaults are still sent.
        /// </summary>
        public void Service(int type,string msg1 = "", string msg2 = "",string msg3 ="")
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("callUtil", new object[] { type, msg1, msg2, msg3 });
        }

        public void Share(int platform, string shareMsg)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("share",new object[]{ platform, Application.productName, shareMsg});
        }

        public void OpenPhotoCallback(string msg)
        {
            if (OpenPhotoDelegate != null)
            {
                OpenPhotoDelegate(msg);
            }
        }


        /// <summary>
        /// Only one callback is held, so a second call before the reply replaces the first.
        /// </summary>
        public void OpenPhotoCallAndroid(string methodName, EVENT_ELEMENT callback, params object[] param)
        {
            OpenPhotoDelegate = callback;
            OnCallAndroid(methodName, param);
        }

        public void InstallApk(string path)
        {
            // using disposes the Java class reference after the static call.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.DalmeDor.Util.UtilManager"))
            {
              if (jc != null)
                {
                    jc.CallStatic("InstallAPK", path);
                }
            }
        }

        public void OnCallAndroid(string methodName, params object[] param)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // With no arguments, the parameterless Call overload is used instead of
                    // passing an empty array.
                    if (param!=null && param.Length>0)
                    {
                        jo.Call(methodName, param);
                    }
                    else
                    {
                        jo.Call(methodName);
                    }
                  
                }
            }
        }
    }
}
