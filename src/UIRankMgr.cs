/*
 * Opens one leaderboard popup at a time. LoadUI stores the rank response and loads the prefab,
 * OnLoadRank hooks the close button and passes the stored response to UIRank.SetInfo, and
 * CloseRank closes the popup and clears the guard.
 */
using UnityEngine;
using rallario;

public class UIRankMgr
{
    private static UIRankMgr instance;
    private UIRank rank;
    private rallario.CSQueryRankRes rankRes;
    private bool isExist;

    public static UIRankMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIRankMgr();
            }
            return instance;
        }
    }

    public void LoadUI(rallario.CSQueryRankRes res)
    {
        // A call while the popup is open is ignored along with its new response, because rankRes
        // is stored only past this guard.
        if (isExist)
        {
            return;
        }
        isExist = true;
        rankRes = res;
        UIManager.Instance.LoadUI("UI/Prefab/Rank",OnLoadRank);
    }

    private void OnLoadRank(UIBase obj)
    {
        rank = obj as UIRank;
        // Assigning with = leaves this as the close button's only handler.
        UIEventListener.Get(rank.btnClose).onClick = CloseRank;
        rank.SetInfo(rankRes);
    }

    public void CloseRank(GameObject obj)
    {
        if (rank != null)
        {
            rank.Close(20f);
            rank = null;
        }
        isExist = false;
    }
}
