/// <summary>
/// 关卡进度统计的节点（进入、加载、胜负、退出）。
/// </summary>
public enum ChapterState
{
    /// <summary>
    /// Members are numbered from 0 by order; inserting one shifts every later value.
    /// </summary>
    Enter,
    EnterLoading,
    LoadFinish,
    EnterNext,
    EnterSuccessAgain,
    EnterFailureAgain,
    Success,
    SuccessExit,
    Failure,
    FailureExit,
    HeroDeath,
    Timeout,
    PauseExit,
    ExiteFinish,
}
