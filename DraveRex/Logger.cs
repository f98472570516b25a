/*
 * Sends SDK messages to the Unity console with a "[Brabevik] " prefix, at a console level chosen
 * from the LogType.
 */
using UnityEngine;

namespace DraveRex
{
    internal static class Logger
    {
        internal static void Log(LogType type, object message)
        {
            string text = "[Brabevik] " + message;
            // Exception goes out as an error and Warning as a warning; every other LogType, Error
            // and Assert included, is a plain log.
            if (type == LogType.Exception)
            {
                Debug.LogError(text);
            }
            else if (type == LogType.Warning)
            {
                Debug.LogWarning(text);
            }
            else
            {
                Debug.Log(text);
            }
        }

        internal static void Log(LogType type, string format, params object[] args)
        {
            // The cast to object selects the other overload rather than calling this one again.
            Log(type, (object)string.Format(format, args));
        }
    }
}
