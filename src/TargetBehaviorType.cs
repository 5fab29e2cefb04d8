/// <summary>
/// 关卡目标达成后的表现（LevelTarget 表按名字解析）。
/// </summary>
public enum TargetBehaviorType
{
    /// <summary>
    /// Members are resolved by name, so renaming one breaks the table rows that use it.
    /// </summary>
    ShowFrameTip,
    DelayHideFrame,
    DelayHideFrameTip,
    ShowNoFrameTip,
    DelayHideNoFrameTip,
    ShowDialogue,
    ShowTargetFinish,
    DelayHideTargetFinish,
}
