/// <summary>
/// Treasure
/// </summary>
public class PlayModeTreasure : ModeBase
{
    /// <summary>
    /// The treasure mode pairs its own battle, enemy-manager and clearance components with a
    /// cutscene component, and registers no storage or battle-statistics component.
    /// </summary>
    public override void RegisterComponents()
    {
        AddComponent(new TreasureBattleComp			());	//玩家跑酷组件
        AddComponent(new TreasureEnemyMgrComp()); // 跑酷怪物管理器
        AddComponent(new TreasureClearanceComp		());	//判定胜利组件
        AddComponent(new CutSceneComp	());         //cutscene组件
    }
}
