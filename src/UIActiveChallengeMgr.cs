/*
 * Singleton controller for a seven-day challenge panel with four day tabs. LoadUI records a finish
 * callback and a server timestamp, then loads the prefab unless it is already open. OnLoadUI runs
 * the callback and then Init, which turns the timestamp into a yyyyMMdd day number, wires the
 * buttons, shows day one and starts a countdown to seven days after the stored start date. Each
 * SetTask method takes that day's tasks from TaskMgr, sizes the shared pool of task views and
 * refreshes progress, toggles, locks and label colors. CloseSelf unhooks the events, stops the
 * timer and closes the window, which lets LoadUI load again.
 */
using DG.Tweening;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using Net;
using UnityEngine;

public class UIActiveChallengeMgr
{
    private static UIActiveChallengeMgr instance;

    /// <summary>
    /// Selected tab, 1 to 4; OnGetReward redraws this tab and SetBtnState switches its toggle on.
    /// </summary>
    private int curType = 1;
    public UIActiveChallenge ui;
    /// <summary>
    /// Prevents a second prefab load while the panel is open; only CloseSelf clears it.
    /// </summary>
    bool isExist;
    System.Action OnLoadFinish;
    /// <summary>
    /// Server timestamp passed to LoadUI; the countdown and GetNetDateTime use it.
    /// </summary>
    int netTime_stamp;
    /// <summary>
    /// The same moment as a yyyyMMdd integer, used for the day-difference checks.
    /// </summary>
    int netTime;

    /// <summary>
    /// Count of tasks in the shown tab whose state is Receive or Finish.
    /// </summary>
    int complateNum;


    TimeElapse timeElapse;
    /// <summary>
    /// Task views shared by all four tabs and grown on demand.
    /// </summary>
    List<UIActiveChallengeItem> TaskItemList;

    public static UIActiveChallengeMgr Instance
    {
        get
        {
            if (instance == null)
                instance = new UIActiveChallengeMgr();
            return instance;
        }
    }
    public void LoadUI(System.Action finish, int netTime_now)
    {
        OnLoadFinish = finish;
        // Updated even when the panel is already open, but netTime is derived from it only in Init
        // after a fresh load.
        netTime_stamp = netTime_now;
        if (isExist)
            return;

        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/ActiveChallenge", OnLoadUI);

        // Paired with DoInstruction in CloseSelf.
        GuideMgr.Instance.FinishInstruction();
    }

    void OnLoadUI(UIBase obj)
    {
        ui = obj as UIActiveChallenge;
        // The callback runs before Init, so at that point the window exists but has no tasks or
        // events yet.
        if (null != OnLoadFinish)
        {
            OnLoadFinish();
        }
        Init();
    }

