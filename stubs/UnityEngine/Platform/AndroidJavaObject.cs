// Stand-in for the Unity engine: AndroidJavaObject. There is no Android: calls do nothing and
// answer default values (a static object field answers an object standing for it), except the pay call below.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            ClassName = className;
        }

        internal string ClassName { get; private set; }

        // The activity's pay methods (aliPay, weiXinPay, dinPay...) stand in for the pay SDK: it answers
        // unpaid, as the Android side does, by UnitySendMessage("AndroidPlatformUtil", "PayResult", "UnPay").
        public void Call(string methodName, params object[] args)
        {
            if (ClassName != "com.unity3d.player.UnityPlayer.currentActivity" || !methodName.EndsWith("Pay")) return;
            GameObject receiver = GameObject.Find("AndroidPlatformUtil");
            if (receiver != null) receiver.SendMessage("PayResult", "UnPay", SendMessageOptions.DontRequireReceiver);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }

        public void CallStatic(string methodName, params object[] args) { }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }

        public FieldType Get<FieldType>(string fieldName) { return default(FieldType); }

        public void Set<FieldType>(string fieldName, FieldType val) { }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (typeof(FieldType) == typeof(AndroidJavaObject)) return (FieldType)(object)new AndroidJavaObject(ClassName + "." + fieldName);
            return default(FieldType);
        }

        public void SetStatic<FieldType>(string fieldName, FieldType val) { }

        public void Dispose() { }
    }
}
