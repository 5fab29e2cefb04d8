/*
 * Lazily created singleton that shows and claims the rewards a player earned in a ranked event.
 * LoadUI stores the local claim record and the server response, then loads the prefab.
 * OnLoadScoreRank fills the title, rank, reward icons and button states and hooks the buttons.
 * Claiming grants the goods at once, or, if any reward is of the TrueItem type, opens the
 * phone-binding flow first and grants them from CallBackGet. CloseSelf unhooks the buttons, closes
 * the view and resets the singleton.
 */
using UnityEngine;
using System.Text;

public class UIPVPActiveRewardMgr
{

    private static UIPVPActiveRewardMgr instance;

    public static UIPVPActiveRewardMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIPVPActiveRewardMgr();
            }
            return instance;
        }
    }

    private UIPVPActiveReward uiPVPActiveReward;
    /// <summary>
    /// 排位赛活动内奖励
    /// </summary>
    private rallario.CSGetActiveRewardRes activeRewardRes;

    /// <summary>
    /// Local claim record. State 2 shows the claim button, State 3 shows the claimed button, and
    /// any other value shows neither.
    /// </summary>
    private StorageLevelRewardActionData localData;
    /// <summary>
    /// Built in GetReward and reused by CallBackGet, so the callback must only run after a
    /// GetReward call.
    /// </summary>
    private GoodsFactory.GoodsStandard[] goodsArray;
    private bool isExist = false;

    public void LoadUI(StorageLevelRewardActionData data, rallario.CSGetActiveRewardRes res)
    {
        if (isExist) return;
        localData = data;
        activeRewardRes = res;
        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/PVPActiveReward", OnLoadScoreRank);
    }

    void OnLoadScoreRank(UIBase obj)
    {
        uiPVPActiveReward = obj as UIPVPActiveReward;
        // With an empty reward list only NoReward is shown, and the loop below adds no items.
        uiPVPActiveReward.haveReward.SetActive(activeRewardRes.reward_list.Count > 0);

        uiPVPActiveReward.noReward.SetActive(activeRewardRes.reward_list.Count <= 0);
        uiPVPActiveReward.btnGet.SetActive((int)localData.State == 2);
        uiPVPActiveReward.btnFinish.SetActive((int)localData.State == 3);
        StringBuilder str = new StringBuilder();
        str.Append("恭喜你在");
        // Start and end strings are parsed by Convert.ToDateTime and written in year/month/day
        // form.
        str.Append(System.Convert.ToDateTime( activeRewardRes.start_date).ToString("yyyy/MM/dd"));
        str.Append("-");
        str.Append(System.Convert.ToDateTime(activeRewardRes.end_date).ToString("yyyy/MM/dd"));
        str.Append("排位挑战赛期间获得如下奖励");
        uiPVPActiveReward.lblTitle.text =str.ToString();

        // A rank_num of zero or less is shown as unranked.
        if (activeRewardRes.rank_num > 0)
        {
            uiPVPActiveReward.lblRank.text = "第" + activeRewardRes.rank_num + "名";
        }
        else
        {
            uiPVPActiveReward.lblRank.text = "无排名";
        }

        int length = activeRewardRes.reward_list.Count;
        for (int i = 0; i < length; i++)
        {
            // Each reward clones the template; the template itself is hidden after the loop, so
            // only the clones remain visible in the grid.
            GameObject go = NGUITools.AddChild(uiPVPActiveReward.Grid.gameObject, uiPVPActiveReward.itemPrefab.gameObject);
            UIAwardItem award = go.GetComponent<UIAwardItem>();
            GoodsFactory.GoodsStandard good = new GoodsFactory.GoodsStandard();
            good.GoodsID = activeRewardRes.reward_list[i].goods_id;
            good.GoodsType = (GoodsFactory.Types)(activeRewardRes.reward_list[i].goods_type);
            good.Number = activeRewardRes.reward_list[i].goods_num;
            award.UpdateItem(good);
        }
        uiPVPActiveReward.itemPrefab.gameObject.SetActive(false);

        uiPVPActiveReward.Grid.repositionNow = true;
        AddEvent();
    }

    private void AddEvent()
    {
        UIEventListener.Get(uiPVPActiveReward.btnClose).onClick += Close;
        UIEventListener.Get(uiPVPActiveReward.btnGet).onClick += GetReward;
    }

    private void RemoveEvent()
    {
        UIEventListener.Get(uiPVPActiveReward.btnClose).onClick -= Close;
        UIEventListener.Get(uiPVPActiveReward.btnGet).onClick -= GetReward;
    }

    void GetReward(GameObject go)
    {
        // Rebuilds the goods list from the response on every press and flags whether any entry is
        // a TrueItem; once set, the flag stays true for the rest of the loop.
        int length = activeRewardRes.reward_list.Count;
        goodsArray = new GoodsFactory.GoodsStandard[length];
        bool isTrue = false;
        for (int i = 0; i < length; i++)
        {
            GoodsFactory.GoodsStandard good = new GoodsFactory.GoodsStandard();
            good.GoodsID = activeRewardRes.reward_list[i].goods_id;
            good.GoodsType = (GoodsFactory.Types)(activeRewardRes.reward_list[i].goods_type);
            good.Number = activeRewardRes.reward_list[i].goods_num;
            goodsArray[i] = good;
            if (!isTrue)
            {
                isTrue = (good.GoodsType == GoodsFactory.Types.TFire_TrueItem);
            }
        }
        // With a TrueItem present, the goods are granted only when the phone-binding UI calls
        // CallBackGet; otherwise they are granted here directly.
        if (isTrue)
        {
            //绑定手机
            LevelRewardActionMgr.Instance.LoadUIUploadPhone("排位赛奖励", 2, localData.ID, activeRewardRes.reward_list, CallBackGet, null);
        }
        else
        {
            // State 3 is saved before the goods are added, and both buttons are recomputed from
            // it, so the claim button hides and the claimed button shows.
            localData.State = 3;
            localData.Save();
            GoodsFactory.AddGoods(goodsArray);
            uiPVPActiveReward.btnGet.SetActive((int)localData.State == 2);
            uiPVPActiveReward.btnFinish.SetActive((int)localData.State == 3);
            TipMgr.Instance.setTipInfo("领取成功");
        }
    }

    /// <summary>
    /// Same completion steps as the direct branch of GetReward, using the goodsArray built there.
    /// </summary>
    private void CallBackGet()
    {
        localData.State = 3;
        localData.Save();
        GoodsFactory.AddGoods(goodsArray);
        uiPVPActiveReward.btnGet.SetActive((int)localData.State == 2);
            uiPVPActiveReward.btnFinish.SetActive((int)localData.State == 3);
            TipMgr.Instance.setTipInfo("领取成功");
    }

    void Close(GameObject go)
    {
        CloseSelf();
    }

    public void CloseSelf()
    {
        if (uiPVPActiveReward!=null)
        {
            RemoveEvent();
            uiPVPActiveReward.Close(20f);
            uiPVPActiveReward = null;
            // Resetting instance makes the next Instance access create a new manager with empty
            // state.
            instance = null;
        }
        isExist = false;
    }
}