    void Init()
    {
        DataStatistics.StatisticsActivityButton("seven_day_challenge");
        DateTime dt = UnGfx.ConvertIntDateTime(netTime_stamp);
        netTime = int.Parse(dt.ToString("yyyyMMdd"));

        TaskItemList = new List<UIActiveChallengeItem>();
        timeElapse = new TimeElapse();

        AddEvent();
        SetTaskOne();
        RefreshRedDot();
        StartCountDown();
        RefreshKeyNum();
    }
    void StartCountDown()
    {
        // The start date is stored as a yyyyMMdd string.
        var m = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_SevenDayStartTime);
        var startTime = int.Parse(m.SaveValue);
        DateTime curTime = DateTime.ParseExact(startTime.ToString(), "yyyyMMdd", null);
        string timeTemp = curTime.ToString("yyyy-MM-dd");
        // Midnight of the start day plus seven days; the countdown length is that timestamp minus
        // netTime_stamp.
        DateTime dt = Convert.ToDateTime(timeTemp).AddDays(7);
        var time = UnGfx.GenerateTimeStamp(dt);
        var testL = time - netTime_stamp;
        int testInt = (int)testL;
        timeElapse.Begin(testInt, ui.lblTime, OnCountDownFinished, 2, false, true);
    }

    public void OnCountDownFinished()
    {
        this.timeElapse.End();
        this.ui.lblTime.text = "00天00小时00分00秒";
    }

    /// <summary>
    /// SetTaskTwo, SetTaskThree and SetTaskFour repeat this body with their own TaskMgr list and
    /// tab index.
    /// </summary>
    public void SetTaskOne()
    {
        curType = 1;
        Dictionary<int, TaskEntry> dic = TaskMgr.Instance.GetActive_1thDayTaskList();
        Dictionary<int, TaskEntry>.Enumerator enumerator = dic.GetEnumerator();
        List<TaskEntry> list = new List<TaskEntry>();
        while (enumerator.MoveNext())
        {
            list.Add(enumerator.Current.Value);
        }

        // Grows the pool to the task count: 3 views and 5 tasks create Task3 and Task4; otherwise
        // views past the count are hidden.
        if (TaskItemList.Count < dic.Count)
        {
            for (int i = TaskItemList.Count; i < dic.Count; i++)
            {
                var item = ui.CreateTaskItem();
                item.gameObject.name = "Task" + i;
                TaskItemList.Add(item);
            }
        }
        else
        {
            for (int i = dic.Count; i < TaskItemList.Count; i++)
            {
                TaskItemList[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < list.Count; i++)
        {
            TaskItemList[i].RefresUI(list[i]);
            TaskItemList[i].GetRewardCall = OnGetReward;
            TaskItemList[i].doTaskCall = OnDoTask;
        }
        // Sets complateNum and the progress label from this list.
        GetFinishNum(list);
        SetBtnState();
        // Takes a zero-based index, one less than curType.
        RefreshBtnColor(0);

        // The template is hidden so that only the pooled views show before the grid is laid out
        // again.
        ui.taskItemPrefab.gameObject.SetActive(false);
        ui.grid.Reposition();
        ui.view.ResetPosition();
    }
    /// <summary>
    /// Second day: tab index 1 and curType 2.
    /// </summary>
    public void SetTaskTwo()
    {
        curType = 2;
        Dictionary<int, TaskEntry> dic = TaskMgr.Instance.GetActive_2thDayTaskList();
        Dictionary<int, TaskEntry>.Enumerator enumerator = dic.GetEnumerator();
        List<TaskEntry> list = new List<TaskEntry>();
        while (enumerator.MoveNext())
        {
            list.Add(enumerator.Current.Value);
        }

        if (TaskItemList.Count < dic.Count)
        {
            for (int i = TaskItemList.Count; i < dic.Count; i++)
            {
                var item = ui.CreateTaskItem();
                item.gameObject.name = "Task" + i;
                TaskItemList.Add(item);
            }
        }
        else
        {
            for (int i = dic.Count; i < TaskItemList.Count; i++)
            {
                TaskItemList[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < list.Count; i++)
        {
            TaskItemList[i].RefresUI(list[i]);
            TaskItemList[i].GetRewardCall = OnGetReward;
            TaskItemList[i].doTaskCall = OnDoTask;
        }
        GetFinishNum(list);
        SetBtnState();
        RefreshBtnColor(1);

        ui.taskItemPrefab.gameObject.SetActive(false);
        ui.grid.Reposition();
        ui.view.ResetPosition();
    }
    /// <summary>
    /// Third day: tab index 2 and curType 3.
    /// </summary>
    public void SetTaskThree()
    {
        curType = 3;
        Dictionary<int, TaskEntry> dic = TaskMgr.Instance.GetActive_3thDayTaskList();
        Dictionary<int, TaskEntry>.Enumerator enumerator = dic.GetEnumerator();
        List<TaskEntry> list = new List<TaskEntry>();
        while (enumerator.MoveNext())
        {
            list.Add(enumerator.Current.Value);
        }

        if (TaskItemList.Count < dic.Count)
        {
            for (int i = TaskItemList.Count; i < dic.Count; i++)
            {
                var item = ui.CreateTaskItem();
                item.gameObject.name = "Task" + i;
                TaskItemList.Add(item);
            }
        }
        else
        {
            for (int i = dic.Count; i < TaskItemList.Count; i++)
            {
                TaskItemList[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < list.Count; i++)
        {
            TaskItemList[i].RefresUI(list[i]);
            TaskItemList[i].GetRewardCall = OnGetReward;
            TaskItemList[i].doTaskCall = OnDoTask;
        }
        GetFinishNum(list);
        SetBtnState();
        RefreshBtnColor(2);

        ui.taskItemPrefab.gameObject.SetActive(false);
        ui.grid.Reposition();
        ui.view.ResetPosition();
    }
    /// <summary>
    /// Fourth day: tab index 3 and curType 4.
    /// </summary>
    public void SetTaskFour()
    {
        curType = 4;
        Dictionary<int, TaskEntry> dic = TaskMgr.Instance.GetActive_4thDayTaskList();
        Dictionary<int, TaskEntry>.Enumerator enumerator = dic.GetEnumerator();
        List<TaskEntry> list = new List<TaskEntry>();
        while (enumerator.MoveNext())
        {
            list.Add(enumerator.Current.Value);
        }

        if (TaskItemList.Count < dic.Count)
        {
            for (int i = TaskItemList.Count; i < dic.Count; i++)
            {
                var item = ui.CreateTaskItem();
                item.gameObject.name = "Task" + i;
                TaskItemList.Add(item);
            }
        }
        else
        {
            for (int i = dic.Count; i < TaskItemList.Count; i++)
            {
                TaskItemList[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < list.Count; i++)
        {
            TaskItemList[i].RefresUI(list[i]);
            TaskItemList[i].GetRewardCall = OnGetReward;
            TaskItemList[i].doTaskCall = OnDoTask;
        }
        GetFinishNum(list);
        SetBtnState();
        RefreshBtnColor(3);

        ui.taskItemPrefab.gameObject.SetActive(false);
        ui.grid.Reposition();
        ui.view.ResetPosition();
    }

    /// <summary>
    /// Receive and Finish both count as done; with states Receive, Finish and one other among 3
    /// tasks the label reads 2/3.
    /// </summary>
    void GetFinishNum(List<TaskEntry> list)
    {
        int num = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].state == TaskState.Receive || list[i].state == TaskState.Finish)
            {
                num++;
            }
        }

        complateNum = num;
        RefreshFinishNum(list.Count);
    }

    /// <summary>
    /// Passes the claim to TaskMgr, then refreshes the dots, the key count and the current tab so
    /// the entry shows its new state.
    /// </summary>
    public void OnGetReward(TaskEntry entry)
    {
        SoundMgr.Instance.PlayClip("Click");

        TaskMgr.Instance.GetTaskReawad(entry);
        RefreshRedDot();
        RefreshKeyNum();

        switch (curType)
        {
            case 1:
                SetTaskOne();
                break;
            case 2:
                SetTaskTwo();
                break;
            case 3:
                SetTaskThree();
                break;
            case 4:
                SetTaskFour();
                break;
        }
        //刷新标签红点
        if (UIGambleMgr.Instance.GetIsExist())
        {
            UIGambleMgr.Instance.TurnChallenge();
        }
    }

    public void OnDoTask(TaskEntry entry)
    {
        SoundMgr.Instance.PlayClip("Click");
        TaskMgr.Instance.DoTask(entry);
    }

    /// <summary>
    /// Added with += on every Init; RemoveEvent in CloseSelf removes them so a reload does not
    /// stack duplicate handlers.
    /// </summary>
    void AddEvent()
    {
        UIEventListener.Get(ui.btnGroup[0].gameObject).onClick += OnClickTaskOne;
        UIEventListener.Get(ui.btnGroup[1].gameObject).onClick += OnClickTaskTwo;
        UIEventListener.Get(ui.btnGroup[2].gameObject).onClick += OnClickTaskThree;
        UIEventListener.Get(ui.btnGroup[3].gameObject).onClick += OnClickTaskFour;

        UIEventListener.Get(ui.btnCancel).onClick += OnExit;
        UIEventListener.Get(ui.btnLottery).onClick += OnClickLottery;
    }

    void RemoveEvent()
    {
        UIEventListener.Get(ui.btnGroup[0].gameObject).onClick -= OnClickTaskOne;
        UIEventListener.Get(ui.btnGroup[1].gameObject).onClick -= OnClickTaskTwo;
        UIEventListener.Get(ui.btnGroup[2].gameObject).onClick -= OnClickTaskThree;
        UIEventListener.Get(ui.btnGroup[3].gameObject).onClick -= OnClickTaskFour;

        UIEventListener.Get(ui.btnCancel).onClick -= OnExit;
        UIEventListener.Get(ui.btnLottery).onClick -= OnClickLottery;
    }

    public void OnClickTaskOne(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");

        SetTaskOne();
    }
    public void OnClickTaskTwo(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");

        SetTaskTwo();
    }
    public void OnClickTaskThree(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");

        SetTaskThree();
    }
    public void OnClickTaskFour(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");

        SetTaskFour();
    }

    public void OnExit(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        CloseSelf();
    }

    public void OnClickLottery(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        DataStatistics.StatisticsActivityButton("seven_day_challenge_goto_lottery");
        // The panel closes first, and the lottery is requested only when its panel is not already
        // open.
        CloseSelf();

        if (!UIGambleMgr.Instance.GetIsExist())
        {
            RequestLottery();
        }
    }

    /// <summary>
    /// The listener is added per request and removed at the end of ReceiveLottery on every path.
    /// </summary>
    public void RequestLottery()
    {
        HttpHelper.HH.AddListener(rallario.CSCmdType.CS_GET_ACTIVEINFO_RES, ReceiveLottery);
        rallario.CSGetActiveInfoReq req = new rallario.CSGetActiveInfoReq();
        req.active_type = 10;
        HttpHelper.HH.SendMsg(rallario.CSCmdType.CS_GET_ACTIVEINFO_REQ, req, true);
    }

    public void ReceiveLottery(Message msg)
    {
        if (msg != null)
        {
            rallario.CSGetActiveInfoRes res = msg.Body<rallario.CSGetActiveInfoRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    //获取成功
                    switch (res.active_type)
                    {
                        case 10://进入转盘界面
                            // Only a reply whose active type matches the request opens
                            // UIGambleMgr, with TurnCallBack passed to it.
                            UIGambleMgr.Instance.LoadUI(TurnCallBack, msg, 1);
                            break;
                    }
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
        HttpHelper.HH.RemoveListener(rallario.CSCmdType.CS_GET_ACTIVEINFO_RES, ReceiveLottery);
    }
    private void TurnCallBack()
    {
        HallSys.Instance.CloseMainUI();
    }
    /// <summary>
    /// Exactly one toggle is on, the one matching curType.
    /// </summary>
    void SetBtnState()
    {
        ui.btnGroup[0].GetComponent<UIToggle>().Set(curType == 1, true);
        ui.btnGroup[1].GetComponent<UIToggle>().Set(curType == 2, true);
        ui.btnGroup[2].GetComponent<UIToggle>().Set(curType == 3, true);
        ui.btnGroup[3].GetComponent<UIToggle>().Set(curType == 4, true);

        RefreshBtnLock();
    }

    /// <summary>
    /// The label of the tab at btnIndex gets a separate color and the others white.
    /// </summary>
    void RefreshBtnColor(int btnIndex)
    {
        for (int i = 0; i < ui.btnGroup.Length; i++)
        {
            if (i == btnIndex)
            {
                ui.btnGroup[i].transform.Find("Label").GetComponent<UILabel>().color = new Color32(53, 35, 5, 255);
            }
            else
            {
                ui.btnGroup[i].transform.Find("Label").GetComponent<UILabel>().color = new Color32(255, 255, 255, 255);
            }
        }
    }

    public void RefreshFinishNum(int total)
    {
        ui.lblComplate.text = "挑战进度：" + complateNum + "/" + total;
    }

    /// <summary>
    /// Tab n (0-based) stays locked while DateDiffDay(netTime, startTime) is below n: a difference
    /// of 0 locks tabs 1 to 3, and a difference of 2 locks only tab 3.
    /// </summary>
    void RefreshBtnLock()
    {
        var m = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_SevenDayStartTime);
        var startTime = int.Parse(m.SaveValue);
        ui.lockGroup[0].SetActive(false);
        ui.lockGroup[1].SetActive(UnGfx.DateDiffDay(netTime, startTime) < 1);
        ui.lockGroup[2].SetActive(UnGfx.DateDiffDay(netTime, startTime) < 2);
        ui.lockGroup[3].SetActive(UnGfx.DateDiffDay(netTime, startTime) < 3);
    }

    /// <summary>
    /// A tab's dot needs a claimable reward from TaskMgr and the same unlock rule as
    /// RefreshBtnLock. The lottery dot shows when the count of item 5001 is above zero.
    /// </summary>
    void RefreshRedDot()
    {
        TaskMgr.Instance.RefreshActiveChallengeCanGet(netTime);

        var m = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_SevenDayStartTime);
        var startTime = int.Parse(m.SaveValue);
        for (int i = 0; i < ui.btnGroup.Length; i++)
        {
            ui.btnGroup[i].transform.Find("Dot").gameObject.SetActive(TaskMgr.Instance.GetActiveCanGet(i) && !(UnGfx.DateDiffDay(netTime, startTime) < i));
        }
        ui.btnLottery.transform.Find("Dot").gameObject.SetActive(ItemMgr.Instance.GetItemNum(5001) > 0);
    }

    public void RefreshKeyNum()
    {
        int num = ItemMgr.Instance.GetItemNum(5001);
        ui.lblKey.text = num.ToString() + "把";
    }

    /// <summary>
    /// Set only in Init, so a LoadUI call that returns early leaves it unchanged.
    /// </summary>
    public int GetNetTime()
    {
        return netTime;
    }

    public DateTime GetNetDateTime()
    {
        return UnGfx.ConvertIntDateTime(netTime_stamp);
    }

    /// <summary>
    /// Expects Init to have run, since RemoveEvent and timeElapse are used without checks; clearing
    /// isExist lets the next LoadUI load the prefab again.
    /// </summary>
    public void CloseSelf()
    {
        RemoveEvent();
        timeElapse.End();
        if (ui != null)
        {
            ui.Close(20);
            ui = null;
        }
        isExist = false;

        GuideMgr.Instance.DoInstruction();
    }
}
