/*
 * Static logging entry points that pass the message and optional context object straight on to
 * UnityEngine.Debug's Log, LogWarning and LogError.
 */
using UnityEngine;

namespace DebugTool
{
    /// <summary>
    /// The project's logging tool, handed on to UnityEngine.Debug.
    /// </summary>
    public static class Debuger
    {
        public static void Log(object message, Object context = null)
        {
            Debug.Log(message, context);
        }

        public static void LogWarning(object message, Object context = null)
        {
            Debug.LogWarning(message, context);
        }

        public static void LogError(object message, Object context = null)
        {
            Debug.LogError(message, context);
        }
    }
}
