/*
 * Opens the challenge ranking window through a lazily created singleton. LoadUI keeps the given
 * rank response and ignores calls while a window is open or loading. Once loaded, OnLoadScoreRank
 * fills the player's row, the scrolling list, title, rule and season dates. It then subscribes the
 * close and award buttons and the reward response. The award button requests a reward for the
 * local record found at rank_id - 1, and a successful response opens the reward window.
 */
using rallario;
using UnityEngine;

public class UIScoreRankMgr
{
    #region 单例属性和构造
    private static UIScoreRankMgr instance;
    public static UIScoreRankMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIScoreRankMgr();
            }
            return instance;
        }
    }
    #endregion

    UIScoreRank uiScoreRank;
    private bool isExist;

    CSQueryRankRes netRes;
    PvpRankActiveInfo rankActiveInfo;
    StorageLevelRewardActionModel activeModel;

    /// <summary>
    /// 加载界面
    /// </summary>
    public void LoadUI(CSQueryRankRes res)
    {
        if (isExist)
        {
            return;
        }
        // res is read later in OnLoadScoreRank, which dereferences it and its my_rank.
        netRes = res;
        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/ScoreRank", OnLoadScoreRank);
    }

    private void OnLoadScoreRank(UIBase obj)
    {
        uiScoreRank = obj as UIScoreRank;

        // Season info is read from HallSys at load time; the rule and dates below dereference it.
        rankActiveInfo = HallSys.Instance.pvpActiveInfo;
        activeModel = LocalStorageMgr.Instance.GetLocalData<StorageLevelRewardActionModel>(GoodsFactory.Types.TFire_LevelRewardAction);

        //1. 应用数据
        //1.1 应用自己排名数据
        PVPGrad pvpGrad = PVPRankMgr.Instance.GetGrad(netRes.my_rank.score);
        uiScoreRank.MyItem.UpdateItem(
            netRes.my_rank.rank,
            netRes.my_rank.name,
            netRes.my_rank.score.ToString(),
            pvpGrad.gradIcon,
            pvpGrad.gradName,
            netRes.my_rank.win_rate + "%");
        //1.2 应用列表数据
        uiScoreRank.slvMgr.itemDatas.Clear();
        // The list data is cleared and refilled from query_rank_list before RefreshLoopScrollView,
        // so the scroll view shows exactly this response's entries.
        for (int i = 0; i < netRes.query_rank_list.Count; i++)
        {
            uiScoreRank.slvMgr.itemDatas.Add(netRes.query_rank_list[i]);
        }
        uiScoreRank.slvMgr.RefreshLoopScrollView();
        // repositionNow asks the NGUI grid to lay out its children again.
        uiScoreRank.grid.repositionNow = true;

        //2. 应用荣誉信息
        uiScoreRank.lblTitle.text = netRes.rank_name;
        uiScoreRank.text.Clear();
        uiScoreRank.text.Add(rankActiveInfo.rule);
      
        uiScoreRank.lblTime.text = UnGfx.ConvertIntDateTime(rankActiveInfo.start_time_stamp).ToString("yyyy/MM/dd") + " - " +
            UnGfx.ConvertIntDateTime(rankActiveInfo.end_time_stamp).ToString("yyyy/MM/dd");

        AddEvent();
    }
    private void AddEvent()
    {
        UIEventListener.Get(uiScoreRank.btnClose).onClick += Close;
        UIEventListener.Get(uiScoreRank.btnAward).onClick += CheckAward;
        Net.HttpHelper.HH.AddListener(CSCmdType.CS_GET_ACTIVE_REWARD_RES, OnGetLastActiveReward);
    }

    private void RemoveEvent()
    {
        UIEventListener.Get(uiScoreRank.btnClose).onClick -= Close;
        UIEventListener.Get(uiScoreRank.btnAward).onClick -= CheckAward;
        Net.HttpHelper.HH.RemoveListener(CSCmdType.CS_GET_ACTIVE_REWARD_RES, OnGetLastActiveReward);
    }

    private void CheckAward(GameObject go)
    {

        // The local record at rank_id - 1 decides eligibility; with none, a tip is shown and no
        // request is sent.
        StorageLevelRewardActionData data = activeModel.GetLocalData(rankActiveInfo.rank_id - 1);
        if(data == null)
        {
            TipMgr.Instance.setTipInfo("您未参与上个赛季挑战赛");
            return;
        }

        CSGetActiveRewardReq req = new CSGetActiveRewardReq();
        req.active_type = 2;
        req.active_id = (int)data.ID;
        Net.HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVE_REWARD_REQ, req, true);
    }

    private void OnGetLastActiveReward(Net.Message message)
    {
        if (message != null)
        {
            CSGetActiveRewardRes netRes = message.Body<CSGetActiveRewardRes>();
            // A failed or empty response is ignored without a tip.
            if (netRes != null && netRes.RetCode == 0)
            {
                // The same local record is looked up again for the reward window rather than kept
                // from CheckAward.
                UIPVPActiveRewardMgr.Instance.LoadUI(activeModel.GetLocalData(rankActiveInfo.rank_id - 1), netRes);
            }
        }
    }

    private void Close(GameObject go)
    {
        CloseSelf();
       
    }
    public void CloseSelf()
    {
        RemoveEvent();
        if (uiScoreRank != null)
        {
            uiScoreRank.Close(20);
            uiScoreRank = null;
        }

        isExist = false;
    }
}
