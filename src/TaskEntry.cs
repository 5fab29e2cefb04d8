/*
 * Runtime record of one mission. It pairs a MissionConfig with the state stored per task id in
 * StorageTaskStateModel, and with a progress counter kept in a GameVar named after the mission's
 * completion type. Init loads or derives the state and may auto-start a task that has no
 * prerequisite. The setters keep the state field and the stored data in step. Each state change is
 * followed by InitCompeleteDegreed to refresh the progress value. Finishing through
 * SetMissionCompeleteValue reports the entry to TaskMgr.
 */
using UnityEngine;


public class TaskEntry{

    public MissionConfig   missionConfig;
    public int             taskId;
    public string          missionCompleteValueKey;
    public TaskType        taskType;
    public StorageTaskStateModel  taskStateModel;
    public int                    missionCompeleteType;
    public TaskState              state;
    /// <summary>
    /// Progress value: -100 when inactive, 100 when finished, a percentage while doing, and -1 for
    /// any other state.
    /// </summary>
    public float                  compeletDegreed;
    public int                    missionMainType;
        
    public TaskEntry( int taskId,MissionConfig  config, StorageTaskStateModel taskStateModel)
    {
        Init(taskId, config, taskStateModel);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="config"></param>
    public void Init(int taskId, MissionConfig config, StorageTaskStateModel taskStateModel)
    {
        this.taskId = taskId;
        missionConfig = config;
        this.taskStateModel = taskStateModel;
        missionMainType = config.missionMainType;
        SetTaskType(missionConfig);

        missionCompeleteType = config.missionComplete;
        GameVarType varType = (GameVarType)config.missionComplete;
        // The counter key is the GameVarType member name for missionComplete, so tasks with the
        // same completion type share one counter.
        missionCompleteValueKey = varType.ToString();

        // A stored state wins; otherwise the state is derived from the counter.
        state = GetTaskState();

        // Auto-start applies only to a still-inactive task with no prerequisite and a nonzero
        // initState.
        if (state == TaskState.Inactive && missionConfig.preid == 0 && missionConfig.initState != 0 )
        {
            // A OneListen task starts finished for VIP users and in progress for others.
            if (missionConfig.missionComplete == (int)GameVarType.OneListen)
            {
                if (UserMgr.Instance.IsVIP())
                {
                    state = TaskState.Finish;
                    SetTaskState(state);
                }
                else
                {
                    state = TaskState.Doing;
                    SetTaskState(state);
                }
            }
            else
            {
                int condition = missionConfig.levelcondition;
                int highRank = 0;

                if(LevelPatternMgr.Instance.GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Normal)!=null)
                {
                    highRank = LevelPatternMgr.Instance.GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Normal).id;
                }

                // The highest unlocked normal level id must exceed levelcondition. For example,
                // condition 5 with highest id 6 starts the task, while id 5 leaves it inactive. A
                // condition of 0 means no requirement. With no unlocked level, highRank stays 0.
                if (highRank > condition || condition ==0)
                {
                    state = TaskState.Doing;
                    SetTaskState(state);
                }
            }
        }

