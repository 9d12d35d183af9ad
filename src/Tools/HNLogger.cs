/*
 * Routes the game's log calls to Unity's console, sending each level to the matching Debug method
 * with an optional class-and-method prefix.
 */
using System;
using UnityEngine;

namespace Tools
{
    /// <summary>
    /// 日志: writes through UnityEngine.Debug as "[class.method] message".
    /// </summary>
    public class HNLogger : HNSingleton<HNLogger>
    {
        private static string Format(object message, object cls, object method)
        {
            // With no class and no method, the message stands alone, and a null message prints as
            // "null".
            if (cls == null && method == null)
            {
                return message == null ? "null" : message.ToString();
            }
            // If only one of the two is given, the other is left blank: cls "Net" with no method
            // gives "[Net.] text".
            return string.Format("[{0}.{1}] {2}", cls, method, message);
        }

        public static void Log(object message, object cls = null, object method = null)
        {
            Debug.Log(Format(message, cls, method));
        }

        public static void LogError(object message, object cls = null, object method = null)
        {
            Debug.LogError(Format(message, cls, method));
        }

        public static void ErrorInfo(object message, object cls = null, object method = null)
        {
            Debug.LogError(Format(message, cls, method));
        }

        /// <summary>
        /// 服务器(C++)端数据错误
        /// </summary>
        public static void ErrorInfoCPlusPlus(object message, object cls = null, object method = null)
        {
            // The tag goes before the usual prefix, for example "[C++] [Room.Join] bad seat".
            Debug.LogError("[C++] " + Format(message, cls, method));
        }

        public static void WarningInfo(object message, object cls = null, object method = null)
        {
            Debug.LogWarning(Format(message, cls, method));
        }

        public static void LogException(Exception ex)
        {
            Debug.LogException(ex);
        }

        public static void LogStr(string message, LogType type)
        {
            switch (type)
            {
                case LogType.Error:
                // Assert and Exception have no method of their own here, so they are shown as
                // errors.
                case LogType.Assert:
                case LogType.Exception:
                    Debug.LogError(message);
                    break;
                case LogType.Warning:
                    Debug.LogWarning(message);
                    break;
                default:
                    Debug.Log(message);
                    break;
            }
        }

        /// <summary>
        /// 程序退出
        /// </summary>
        public static void Quit()
        {
            // Only flushes console output; it does not end the application.
            Console.Out.Flush();
        }
    }
}
