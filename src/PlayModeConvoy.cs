/// <summary>
/// Protective
/// </summary>
public class PlayModeConvoy : ModeBase
{
    /// <summary>
    /// Convoy registers a failure check (DefendClearance) instead of a victory check.
    /// </summary>
    public override void RegisterComponents()
    {
        AddComponent(new CutSceneComp());          //cutscene组件
        AddComponent(new LevelStorageComp());  //存储组件
        AddComponent(new DefendClearance());          //判定失败的组件
        AddComponent(new BattleStatisComp());  //战斗统计
    }
}
