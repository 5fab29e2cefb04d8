/*
 * Lazily created singleton that opens, tracks and closes the single role screen. LoadUI loads the
 * prefab once while the screen is open; OnLoadRole stores the UIRole, runs the callback and
 * broadcasts MSG_LOAD_ROLE_FINISH. CloseRole shuts the screen and shows the main UI, and
 * TurnSelectItem selects a row by role id when a selection is pending.
 */
using UnityEngine;

public class UIRoleMgr
{

    private static UIRoleMgr instance;
    private UIRole role;

    private System.Action OnLoadFinish;
    private bool isExist = false;

    /// <summary>
    /// A nonzero value marks a pending selection: CreateDownItems then skips defaulting to the
    /// first row, and TurnSelectItem clears it after use.
    /// </summary>
    public int NeedSelect;

    public static UIRoleMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIRoleMgr();
            }

            return instance;
        }
    }

    /// <summary>
    /// A second call while the screen is open only replaces the callback, which still runs if the
    /// first load is pending; NeedSelect is kept.
    /// </summary>
    public void LoadUI(System.Action finish, int needSelect = 0)
    {
        OnLoadFinish = finish;
        if (isExist)
        {
            return;
        }
        isExist = true;
        NeedSelect = needSelect;
        UIManager.Instance.LoadUI("UI/Prefab/Role", OnLoadRole);   
    }

    private void OnLoadRole(UIBase obj)
    {
        SdkSys.Instance.RequestSdkData();
        role = obj as UIRole;

        if (OnLoadFinish != null)
        {
            OnLoadFinish();
        }
        SdkSys.Instance.RequestPush("rolePush",
            LevelPatternMgr.Instance.GetNormalLevelID());

        Messenger.Broadcast<string>("MSG_LOAD_ROLE_FINISH", "MSG_LOAD_ROLE_FINISH");
    }

    public void CloseRole()
    {
        if (role != null)
        {
            role.Close(20f);
            role = null;
        }
        isExist = false;
        HallSys.Instance.ShowMainUI(true);
    }

    /// <summary>
    /// Rebuilds the list first so the row named roleID exists; a missing row leaves the selection
    /// unchanged but still clears NeedSelect.
    /// </summary>
    public void TurnSelectItem(int roleID)
    {
        if (role != null && NeedSelect != 0)
        {
            role.OnToggleType();
            Transform tempGo = role.transform.Find("roleInfo/rolelist/down_scrollview/down_grid/" + roleID);
            if (tempGo != null)
            {
                role.OnClickShow(tempGo.gameObject);
            }
            NeedSelect = 0;
        }
    }
}
