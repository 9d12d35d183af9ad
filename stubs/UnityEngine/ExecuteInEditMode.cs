// Stand-in for the Unity engine: the [ExecuteInEditMode] attribute (editor hint; nothing reads it here).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
