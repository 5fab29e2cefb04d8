/*
 * Base for stored values: Load remembers the key and reads one string under it, Save and Clear
 * write it back, and a separate string under the key plus "time" has its own read and write.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class StorageModel
{
    public ObscuredString SaveKey;

    public ObscuredString SaveValue;

    public bool IsLoad;

    public virtual void Load(string key)
    {
        IsLoad = true;
        SaveKey = key;
        SaveValue = ObscuredPrefs.GetString(SaveKey);
    }

    public virtual void Save()
    {
        ObscuredPrefs.SetString(SaveKey, SaveValue);
    }

    public virtual void Clear()
    {
        SaveValue = string.Empty;
        ObscuredPrefs.SetString(SaveKey, SaveValue);
    }

    public string LoadUpTeim()
    {
        return ObscuredPrefs.GetString(SaveKey + "time");
    }
    
    public virtual void SaveUpTeim(string time)
    {
        ObscuredPrefs.SetString(SaveKey + "time", time);
    }
}
