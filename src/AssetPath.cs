/*
 * Builds file paths and file URLs for bundles stored under an osDir subfolder of the persistent
 * data and streaming assets folders. The static constructor reads both roots once and turns
 * backslashes into forward slashes.
 */
using System;
using System.Text;
using LuaInterface;

public static class AssetPath
{
    static string pstDataPath = string.Empty;
    static string streamingPath = string.Empty;

    static AssetPath()
    {
        streamingPath = UnityEngine.Application.streamingAssetsPath.Replace('\\', '/');
        pstDataPath = UnityEngine.Application.persistentDataPath.Replace('\\', '/');
    }

    public static string GetLocalURL(string path)
    {
        // Yields the GetLocalPath string with a file URL scheme added, for example
        // "file:///<persistent>/<osDir>/ui_main.unity3d".
        string local = string.Format("{0}/{1}/{2}", pstDataPath, LuaConst.osDir, path);
        // A root starting with "/" gains the scheme's two slashes, giving three in total; a root
        // like "C:/..." needs all three added.
        return local.StartsWith("/") ? "file://" + local : "file:///" + local;
    }

    public static string GetLocalPath(string path)
    {
        StringBuilder sb = StringBuilderCache.Acquire(256);
        sb.Append(pstDataPath);
        sb.Append("/");
        sb.Append(LuaConst.osDir);
        sb.Append("/");
        sb.Append(path);
        // The builder comes from a cache and is released in the same call that produces the
        // string.
        return StringBuilderCache.GetStringAndRelease(sb);
    }

    public static string GetLocalDir()
    {
        // Unlike the other methods, this ends in a slash and takes no file name.
        return string.Format("{0}/{1}/", pstDataPath, LuaConst.osDir);
    }

    public static string GetStreamingDir(string path)
    {
        StringBuilder sb = StringBuilderCache.Acquire(256);
        sb.Append(streamingPath);
        sb.Append("/");
        sb.Append(LuaConst.osDir);
        sb.Append("/");
        sb.Append(path);
        return StringBuilderCache.GetStringAndRelease(sb);
    }
}
