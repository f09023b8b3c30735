// Stand-in for the Unity 4 engine (UnityEngine): the console log, written to standard error.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Log messages.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine("[Log] " + message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("[Warning] " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("[Error] " + message);
        }

        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("[Exception] " + exception);
        }
    }
}
