// Part of the stand-in for the Unity engine: Debug, the console log (written to standard error; Log and LogWarning
// can be silenced with PlayerLoop.LogEnabled; LogException also counts in PlayerLoop.ExceptionCount).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly object s_lock = new object();

        static void Write(string level, object message)
        {
            lock (s_lock) Console.Error.WriteLine(level + (message ?? "Null"));
        }

        public static void Log(object message) { if (PlayerLoop.LogEnabled) Write("", message); }
        public static void LogWarning(object message) { if (PlayerLoop.LogEnabled) Write("Warning: ", message); }
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception exception)
        {
            PlayerLoop.ExceptionCount++;
            PlayerLoop.LastException = exception;
            Write("Exception: ", exception);
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
