/// <summary>
/// 关卡难度（LevelAttr.difficultyId），用于区分收集任务的难度。
/// </summary>
public enum LevelDifficultyType
{
    /// <summary>
    /// Uses the same 1 to 3 values as LevelDiffculty. Both are read from difficultyId.
    /// </summary>
    NORMAL_MODE = 1,
    TROUBLE_MODE = 2,
    HELL_MODE = 3,
}
