/*
 * Keeps one shared manager that opens the achievement panel and fills it with task rows for one of
 * three task kinds: the endless, boss or master lists that TaskMgr supplies. LoadUI records the
 * kind and requests the prefab. The load callback binds the close button and builds the row list
 * for that kind. Each row's reward button calls back into OnGetReward, which claims the reward and
 * rebuilds the same list, reusing its rows. Close unbinds the button, closes the panel and clears
 * the open flag so that a later LoadUI loads the panel again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAchievementMgr
{

    /// <summary>
    /// Created on first access of Instance and kept from then on.
    /// </summary>
    private static UIAchievementMgr instance;
    public UIAchievement achievement;//成就UI
    /// <summary>
    /// Set while the panel is loading or open, so a second LoadUI does not request the prefab
    /// again; only Close clears it.
    /// </summary>
    bool isExist = false;

    //任务队列
    List<UIAchievementItem> endlessTaskItemList;
    /// <summary>
    /// One row list per task kind. Row i shows the i-th task of that kind's dictionary, and only
    /// the list matching curType is created by InitUI.
    /// </summary>
    List<UIAchievementItem> bossTaskItemList;
    List<UIAchievementItem> masterTaskItemList;

    //当前类型
    int curType = (int)TaskType.Achieve_Counlformity;
    public static UIAchievementMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIAchievementMgr();
            }
            return instance;
        }
    }

    public UIAchievementMgr()
    {


    }

    /// <summary>
    /// curType is updated before the guard, so a call while the panel is open loads nothing but
    /// makes later reward refreshes rebuild the newly given kind.
    /// </summary>
    public void LoadUI(Action finish, TaskType curMode)
    {
        curType = (int)curMode;
        if (isExist)
        {
            return;
        }
        else
        {
            isExist = true;
        }

        UIManager.Instance.LoadUI("UI/Prefab/Achievement", OnLoadAchievement);

    }

    /// <summary>
    /// Runs when UIManager has loaded the prefab; the as-cast yields null if the loaded object is
    /// not a UIAchievement.
    /// </summary>
    void OnLoadAchievement(UIBase obj)
    {
        achievement = obj as UIAchievement;
        InitUI();
    }

    //初始化UI
    void InitUI()
    {
        // Close removes this binding, so each load and close pair adds and removes one handler.
        AddEvent();
        if (curType == (int)TaskType.Achieve_Counlformity)
        {
            // A new list is made on each load, so rows from an earlier panel are not reused; the
            // grow-or-hide step in the Set methods matters for refreshes after a reward on the
            // same panel.
            endlessTaskItemList = new List<UIAchievementItem>();
            SetEndlessTask();
        }
        else if (curType == (int)TaskType.NewTask_Boss)
        {
            bossTaskItemList = new List<UIAchievementItem>();
            SetBossTask();
        }else if(curType  == (int)TaskType.Achieve_Master)
        {
            masterTaskItemList = new List<UIAchievementItem>();
            SetMasterTask();
        }

    }
    //增加大师任务
    void SetMasterTask()
    {
        Dictionary<int, TaskEntry> taskDic = TaskMgr.Instance.GetMasterShowAchieveList();
        Dictionary<int, TaskEntry>.Enumerator direct = taskDic.GetEnumerator();
        // Rows are filled in the dictionary's enumeration order, so a row's position follows that
        // order rather than the task keys.
        List<TaskEntry> tlist = new List<TaskEntry>();
        while (direct.MoveNext())
        {
            tlist.Add(direct.Current.Value);
        }
        // Example: with 3 rows and 5 tasks, rows Task3 and Task4 are created; with 5 rows and 2
        // tasks, rows 2 to 4 are hidden rather than destroyed.
        if (masterTaskItemList.Count < taskDic.Count)
        {
            //增加
            for (int i = masterTaskItemList.Count; i < taskDic.Count; i++)
            {
                UIAchievementItem go = achievement.CreateAchieveTaskItem();
                go.gameObject.name = "Task" + i;
                masterTaskItemList.Add(go);
            }
        }
        else
        {
            //隐藏多余的对象
            for (int j = taskDic.Count; j < masterTaskItemList.Count; j++)
            {
                masterTaskItemList[j].gameObject.SetActive(false);
            }
        }

        //刷新列表
        for (int i = 0; i < tlist.Count; i++)
        {
            masterTaskItemList[i].RefresUI(tlist[i]);
            masterTaskItemList[i].GetRewardCall = OnGetReward;
        }
        //隐藏预制体
        achievement.taskItemPrafab.gameObject.SetActive(false);
        // The template is hidden first, then the grid re-lays out its rows and the scroll view is
        // moved back to its start.
        achievement.taskGrid.Reposition();
        achievement.svTask.ResetPosition();
    }

    void CloseThis(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        Close();
    }

    /// <summary>
    /// 卸载UI
    /// </summary>
    public void Close()
    {
        // With no panel loaded, only the open flag is cleared.
        if (achievement != null)
        {
            RemoveEvent();
            achievement.Close(20f);
            achievement = null;
        }
        isExist = false;

    }

    void AddEvent()
    {
        UIEventListener.Get(achievement.btnClose.gameObject).onClick += CloseThis;
    }

    void RemoveEvent()
    {
        UIEventListener.Get(achievement.btnClose.gameObject).onClick -= CloseThis;
    }

    //设置无尽任务内容
    public void SetEndlessTask()
    {
        // Same grow, hide and refresh steps as SetMasterTask, applied to the endless list and its
        // rows.
        Dictionary<int, TaskEntry> taskDic = TaskMgr.Instance.GetEndlessShowAchieveList();
        Dictionary<int, TaskEntry>.Enumerator direct = taskDic.GetEnumerator();
        List<TaskEntry> tlist = new List<TaskEntry>();
        while (direct.MoveNext())
        {
            tlist.Add(direct.Current.Value);
        }
        if (endlessTaskItemList.Count < taskDic.Count)
        {
            //增加
            for (int i = endlessTaskItemList.Count; i < taskDic.Count; i++)
            {
                UIAchievementItem go = achievement.CreateAchieveTaskItem();
                go.gameObject.name = "Task" + i;
                endlessTaskItemList.Add(go);
            }
        }
        else
        {
            //隐藏多余的对象
            for (int j = taskDic.Count; j < endlessTaskItemList.Count; j++)
            {
                endlessTaskItemList[j].gameObject.SetActive(false);
            }
        }

        //刷新列表
        for (int i = 0; i < tlist.Count; i++)
        {
            endlessTaskItemList[i].RefresUI(tlist[i]);
            endlessTaskItemList[i].GetRewardCall = OnGetReward;
        }
        //隐藏预制体
        achievement.taskItemPrafab.gameObject.SetActive(false);
        achievement.taskGrid.Reposition();
        achievement.svTask.ResetPosition();
    }

    //设置Boss任务内容
    public void SetBossTask()
    {
        // Same steps again for boss tasks; bossTaskItemList must already have been created by
        // InitUI.
        Dictionary<int, TaskEntry> taskDic = TaskMgr.Instance.GetBossShowAchieveList();
        Dictionary<int, TaskEntry>.Enumerator direct = taskDic.GetEnumerator();
        List<TaskEntry> tlist = new List<TaskEntry>();
        while (direct.MoveNext())
        {
            tlist.Add(direct.Current.Value);
        }
        if (bossTaskItemList.Count < taskDic.Count)
        {
            //增加
            for (int i = bossTaskItemList.Count; i < taskDic.Count; i++)
            {
                UIAchievementItem go = achievement.CreateAchieveTaskItem();
                go.gameObject.name = "Task" + i;
                bossTaskItemList.Add(go);
            }
        }
        else
        {
            //隐藏多余的对象
            for (int j = taskDic.Count; j < bossTaskItemList.Count; j++)
            {
                bossTaskItemList[j].gameObject.SetActive(false);
            }
        }

        //刷新列表
        for (int i = 0; i < tlist.Count; i++)
        {
            bossTaskItemList[i].RefresUI(tlist[i]);
            bossTaskItemList[i].GetRewardCall = OnGetReward;
        }
        //隐藏预制体
        achievement.taskItemPrafab.gameObject.SetActive(false);
        achievement.taskGrid.Reposition();
        achievement.svTask.ResetPosition();
    }

    /// <summary>
    /// Claims the reward first, then rebuilds the current kind's list so the rows show the new
    /// state. Only the master kind also asks UIPVPMgr to refresh its red dot.
    /// </summary>
    void OnGetReward(TaskEntry entry)
    {
        SoundMgr.Instance.PlayClip("Click");
        TaskMgr.Instance.GetRewardGoods(entry);
        if(curType == (int)TaskType.Achieve_Counlformity)
        {
            SetEndlessTask();
        }
        else if (curType == (int)TaskType.NewTask_Boss)
        {
            SetBossTask();
        }else if(curType == (int)TaskType.Achieve_Master)
        {
            SetMasterTask();
            UIPVPMgr.Instance.RefreshMasterRedDot();
        }
    }
}
