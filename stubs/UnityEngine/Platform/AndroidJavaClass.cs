// Stand-in for the Unity engine: AndroidJavaClass. There is no Android: calls do nothing and answer
// default values.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
