using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 任务管理：每日、主线、成就（无尽、Boss、大师）与七日挑战任务。任务进度是按完成条件
/// （MissionConfig.missionComplete）计数的游戏变量，由战斗与养成的消息推进；领取每日任务奖励增加活跃度。
/// 每日任务与日活跃度每天重置，周活跃度每周一重置。
/// </summary>
public class TaskMgr
{
    // 由消息推进的完成条件（MissionConfig.missionComplete 的取值）
    const int PassLevel = 2;        // 通关普通关卡次数
    const int KillEnemy = 3;        // 击杀敌人数
    const int HeadShot = 4;         // 爆头击杀数
    const int BuyGun = 5;           // 获得枪械次数
    const int StrengthenGun = 6;    // 枪械升级次数
    const int RisingGun = 7;        // 枪械升阶次数
    const int PVPBattle = 8;        // PVP 对战次数
    const int GuardBattle = 9;      // 保卫关次数
    const int DriveVehicler = 10;   // 驾驶载具次数
    const int PlayerLevel = 11;     // 角色等级
    const int BossChallenge = 14;   // Boss 挑战次数
    const int PVPGrade = 15;        // 达到的 PVP 段位

    static TaskMgr m_Instance;

    /// <summary>
    /// Created on first access; Init must still run before counters or tasks are used.
    /// </summary>
    public static TaskMgr Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new TaskMgr();
            }
            return m_Instance;
        }
    }

    Dictionary<int, TaskEntry> allTasks = new Dictionary<int, TaskEntry>();
    StorageTaskStateModel taskStateModel;
    StorageModel activeModel;
    StorageModel activeGetTimesModel;
    StorageModel weeklyActiveModel;
    StorageModel weeklyGetTimesModel;
    StorageModel taskTimeModel;
    bool isInit;

    public ObscuredInt ActiveValue;             // 日活跃度
    public ObscuredInt ActiveGetTimes;          // 最近领取的日活跃宝箱（从 1 起）
    public ObscuredInt WeeklyActiveValue;       // 周活跃度
    public ObscuredInt WeeklyActiveGetTimes;    // 周宝箱：0 未领，1 领了第一个，2 领了第二个，3 都领了

    // 可领取奖励的任务数
    public int canGetCount;     // 主线与每日
    public int mainCanget;
    public int dailyCanget;
    public int endlessCanget;
    public int bossCanget;
    int masterCanget;
    int[] activeCanGet = new int[4];
    int activeNetTime;

    public void Init()
    {
        // Init adds the message listeners and nothing removes them, so a second run would
        // subscribe twice and count every event double.
        if (isInit)
        {
            return;
        }
        isInit = true;
        taskStateModel = LocalStorageMgr.Instance.GetLocalData<StorageTaskStateModel>(GoodsFactory.Types.TFire_TaskState);
        activeModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_Active);
        activeGetTimesModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_ActiveGetTimes);
        weeklyActiveModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_WeeklyActive);
        weeklyGetTimesModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_WeekliActiveGetTimes);
        taskTimeModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_TaskTime);
        ActiveValue = ReadInt(activeModel);
        ActiveGetTimes = ReadInt(activeGetTimesModel);
        WeeklyActiveValue = ReadInt(weeklyActiveModel);
        WeeklyActiveGetTimes = ReadInt(weeklyGetTimesModel);

        List<MissionConfig> configs = DataCenter.Instance.MissionConfigDB.GetAllList();
        for (int i = 0; i < configs.Count; i++)
        {
            // Keyed by config id; a repeated id keeps only the last entry.
            allTasks[configs[i].id] = new TaskEntry(configs[i].id, configs[i], taskStateModel);
        }

        Messenger.AddListener<LevelType, int>("MSG_BATTLE_VICTORY", OnBattleVictory);
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", OnEnemyDeath);
        Messenger.AddListener<GunData>("MSG_BUY_WEAPON", OnBuyWeapon);
        Messenger.AddListener<int, GunData, int>("MSG_STRENGTHEN_WEAPON", OnStrengthenWeapon);
        Messenger.AddListener("MSG_PVP_BATTLE_FINISH", OnPVPBattleFinish);
        Messenger.AddListener("MSG_GUARD_BATTLE_FINISH", OnGuardBattleFinish);
        Messenger.AddListener<bool>("MSG_DRIVE_VEHICLER", OnDriveVehicler);
        Messenger.AddListener<int>("MSG_UPDATA_LEVEL", OnUpdataLevel);

        // The date check runs after the entries exist because it resets daily entries; the recount
        // then sees the reset state.
        DectDailyTask();
        RefreshCanGet();
    }

    static int ReadInt(StorageModel model)
    {
        // A missing or empty value reads as 0; any other non-numeric text throws.
        return string.IsNullOrEmpty(model.SaveValue) ? 0 : int.Parse(model.SaveValue);
    }

    static void Write(StorageModel model, int value)
    {
        model.SaveValue = value.ToString();
        model.Save();
    }

    #region 进度
    /// <summary>
    /// The key is the GameVarType member name; a number with no matching member becomes its digits,
    /// so 99 gives "99".
    /// </summary>
    static string GetKey(int type)
    {
        // 与 TaskEntry 相同的键：完成条件的 GameVarType 名字
        return ((GameVarType)type).ToString();
    }

    public int GetTaskTypeDate(int type)
    {
        return GameVar.GetSafeGvar(GetKey(type), 0).Integer;
    }

    public void AddMissionTypeDate(GameVarType type, int num = 1)
    {
        AddMissionTypeDate((int)type, num);
    }

    public void AddMissionTypeDate(int type, int num)
    {
        SetMissionTypeDate(type, GetTaskTypeDate(type) + num);
    }

    /// <summary>
    /// 写入计数，进行中的同条件任务随之更新，达到目标即完成
    /// </summary>
    public void SetMissionTypeDate(int type, int value)
    {
        // The counter is written for every condition type. Only Doing tasks are updated now; other
        // tasks read the counter later, when they start (see TrriggerNextTask).
        GameVar.GetSafeGvar(GetKey(type), 0).Integer = value;
        foreach (TaskEntry entry in allTasks.Values)
        {
            if (entry.missionCompeleteType == type && entry.state == TaskState.Doing)
            {
                entry.SetMissionCompeleteValue(value);
            }
        }
        // Broadcast on every write, even when no task changed.
        Messenger.Broadcast("MSG_UP_TASK_UI");
    }

    /// <summary>
    /// 任务完成时由 TaskEntry 调用
    /// </summary>
    public void AddGetCount(TaskEntry entry)
    {
        // Recounts everything instead of adjusting the count by one.
        RefreshCanGet();
    }

    public void AddSubCanGet(TaskEntry entry)
    {
        RefreshCanGet();
    }

    /// <summary>
    /// 开启以完成任务为前置的后续任务；已有的计数够了就直接完成
    /// </summary>
    public void TrriggerNextTask(TaskEntry entry)
    {
        foreach (TaskEntry next in allTasks.Values)
        {
            // Every inactive task whose preid is this task starts, so one task can unlock several.
            if (next.missionConfig.preid == entry.taskId && next.state == TaskState.Inactive)
            {
                next.StartEntry();
                // Counts gathered while the follower was inactive can complete it at once. For
                // example, 50 kills already counted against a target of 30 finishes it on start.
                int value = next.GetMissionCompeleteValue();
                if (value >= next.missionConfig.missionCompleteNum)
                {
                    next.SetMissionCompeleteValue(value);
                }
            }
        }
    }

    void RefreshCanGet()
    {
        // Counts are rebuilt from zero on every call, so repeated calls never double-count.
        mainCanget = dailyCanget = endlessCanget = bossCanget = masterCanget = 0;
        int startTime = 0;
        // Until a server date is given, startTime stays 0 and every finished seven-day task counts
        // as claimable.
        if (activeNetTime > 0)
        {
            int.TryParse(LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_SevenDayStartTime).SaveValue, out startTime);
        }
        for (int i = 0; i < activeCanGet.Length; i++)
        {
            activeCanGet[i] = 0;
        }
        foreach (TaskEntry entry in allTasks.Values)
        {
            if (entry.state != TaskState.Finish)
            {
                continue;
            }
            switch (entry.taskType)
            {
                case TaskType.Daily:
                    dailyCanget++;
                    break;
                case TaskType.Main:
                    mainCanget++;
                    break;
                case TaskType.Endless:
                    endlessCanget++;
                    break;
                case TaskType.Boss:
                    bossCanget++;
                    break;
                case TaskType.Master:
                    masterCanget++;
                    break;
                case TaskType.Active_1thDay:
                case TaskType.Active_2thDay:
                case TaskType.Active_3thDay:
                case TaskType.Active_4thDay:
                    // 七日挑战：未解锁的天不算
                    int day = entry.taskType - TaskType.Active_1thDay;
                    // day is 0 for Active_1thDay up to 3 for Active_4thDay. Day 2 counts once the
                    // server date is at least two calendar days after the start date. Both values
                    // must be yyyyMMdd numbers, or DateDiffDay throws.
                    if (startTime <= 0 || UnGfx.DateDiffDay(activeNetTime, startTime) >= day)
                    {
                        activeCanGet[day]++;
                    }
                    break;
            }
        }
        // Only main and daily tasks enter the total; achievement and seven-day counts are kept
        // apart.
        canGetCount = mainCanget + dailyCanget;
    }
    #endregion

    #region 游戏事件
    void OnBattleVictory(LevelType type, int levelID)
    {
        if (type == LevelType.Level_Normal_Type)
        {
            AddMissionTypeDate(PassLevel, 1);
        }
    }

    void OnEnemyDeath(Agent agent, AgentActionDeath death)
    {
        AddMissionTypeDate(KillEnemy, 1);
        if (death.BodyPart == BodyPart.Head)
        {
            AddMissionTypeDate(HeadShot, 1);
        }
    }

    void OnBuyWeapon(GunData data)
    {
        AddMissionTypeDate(BuyGun, 1);
    }

    /// <summary>
    /// type 1 为升级，2 为升阶；num 为提升的级数
    /// </summary>
    void OnStrengthenWeapon(int type, GunData data, int num)
    {
        // Any type other than 1 counts as an advancement.
        AddMissionTypeDate(type == 1 ? StrengthenGun : RisingGun, num);
    }

    void OnPVPBattleFinish()
    {
        AddMissionTypeDate(PVPBattle, 1);
    }

    void OnGuardBattleFinish()
    {
        AddMissionTypeDate(GuardBattle, 1);
    }

    void OnDriveVehicler(bool isDrive)
    {
        if (isDrive)
        {
            AddMissionTypeDate(DriveVehicler, 1);
        }
    }

    void OnUpdataLevel(int level)
    {
        // The level is a high-water mark: it is set, not added, and only when higher. PVPGrade
        // below works the same way.
        if (level > GetTaskTypeDate(PlayerLevel))
        {
            SetMissionTypeDate(PlayerLevel, level);
        }
    }

    public void On_Challenge_Finish()
    {
        AddMissionTypeDate(BossChallenge, 1);
    }

    public void On_Up_Dan_Grading(int gradID)
    {
        if (gradID > GetTaskTypeDate(PVPGrade))
        {
            SetMissionTypeDate(PVPGrade, gradID);
        }
    }

    /// <summary>
    /// 购买 VIP 后，进行中的 VIP 任务立即完成
    /// </summary>
    public void BuyVipGift()
    {
        foreach (TaskEntry entry in allTasks.Values)
        {
            // Set straight to Finish without checking the count target; the recount runs once
            // after the loop.
            if (entry.missionCompeleteType == (int)GameVarType.OneListen && entry.state == TaskState.Doing)
            {
                entry.SetTaskState(TaskState.Finish);
                entry.InitCompeleteDegreed();
            }
        }
        RefreshCanGet();
        Messenger.Broadcast("MSG_UP_TASK_UI");
    }
    #endregion

    #region 每日、每周重置
    /// <summary>
    /// 按本地日期检查是否跨天
    /// </summary>
    public void DectDailyTask()
    {
        CheckDate(DateTime.Now);
    }

    /// <summary>
    /// 任务界面打开期间，按服务器时间检查是否跨天
    /// </summary>
    public void AddTimeResListener()
    {
        Net.HttpHelper.HH.AddListener(rallario.CSCmdType.GET_SERVER_TIME_RES, OnServerTimeRes);
    }

    public void RemoveTimeResListener()
    {
        Net.HttpHelper.HH.RemoveListener(rallario.CSCmdType.GET_SERVER_TIME_RES, OnServerTimeRes);
    }

    void OnServerTimeRes(Net.Message msg)
    {
        if (msg != null)
        {
            rallario.GetServerTimeRes res = msg.Body<rallario.GetServerTimeRes>();
            if (res != null && res.RetCode == 0)
            {
                // Server seconds are converted to local time, so the day boundary is local
                // midnight with either clock.
                CheckDate(UnGfx.ConvertIntDateTime(res.cur_timestamp_ins));
            }
        }
    }

    /// <summary>
    /// 日期晚于上次记录时重置每日任务，跨周时再重置周活跃；第一次只记录日期
    /// </summary>
    void CheckDate(DateTime now)
    {
        // A yyyyMMdd number makes numeric order match calendar order.
        int today = int.Parse(now.ToString("yyyyMMdd"));
        int last = ReadInt(taskTimeModel);
        // A clock set back, or a second check on the same day, changes nothing.
        if (today <= last)
        {
            return;
        }
        // The new date is stored before resetting, so the reset runs once per new day.
        Write(taskTimeModel, today);
        // No recorded date means first run: the date is stored but nothing is reset.
        if (last == 0)
        {
            return;
        }
        foreach (TaskEntry entry in allTasks.Values)
        {
            if (entry.taskType == TaskType.Daily)
            {
                entry.ResetTask(this);
            }
        }
        ActiveValue = 0;
        ActiveGetTimes = 0;
        Write(activeModel, 0);
        Write(activeGetTimesModel, 0);
        DateTime lastDate = DateTime.ParseExact(last.ToString(), "yyyyMMdd", null);
        // The weekly values reset only when the new date falls in a different Monday-based week
        // than the last one.
        if (WeekStart(now) != WeekStart(lastDate))
        {
            WeeklyActiveValue = 0;
            WeeklyActiveGetTimes = 0;
            Write(weeklyActiveModel, 0);
            Write(weeklyGetTimesModel, 0);
        }
        RefreshCanGet();
        Messenger.Broadcast("MSG_UP_TASK_UI");
    }

    static DateTime WeekStart(DateTime date)
    {
        // DayOfWeek counts Sunday as 0, so (0+6)%7 = 6 steps a Sunday back to Monday, and Monday
        // gives 0.
        return date.Date.AddDays(-(((int)date.DayOfWeek + 6) % 7));
    }
    #endregion

    #region 领奖
    /// <summary>
    /// 领取完成任务的奖励；每日任务同时增加日、周活跃度
    /// </summary>
    public void GetTaskReawad(TaskEntry entry)
    {
        // Only a Finish task pays out; any other state returns without a reward.
        if (entry.state != TaskState.Finish)
        {
            return;
        }
        Reward reward = DataCenter.Instance.RewardDB[entry.missionConfig.rewardId];
        GoodsFactory.AddGoods(GoodsFactory.RewardConvertGoods(reward));
        entry.DealAfterGetReward();
        if (entry.taskType == TaskType.Daily)
        {
            // inactive is the activity points a daily task adds to both the day and the week
            // totals.
            ActiveValue = ActiveValue + entry.missionConfig.inactive;
            WeeklyActiveValue = WeeklyActiveValue + entry.missionConfig.inactive;
            Write(activeModel, ActiveValue);
            Write(weeklyActiveModel, WeeklyActiveValue);
        }
        RefreshCanGet();
        ShowReward(reward);
        Messenger.Broadcast("MSG_UP_TASK_UI");
    }

    /// <summary>
    /// 成就任务领奖
    /// </summary>
    public void GetRewardGoods(TaskEntry entry)
    {
        GetTaskReawad(entry);
    }

    /// <summary>
    /// 领取日活跃宝箱，index 从 1 起
    /// </summary>
    public void GetActiveReward(int index)
    {
        // index is 1-based into the Inactive table order; 0 or more than the row count throws.
        // ActiveGetTimes keeps the last box claimed, not a count.
        Reward reward = DataCenter.Instance.RewardDB[GetInactiveList()[index - 1].rewardId];
        GoodsFactory.AddGoods(GoodsFactory.RewardConvertGoods(reward));
        ActiveGetTimes = index;
        Write(activeGetTimesModel, index);
        ShowReward(reward);
    }

    /// <summary>
    /// 领取周活跃宝箱，flag 为宝箱序号（1 或 2）
    /// </summary>
    public void GetWeeklyActiveReward(int flag)
    {
        Reward reward = DataCenter.Instance.RewardDB[GetWeeklyActiveList()[flag - 1].rewardId];
        GoodsFactory.AddGoods(GoodsFactory.RewardConvertGoods(reward));
        // The first claim stores its flag (1 or 2), and any later claim stores 3. Claiming box 2
        // and then box 1 stores 2, then 3.
        WeeklyActiveGetTimes = WeeklyActiveGetTimes == 0 ? flag : 3;
        Write(weeklyGetTimesModel, WeeklyActiveGetTimes);
        ShowReward(reward);
    }

    void ShowReward(Reward reward)
    {
        UIRewardMgr.Instance.LoadUIByReward(reward, false, "恭喜获得以下奖励", UIRewardMgr.ShowState.Get);
    }

    /// <summary>
    /// 前往做任务：关闭任务界面，养成类任务去仓库，其余回到主界面
    /// </summary>
    public void DoTask(TaskEntry entry)
    {
        if (UIJobsMgr.Instance.jobs != null)
        {
            UIJobsMgr.Instance.CloseSelf();
        }
        if (UIActiveChallengeMgr.Instance.ui != null)
        {
            UIActiveChallengeMgr.Instance.CloseSelf();
        }
        // Only gun purchase, upgrade and advancement tasks go to storage; everything else goes to
        // the main UI.
        switch (entry.missionCompeleteType)
        {
            case BuyGun:
            case StrengthenGun:
            case RisingGun:
                StorageMgr.Instance.LoadUI(null);
                break;
            default:
                HallSys.Instance.ShowMainUI(true);
                break;
        }
    }
    #endregion

    #region 查询
    public int GetActive()
    {
        return ActiveValue;
    }

    public int GetWeeklyActiveValue()
    {
        return WeeklyActiveValue;
    }

    public List<Inactive> GetInactiveList()
    {
        return DataCenter.Instance.InactiveDB.GetAllList();
    }

    public List<WeeklyActive> GetWeeklyActiveList()
    {
        return DataCenter.Instance.WeeklyActiveDB.GetAllList();
    }

    public bool CanGetReawrd()
    {
        // Only master achievements feed this check.
        return masterCanget > 0;
    }

    /// <summary>
    /// netTime 为服务器日期 yyyyMMdd，用来排除七日挑战中未解锁的天
    /// </summary>
    public void RefreshActiveChallengeCanGet(int netTime)
    {
        activeNetTime = netTime;
        RefreshCanGet();
    }

    /// <summary>
    /// day runs from 0 to 3; any other value throws.
    /// </summary>
    public bool GetActiveCanGet(int day)
    {
        return activeCanGet[day] > 0;
    }

    public int GetTotalActiveCanGet()
    {
        return activeCanGet[0] + activeCanGet[1] + activeCanGet[2] + activeCanGet[3];
    }

    public Dictionary<int, TaskEntry> GetMainShowTaskList()
    {
        return GetShowList(TaskType.Main);
    }

    public Dictionary<int, TaskEntry> GetDailyShowTaskList()
    {
        return GetShowList(TaskType.Daily);
    }

    public Dictionary<int, TaskEntry> GetEndlessShowAchieveList()
    {
        return GetShowList(TaskType.Endless);
    }

    public Dictionary<int, TaskEntry> GetBossShowAchieveList()
    {
        return GetShowList(TaskType.Boss);
    }

    public Dictionary<int, TaskEntry> GetMasterShowAchieveList()
    {
        return GetShowList(TaskType.Master);
    }

    public Dictionary<int, TaskEntry> GetActive_1thDayTaskList()
    {
        return GetShowList(TaskType.Active_1thDay);
    }

    public Dictionary<int, TaskEntry> GetActive_2thDayTaskList()
    {
        return GetShowList(TaskType.Active_2thDay);
    }

    public Dictionary<int, TaskEntry> GetActive_3thDayTaskList()
    {
        return GetShowList(TaskType.Active_3thDay);
    }

    public Dictionary<int, TaskEntry> GetActive_4thDayTaskList()
    {
        return GetShowList(TaskType.Active_4thDay);
    }

    /// <summary>
    /// 显示的任务：未开启的不显示，已领奖且后续任务已开启的不显示。按完成度排序（可领取在前，已领取在后），
    /// 界面按字典的插入顺序显示。
    /// </summary>
    Dictionary<int, TaskEntry> GetShowList(TaskType type)
    {
        List<TaskEntry> list = new List<TaskEntry>();
        foreach (TaskEntry entry in allTasks.Values)
        {
            // Inactive tasks never show; a claimed task shows until one of its followers starts.
            if (entry.taskType != type || entry.state == TaskState.Inactive)
            {
                continue;
            }
            if (entry.state == TaskState.Receive && HasStartedNext(entry))
            {
                continue;
            }
            list.Add(entry);
        }
        list.Sort((TaskEntry left, TaskEntry right) =>
        {
            // Higher completion degree comes first, and ties go by ascending task id so the order
            // stays fixed.
            int result = right.GetCompeleteDegreed().CompareTo(left.GetCompeleteDegreed());
            return result != 0 ? result : left.taskId.CompareTo(right.taskId);
        });
        Dictionary<int, TaskEntry> dic = new Dictionary<int, TaskEntry>();
        for (int i = 0; i < list.Count; i++)
        {
            dic.Add(list[i].taskId, list[i]);
        }
        return dic;
    }

    /// <summary>
    /// Scans all tasks for each entry, so building a list is quadratic in the task count.
    /// </summary>
    bool HasStartedNext(TaskEntry entry)
    {
        foreach (TaskEntry next in allTasks.Values)
        {
            if (next.missionConfig.preid == entry.taskId && next.state != TaskState.Inactive)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
}
