// Stand-in for the Unity engine: Debug, the log; it writes to the console and feeds Application's log callback.
using System;

namespace UnityEngine
{
    public class Debug
    {
        public static void Log(object message) { Write(message, null, LogType.Log); }

        public static void LogError(object message) { Write(message, null, LogType.Error); }

        public static void LogException(Exception exception) { Write(exception?.GetType().Name + ": " + exception?.Message, exception?.StackTrace, LogType.Exception); }

        internal static void Write(object message, string stackTrace, LogType type)
        {
            string text = message?.ToString() ?? "Null";
            Console.WriteLine(type == LogType.Error ? "Error: " + text : type == LogType.Exception ? text + "\n" + stackTrace : text);
            Application.Logged(text, stackTrace ?? "", type);
        }
    }
}
