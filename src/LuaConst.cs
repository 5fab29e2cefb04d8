/*
 * Holds static paths and switches for Lua: the script and ToLua folders under the project's data
 * path, and a runtime folder under persistent data built from osDir.
 */
using UnityEngine;

public static class LuaConst
{
    public static string luaDir = Application.dataPath + "/Lua";                   //lua lua逻辑代码目录
    public static string toluaDir = Application.dataPath + "/ToLua/Lua";           //tolua lua辅助脚本目录
    public static string osDir = "Android";
    /// <summary>
    /// Computed once from the initial osDir, so assigning osDir later leaves luaResDir and zbsDir
    /// unchanged.
    /// </summary>
    public static string luaResDir = string.Format("{0}/{1}/Lua", Application.persistentDataPath, osDir);      //手机运行时lua脚本目录
    public static string zbsDir = luaResDir + "/mobdebug/";                         //zbstudio lua调试脚本目录
    public static bool openLuaSocket = false;                   //if open lua socket 
    public static bool openZbsDebugger = false;                 //是否开启ZeroBraneStudio调试
}
