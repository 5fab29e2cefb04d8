/// <summary>
/// Boss
/// </summary>
public class PlayModeBoss : ModeBase
{
    /// <summary>
    /// Components are added in this order, which is the order ModeBase keeps them in.
    /// </summary>
    public override void RegisterComponents()
    {
        AddComponent(new BossClearanceComp());	//判定胜利的组件
        AddComponent(new LevelStorageComp());  	//普通战斗关卡组件
        AddComponent(new CustomVictoryComp());	//自定义胜利组件
        AddComponent(new BattleStatisComp		());	//战斗统计收集组件
        AddComponent(new BossBirthComp());      //Boss出生组件
        AddComponent(new BossAchieveComp());      //成就统计
    }
}
