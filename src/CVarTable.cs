using System.Collections.Generic;

/// <summary>
/// 已读取的 CVar。Client 在 Awake 里 Start，退出时 Destroy。
/// RemoveWatchVar 之后再取同名 CVar 会重新从存档读取。
/// </summary>
public class CVarTable
{
    static Dictionary<string, CVar> watchVars;

    public static void Start()
    {
        watchVars = new Dictionary<string, CVar>();
    }

    public static void Destroy()
    {
        watchVars.Clear();
    }

    public static CVar GetWatchVar(string name)
    {
        CVar cvar;
        watchVars.TryGetValue(name, out cvar);
        return cvar;
    }

    public static void AddWatchVar(CVar cvar)
    {
        watchVars[cvar.Name] = cvar;
    }

    public static void RemoveWatchVar(string name)
    {
        watchVars.Remove(name);
    }
}
