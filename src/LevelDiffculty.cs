/// <summary>
/// 剧情关卡的难度（LevelAttr.difficultyId）。
/// </summary>
public enum LevelDiffculty
{
    /// <summary>
    /// Uses the same values as LevelDifficultyType. Both are read from difficultyId.
    /// </summary>
    Level_Normal = 1,   //普通
    Level_Trouble = 2,  //困难
    Level_Hell = 3,     //地狱
}
