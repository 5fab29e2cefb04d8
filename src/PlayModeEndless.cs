/// <summary>
/// Endless
/// </summary>
public class PlayModeEndless : ModeBase
{
    /// <summary>
    /// Compared with the normal mode, endless adds its own enemy manager, endless statistics and
    /// achievements, and drops the mission, target and custom-victory components.
    /// </summary>
    public override void RegisterComponents()
    {
        AddComponent(new CutSceneComp());                   //cutscene组件
        AddComponent(new EndlessClearanceComp());           //判定胜利的组件
        AddComponent(new EndlessEnemyMgrComp			());	//无尽的怪物管理器
        AddComponent(new LevelStorageComp());           //进度存储和通关的放给
        AddComponent(new EndlessComp());    //统计
        AddComponent(new BattleStatisComp());  //战斗统计
        AddComponent(new EndlessAchieveComp());    //成就统计
    }
}
