/*
 * Lazily created singleton that opens the melee ranking UI from a rank query response. LoadUI
 * stores the response and requests the prefab. OnLoadScoreRank then fills the player's own row and
 * the scroll data and hooks the close button. CloseSelf unhooks the button, closes the view and
 * drops the singleton, so the next Instance access builds a fresh manager.
 */
using UnityEngine;
using rallario;

public class UIMeleeRankMgr
{

    private static UIMeleeRankMgr instance;

    public static UIMeleeRankMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIMeleeRankMgr();
            }
            return instance;
        }
    }

    private UIMeleeRank cacheUI;
    private bool isExist = false;
    private rallario.CSQueryRankRes netRes;

    public  void LoadUI(rallario.CSQueryRankRes res)
    {
        // Blocks a second load while one is pending or open; only CloseSelf clears it.
        if (isExist) return;
        netRes = res;
        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/MeleeRank", OnLoadScoreRank);
    }

    void OnLoadScoreRank(UIBase obj)
    {
        cacheUI = obj as UIMeleeRank;
        cacheUI.MyItem.UpdateItem(netRes.my_rank.rank, netRes.my_rank.name, netRes.my_rank.score.ToString(), netRes.my_rank.fight_num, netRes.my_rank.mvp_num);
        // Clearing first keeps a reopened view from appending to the previous list.
        cacheUI.slvMgr.itemDatas.Clear();
        for (int i = 0; i < netRes.query_rank_list.Count; i++)
        {
            cacheUI.slvMgr.itemDatas.Add(netRes.query_rank_list[i]);
        }
        cacheUI.slvMgr.RefreshLoopScrollView();
        cacheUI.grid.repositionNow = true;
        AddEvent();
    }

    private void AddEvent()
    {
        UIEventListener.Get(cacheUI.btnClose).onClick += Close;
    }

    private void RemoveEvent()
    {
        UIEventListener.Get(cacheUI.btnClose).onClick -= Close;
    }

    void Close(GameObject go)
    {
        CloseSelf();
    }

    public void CloseSelf()
    {
        if (cacheUI!=null)
        {
            RemoveEvent();
            cacheUI.Close(20f);
            cacheUI = null;
            instance = null;
        }
        isExist = false;
    }
}
