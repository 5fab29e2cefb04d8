// Stand-in for ToLua's Debugger, StringBuilderCache and NoToLua: log helpers with format
// arguments (Log and LogWarning only while useLog is on), a reused StringBuilder, and the
// attribute that keeps a member out of the Lua bindings.
using System;
using System.Text;
using UnityEngine;

namespace LuaInterface
{
    public static class Debugger
    {
        public static bool useLog = true;

        public static void Log(string str) { if (useLog) Debug.Log(str); }
        public static void Log(string str, params object[] args) { if (useLog) Debug.Log(string.Format(str, args)); }
        public static void LogWarning(string str) { if (useLog) Debug.LogWarning(str); }
        public static void LogWarning(string str, params object[] args) { if (useLog) Debug.LogWarning(string.Format(str, args)); }
        public static void LogError(string str) { Debug.LogError(str); }
        public static void LogError(string str, params object[] args) { Debug.LogError(string.Format(str, args)); }
    }

    public static class StringBuilderCache
    {
        [ThreadStatic] static StringBuilder cached;

        public static StringBuilder Acquire(int capacity = 256)
        {
            StringBuilder sb = cached;
            if (sb == null || sb.Capacity < capacity) return new StringBuilder(capacity);
            cached = null;
            sb.Length = 0;
            return sb;
        }

        public static string GetStringAndRelease(StringBuilder sb)
        {
            string result = sb.ToString();
            cached = sb;
            return result;
        }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class)]
    public sealed class NoToLuaAttribute : Attribute { }
}
