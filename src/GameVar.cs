 /*
  * Wraps one named setting persisted in ObscuredPrefs and keeps integer, float, bool and string
  * views of it. Construction loads the stored string, or the default if there is none, and parses
  * it. Each typed setter updates the other views and then assigns StrValue, which reparses the
  * text and writes it back. GetSafeGvar keeps one instance per name in a static table that Start
  * must create first.
  */
 using System;
 using System.Collections.Generic;
 using System.Globalization;
 using CodeStage.AntiCheat.ObscuredTypes;

 public class GameVar
{
    public ObscuredString VarKey;
    
    private ObscuredInt integer;
    private ObscuredFloat floating;
    private ObscuredBool boolean;
    private ObscuredString strValue;

    public ObscuredString StrValue
    {
        get
        {
            return strValue;
        }

        set
        {
            SetValue(value);
            ObscuredPrefs.SetString(VarKey, value);
        }
    }

    public ObscuredFloat Floating
    {
        get
        {
            return floating;
        }

        set
        {
            floating = value;
            integer = (int)floating;
            boolean = integer == 1;
            // The reparse through StrValue sets floating again; 2.7 leaves integer 2 and boolean
            // false.
            StrValue = ((float)value).ToString(CultureInfo.InvariantCulture);
        }
    }

    public ObscuredInt Integer
    {
        get
        {
            return integer;
        }

        set
        {
            integer = value;
            floating = (int)integer;
            boolean = integer == 1;
            // The reparse takes the int branch and leaves floating as set above.
            StrValue = value.ToString();
        }
    }

    public ObscuredBool Boolean
    {
        get
        {
            return boolean;
        }

        set
        {
            boolean = value;
            // True maps to 1 and false to 0; SetValue lowercases the text, so it parses back as a
            // boolean.
            integer = (boolean == true ? 1 : 0);
            floating = (int)integer;
            StrValue = value.ToString();
        }
    }

	public GameVar(ObscuredString name, ObscuredString value)
	{
        VarKey = name;

        // The default is used only when the key is absent, and it is not written back here.
        ObscuredString sValue = ObscuredPrefs.GetString(VarKey, value);
        SetValue(sValue);
    }

    static Dictionary<string, GameVar> gvarTable;
    public static void Start()
    {
        gvarTable = new Dictionary<string, GameVar>();
    }

    public static void Destroy()
    {
        gvarTable.Clear();
    }

    /// <summary>
    /// Only the view matching the text's form changes; "3" sets integer and leaves floating and
    /// boolean as they were. Any parse failure zeroes all three typed views, while strValue keeps
    /// the raw text.
    /// </summary>
    void SetValue(string param)
    {
        try
        {
            strValue = param;
            // Lowercasing lets "TRUE" match and an 'E' exponent reach the 'e' check.
            param = param.ToLower();
            if (param == "true")
            {
                boolean = true;
            }
            else if (param == "false")
            {
                boolean = false;
            }
            else
            {
                // Only a '.' or an exponent 'e' after the first character picks float, so ".5" is
                // parsed as an int and falls into the catch.
                if (param.IndexOf('.') > 0 || param.IndexOf('e') > 0)
                {                   
                    floating = float.Parse(param, CultureInfo.InvariantCulture);
                }
                else
                {
                    integer = int.Parse(param);
                }
            }
        }
        catch
        {
            integer = 0;
            floating = 0f;
            boolean = false;
        }
    }

	#region safe cvar
	public static GameVar GetSafeGvar(string name, string defaultValue = null)
	{
		GameVar cvar = null;
		// The first call for a name fixes its default; later calls return the cached instance
		// unchanged.
		if (!gvarTable.TryGetValue(name, out cvar))
		{
			cvar = new GameVar(name,defaultValue);
			gvarTable.Add(name, cvar);
		}
		return cvar;
	}

	public static GameVar GetSafeGvar(string name, int defaultValue = 0)
	{
		return GetSafeGvar(name, defaultValue.ToString());
	}

	public static GameVar GetSafeGvar(string name, float defaultValue = 0f)
	{
		return GetSafeGvar(name, defaultValue.ToString());
	}

	public static GameVar GetSafeGvar(string name, bool defaultValue = false)
	{
		return GetSafeGvar(name, defaultValue.ToString());
	}
    #endregion
}
