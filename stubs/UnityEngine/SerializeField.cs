// Stand-in for the Unity engine: the [SerializeField] attribute (editor hint; nothing reads it here).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class SerializeField : Attribute
    {
    }
}
