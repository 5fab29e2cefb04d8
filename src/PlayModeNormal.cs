/// <summary>
/// 玩法模式-Normal
/// </summary>
public class PlayModeNormal : ModeBase
{
    /// <summary>
    /// The normal mode registers seven components, and it is the only mode shown that adds
    /// LevelMissionComp and LevelTargetComp.
    /// </summary>
    public override void RegisterComponents()
    {
        AddComponent(new NormalClearanceComp());	//判定胜利的组件
        AddComponent(new CutSceneComp());          //cutscene组件
        AddComponent(new LevelMissionComp());		//任务管理器组件
        AddComponent(new LevelStorageComp());  	//普通战斗关卡组件
        AddComponent(new CustomVictoryComp());	//自定义胜利组件
        AddComponent(new LevelTargetComp()); 		//胜利条件组件
        AddComponent(new BattleStatisComp		());	//战斗统计收集组件
    }
}
