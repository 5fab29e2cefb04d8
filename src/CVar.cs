using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 设置项（GameSet 里的键）。值以文本存在 ObscuredPrefs，第一次取用时读出并登记到 CVarTable，
/// 之后每次赋值立即保存。
/// </summary>
public class CVar
{
    public string Name;

    private bool boolean;
    private float floating;

    public bool Boolean
    {
        get { return boolean; }
        set
        {
            boolean = value;
            // Both views stay in step: true is 1, false is 0.
            floating = value ? 1f : 0f;
            ObscuredPrefs.SetString(Name, value.ToString());
        }
    }

    public float Floating
    {
        get { return floating; }
        set
        {
            floating = value;
            // Any non-zero value reads as true, so 0.5 is true.
            boolean = value != 0f;
            // The invariant culture keeps "1.5" the same when written and read back under a
            // comma-decimal locale.
            ObscuredPrefs.SetString(Name, value.ToString(CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// 已保存的值优先，没有保存过才用默认值。
    /// </summary>
    private CVar(string name, string defaultValue)
    {
        Name = name;
        string value = ObscuredPrefs.GetString(name, defaultValue);
        // Text like "True" or "False" is read as a bool, anything else as a float; unreadable text
        // gives 0 and false.
        if (bool.TryParse(value, out boolean))
        {
            floating = boolean ? 1f : 0f;
        }
        else
        {
            float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out floating);
            boolean = floating != 0f;
        }
    }

    #region safe cvar
    /// <summary>
    /// 同名的第一次调用决定默认值，之后传入的默认值被忽略。
    /// </summary>
    private static CVar GetSafeCvar(string name, string defaultValue)
    {
        CVar cvar = CVarTable.GetWatchVar(name);
        if (cvar == null)
        {
            cvar = new CVar(name, defaultValue);
            CVarTable.AddWatchVar(cvar);
        }
        return cvar;
    }

    public static CVar GetSafeCvar(string name, bool defaultValue)
    {
        // bool.ToString gives "True" or "False", which bool.TryParse reads back.
        return GetSafeCvar(name, defaultValue.ToString());
    }

    public static CVar GetSafeCvar(string name, float defaultValue)
    {
        return GetSafeCvar(name, defaultValue.ToString(CultureInfo.InvariantCulture));
    }
    #endregion
}
