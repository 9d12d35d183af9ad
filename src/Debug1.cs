/*
 * Offers static Log, LogWarning, LogError, LogException and LogAssertion methods in the shapes of
 * Unity's Debug API, but every body is empty. Routing calls here therefore produces no output,
 * although the callers still evaluate their arguments.
 */
using UnityEngine;
using System;
using System.Diagnostics;


public class Debug1
{
    public static void Log(object message)
    {

    }

    public static void Log(object message, object context)
    {

    }

    /// <summary>
    /// Conditional makes the compiler drop each call to this method, argument evaluation included,
    /// unless UNITY_ASSERTIONS is defined where the call is compiled; the methods without this
    /// attribute keep their calls.
    /// </summary>
    [Conditional("UNITY_ASSERTIONS")]
    public static void LogAssertion(object message)
    {
    }

    [Conditional("UNITY_ASSERTIONS")]
    public static void LogAssertion(object message, object context)
    {
    }

    [Conditional("UNITY_ASSERTIONS")]
    public static void LogAssertionFormat(string format, params object[] args)
    {
    }

    [Conditional("UNITY_ASSERTIONS")]
    public static void LogAssertionFormat(object context, string format, params object[] args)
    {
    }

    public static void LogError(object message)
    {
    }

    public static void LogError(object message, object context)
    {
    }

    public static void LogErrorFormat(string format, params object[] args)
    {
    }

    public static void LogErrorFormat(object context, string format, params object[] args)
    {
    }
    public static void LogException(Exception exception)
    {
    }

    public static void LogException(Exception exception, object context)
    {
    }

 

    public static void LogFormat(string format, params object[] args)
    {
    }

    public static void LogFormat(object context, string format, params object[] args)
    {
    }

    public static void LogWarning(object message)
    {
    }

    public static void LogWarning(object message, object context)
    {
    }

    public static void LogWarningFormat(string format, params object[] args)
    {
    }

    public static void LogWarningFormat(object context, string format, params object[] args)
    {
    }
}
