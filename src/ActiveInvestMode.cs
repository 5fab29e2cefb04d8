/*
 * Drives the investment activity window. Show stores the server's activity data and either
 * reactivates an already loaded UIInvestInfo or asks UIManager to load it; OnLoadInvestInfo then
 * fetches the local investment record store, hooks the buttons, the reward response and the
 * purchase message, and refreshes. Pressing the go button sends a reward request when the
 * MoneyFlyCount and diamond checks pass, and otherwise opens a purchase popup. A successful reward
 * response adds diamonds, appends a local record and shows a reward popup whose callback refreshes
 * both panels. curInvestData, chosen during the left-panel refresh, is the tier that every later
 * step reads.
 */
using System.Linq;
using rallario;
using Net;
using LuaInterface;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class ActiveInvestMode : IActiveMode
{
    /// <summary>
    /// Cleared by Hide, while curInvestInfo keeps the last shown activity's investment info.
    /// </summary>
    rallario.CSGetActiveInfoRes activeData = null;
    UIInvestInfo investWindow;
    StorageInvestRecordModel investModel;
    rallario.InvestmentInfo curInvestInfo;
    /// <summary>
    /// Reward tier for the next join, picked in RefreshLeftLabel; GetDiamond and ShowDiamond read
    /// its condition and cost, so a refresh must have set it before the go button is used.
    /// </summary>
    rallario.InvestmentRewardInfo curInvestData;

    #region 接口函数
    /// <summary>
    /// Listeners are attached only after the window loads, so they are removed only when a window
    /// exists; nulling investWindow makes the next Show load the prefab again.
    /// </summary>
    public void Close()
    {
        if (investWindow != null)
        {
            RemoveListener();
            investWindow.Close();
            investWindow = null;
        }
    }

    /// <summary>
    /// Keeps the listeners and the window object, so a later Show only reactivates it.
    /// </summary>
    public void Hide()
    {
        investWindow.gameObject.SetActive(false);
        activeData = null;
    }

    /// <summary>
    /// The parameter is not read; the time comes from OperateCenter's current investment activity.
    /// Example: end_timestamp minus curTimeStamp is split by UnGfx into days and hours, each padded
    /// with "D2", so 3 becomes "03". With no activity in progress the label is emptied.
    /// </summary>
    public void RefreshUI(rallario.CSGetActiveInfoRes activeData)
    {
        var info = OperateCenter.Instance.GetDuringActive(rallario.EnmActiveType.EnmActiveInvestment);
        if (info != null)
        {
            StringBuilder str = LuaInterface.StringBuilderCache.Acquire();
            str
                .Append("活动剩余时间: ")
                .Append((UnGfx.ConvertToDay(info.end_timestamp - OperateCenter.Instance.curTimeStamp)).ToString("D2"))
                .Append("天")
                .Append(UnGfx.ConvertToHours(info.end_timestamp - OperateCenter.Instance.curTimeStamp).ToString("D2"))
                .Append("时");
            // GetStringAndRelease hands the builder back to the cache, so str must not be touched
            // after this.
            investWindow.lblTime.text = LuaInterface.StringBuilderCache.GetStringAndRelease(str);
        }
        else
            investWindow.lblTime.text = string.Empty;
        RefreshAfterGet();
    }

    public void Show(rallario.CSGetActiveInfoRes activeData)
    {
        // curInvestInfo must be set before any refresh, because both panels read its active_id.
        this.activeData = activeData;
        curInvestInfo = activeData.investment_info;
        if (investWindow != null)
        {
            investWindow.gameObject.SetActive(true);
            RefreshUI(activeData);
        }
        else
        {
            // Loading is asynchronous; OnLoadInvestInfo completes the setup.
            UIManager.Instance.LoadUI("UI/Prefab/ActiveInvestInfo", OnLoadInvestInfo);
        }
    }
    #endregion

    #region 私有函数
    void OnLoadInvestInfo(UIBase obj)
    {
        investWindow = obj as UIInvestInfo;
        // investModel is fetched here, before AddListener and the first refresh, both of which
        // depend on it.
        investModel = LocalStorageMgr.Instance.GetLocalData<StorageInvestRecordModel>(GoodsFactory.Types.TFire_ActiveRecords);
        AddListener();
        RefreshUI(activeData);
    }

    void AddListener()
    {
        UIEventListener.Get(investWindow.btnGo).onClick += GetDiamond;
        UIEventListener.Get(investWindow.btnRule).onClick += ShowRule;
        HttpHelper.HH.AddListener(rallario.CSCmdType.CS_GET_INVESTMENT_REWARD_RES, ShowDiamond);
        Messenger.AddListener<int, bool>("MSG_BUY_CALLBACK", Consume);
    }

    void RemoveListener()
    {
        UIEventListener.Get(investWindow.btnGo).onClick -= GetDiamond;
        UIEventListener.Get(investWindow.btnRule).onClick -= ShowRule;
        HttpHelper.HH.RemoveListener(rallario.CSCmdType.CS_GET_INVESTMENT_REWARD_RES, ShowDiamond);
        Messenger.RemoveListener<int, bool>("MSG_BUY_CALLBACK", Consume);
    }

    /// <summary>
    /// Both checks must pass: money flown for this activity at least the tier's condition, and
    /// enough diamonds to pay its cost. join_times is sent as JoinCount plus one, the same rule
    /// RefreshLeftLabel uses to pick curInvestData.
    /// </summary>
    void GetDiamond(GameObject go)
    {
        //领钻
        if (OperateCenter.Instance.MoneyFlyCount(curInvestInfo.active_id) >= curInvestData.condition && CurrencyMgr.Instance.CanCostDiamond(curInvestData.cost))
        {
            //发送领取
            rallario.CSGetInvestmentRewardReq req = new rallario.CSGetInvestmentRewardReq();
            req.active_id = curInvestInfo.active_id;
            req.join_times = OperateCenter.Instance.JoinCount(curInvestInfo.active_id) + 1;
            // The reply is handled by ShowDiamond, registered in AddListener.
            HttpHelper.HH.SendMsg(rallario.CSCmdType.CS_GET_INVESTMENT_REWARD_REQ, req, true);
        }
        else
        {
            //条件不满足，走货币购买流程
            SdkSys.Instance.RequestPop(BuyMgr.Instance.GetTruePayPoint(GameGoodsID.Diamond29), SdkSys.GetSDKPosition(SdkSys.SDKPosition.activityWindow), LevelPatternMgr.Instance.GetNormalLevelID(), 0);
        }
    }

    void ShowRule(GameObject go)
    {
        UIRuleMgr.Instance.LoadUI("活动规则", OperateCenter.Instance.GetDuringActive(rallario.EnmActiveType.EnmActiveInvestment).rule);
    }

    /// <summary>
    /// The diamond change is the net gain, reward_number minus cost: with cost 100 and reward 150,
    /// 50 diamonds are added. The local record keeps both cost and reward for this active_id, and
    /// the popup lists the full reward_number as a single diamond entry.
    /// </summary>
    void ShowDiamond(Message msg)
    {
        if (msg != null)
        {
            var activeRes = msg.Body<CSGetInvestmentRewardRes>();
            if (activeRes != null && activeRes.RetCode == 0)
            {
                CurrencyMgr.Instance.AddDiamond(activeRes.reward_number - curInvestData.cost);
                investModel.AddLocalData(activeRes.active_id, curInvestData.cost, activeRes.reward_number);

                OperateCenter.Instance.MoneyActiveModel(EnmActiveType.EnmActiveInvestment, 0, 1);

                GoodsFactory.GoodsStandard[] gds = new GoodsFactory.GoodsStandard[1];
                gds[0].GoodsID = 1111;
                gds[0].GoodsType = GoodsFactory.Types.TFire_Diamond;
                gds[0].Number = (int)activeRes.reward_number;

                // RefreshAfterGet is passed as the popup callback, so the panels update after the
                // reward is shown.
                UIRewardMgr.Instance.LoadUIByReward(gds, RefreshAfterGet, false, string.Empty, UIRewardMgr.ShowState.Get);
            }
        }
    }

    void RefreshAfterGet()
    {
        // The left panel goes first because it updates curInvestData.
        RefreshLeftLabel();
        RefreshRightGrid();
    }

    void RefreshLeftLabel()
    {
        // At a join count of 14 the finished view replaces the left panel and no tier is chosen.
        if (OperateCenter.Instance.JoinCount(curInvestInfo.active_id) == 14)
        {
            investWindow.leftObj.SetActive(false);
            investWindow.leftFinish.SetActive(true);
        }
        else
        {
            for (int i = 0; i < curInvestInfo.reward_list.Count; i++)
            {
                // Example: JoinCount 2 selects the entry with join_times 3. If no entry matches,
                // curInvestData keeps its previous value.
                if (OperateCenter.Instance.JoinCount(curInvestInfo.active_id) + 1 == curInvestInfo.reward_list[i].join_times)
                {
                    curInvestData = curInvestInfo.reward_list[i];
                    break;
                }
            }

            investWindow.lblCurCost.text = curInvestData.cost.ToString();
            investWindow.lblCurGetHighest.text = curInvestData.highest_reward.ToString();
            investWindow.lblCurNeedMoney.text = curInvestData.condition.ToString();
            // MoneyFlyCount and Diamond are cast to int, dropping fractions; Diamond goes through
            // float first.
            investWindow.lblCurCostMoney.text = ((int)OperateCenter.Instance.MoneyFlyCount(curInvestInfo.active_id)).ToString();
            investWindow.lblDiamond.text = ((int)(float)CurrencyMgr.Instance.Diamond).ToString();
        }
    }

    void RefreshRightGrid()
    {
        // The record grid stays hidden until at least one join has happened.
        if (OperateCenter.Instance.JoinCount(curInvestInfo.active_id) == 0)
        {
            investWindow.grid.gameObject.SetActive(false);
        }
        else
        {
            investWindow.grid.gameObject.SetActive(true);
            investWindow.RefreshRecords(investModel.GetLocalData(curInvestInfo.active_id));
        }
    }
    /// <summary>
    /// Acts only on a successful purchase while the window is visible, updating the diamond count
    /// and money progress that GetDiamond checks.
    /// </summary>
    void Consume(int goodID, bool result)
    {
        //钻石购买回调
        if (result && investWindow != null && investWindow.gameObject.activeSelf)
        {
            investWindow.lblDiamond.text = ((int)(float)CurrencyMgr.Instance.Diamond).ToString();
            investWindow.lblCurCostMoney.text = ((int)OperateCenter.Instance.MoneyFlyCount(curInvestInfo.active_id)).ToString();
        }
    }
    #endregion
}
