// Stand-in for the Unity engine: AndroidJavaObject. There is no Android: calls do nothing and
// answer default values.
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

        public void Call(string methodName, params object[] args) { }

        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }

        public void CallStatic(string methodName, params object[] args) { }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }

        public FieldType Get<FieldType>(string fieldName) { return default(FieldType); }

        public void Set<FieldType>(string fieldName, FieldType val) { }

        public FieldType GetStatic<FieldType>(string fieldName) { return default(FieldType); }

        public void SetStatic<FieldType>(string fieldName, FieldType val) { }

        public void Dispose() { }
    }
}
