/*
 * Singleton that opens and closes the settings panel and pairs it with the guide system: once the
 * panel has loaded, the current guide instruction is finished, and closing the panel calls
 * DoInstruction.
 */
using UnityEngine;

public class MainSettingMgr
{
    private static MainSettingMgr instance;

    private UIMainSetting setting;

    private bool isExist;

    public static MainSettingMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MainSettingMgr();
            }
            return instance;
        }
    }

    public void LoadUI()
    {
        if (isExist == false)
        {
            isExist = true;
            UIManager.Instance.LoadUI("UI/Prefab/SettingPanel", OnloadSetting);
        }
    }

    public void Close()
    {
        if (setting != null)
        {
            setting.Close(20);
            setting = null;
        }
        isExist = false;
        // Runs even if the panel never finished loading, because it sits outside the null check.
        GuideMgr.Instance.DoInstruction();
    }

    private void OnloadSetting(UIBase obj)
    {
        setting = obj as UIMainSetting;

        GuideMgr.Instance.FinishInstruction();
    }
}
