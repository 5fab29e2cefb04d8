/// <summary>
/// 任务状态，按数值存进 StorageTaskStateData.TaskSate：领取完毕 -1 / 进行中(未完成) 0 / 完成未领取 1 / 未开启 2。
/// </summary>
public enum TaskState
{
    Receive = -1,
    Doing = 0,
    Finish = 1,
    Inactive = 2,
}
