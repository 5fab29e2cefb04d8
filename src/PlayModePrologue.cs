/// <summary>
/// Prologue
/// </summary>
public class PlayModePrologue: ModeBase
{
    /// <summary>
    /// Prologue is Normal without missions, custom victory or target conditions.
    /// </summary>
    public override void RegisterComponents()
    {
        AddComponent(new NormalClearanceComp());	//判定胜利的组件
        AddComponent(new CutSceneComp());          //cutscene组件
        AddComponent(new LevelStorageComp());  	//普通战斗关卡组件
        AddComponent(new BattleStatisComp());  //战斗统计收集组件
    }
}
