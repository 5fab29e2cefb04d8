/*
 * Lazily created singleton that loads, reloads and closes the challenge screen. LoadUI stores the
 * finish callback before the isExist check, so a second call while the screen exists replaces the
 * callback without loading again.
 */
using UnityEngine;
using System;

public class ChalenMgr
{
    private static ChalenMgr instance;

    private UIChalen challenge;

    private Action OnLoadFinish;

    private bool isExist;

    public static ChalenMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ChalenMgr();
            }
            return instance;
        }
    }

    public void LoadUI(Action finish)
    {
        this.OnLoadFinish = finish;
        if (isExist == false)
        {
            isExist = true;
            UIManager.Instance.LoadUI("UI/Prefab/Challenge", OnloadChallenge);
        }
    }

    /// <summary>
    /// Loads the screen regardless of isExist and reuses the stored finish callback;
    /// ChaLevelMgr.returnUP calls this to come back here.
    /// </summary>
    public void ReturnThisUI()
    {
        UIManager.Instance.LoadUI("UI/Prefab/Challenge", OnloadChallenge);
    }

    private void OnloadChallenge(UIBase obj)
    {
        challenge = obj as UIChalen;
        if (OnLoadFinish != null)
            OnLoadFinish();
    }

    public void CloseChalen()
    {
        if (challenge != null)
        {
            challenge.Close(20);
            challenge = null;
            
        }
        // Unlike Close, this also restores the main hall UI; UIChalen wires this method to its
        // top-bar return button.
        HallSys.Instance.ShowMainUI(true);
        isExist = false;
    }

    public void Close()
    {
        if (challenge != null)
        {
            challenge.Close(20);
            challenge = null;
        }
        isExist = false;
    }
}
