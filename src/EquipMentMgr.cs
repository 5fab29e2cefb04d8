/*
 * Opens and closes the equipment screen through a lazily created instance, with isExist allowing
 * one load at a time. LoadUIFinish keeps the loaded UIEquipMent in a static field, wires its
 * return button to ReturnMain, runs the caller's callback and broadcasts a load-finished message;
 * CloseSelf closes the screen and clears the guard.
 */
using UnityEngine;
using DG.Tweening;
using System;
public class EquipMentMgr
{
    public static EquipMentMgr _Instance = null;
    /// <summary>
    /// Static, so it is shared by all instances and is also cleared by Dispose.
    /// </summary>
    public static UIEquipMent uiEquipMent;
    bool isExist = false;//判断UI界面是否存在
    Action OnLoadFinish;
    public static EquipMentMgr Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new EquipMentMgr();
            }
            return _Instance;
        }
    }

    public void AddListener()
    {
    }
    public void RemoveListener()
    {
    }

    public void LoadUI(Action finish)
    {
        OnLoadFinish = finish;
        // A repeat call while the screen is open only replaces the callback.
        if (isExist)
        {
            return;
        }
        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/EquipMent", LoadUIFinish);
    }
    public void LoadUIFinish(UIBase uiBase)
    {
        uiEquipMent = uiBase as UIEquipMent;
        uiEquipMent.uiTop.SetReturn(ReturnMain);
        if (OnLoadFinish != null)
        {
            OnLoadFinish();
        }
        AddListener();
        // The message name doubles as its string payload.
        Messenger.Broadcast<string>("MSG_LOAD_EQUIPMENT_FINISH", "MSG_LOAD_EQUIPMENT_FINISH");

    }

    public void CloseSelf()
    {
        if (uiEquipMent != null)
        {
            RemoveListener();
            uiEquipMent.Close(20f);
            uiEquipMent = null;
        }
        isExist = false;
    }

    public void ReturnMain()
    {
        CloseSelf();
        HallSys.Instance.ShowMainUI();
        // Returning to the main UI also closes the piece screen.
        PieceMgr.Instance.Close();
    }

    public void Dispose()
    {
        _Instance = null;
        uiEquipMent = null;
    }
}
