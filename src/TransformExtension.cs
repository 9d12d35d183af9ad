/*
 * Lets any Transform call UGUITools' child search and transform reset as extension methods, and
 * each method only forwards its arguments.
 */
using UnityEngine;

/// <summary>
/// Transform 的扩展写法, 交给 UGUITools
/// </summary>
public static class TransformExtension
{
    public static T SearchChild<T>(this Transform parent, string path) where T : Component
    {
        return UGUITools.SearchChild<T>(parent, path);
    }

    public static void ResetTransform(this Transform trans)
    {
        UGUITools.ResetTransform(trans);
    }
}
