/*
 * Drives the task screen. LoadUI asks the UI manager for the prefab once, and the load callback
 * stores the view, runs the caller's callback, builds the lists and broadcasts that loading
 * finished. The screen switches between a main tab and a daily tab, and each redraw pulls the
 * current task dictionaries from TaskMgr and reuses or creates item rows. Clicks on daily activity
 * boxes and on the two weekly boxes all go to ClickTextureBox, which previews, claims through
 * TaskMgr and redraws box states. CloseSelf removes the handlers InitUI added and drops the view,
 * so the two must stay paired.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务界面管理
/// </summary>
public class UIJobsMgr
{
    private static UIJobsMgr instance = null;
    public static UIJobsMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIJobsMgr();
            }
            return instance;
        }
    }

    public UIJobs jobs;
    /// <summary>
    /// True from the load request until CloseSelf, so repeated LoadUI calls don't load a second
    /// copy.
    /// </summary>
    private bool isExist;
    private Action OnLoadFinish;
    private List<UIJobsItem> mainListItemList;
    private List<UIJobsItem> dayListItemList;
    // 当前显示的任务类型 1:主线 2:每日
    private int curType = 1;

    // 每日活跃度上限
    private const int MaxDailyActive = 120;
    // 每周活跃度上限
    private const int MaxWeeklyActive = 720;

    public void LoadUI(Action finish)
    {
        // The callback is replaced even when the early return below skips loading, so it only runs
        // if a load is still pending.
        OnLoadFinish = finish;
        if (isExist)
        {
            return;
        }
        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/Jobs", new Action<UIBase>(OnLoadUIJobs));
    }

    public void CloseSelf()
    {
        // RemoveEvent reads jobs, so it must run before jobs is cleared.
        RemoveEvent();
        if (jobs != null)
        {
            jobs.Close(20f);
            jobs = null;
        }
        isExist = false;
    }

    private void OnLoadUIJobs(UIBase obj)
    {
        // jobs becomes null when the loaded object is not a UIJobs.
        jobs = obj as UIJobs;
        if (OnLoadFinish != null)
        {
            // The caller's callback runs before the item lists and handlers are set up.
            OnLoadFinish();
        }
        InitUI();
        Messenger.Broadcast<string>("MSG_LOAD_TASK_FINISH", "MSG_LOAD_TASK_FINISH");
    }

    public void InitUI()
    {
        jobs.top.Awake();
        jobs.top.SetReturn(new Action(ReturnMain));
        // Fresh lists on every open, so rows from an earlier opening are not reused.
        mainListItemList = new List<UIJobsItem>();
        dayListItemList = new List<UIJobsItem>();
        AddEvent();

        // 引导未完成时只显示主线任务
        if (GuideMgr.Instance.guideStartType != GuideMgr.GuideStartType.Finish)
        {
            SetMainTask();
            jobs.btnMain.GetComponent<UIToggle>().Set(true, true);
            return;
        }

        // The main tab opens only when main has claimable tasks and daily has none; otherwise,
        // including when neither has any, the daily tab opens. The guide branch above returns
        // before the weekly boxes are refreshed.
        if (TaskMgr.Instance.mainCanget > 0 && TaskMgr.Instance.dailyCanget <= 0)
        {
            SetMainTask();
            jobs.btnMain.GetComponent<UIToggle>().Set(true, true);
        }
        else
        {
            SetDayTask();
            jobs.btnDay.GetComponent<UIToggle>().Set(true, true);
        }
        RefreshWeeklyActiveReward();
    }

    public void ReturnMain()
    {
        CloseSelf();
        UIRewardMgr.Instance.Close();
        HallSys.Instance.ShowMainUI(true);
    }

    private void AddEvent()
    {
        // The same click handler serves both weekly boxes and every daily box; ClickTextureBox
        // tells them apart by the sender.
        UIEventListener.Get(jobs.btnMain).onClick += new UIEventListener.VoidDelegate(ShowMainTask);
        UIEventListener.Get(jobs.btnDay).onClick += new UIEventListener.VoidDelegate(ShowDayTask);
        UIEventListener.Get(jobs.box1Texture.gameObject).onClick += new UIEventListener.VoidDelegate(ClickTextureBox);
        UIEventListener.Get(jobs.box2Texture.gameObject).onClick += new UIEventListener.VoidDelegate(ClickTextureBox);
        for (int i = 0; i < jobs.boxs.Length; i++)
        {
            UIEventListener.Get(jobs.boxs[i].gameObject).onClick += new UIEventListener.VoidDelegate(ClickTextureBox);
        }
        Messenger.AddListener("MSG_UP_TASK_UI", new Callback(UpDataUI));
        TaskMgr.Instance.AddTimeResListener();
    }

    private void RemoveEvent()
    {
        // Removing with new delegate objects works because C# delegates compare equal by target
        // and method.
        UIEventListener.Get(jobs.btnMain).onClick -= new UIEventListener.VoidDelegate(ShowMainTask);
        UIEventListener.Get(jobs.btnDay).onClick -= new UIEventListener.VoidDelegate(ShowDayTask);
        UIEventListener.Get(jobs.box1Texture.gameObject).onClick -= new UIEventListener.VoidDelegate(ClickTextureBox);
        UIEventListener.Get(jobs.box2Texture.gameObject).onClick -= new UIEventListener.VoidDelegate(ClickTextureBox);
        for (int i = 0; i < jobs.boxs.Length; i++)
        {
            UIEventListener.Get(jobs.boxs[i].gameObject).onClick -= new UIEventListener.VoidDelegate(ClickTextureBox);
        }
        Messenger.RemoveListener("MSG_UP_TASK_UI", new Callback(UpDataUI));
        TaskMgr.Instance.RemoveTimeResListener();
    }

    /// <summary>
    /// 按任务列表刷新条目，不足时创建，多余时隐藏
    /// </summary>
    private void FillTaskItems(List<UIJobsItem> itemList, Dictionary<int, TaskEntry> taskDict, bool isMain)
    {
        // Rows follow the dictionary's enumeration order.
        List<TaskEntry> tasks = new List<TaskEntry>(taskDict.Values);
        // E.g. 3 rows and 5 tasks creates rows 3 and 4 (named Main3, Main4 or Day3, Day4); 5 rows
        // and 3 tasks hides rows 3 and 4.
        if (itemList.Count < taskDict.Count)
        {
            for (int i = itemList.Count; i < taskDict.Count; i++)
            {
                UIJobsItem item = isMain ? jobs.CreateMainJosItem() : jobs.CreateDailyJosItem();
                item.gameObject.name = (isMain ? "Main" : "Day") + i;
                itemList.Add(item);
            }
        }
        else
        {
            for (int i = taskDict.Count; i < itemList.Count; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < tasks.Count; i++)
        {
            itemList[i].gameObject.SetActive(true);
            itemList[i].RefresUI(tasks[i]);
            // Callbacks are assigned, not added, so refilling doesn't stack handlers.
            itemList[i].GetRewardCall = new UIJobsItem.DelegateGetReward(OnGetReward);
            itemList[i].doTaskCall = new UIJobsItem.DelegateDotask(OnDoTask);
        }
    }

    private void SetMainTask()
    {
        curType = 1;
        FillTaskItems(mainListItemList, TaskMgr.Instance.GetMainShowTaskList(), true);

        jobs.btnDay.GetComponent<UIToggle>().Set(false, true);
        jobs.btnMain.GetComponent<UIToggle>().Set(true, true);
        jobs.active.SetActive(false);
        jobs.weeklyActive.SetActive(false);
        jobs.dayObject.SetActive(false);
        jobs.mainObject.SetActive(true);
        jobs.jobsItemPrefab.gameObject.SetActive(false);
        jobs.mainGrid.Reposition();
    }

    private void ShowMainTask(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        SetMainTask();
    }

    private void SetDayTask()
    {
        curType = 2;
        FillTaskItems(dayListItemList, TaskMgr.Instance.GetDailyShowTaskList(), false);

        jobs.btnDay.GetComponent<UIToggle>().Set(true, true);
        jobs.btnMain.GetComponent<UIToggle>().Set(false, true);
        ShowActive();
        ShowWeeklyActive();
        jobs.weeklyActive.SetActive(true);
        jobs.active.SetActive(true);
        jobs.dayObject.SetActive(true);
        jobs.mainObject.SetActive(false);
        jobs.jobsItemPrefab.gameObject.SetActive(false);
        jobs.dayGrid.Reposition();
        jobs.dayScrollView.ResetPosition();
    }

    private void ShowDayTask(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        SetDayTask();
    }

    private void OnGetReward(TaskEntry entry)
    {
        SoundMgr.Instance.PlayClip("Click");
        TaskMgr.Instance.GetTaskReawad(entry);
        Messenger.Broadcast("MSG_DATA_UPDATE");
        // Redraws the tab shown at the time of the claim so the claimed row and counts update.
        if (curType == 1)
        {
            SetMainTask();
        }
        else
        {
            SetDayTask();
        }
    }

    private void OnDoTask(TaskEntry entry)
    {
        SoundMgr.Instance.PlayClip("Click");
        TaskMgr.Instance.DoTask(entry);
    }

    private void ShowActive()
    {
        int active = TaskMgr.Instance.GetActive();
        // Clamped before display, e.g. 150 shows 120 with the slider full, and 60 puts the slider
        // at 0.5.
        if (active > MaxDailyActive)
        {
            active = MaxDailyActive;
        }
        jobs.lblActive.text = active.ToString();
        jobs.slide.value = (float)active / MaxDailyActive;
    }

    private void ShowWeeklyActive()
    {
        int weeklyActive = TaskMgr.Instance.GetWeeklyActiveValue();
        // E.g. 360 of the 720 cap puts the slider at 0.5.
        if (weeklyActive > MaxWeeklyActive)
        {
            weeklyActive = MaxWeeklyActive;
        }
        jobs.lblWeeklyActive.text = weeklyActive.ToString();
        jobs.weeklySlider.value = (float)weeklyActive / MaxWeeklyActive;
    }

    public void UpDataUI()
    {
        if (jobs != null)
        {
            // The tab is chosen from the toggle state rather than curType.
            if (jobs.btnMain.GetComponent<UIToggle>().value)
            {
                SetMainTask();
            }
            else
            {
                SetDayTask();
            }
        }
    }

    public void ClickTextureBox(GameObject go)
    {
        // The preview runs first; then a claimable daily box is claimed, all daily boxes are
        // redrawn and the weekly claim is tried.
        ShowActiveReward(go);
        for (int i = 0; i < jobs.boxs.Length; i++)
        {
            if (go == jobs.boxs[i].gameObject && jobs.boxs[i].curState == BoxState.CanGet)
            {
                // TaskMgr gets the 1-based box number, so boxs[0] claims reward 1.
                TaskMgr.Instance.GetActiveReward(i + 1);
                jobs.boxs[i].SetState(BoxState.Finish);
            }
        }

        List<Inactive> inactiveList = TaskMgr.Instance.GetInactiveList();
        jobs.UpdataBoxState(inactiveList, (int)TaskMgr.Instance.ActiveValue, (int)TaskMgr.Instance.ActiveGetTimes);

        if (go == jobs.box1Texture.gameObject)
        {
            GetWeeklyBoxReward(0);
        }
        else if (go == jobs.box2Texture.gameObject)
        {
            GetWeeklyBoxReward(1);
        }
    }

    /// <summary>
    /// 领取周活跃度宝箱
    /// </summary>
    /// <param name="index">周宝箱下标</param>
    private void GetWeeklyBoxReward(int index)
    {
        // Both values are converted to plain ints through their text form.
        int weeklyValue = int.Parse(TaskMgr.Instance.WeeklyActiveValue.ToString());
        int getTimes = int.Parse(TaskMgr.Instance.WeeklyActiveGetTimes.ToString());
        List<WeeklyActive> weeklyList = TaskMgr.Instance.GetWeeklyActiveList();

        int boxFlag = index + 1;
        // rewardFlag stays at getTimes unless the weekly value reaches this box's threshold.
        int rewardFlag = getTimes;
        if (weeklyValue >= weeklyList[index].weeklyActive)
        {
            rewardFlag = boxFlag;
        }
        // E.g. index 1, getTimes 0, threshold reached: rewardFlag 2 differs from 0, getTimes is
        // neither 2 nor 3, so reward 2 is claimed; with getTimes already 2 nothing is claimed.
        if (rewardFlag != getTimes && getTimes != boxFlag && getTimes != 3)
        {
            TaskMgr.Instance.GetWeeklyActiveReward(rewardFlag);
        }
        jobs.UpdataWeeklyBoxState(weeklyList, (int)TaskMgr.Instance.WeeklyActiveValue, (int)TaskMgr.Instance.WeeklyActiveGetTimes);
    }

    public void RefreshWeeklyActiveReward()
    {
        List<WeeklyActive> weeklyList = TaskMgr.Instance.GetWeeklyActiveList();
        jobs.UpdataWeeklyBoxState(weeklyList, (int)TaskMgr.Instance.WeeklyActiveValue, (int)TaskMgr.Instance.WeeklyActiveGetTimes);
    }

    public void ShowActiveReward(GameObject go)
    {
        int weeklyValue = int.Parse(TaskMgr.Instance.WeeklyActiveValue.ToString());
        for (int i = 0; i < jobs.boxs.Length; i++)
        {
            // Only boxes whose state has integer value 0 show the reward preview.
            if (go == jobs.boxs[i].gameObject && (int)jobs.boxs[i].curState == 0)
            {
                Inactive config = jobs.boxs[i].config;
                Reward reward = DataCenter.Instance.RewardDB[config.rewardId];
                UIRewardMgr.Instance.LoadUIByReward(reward, false, "达到" + config.inactive + "活跃度可获得以下奖励", UIRewardMgr.ShowState.ViewReward);
            }
        }

        if (go == jobs.box1Texture.gameObject)
        {
            ShowWeeklyRewardTip(0, weeklyValue);
        }
        else if (go == jobs.box2Texture.gameObject)
        {
            ShowWeeklyRewardTip(1, weeklyValue);
        }
    }

    /// <summary>
    /// 周活跃度未达到时预览周宝箱奖励
    /// </summary>
    private void ShowWeeklyRewardTip(int index, int weeklyValue)
    {
        List<WeeklyActive> weeklyList = TaskMgr.Instance.GetWeeklyActiveList();
        WeeklyActive weekly = weeklyList[index];
        // The preview appears only while the weekly value is below this box's threshold.
        if (weeklyValue < weekly.weeklyActive)
        {
            Reward reward = DataCenter.Instance.RewardDB[weekly.rewardId];
            UIRewardMgr.Instance.LoadUIByReward(reward, false, "达到" + weekly.weeklyActive + "周活跃度可获得以下奖励", UIRewardMgr.ShowState.ViewReward);
        }
    }
}
