// Stand-in for UnityEngine.Debug: log lines go to standard error (or Debug.Output); the game
// runs as a release build, so isDebugBuild is false. Drawing calls do nothing.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static TextWriter Output = Console.Error;
        public static bool isDebugBuild { get { return false; } }

        static void Write(string kind, object message, LogType type)
        {
            Output.WriteLine(kind + message);
            var e = message as Exception;
            Application.RaiseLog(e == null ? Convert.ToString(message) : e.GetType().Name + ": " + e.Message, e == null ? "" : e.StackTrace, type);
        }
        public static void Log(object message) { Write("", message, LogType.Log); }
        /// <summary>
        /// The context is ignored here. Unity uses it to point the console entry at that object.
        /// </summary>
        public static void Log(object message, Object context) { Write("", message, LogType.Log); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args), LogType.Log); }
        public static void LogWarning(object message) { Write("Warning: ", message, LogType.Warning); }
        public static void LogWarning(object message, Object context) { Write("Warning: ", message, LogType.Warning); }
        public static void LogWarningFormat(string format, params object[] args) { Write("Warning: ", string.Format(format, args), LogType.Warning); }
        public static void LogError(object message) { Write("Error: ", message, LogType.Error); }
        public static void LogError(object message, Object context) { Write("Error: ", message, LogType.Error); }
        public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args), LogType.Error); }
        public static void LogException(Exception exception) { Write("Exception: ", exception, LogType.Exception); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }
}
