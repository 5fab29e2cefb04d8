/// <summary>
/// 任务类型：MissionConfig.missionType 的取值（见 TaskEntry.SetTaskType）。成就界面用的三个名字与对应类型同值。
/// </summary>
public enum TaskType
{
    Daily = 1,
    Main = 2,
    Endless = 3,
    Boss = 4,
    Active_1thDay = 5,
    Active_2thDay = 6,
    Active_3thDay = 7,
    Active_4thDay = 8,
    Master = 9,

    /// <summary>
    /// Each alias equals its base member, so a switch cannot list both as cases.
    /// </summary>
    Achieve_Counlformity = Endless,
    NewTask_Boss = Boss,
    Achieve_Master = Master,
}