        InitCompeleteDegreed();

    }


    public void SetTaskType(MissionConfig config)
    {
        // missionType values outside 1 to 9 leave taskType unchanged.
        switch(config.missionType)
        {
            case 1:
                this.taskType = TaskType.Daily;
                break;

            case 2:
                this.taskType = TaskType.Main;
                break;
            case 3:
                this.taskType = TaskType.Endless;
                break;
            case 4:
                this.taskType = TaskType.Boss;
                break;
            case 5:
                this.taskType = TaskType.Active_1thDay;
                break;
            case 6:
                this.taskType = TaskType.Active_2thDay;
                break;
            case 7:
                this.taskType = TaskType.Active_3thDay;
                break;
            case 8:
                this.taskType = TaskType.Active_4thDay;
                break;
            case 9:
                this.taskType = TaskType.Master;
                break;
        }

    }

    public void InitCompeleteDegreed()
    {
        if (state == TaskState.Inactive)
        {
            compeletDegreed = -100;
        }
        else if (state == TaskState.Finish)
        {
            compeletDegreed = 100;
        }
        else if (state == TaskState.Doing)
        {
           
           int complete =  GetMissionCompeleteValue();
           int number = missionConfig.missionCompleteNum;
           // Converted to float before dividing so the ratio is not truncated; 3 of 10 gives 30.
           // The result is not capped, so 12 of 10 gives 120.
           float value = float.Parse(complete.ToString());
           compeletDegreed = value / number * 100;

        }
        else
        {
            compeletDegreed = -1;
        }
    }

   /// <summary>
   /// 获取任务状态
   /// </summary>
   /// <returns></returns>
    public TaskState GetTaskState()
    {
       StorageTaskStateData taskData= taskStateModel.GetLocalData(taskId);
        if(taskData!=null)
        {
            int state = (int)taskData.TaskSate;

            return (TaskState)state;

        }
        else
        {
            // A derived Finish is returned without being stored.
            if (GetMissionCompeleteValue() >= missionConfig.missionCompleteNum)
            {
                return TaskState.Finish;
            }
            else
            {
                
                return TaskState.Inactive;
            }

        }
           
    }
    public void SetTaskState(int Tstate)
    {
        state = (TaskState)Tstate;
        // Both overloads update the field and store the state as an int under taskId.
        taskStateModel.AddLocalData(taskId, Tstate);
    }
    public void SetTaskState(TaskState type)
    {
        state = type;
        taskStateModel.AddLocalData(taskId, (int)type);
    }

    public int  GetMissionCompeleteValue()
    {
        return (int)GameVar.GetSafeGvar(missionCompleteValueKey, 0).Integer;
    }

    public void SetMissionCompeleteValue(int value)
    {
        // Reaching the target stores Finish and reports the entry to TaskMgr before the counter is
        // written. This happens on each call with a value at or above the target.
        if(value>=missionConfig.missionCompleteNum)
        {
            SetTaskState(TaskState.Finish);
            TaskMgr.Instance.AddGetCount(this);
            TaskMgr.Instance.AddSubCanGet(this);
            TaskMgr.Instance.TrriggerNextTask(this);
        }


        GameVar.GetSafeGvar(missionCompleteValueKey, 0).Integer = value;
        // Runs after the write, so the percentage uses the new state and counter.
        InitCompeleteDegreed();
    }

    public void StartEntry()
    {
        SetTaskState(TaskState.Doing);
        state = TaskState.Doing;
        InitCompeleteDegreed();
    }

    /// <summary>
    /// 重置任务
    /// </summary>
    /// <param name="mgr"></param>
    public void ResetTask(TaskMgr  mgr)
    {
        // Only daily tasks with no prerequisite and a nonzero initState are reset. Other tasks
        // just refresh the percentage.
        if (taskType == TaskType.Daily && missionConfig.preid == 0 && missionConfig.initState != 0)
        {
            if (missionConfig.missionComplete == (int)GameVarType.OneListen)
            {
                if (UserMgr.Instance.IsVIP())
                {
                    state = TaskState.Finish;
                    SetTaskState(state);

                    mgr.AddGetCount(this);
                    mgr.AddSubCanGet(this);
                }
                else
                {
                    state = TaskState.Doing;
                    SetTaskState(state);
                }
            }
            else
            {
                int condition = missionConfig.levelcondition;
                int highRank = 0;

                if (LevelPatternMgr.Instance.GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Normal) != null)
                {
                    highRank = LevelPatternMgr.Instance.GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Normal).id;
                }

                if (highRank > condition || condition == 0)
                {
                    state = TaskState.Doing;
                    SetTaskState(TaskState.Doing);
                    // Zeroes the shared counter. With missionCompleteNum 0, this call itself marks
                    // the task finished.
                    SetMissionCompeleteValue(0);
                }
                else
                {
                    state = TaskState.Inactive;
                    SetTaskState(state);
                }
            }



        }

        InitCompeleteDegreed();
    }

    public  float GetCompeleteDegreed()
    {
        return compeletDegreed;
    }

    public void DealAfterGetReward()
    {
        SetTaskState(TaskState.Receive);
        // Receive falls to the last branch of InitCompeleteDegreed, which gives -1.
        InitCompeleteDegreed();
    }


    public void UnlockLevel()
    {
        if (missionConfig.preid == 0 && missionConfig.initState != 0)
        {
            int condition = missionConfig.levelcondition;
            int highRank = 0;

            if (LevelPatternMgr.Instance.GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Normal) != null)
            {
                highRank = LevelPatternMgr.Instance.GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Normal).id;
            }

            // Uses >= where Init and ResetTask use >, so a highest id equal to levelcondition
            // starts the task here.
            if (highRank >= condition || condition == 0)
            {
                state = TaskState.Doing;
                SetTaskState(state);

                InitCompeleteDegreed();
            }
        }
    }





}
